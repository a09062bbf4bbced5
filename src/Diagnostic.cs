/*
 * Two static string lists collecting diagnostic text, shared program-wide.
 */
#region using

using System.Collections.Generic;

#endregion

namespace Sudoku
{
 public struct Diagnostic
 {
  public static List<string> Output = new List<string>();
  public static List<string> FullHistory = new List<string>();
 }
}
