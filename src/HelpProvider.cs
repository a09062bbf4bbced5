/*
 * Lets any WPF element carry a help string and answers the Help command for it. The static
 * constructor registers the attached HelpString property and binds ApplicationCommands.Help for
 * the whole FrameworkElement class, so every element routes the command to CanExecute and
 * Executed. Executed either opens a local compiled help file at the string's keyword, asking the
 * user to find the file if the stored path is missing, or opens a web help page named after the
 * string.
 */
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System;

namespace Sudoku
{
    static class HelpProvider
    {
        public static readonly DependencyProperty HelpStringProperty;

        static HelpProvider()
        {
            HelpStringProperty = DependencyProperty.RegisterAttached("HelpString", typeof(string), typeof(HelpProvider));
            // A class binding covers all FrameworkElement instances, including ones created later,
            // so no element needs a binding of its own.
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(ApplicationCommands.Help, Executed, CanExecute));
        }

        #region handlers
        private static void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            // CanExecute stays false unless a help string is set, so Executed runs only for
            // elements that have one.
            if (GetHelpString(element) != null)
                e.CanExecute = true;
        }

        private static void Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string s = GetHelpString(sender as FrameworkElement);

            // dispatch according to where we are to search for help material
            switch (ProblemType.HelpFileLoc)
            {
                case HelpFileLocation.Local:
                    // Here, we just search for local file
                    string fileWithPath = ProblemType.HelpFileAndPath;
                    if (validateFilePath(ref fileWithPath))
                        {
                        // Storing the accepted path lets later help requests find the file without
                        // prompting again.
                        ProblemType.HelpFileAndPath = fileWithPath;
                        HelpNavigator navigator = HelpNavigator.KeywordIndex;
                        Help.ShowHelp(null, fileWithPath, navigator, s);
                        }
                    break;
                case HelpFileLocation.Web:
                    // Here we search on a web server, assumed linked to Sudoku Solver
                    string webLoc = "http://help.example/sudoku-solver/context-sensitive-help/";
                    // The string is lowercased and added as a path segment, so a help string of
                    // "Shapes" ends the address in "shapes/".
                    webLoc += s.ToLower() + "/";
                    Help.ShowHelp(null, webLoc);
                    break;
            }
        }

        /// <summary>
        /// Returns true with the path unchanged if the file exists. Otherwise the user picks a .chm
        /// file, which is accepted and written to fileAndPath only if its file name is exactly
        /// "Sudoku Help.chm", compared case-sensitively. Cancelling or choosing another name
        /// returns false and leaves the path as it was.
        /// </summary>
        private static bool validateFilePath(ref string fileAndPath)
        {
            if (File.Exists(fileAndPath))
            {
                // File exists so return true
                return true;
            }
            else
            {
                OpenFileDialog open = new OpenFileDialog();
                open.Filter = "help files (*.chm)|*.chm";
                open.FilterIndex = 1;
                open.RestoreDirectory = false;
                open.Title = "Find location of Sudoku Help Files";
                if (open.ShowDialog() == DialogResult.OK)
                {
                    string Path = open.FileName.ToString();
                    // With no backslash LastIndexOf gives -1, so the start is 0 and the whole
                    // string is compared.
                    int startOfFileName = Path.LastIndexOf(@"\") + 1;
                    if (Path.Substring(startOfFileName) == "Sudoku Help.chm")
                    {
                        fileAndPath = Path;
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
        }
        #endregion

        public static string GetHelpString(DependencyObject obj)
        {
            return (string)obj.GetValue(HelpStringProperty);
        }

        public static void SetHelpString(DependencyObject obj, string value)
        {
            obj.SetValue(HelpStringProperty, value);
        }
    }
}
