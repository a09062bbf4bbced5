#region using

using System;
using System.Linq;

#endregion

namespace Sudoku
{
 // structure for the handling of the character set
 // this is *not* the character collection for a particular problem
 // the character set is fixed at the start of a problem
 public struct Characters
 {
  /// <summary>
  /// Working copy used by StandardCharacterSet; a copy of Chars, so sorting it leaves Chars in order.
  /// </summary>
  private static string[] chars;
  private static string[] charSet;
  public static int NumChars
  {
   // Throws if Chars has not been set yet.
   get { return Chars.Count(); }
  }

  public static string[] Chars
  {
   get { return charSet; }
   set { charSet = value; }
  }

  private static int[] values;

  public static int[] Values
  {
   get { return values; }
   set { values = value; }
  }

  private static bool proceed;
  public static bool Proceed
  {
   get { return proceed; }
   set { proceed = value; }
  }

  private static string[] hex = {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "a", "b", "c", "d", "e", "f"};

  /// <summary>
  /// True for 4, 6, 8 or 9 characters that sort to 1..n, or 16 hex digits 0..f in any case; a
  /// killer problem also needs Values[i] equal to i + 1.
  /// </summary>
  public static bool StandardCharacterSet
  {
   get
   {
    chars = (string[])Chars.Clone();
    if (ProblemType.IsKiller)
    {
     for (int i = 0; i < NumChars; i++)
      if (Values[i] != i + 1) return false;
    }

    // Sorting is of the copy and ordinal by string, which is why the 16-character case compares
    // against 0..9 then a..f.
    Array.Sort(chars);
    switch (NumChars)
    {
     case 4:
     case 6:
     case 8:
     case 9:
      for (int i = 0; i < NumChars; i++)
       if (chars[i] != (i + 1).ToString())
        return false;
      break;
     case 16:
      for (int i = 0; i < 16; i++)
       if (chars[i].ToLower() != hex[i])
        return false;
      break;
     default:
      return false;
    }
    return true;
   }
  }
 }
}
