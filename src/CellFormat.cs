/*
 * Describes how text boxes of one BoxType are drawn: foreground and background brushes, font size
 * and a bold flag, kept in Collections.CellFormats by BoxType.
 */
#region using

using System;

#endregion

namespace Sudoku
{
 // structure used to format certain cell types according to certain conditions
 public struct CellFormat
 {
  /// <summary>
  /// Being a struct, a CellFormat read from that collection is a copy, so changing its properties
  /// leaves the stored entry unchanged.
  /// </summary>
  BoxType type;

  public BoxType Type
  {
   get { return type; }
   set { type = value; }
  }

  System.Windows.Media.Brush colour;

  public System.Windows.Media.Brush Colour
  {
   get { return colour; }
   set { colour = value; }
  }

  System.Windows.Media.Brush background;

  public System.Windows.Media.Brush Background
  {
   get { return background; }
   set { background = value; }
  }

  int size;

  public int Size
  {
   get { return size; }
   set { size = value; }
  }

  bool bold;

  public bool Bold
  {
   get { return bold; }
   set { bold = value; }
  }
 }
}
