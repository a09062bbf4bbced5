/*
 * Holds one shared reference each to the main window and the solution display, set and read by
 * other classes through static properties.
 */
#region using

using System.Windows.Controls;

#endregion

namespace Sudoku
{
 public static class CA
 {
  private static MainWindow MainWindow;

  public static MainWindow mainWindow
  {
   get { return MainWindow; }
   set { MainWindow = value; }
  }

  private static DisplaySoln DisplaySoln;

  public static DisplaySoln displaySoln
  {
   get { return DisplaySoln; }
   set { DisplaySoln = value; }
  }
 }
}
