/*
 * Sets up the main WPF window. It stores itself in CA.mainWindow, loads the first problem on
 * construction, and can load a repeat problem on request. On shutdown it saves problem-type paths
 * to user settings, optionally writes timing diagnostics, then ends the process.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Sudoku
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // Runs before the first problem is initialised, so CA.mainWindow already refers to
            // this window at that point.
            initialiseClasses();
            InitialiseProblem.InitialiseAll(InitialiseMode.FirstProblem);
        }

        public void NewProblem()
        {
              InitialiseProblem.InitialiseAll(InitialiseMode.RepeatProblem);
        }

        private void initialiseClasses()
        {
 
            CA.mainWindow=this;

        }

        public void ShutDown()
        {
            try
            {
                // save settings on exit
                Sudoku.Properties.Settings.Default.HelpFilePath = ProblemType.HelpFileAndPath;
                Sudoku.Properties.Settings.Default.ProblemsFolderPath = ProblemType.Path;
                // HelpFileLoc is stored in settings as its string form.
                Sudoku.Properties.Settings.Default.HelpFileLoc = ProblemType.HelpFileLoc.ToString();
                Sudoku.Properties.Settings.Default.Save();
            }
            catch
            {
                // A failed save only shows a message, and shutdown still goes on to diagnostics
                // and exit.
                MessageBox.Show("Failed to save settings");
            }
            if (ProblemType.SaveDiagnostics)
            {
                TimingRoutines TR =new TimingRoutines();
                TR.SaveDiagnostics();
            }
            // Ends the whole process with exit code 0, so callers must finish any other cleanup
            // before calling this.
            Environment.Exit(0);
        }
    }
}
