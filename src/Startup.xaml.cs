/*
 * Gives the commands that start work on a problem: opening a file, building a standard 9x9 grid,
 * opening the geometry and options windows, solving, solving a series of files, and exiting. The
 * two check boxes mirror ProblemType.StepByStep and ProblemType.SaveDiagnostics; they are read
 * once in the constructor and written back on each click. Solve reads the StepByStep flag to
 * choose between stepwise and full solving. The window places itself from CA.displaySoln, so that
 * window must exist before this one is built.
 */
using System.IO;
using System.Windows;

namespace Sudoku
{
    /// <summary>
    /// Interaction logic for Startup.xaml, the command window opened with every new problem
    /// </summary>
    public partial class Startup : Window
    {
        public Startup()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that Width is the value loaded from the XAML.
            initialiseWindowPosition();
            StepByStep.IsChecked = ProblemType.StepByStep;
            SaveDiagnostics.IsChecked = ProblemType.SaveDiagnostics;
        }

        private void initialiseWindowPosition()
        {
            // Placed against the left edge of the solution window, which is still hidden.
            WindowStartupLocation = WindowStartupLocation.Manual;
            Top = CA.displaySoln.Top;
            // Subtracting this window's Width puts its right edge at the solution window's left
            // edge.
            Left = CA.displaySoln.Left - Width;
        }

        private void OpenProblem_Click(object sender, RoutedEventArgs e)
        {
            new InOutUtilities().GetFileFromLibrary();
        }

        private void Standard9X9_Click(object sender, RoutedEventArgs e)
        {
            CA.displaySoln.BuildInitialArray(9, 9);
            // The cells are built after the grid array and before the shapes, because adding a
            // shape looks up each of its cells in Collections.Cells.
            CA.displaySoln.CreateCellClassForEachGridCell();
            new BoilerPlateGeometries().Create9X9Shape();
        }

        private void NewGeometry_Click(object sender, RoutedEventArgs e)
        {
            Geom geom = new Geom();
            geom.Visibility = Visibility.Visible;
        }

        private void Options_Click(object sender, RoutedEventArgs e)
        {
            OptionsMenu menu = new OptionsMenu();
            menu.Visibility = Visibility.Visible;
        }

        private void Solve_Click(object sender, RoutedEventArgs e)
        {
            if (ProblemType.StepByStep)
                new StepwiseSoln().StartStepwise();
            else
                new Calculate().Solve(SolveMode.Full);
        }

        private void StepByStep_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true turns an indeterminate state
            // into false.
            ProblemType.StepByStep = (StepByStep.IsChecked == true);
        }

        private void SaveDiagnostics_Click(object sender, RoutedEventArgs e)
        {
            ProblemType.SaveDiagnostics = (SaveDiagnostics.IsChecked == true);
        }

        /// <summary>
        /// Each chosen file is read into a fresh problem, solved without showing the solution, and
        /// saved with its grade; only the first save asks where. Solutions are shown again afterwards.
        /// </summary>
        private void SolveSeries_Click(object sender, RoutedEventArgs e)
        {
            InOutUtilities iO = new InOutUtilities();
            string[] files = iO.GetListOfFilesFromSingleFolder();
            for (int i = 0; i < files.Length; i++)
            {
                InitialiseProblem.InitialiseAll(i == 0 ? InitialiseMode.FirstInSeries : InitialiseMode.ContinueSeries);
                ProblemType.ShowSoln = ShowSolution.DontShow;
                iO.ReadFileFromDisk(files[i]);
                new Calculate().Solve(SolveMode.Full);
                iO.SaveWithDetails("", Path.GetFileNameWithoutExtension(files[i]), "", "", "", i);
            }
            // This line also runs when no files were chosen, because the loop then does not run at
            // all.
            ProblemType.ShowSoln = ShowSolution.Show;
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            CA.mainWindow.ShutDown();
        }
    }
}
