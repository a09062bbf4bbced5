#region using

using System;

#endregion

namespace Sudoku
{
 // structure to contain the details of any non-compliant shape overlaps
 // that aren't covered by SudokuShapes - typically Inequalities
 // Index is identified by entry into Collections.ShapeOverlaps
 public struct ShapeOverlap
 {
  /// <summary>
  /// Value type; copies taken from Collections.ShapeOverlaps must be written back after a change.
  /// </summary>
  Shape shape1;

  public Shape Shape1
  {
   get { return shape1; }
   set { shape1 = value; }
  }

  Shape shape2;

  public Shape Shape2
  {
   get { return shape2; }
   set { shape2 = value; }
  }

  string[] cellTags;

  public string[] CellTags
  {
   get { return cellTags; }
   set { cellTags = value; }
  }
 }
}
