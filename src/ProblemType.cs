/*
 * Holds the settings and state of the problem being solved as static members: input geometry and
 * character set text, grid rows and columns, limits for super and created shapes, solving flags,
 * help file location and miscellaneous counters. Most members are plain stores set and read
 * elsewhere. The problem-kind properties are instead recomputed on each read from
 * Collections.Shapes and Collections.Inequalities, so they follow whatever is currently loaded.
 * Being a struct with only static members, any instance shares the same values.
 */
#region using

using System;
using System.Linq;
using System.Windows;

#endregion

namespace Sudoku
{
 // structure exposing the type of problem to be solved
 // format of the input data and its validation
 // plus stuff related directly to display on the MainWindow
 public struct ProblemType
 {
  #region Global problem info

  private static string InputGeom;

  public static string InputGeometry
  {
   get { return InputGeom; }
   set { InputGeom = value; }
  }

  private static string CharSet;

  public static string CharacterSet
  {
   get { return CharSet; }
   set { CharSet = value; }
  }

  /// <summary>
  /// Counts by a full pass over Collections.Shapes on each call, so every Is/Contains property
  /// below repeats that pass; gives 0 when no shapes are loaded.
  /// </summary>
  public static int NumShapesOfType(ShapeType type)
  {
   int n = 0; // count of shapes of this type
   foreach (Shape x in Collections.Shapes.Values)
   {
    if (x.Type == type) n++;
   }
   return n;
  }

  /// <summary>
  /// True once any Killer shape is loaded; Characters.StandardCharacterSet then also requires
  /// Values to run 1, 2, 3 and so on.
  /// </summary>
  public static bool IsKiller
  {
   get { return NumShapesOfType(ShapeType.Killer) > 0; }
  }

  public static bool ContainsSudokuShapes
  {
   get { return NumShapesOfType(ShapeType.Sudoku) > 0; }
  }

  public static bool ContainsCreatedShapes
  {
   get { return NumShapesOfType(ShapeType.Created) > 0; }
  }

  public static bool ContainsSuperShapes
  {
   get { return NumShapesOfType(ShapeType.Super) > 0; }
  }

  /// <summary>
  /// Futoshiki is recognised from the inequality list, not from shapes: one entry in
  /// Collections.Inequalities is enough.
  /// </summary>
  public static bool IsFutoshiki
  {
   get { return Collections.Inequalities.Count > 0; }
  }

  private static int nCols;

  public static int NumCols
  {
   get { return ProblemType.nCols; }
   set { ProblemType.nCols = value; }
  }

  private static int nRows;

  public static int NumRows
  {
   get { return ProblemType.nRows; }
   set { ProblemType.nRows = value; }
  }

  #endregion

  #region SuperShape

  private static int maxSuperShape;

  public static int MaxSuperShape
  {
   get { return ProblemType.maxSuperShape; }
   set { ProblemType.maxSuperShape = value; }
  }

  /// <summary>
  /// For example MaxSuperShape 2 with 9 characters gives 18; reading it before Characters.Chars is
  /// set throws, since NumChars counts that array.
  /// </summary>
  public static int MaxSuperShapeCells
  {
   get
   {
    return MaxSuperShape * Characters.NumChars;
   }
  }

  private static int maxCreatedShape;

  public static int MaxCreatedShape
  {
   get { return ProblemType.maxCreatedShape; }
   set { ProblemType.maxCreatedShape = value; }
  }

  private static bool autoSetup;

  public static bool AutoSetup
  {
   get { return ProblemType.autoSetup; }
   set { ProblemType.autoSetup = value; }
  }

  private static SuperShapeCalcType SSCalc;

  public static SuperShapeCalcType SuperShapeCalc
  {
   get { return SSCalc; }
   set { SSCalc = value; }
  }

  #endregion

  #region Solution Check Flags

  /// <summary>
  /// Compares solved cells with every cell in Collections.Cells, so the problem counts as solved
  /// only when the two counts match, including when both are zero.
  /// </summary>
  public static bool ProblemSolved
  {
   get
   {
    return (Cell.NumSolvedCells == Collections.Cells.Count);
   }
  }

  private static bool RunOutPoss = false;

  public static bool RunOutOfPossibilities
  {
   get { return ProblemType.RunOutPoss; }
   set { ProblemType.RunOutPoss = value; }
  }

  private static bool ManualCreated = false;

  public static bool ManualCreatedS
  {
   get { return ManualCreated; }
   set { ManualCreated = value; }
  }

  private static bool stepByStep = false;

  public static bool StepByStep
  {
   get { return ProblemType.stepByStep; }
   set { ProblemType.stepByStep = value; }
  }

  #endregion

  #region Help File

  private static string fileName;

  public static string FileName
  {
   get { return fileName; }
   set { fileName = value; }
  }

  private static string path;
  public static string Path
  {
   get { return path; }
   set { path = value; }
  }

  private static HelpFileLocation HelpLoc;
  public static HelpFileLocation HelpFileLoc
  {
   get { return HelpLoc; }
   set { HelpLoc = value; }
  }

  private static string hFileAndPath;
  public static string HelpFileAndPath
  {
   get { return hFileAndPath; }
   set { hFileAndPath = value; }
  }

  #endregion

  #region Misc

  private static int[] algCount;

  public static int[] AlgCount
  {
   get { return ProblemType.algCount; }
   set { ProblemType.algCount = value; }
  }

  private static ShowSolution showSoln;

  public static ShowSolution ShowSoln
  {
   get { return ProblemType.showSoln; }
   set { ProblemType.showSoln = value; }
  }

  private static bool saveDiags = false;

  public static bool SaveDiagnostics
  {
   get { return ProblemType.saveDiags; }
   set { ProblemType.saveDiags = value; }
  }

  private static SolveMode slvMode;

  public static SolveMode SolveMode
  {
   get { return slvMode; }
   set { slvMode = value; }
  }

  #endregion
 }
}
