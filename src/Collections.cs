#region using

using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;

#endregion

namespace Sudoku
{
 // public structure containing all the SortedLists, Collections & Queues
 public static class Collections
 {
  // structure to contain Cells, Shapes and TextBoxes
  public static SortedList Cells = new SortedList();
  /// <summary>
  /// SortedList keys are cell or shape tags; values are untyped and must be cast, as Cell is in
  /// InitialValuesForm.
  /// </summary>
  public static SortedList Shapes = new SortedList();
  public static SortedList TextBoxes = new SortedList();
  public static SortedList GridCells = new SortedList();
  public static SortedList SumBoxes = new SortedList();
  // list of all the shape identifiers
  public static List<string> ShapeIds = new List<string>();
  // list of shapes that don't affect each other
  public static List<ShapeOverlap> ShapeOverlaps = new List<ShapeOverlap>();
  // list of TextBoxes that are selected for input of initial characters
  public static List<TextBox> SelectedBoxes = new List<TextBox>();
  // list of TextBoxes that have been deleted - in case they need to be remembered
  public static Stack<TextBox> DeletedBoxes = new Stack<TextBox>();

  #region Collections related to Solution, Guess and Backtrack

  // list of the solutions that have been found (cell and number of character in solution)
  public static Stack<SolutionPair> SolutionOrder = new Stack<SolutionPair>();
  // list of solutions not yet taken out of solution order
  public static Queue<SolutionPair> AwaitingSolutions = new Queue<SolutionPair>();
  // list of guesses made (cell and number of character in solution)
  public static Stack<SolutionPair> GuessOrder = new Stack<SolutionPair>();

  #endregion

  // list of Initial Character cells and their character indexes used when input problem is incomplete
  // used to store problem-references during an InitialCharacters session
  // this is a store for incomplete open problems
  public static SortedList<string, int> InitialChars = new SortedList<string, int>();

  // list of Superimposed Lines for openProblems (non-thread-safe version permits dynamic entry)
  public static ArrayList Lines = new ArrayList();

  // list of Cell inequalities for Futoshiki
  public static List<CellPair> Inequalities = new List<CellPair>();

  // list of cell formats
  public static SortedList<BoxType, CellFormat> CellFormats = new SortedList<BoxType, CellFormat>();
 }
}
