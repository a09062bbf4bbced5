/*
 * A small options window that sits against the right edge of the solution window and serves as a
 * hub for the solver's other windows and actions. Buttons that open another window (parameters,
 * shape viewer, shape editor, initial values, cell details) close this menu afterwards, and the
 * shape viewer opens a new menu when it closes. The other buttons act in place on shared static
 * state: saving through InOutUtilities, clearing Collections.Lines, toggling
 * DisplayParms.ShowHints, choosing characters or saving an image, and the menu stays open.
 */
using System.Windows;
using System.Windows.Controls;

namespace Sudoku
{
    /// <summary>
    /// Interaction logic for OptionsMenu.xaml
    /// </summary>
    public partial class OptionsMenu : Window
    {
        #region Private variables
        private int numberToBuild;
        private TextBox ProblemCounter;
        /// <summary>
        /// Nominal height of one menu button; the window height is derived from it.
        /// </summary>
        private int defaultButtonHeight = 25;
        #endregion Private variables

        #region Constructors
        /// <summary>
        /// Opens beside the solution window. Save Solution and Save Image are enabled only when the
        /// problem already has a file name; otherwise only Save As can be used.
        /// </summary>
        public OptionsMenu()
        {
            InitializeComponent();
            initialiseWindowPosition();
            SaveSolution.IsEnabled = ProblemType.FileName != null;
            SaveImage.IsEnabled = ProblemType.FileName != null;
            //Allow one click to get full Solver detail back, because it's hidden by default.
            if (DisplayParms.ShowHints == DisplayMode.Full || DisplayParms.ShowHints == DisplayMode.Working)
            {
                ShowDetail.Content = "Hide Markup";
            }
            else
            {
                ShowDetail.Content = "Show Markup";
            }
        }
        #endregion Constructors

        #region Initialisation
        private void initialiseWindowPosition()
        {
            WindowStartupLocation = WindowStartupLocation.Manual;
            Top = CA.displaySoln.Top;
            // Left is offset by the solution window's rendered ActualWidth, so the menu touches
            // its right edge; for example, Left 100 and ActualWidth 600 place the menu at 700.
            Left = CA.displaySoln.Left + CA.displaySoln.ActualWidth;
            // Twelve buttons at 25 each gives a height of 300.
            Height = 12 * defaultButtonHeight ;
        }
        #endregion Initialisation

        #region Control event handlers
        private void ChangeParms_Click(object sender, RoutedEventArgs e)
        {
            ModifyParms ParmsWindow = new ModifyParms();
            ParmsWindow.Focus();
            ParmsWindow.Visibility = Visibility.Visible;
            // Closing after showing the new window leaves only the chosen window open; getting
            // back to the menu takes a new OptionsMenu.
            this.Close();
        }

        private void DisplayShapes_Click(object sender, RoutedEventArgs e)
        {
            ShowShapes ShowShapesWindow = new ShowShapes();
            ShowShapesWindow.Visibility = Visibility.Visible;
            ShowShapesWindow.Focus();
            this.Close(); // Need to do this to get the shape window called in focus.
        }

        private void ModifyShapes_Click(object sender, RoutedEventArgs e)
        {
            MakeShapes ShapesWindow = new MakeShapes();
            ShapesWindow.Visibility = Visibility.Visible;
            ShapesWindow.Focus();
            this.Close();
        }

        private void InitialValues_Click(object sender, RoutedEventArgs e)
        {
            new InitialValuesForm();
            this.Close();
        }

        private void SaveSolution_Click(object sender, RoutedEventArgs e)
        {
            InOutUtilities save = new InOutUtilities();
            save.SaveAll();
        }

        private void SaveSolutionAs_Click(object sender, RoutedEventArgs e)
        {
            InOutUtilities saveAs = new InOutUtilities();
            saveAs.SaveAllAs();
        }

        private void Inequalities_Click(object sender, RoutedEventArgs e)
        {
        }

        private void CellContent_Click(object sender, RoutedEventArgs e)
        {
            CellDetails infoWindow = new CellDetails();
            infoWindow.ShowCellDetails();
            this.Close();
        }

        private void EraseLines_Click(object sender, RoutedEventArgs e)
        {
            // The stored line collection and the lines already drawn are cleared together, so the
            // two stay in step.
            Collections.Lines.Clear();
            CA.displaySoln.EraseAllLines();
        }

        private void OptionsHide_Click(object sender, RoutedEventArgs e)
        {
                  this.Close();
        }
        #endregion
        private void SaveTemplate_Click(object sender, RoutedEventArgs e)
        {
            InOutUtilities saveTemplate = new InOutUtilities();
            saveTemplate.SaveTemplate();
        }

        /// <summary>
        /// Builds the image name from the problem's path and file name. Everything from the first
        /// ".txt" is cut off, then " Solution" or " Problem" and ".png" are added. For Path "C:\p\"
        /// and FileName "grid.txt" on an unsolved problem this gives "C:\p\grid Problem.png". Path
        /// is joined with no separator, so it needs a trailing one. The button is enabled only when
        /// FileName is set, and this code relies on that.
        /// </summary>
        private void SaveImage_Click(object sender, RoutedEventArgs e)
        {
            // Supply identifiers for image file to save to.
            string ImageFile = ProblemType.Path;
            int dot = ProblemType.FileName.IndexOf(".txt");
            if (dot < 0) dot = ProblemType.FileName.Length;
            ImageFile += ProblemType.FileName.Substring(0, dot);
            if (ProblemType.ProblemSolved)
                ImageFile += " Solution";
            else
                ImageFile += " Problem";
            ImageFile += ".png";
            DisplaySoln.SaveImageOfControl(CA.displaySoln.SolutionSpace, ImageFile);
        }

        private void ShowDetail_Click(object sender, RoutedEventArgs e)
        {
            // Full and Working both count as markup shown. Hiding sets NoHint and showing sets
            // Full, so a Working setting is not restored by this toggle. The solution window is
            // redrawn afterwards to apply the change.
            if (DisplayParms.ShowHints == DisplayMode.Full || DisplayParms.ShowHints == DisplayMode.Working)
            {
                DisplayParms.ShowHints = DisplayMode.NoHint;
                ShowDetail.Content = "Show Markup";
            }
            else
            {
                DisplayParms.ShowHints = DisplayMode.Full;
                ShowDetail.Content = "Hide Markup";
            }
            CA.displaySoln.Display();
        }

        private void ChangeChars_Click(object sender, RoutedEventArgs e)
        {
            ChangeChars charselect = new ChangeChars(Characters.NumChars, "Custom", false);
            charselect.BuildCharacterSet(this);
        }
    }
}
