/*
 * Resets the solver's shared static state so that a new or repeated problem can start.
 * InitialiseAll first clears the run flag, the solved-cell count and the shared collections for
 * every mode, and then lets the mode choose what else to do. A first problem also rebuilds display
 * parameters and cell formats, resets problem defaults and reads stored settings. A
 * first-in-series problem resets defaults only, and repeat and continue-series change nothing
 * more. Last, every window other than the main one is closed and new solution and options windows
 * are created.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Sudoku
{
    public static class InitialiseProblem
    {
        /// <summary>
        /// Clearing comes before the mode switch, so even a repeated problem starts with empty
        /// collections and a zero solved count.
        /// </summary>
        public static void InitialiseAll(InitialiseMode iMode)
        {
            initialiseValues();
            switch (iMode)
            {
                case InitialiseMode.FirstProblem:
                    initialiseDisplayParms();
                    setDefaultValues();
                    retrieveStoredSettings();
                    break;
                case InitialiseMode.FirstInSeries:
                    setDefaultValues();
                    // displayParms hold over and are not required for 'repeat' or 'continue series'
                    break;
                case InitialiseMode.RepeatProblem:
                    break;
                case InitialiseMode.ContinueSeries:
                    break;
            }
            newOutputWindow(iMode);
        }

        private static void initialiseValues()
        {
            ProblemType.RunOutOfPossibilities = false;
            Cell.ResetNumSolvedCells();
            initialiseAllCollections();
        }

        private static void initialiseDisplayParms()
        {
            DisplayParms.LineThickness = 2;
            DisplayParms.KillerMargin = 3.0;
            DisplayParms.WidthL = 0.0;
            DisplayParms.WidthR = 0.0;
            DisplayParms.HeightT = 30.0;  // Give some space for he button to remove the solution
            DisplayParms.HeightB = 0.0;
            DisplayParms.TextBoxSmallFontSize = 10;
            DisplayParms.TextBoxLargeFontSize = 16;
            DisplayParms.SumBoxFontSize = 10;

            // Emptied first because one format is added per BoxType below, so running
            // first-problem setup again rebuilds the set instead of adding to it.
            Collections.CellFormats.Clear();

            // Setup the base format for each type of text boxes, these will then be tweaked when creating each text box
            CellFormat cFormat;
            // Each BoxType starts from the common defaults, which are black text on beige in the
            // small font and not bold. The switch changes only what differs, and any type without
            // a case keeps those defaults.
            foreach (BoxType boxType in Enum.GetValues(typeof(BoxType)))
            {
                cFormat = new CellFormat();
                cFormat.Type = boxType;
                cFormat.Colour = Brushes.Black;    // Default
                cFormat.Background = Brushes.Beige;  // Default
                cFormat.Size = DisplayParms.TextBoxSmallFontSize;
                cFormat.Bold = false;

                switch (boxType)
                {
                    case BoxType.Normal:
                        // Default settings
                        break;
                    case BoxType.Highlighted:
                        cFormat.Background = Brushes.Red;
                        cFormat.Bold = true;
                        break;
                    case BoxType.Solved:
                        cFormat.Size = DisplayParms.TextBoxLargeFontSize;
                        cFormat.Bold = true;
                        break;
                    case BoxType.InitialValues:
                        cFormat.Size = DisplayParms.TextBoxLargeFontSize;
                        cFormat.Colour = Brushes.Red;
                        cFormat.Bold = true;
                        break;
                    case BoxType.Guess:
                        cFormat.Background = Brushes.Chartreuse;
                        cFormat.Size = DisplayParms.TextBoxLargeFontSize;
                        cFormat.Bold = true;
                        break;
                    case BoxType.KillerSum:
                        cFormat.Size = DisplayParms.SumBoxFontSize;
                        break;

                }
                // Add to the textbox base format collection
                Collections.CellFormats.Add(boxType, cFormat);
            }
            DisplayParms.SumBoxHeightPC = 35.0;
            DisplayParms.SumBoxWidthPC = 50.0;
            // Colours for showing shapes, taken in turn
            Colours.Shapes = new Brush[] { Brushes.LightBlue, Brushes.LightGreen, Brushes.Khaki, Brushes.LightPink,
                                           Brushes.Plum, Brushes.LightSalmon, Brushes.Aquamarine, Brushes.Wheat };

            
        }
            
         

        #region Initialise values - no settings as such

        private static void setDefaultValues()
        {
            // Chars and Values are parallel by index: index 0 is shown as "1" and counts as 1. A
            // possibility index therefore maps to both its text and its numeric value, which the
            // partition sums and the step window's labels rely on.
            Characters.Chars = new string[9] { "1", "2", "3", "4", "5", "6", "7", "8", "9" };
            Characters.Values = new int[9] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            ProblemType.NumRows     = 9;
            ProblemType.NumCols     = 9;
            ProblemType.MaxSuperShape = 2;
            ProblemType.MaxCreatedShape = 4;
            ProblemType.ManualCreatedS = false;
            ProblemType.StepByStep = false;
            ProblemType.SuperShapeCalc = SuperShapeCalcType.Auto;
            ProblemType.AutoSetup = true;
            ProblemType.ShowSoln = ShowSolution.Show;
            ProblemType.SaveDiagnostics = false;
            DisplayParms.ShowHints = DisplayMode.NoHint;
        }

        private static void retrieveStoredSettings()
        {
            // If reading or parsing any setting throws, for example when the stored HelpFileLoc is
            // not a name in HelpFileLocation, all three values are replaced by the fixed fallbacks
            // below, including any that were already read.
            try
            {
                ProblemType.HelpFileAndPath = Properties.Settings.Default.HelpFilePath;
                ProblemType.Path            = Properties.Settings.Default.ProblemsFolderPath;
                ProblemType.HelpFileLoc     = (HelpFileLocation)Enum.Parse(typeof(HelpFileLocation), Properties.Settings.Default.HelpFileLoc);
            }
            catch
            {
                MessageBox.Show("Failed to retrieve settings, press OK");
                ProblemType.HelpFileAndPath = @"C:\Sudoku Help.chm";
                ProblemType.Path = @"C:\Sudoku Problems\";
                ProblemType.HelpFileLoc = HelpFileLocation.Web;
            }
        }
        

        #endregion

        #region Initialise objects

        private static void newOutputWindow(InitialiseMode iMode)
        {
            // close all windows other than 'mainWindow'
            foreach (Window win in Application.Current.Windows)
                if (win != CA.mainWindow) win.Close();
            // Every mode except ContinueSeries creates the solution grid hidden and shows the
            // options window, while ContinueSeries shows a new solution grid at once.
            if (iMode != InitialiseMode.ContinueSeries)
            {
                var displaySoln = new DisplaySoln();  // the main solution grid
                displaySoln.Visibility = Visibility.Hidden;
                var startup = new Startup();       // the options window
                startup.Visibility = Visibility.Visible;
            }
            else
            {
                var displaySoln = new DisplaySoln();  // the main solution grid
                displaySoln.Visibility = Visibility.Visible;
            }
        }

        #endregion

        private static void initialiseAllCollections()
        {
            Collections.SelectedBoxes.Clear();
            Collections.GridCells.Clear();
            Collections.TextBoxes.Clear();
            Collections.SumBoxes.Clear();
            Collections.DeletedBoxes.Clear();
            Collections.SolutionOrder.Clear();
            Collections.GuessOrder.Clear();
            Collections.AwaitingSolutions.Clear();
            Collections.InitialChars.Clear();
            Clear.AllCellsAndShapes();
            Collections.Lines.Clear();
            // Emptying Diagnostic.Output also makes the next TimingRoutines.DiagnosticPrint write
            // a new header and zero its running totals.
            Diagnostic.Output.Clear();
        }
    }
}
