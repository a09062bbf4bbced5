/*
 * Times individual solver routines and builds a text table in Diagnostic.Output. StartStopWatch is
 * called before a routine, and DiagnosticPrint then stops the stopwatch, appends one row with the
 * elapsed time, eliminations and solutions, and adds them to running totals. EndDiagnosticPrint
 * appends a totals row. All state is static, so every instance shares one stopwatch and one set of
 * totals. Whenever Output is empty, the next row is preceded by a new header and the totals
 * restart.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.IO;

namespace Sudoku
{
    public class TimingRoutines
    {
        private static Stopwatch stopWatch = new Stopwatch();
        private static TimeSpan totalTime = TimeSpan.Zero;
        private static int totalEliminations = 0;
        private static int totalSolutions = 0;

        public void DiagnosticPrint(string routine, int eliminations, int solutions)
        {
            stopWatch.Stop();
            if (Diagnostic.Output.Count() == 0)
            {
                totalTime = TimeSpan.Zero;
                totalEliminations = 0;
                totalSolutions = 0;
                Diagnostic.Output.Add("**********************************************************************");
                Diagnostic.Output.Add("**********************************************************************");
                string str = DateTime.Now.ToString() + " Using File " + ProblemType.FileName;
                Diagnostic.Output.Add(str);
                str = string.Format("{0,-30}{1,15}{2,15}{3,15}", "Routine", "Time", "Eliminations", "Solutions");
                Diagnostic.Output.Add(str);
            }
            TimeSpan ts = stopWatch.Elapsed;
            // (Ticks + 5) / 10 turns 100 ns ticks into rounded microseconds, and modulo 1000 keeps
            // those below a whole millisecond. For example, 12,345,678 ticks is 1,234,568 µs,
            // printed as 01.234 568.
            int ms = Shared.Mod((int)((ts.Ticks + 5) / 10), 1000);
            string s = string.Format("{0,-30}     {1:00}.{2:000} {3:000}{4,15}{5,15}", 
                                     routine, ts.Seconds, ts.Milliseconds, ms, eliminations, solutions);
            Diagnostic.Output.Add(s);
            totalTime += ts;
            totalSolutions += solutions;
            totalEliminations += eliminations;
        }

        public void EndDiagnosticPrint()
        {
            // There is nothing to total when no row was printed. The totals row puts 0 in the
            // microsecond column.
            if (Diagnostic.Output.Count() == 0) return;
            string s = string.Format("{0,-30}     {1:00}.{2:000} {3:000}{4,15}{5,15}",
                                     "Totals", totalTime.Seconds, totalTime.Milliseconds, 0, totalEliminations, totalSolutions);
            Diagnostic.Output.Add(s);
        }

        public void SaveDiagnostics()
        {
            // Writes the lines of Diagnostic.FullHistory, not Output, to the chosen text file.
            // Past this check, Output is cleared whether or not the user saves.
            if (Diagnostic.FullHistory.Count() == 0) return;
            System.IO.StreamWriter fOutw = null;
            System.IO.Stream fOut = null;
            MessageBoxButton button = MessageBoxButton.YesNo;
            MessageBoxResult result = System.Windows.MessageBox.Show("Save diagnostic output ?", "Exiting Sudoku Solver", button);
            if (result == MessageBoxResult.Yes)
            {
                var outputDlg = new System.Windows.Forms.SaveFileDialog();
                outputDlg.InitialDirectory = ProblemType.Path;
                outputDlg.Filter = "txt files (*.txt)|*.txt";
                outputDlg.Title = string.Format("Name of Output File (Input file was {0}", ProblemType.FileName);
                if (outputDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    fOut = outputDlg.OpenFile();
                    fOutw = new System.IO.StreamWriter(fOut);
                    foreach (string str in Diagnostic.FullHistory)
                        fOutw.WriteLine(str);
                    fOutw.Close();
                }
            }
            Diagnostic.Output.Clear();
        }
        /// <summary>
        /// Reset before Start so that each row times only the work done since this call.
        /// </summary>
        public void StartStopWatch() { stopWatch.Reset(); stopWatch.Start(); }
    }
}
