#region using


#endregion

namespace Sudoku
{
 // structure defining parameters which relate to the display
 // for use by both the Main Window and the Solution Windows
 // (when the solution grid is enlarged)
 public struct DisplayParms
 {
  #region To do with Solution Grid layout

  private static int lineThickness;

  public static int LineThickness
  {
   get { return DisplayParms.lineThickness; }
   set { DisplayParms.lineThickness = value; }
  }

  /// <summary>
  /// Percentages of each grid box; the left, right, top and bottom widths are set and the middle
  /// parts are derived.
  /// </summary>
  private static double killerMargin;  // in percentage terms of the enclosing box

  public static double KillerMargin
  {
   get { return DisplayParms.killerMargin; }
   set { DisplayParms.killerMargin = value; }
  }

  private static double widthL;

  public static double WidthL
  {
   get { return DisplayParms.widthL; }
   set { DisplayParms.widthL = value; }
  }

  private static double widthR;

  public static double WidthR
  {
   get { return DisplayParms.widthR; }
   set { DisplayParms.widthR = value; }
  }

  public static double WidthM
  {
   // For example WidthL 20 and WidthR 15 leave a middle of 65 percent; the sides must not exceed
   // 100 together.
   get { return 100.0 - WidthL - WidthR; }
  }

  private static double heightT;

  public static double HeightT
  {
   get { return DisplayParms.heightT; }
   set { DisplayParms.heightT = value; }
  }

  private static double heightB;

  public static double HeightB
  {
   get { return DisplayParms.heightB; }
   set { DisplayParms.heightB = value; }
  }

  public static double HeightM
  {
   // For example HeightT 25 and HeightB 25 leave a middle of 50 percent.
   get { return 100.0 - HeightT - HeightB; }
  }

  private static double sumBoxHeightPC;

  public static double SumBoxHeightPC
  {
   get { return DisplayParms.sumBoxHeightPC; }
   set { DisplayParms.sumBoxHeightPC = value; }
  }

  private static double sumBoxWidthPC;

  public static double SumBoxWidthPC
  {
   get { return DisplayParms.sumBoxWidthPC; }
   set { DisplayParms.sumBoxWidthPC = value; }
  }

  // font sizes of two sizes used on the Main Window grid
  private static int textBoxSmallFontSize;

  public static int TextBoxSmallFontSize
  {
   get { return DisplayParms.textBoxSmallFontSize; }
   set { DisplayParms.textBoxSmallFontSize = value; }
  }

  private static int textBoxLargeFontSize;

  public static int TextBoxLargeFontSize
  {
   get { return DisplayParms.textBoxLargeFontSize; }
   set { DisplayParms.textBoxLargeFontSize = value; }
  }

  // font size for the Sum display boxes in a killer context
  private static int sumBoxFontSize;

  public static int SumBoxFontSize
  {
   get { return DisplayParms.sumBoxFontSize; }
   set { DisplayParms.sumBoxFontSize = value; }
  }

  #endregion

  #region To do with hints being displayed / not
  /* when SolutionNumbers are entered in InitialCharacterMode,
   * they may include the eliminated characters as Hints.
   * To stop displaying these Hints, we need to be able
   * to record the state of the Show Hints display option
   * and disable it while InitialCharacterMode is taking place.
   * These controls are encapsulated in the ShowHints structure.
   */
  private static DisplayMode showHints;

  /// <summary>
  /// CloseInitialChars restores the value InitialValuesForm saved on opening.
  /// </summary>
  public static DisplayMode ShowHints
  {
   get { return DisplayParms.showHints; }
   set { DisplayParms.showHints = value; }
  }

  #endregion
 }
}
