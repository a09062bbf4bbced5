/*
 * Keeps the brushes used across the program for normal, highlighted, initial-value and guess
 * cells, plus an array of shape colours, in static fields so every caller reads the same values.
 */
#region using

using System.Windows.Media;

#endregion

namespace Sudoku
{
 /// <summary>
 /// Though declared as a struct, it has only static members, so creating an instance gives no
 /// separate state.
 /// </summary>
 public struct Colours
 {
  private static Brush normal;

  public static Brush Normal
  {
   get { return Colours.normal; }
   set { Colours.normal = value; }
  }

  private static Brush highLight;

  public static Brush Highlight
  {
   get { return Colours.highLight; }
   set { Colours.highLight = value; }
  }

  private static Brush initialValue;

  public static Brush InitialValueCell
  {
   get { return Colours.initialValue; }
   set { Colours.initialValue = value; }
  }

  private static Brush guessValue;

  public static Brush GuessCell
  {
   get { return Colours.guessValue; }
   set { Colours.guessValue = value; }
  }

  private static Brush[] shapeColours;

  public static Brush[] Shapes
  {
   get { return Colours.shapeColours; }
   set { Colours.shapeColours = value; }
  }  
 }
}
