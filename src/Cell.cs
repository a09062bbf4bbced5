#region using

using System.Collections.Generic;
using System.Linq;

#endregion

namespace Sudoku
{
 /// <summary>
 /// The possibilities of one grid box, kept in Collections.Cells under its tag.
 /// </summary>
 public class Cell
 {
  private static int numSolvedCells = 0;

  private string tag;
  private bool[] possibilities;
  private bool solved;
  private int solution;
  /// <summary>
  /// Numbers of the shapes that hold this cell; during killer preparation there may be hundreds.
  /// </summary>
  private List<int> shapeNums = new List<int>();

  public Cell(string Tag)
  {
   tag = Tag;
   ForceUnSolve();
  }

  public static int NumSolvedCells
  {
   get { return numSolvedCells; }
  }

  public static void ResetNumSolvedCells()
  {
   numSolvedCells = 0;
  }

  public string Tag
  {
   get { return tag; }
  }

  /// <summary>
  /// True while character index n is still possible in this cell.
  /// </summary>
  public bool this[int n]
  {
   get { return possibilities[n]; }
   set { possibilities[n] = value; }
  }

  public bool[] Possibilities
  {
   get { return possibilities; }
  }

  public int NumPossibilities
  {
   get { return possibilities.Count(p => p); }
  }

  public bool Solved
  {
   get { return solved; }
  }

  /// <summary>
  /// The solved character index; for an unsolved cell with one possibility left, that one, else -1.
  /// </summary>
  public int Solution
  {
   get
   {
    if (solved) return solution;
    return (NumPossibilities == 1) ? System.Array.IndexOf(possibilities, true) : -1;
   }
  }

  public List<int> ShapeNums
  {
   get { return shapeNums; }
  }

  public int NumShapes
  {
   get { return shapeNums.Count; }
  }

  public void ForceSolve(int n)
  {
   for (int i = 0; i < possibilities.Length; i++) possibilities[i] = (i == n);
   solution = n;
   if (!solved) numSolvedCells++;
   solved = true;
  }

  /// <summary>
  /// Sized to the character set in force now, so a changed set takes effect.
  /// </summary>
  public void ForceUnSolve()
  {
   possibilities = Enumerable.Repeat(true, Characters.NumChars).ToArray();
   if (solved) numSolvedCells--;
   solved = false;
  }
 }
}
