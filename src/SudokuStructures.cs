#region using

using System.Windows;
using System.Windows.Controls;

#endregion

namespace Sudoku
{
 /* Structure to contain a Cell and its associated Solution */
 public struct SolutionPair
 {
  private string tag;

  public string Tag
  {
   get { return tag; }
   set { tag = value; }
  }

  private int n;

  /// <summary>
  /// Index into Characters.Chars for the character placed in the cell named by Tag.
  /// </summary>
  public int N
  {
   get { return n; }
   set { n = value; }
  }
 }
 /* Structure to contain a Pair of Cells designating an inequality */
 public struct CellPair
 {
  /// <summary>
  /// The solved value in CLarger must exceed the one in CSmaller.
  /// </summary>
  private Cell cLarger;

  public Cell CLarger
  {
   get { return cLarger; }
   set { cLarger = value; }
  }

  private Cell cSmaller;

  public Cell CSmaller
  {
   get { return cSmaller; }
   set { cSmaller = value; }
  }
 }
}
