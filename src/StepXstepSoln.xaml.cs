/*
 * Runs the step-by-step solver one technique per button press. Each handler calls one Calculate
 * routine, or the killer partition test, and keeps the number of possibilities it eliminated in
 * nPossElim. It then calls storeAndDisplay, which adds that number to the running total, refreshes
 * the counters, labels and highlights, and closes the window once the problem is solved. Solutions
 * found but not yet recorded wait in the shared Collections.AwaitingSolutions queue: Record Next
 * takes its head, Record All takes every entry, and highlighting shows either the head or the
 * whole queue.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Sudoku
{
    /// <summary>
    /// Interaction logic for StepXstepSoln.xaml
    /// </summary>
    public partial class StepXStepSoln : Window
    {
                
        //========================================================================================================
        //      FIELDS
        //========================================================================================================
        #region Fields

        private Calculate calc = new Calculate();
        private InOutUtilities iO = new InOutUtilities();
        private DisplaySoln dS = CA.displaySoln;
        /// <summary>
        /// Created in the constructor only for killer problems and used by CheckPartitions4_Click;
        /// it stays null otherwise.
        /// </summary>
        private KillerRoutines kR = null;

        /// <summary>
        /// nPossElim holds the eliminations of the latest step only. solutionsFound adds it to
        /// totalPossElim on each refresh, so every handler must set it before calling
        /// storeAndDisplay.
        /// </summary>
        private int nPossElim;
        private int totalPossElim;
        private int nSolnsRecorded;

        /// <summary>
        /// False highlights only the head of the awaiting queue, and true highlights every awaiting
        /// cell. It is flipped by ShowAllAwaiting_Click and read on each refresh.
        /// </summary>
        private bool nowShowingHighlights = false;      // What 'highlight' button now displays

        #endregion

        //========================================================================================================
        //      CONSTRUCTORS AND INITIALISATION
        //========================================================================================================
        #region Constructors and Initialisation

        /// <param name="NumElimByPartitions">Number of eliminations from previous step</param>
        public StepXStepSoln(int NumElimByPartitions)
        {
            
            InitializeComponent();
            // Places the window to the right of the solution grid, level with its top, using the
            // grid's current width.
            initialiseWindowPosition();
            Show();

            // partition routines for killer soduku only
            CheckPartitions.IsEnabled = ProblemType.IsKiller;
            if (ProblemType.IsKiller) kR = new KillerRoutines();

            // initialise values
            totalPossElim = 0;
            // The first refresh adds the eliminations from the step before this window opened to
            // the running total.
            nPossElim = NumElimByPartitions;
            storeAndDisplay();

            // Checks the radio button that matches the current hint mode, so the window opens
            // showing the mode already in force.
            switch (DisplayParms.ShowHints)
            {
                case DisplayMode.NoHint: RadioNoHint.IsChecked = true; break;
                case DisplayMode.Hint: RadioHint.IsChecked = true; break;
                case DisplayMode.Full: RadioFull.IsChecked = true; break;
                case DisplayMode.Working: RadioWorking.IsChecked = true; break;
            }
            
        }


        private void initialiseWindowPosition()
        {
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.Top = dS.Top;
            this.Left = dS.Left + dS.ActualWidth;
        }

        private void storeAndDisplay()
        {
            // Counters and labels are refreshed first, then the highlights. The solved check comes
            // last and closes the window after the message.
            solutionsFound();
            if (nowShowingHighlights) highlightAll(); else highlightNext();

            if (ProblemType.ProblemSolved)
            {
                iO.Display_And_Pause("Problem solved");
                this.Close();
            }
        }

        #endregion

        //========================================================================================================
        //      METHODS
        //=========================================================================================================
        #region Methods

        private void SingleLocnInShape_Click(object sender, RoutedEventArgs e)
        {
            // Zeroed because this step records solutions rather than counting eliminations;
            // without it the previous step's count would be added to the total a second time.
            nPossElim = 0;
            nSolnsRecorded = calc.SingleCharInShape();
            storeAndDisplay();
        }

        private void SinglePossibilityInCell_Click(object sender, RoutedEventArgs e)
        {
            nPossElim = 0;
            nSolnsRecorded = calc.SingleCharInCell();
            storeAndDisplay();
        }
       

        private void NPossInNCells_Click(object sender, RoutedEventArgs e)
        {
            nPossElim = calc.NPossInNCells();
            storeAndDisplay();
        }

        private void OverlapShapes_Click(object sender, RoutedEventArgs e)
        {
            nPossElim = calc.OverlappingShapes();
            storeAndDisplay();
        }
        
        private void RecordNext_Click(object sender, RoutedEventArgs e)
        {
            // Returns with nothing changed when the queue is empty; solutionsFound also disables
            // the button then.
            if (Collections.AwaitingSolutions.Count == 0) return;
            // Dequeue removes the head, so the next refresh labels and highlights the following
            // entry. sp.Tag names the cell and sp.N is an index into Characters.
            var sp = Collections.AwaitingSolutions.Dequeue();
            var cell = (Cell)Collections.Cells[sp.Tag];
            nPossElim = calc.RecordSolution(cell, sp.N);
            storeAndDisplay();
        }


        /// <summary>
        /// Record all solutions awaiting records - these will be marked as confirmed
        /// </summary>
        private void RecordAll_Click(object sender, RoutedEventArgs e)
        {
            nPossElim = calc.RecordAwaitingSolutions();
            nSolnsRecorded = calc.NewSolutionsFound;
            storeAndDisplay();
        }

        private void makeButtonLabels()
        {
            if (Collections.AwaitingSolutions.Count() > 0)
            {
                var sp = Collections.AwaitingSolutions.Peek();
                int r, c;

                Shared.UnpackCellTag(sp.Tag, out r, out c);
                // Row and column are shown 1-based, so an unpacked row 0, column 8 is labelled Row
                // 1, Col 9. The value is added only when hints are on, and sp.N = 4 shows as "5"
                // with the default characters.
                RecordNextText.Text = string.Format("Record next Solution, Row {0}, Col {1}", (r + 1).ToString(), (c + 1).ToString());
                if (DisplayParms.ShowHints != DisplayMode.NoHint)
                    RecordNextText.Text += string.Format(", Value {0} ", Characters.Chars[sp.N]);
                RecordAllText.Text = string.Format("Record all waiting solutions ({0})",
                                                        (Collections.AwaitingSolutions.Count()).ToString());
            }
            else
            {
                RecordNextText.Text = "No Solution to Record";
                RecordAllText.Text = "Record all waiting solutions / None";
            }
        }

        private void solutionsFound()
        {
            makeButtonLabels();

            // Enable / Disable the 'Show' button, and display the next solution awaiting
            if (Collections.AwaitingSolutions.Count() > 0)
            {
                ShowAllAwaiting.IsEnabled = true;
                RecordNext.IsEnabled = true;
                RecordAll.IsEnabled = true;
            }
            else
            {
                ShowAllAwaiting.IsEnabled = false;
                RecordNext.IsEnabled = false;
                RecordAll.IsEnabled = false;
            }

            // Calculate the number of unsolved cells, and the number of possibilities
            // remaining in unsolved cells
            PossRemoved.Text = nPossElim.ToString();
            totalPossElim += nPossElim;
            TotPossRemoved.Text = totalPossElim.ToString();
            // Counts each cell as starting with NumChars possibilities and ending with one. For
            // example, 81 cells with 9 characters give 81 × 8 = 648 removable possibilities, so
            // after 100 eliminations this shows 548.
            TotPossRemaining.Text = (
                                    (Collections.Cells.Count * (Characters.NumChars - 1)) - totalPossElim
                                    ).ToString();
            CellsSolved.Text = Cell.NumSolvedCells.ToString();
            CellsUnsolved.Text = (Collections.Cells.Count - Cell.NumSolvedCells).ToString();
        }

        private void CheckPartitions4_Click(object sender, RoutedEventArgs e)
        {
            // kR is set only for killer problems, and this handler relies on that.
            nPossElim = kR.TestAllPossibilities();
            storeAndDisplay();
        }

        private void ShowAllAwaiting_Click(object sender, RoutedEventArgs e)
        {
            // Toggles between the two highlight modes; the button text names the mode that the
            // next press will switch to.
            if (nowShowingHighlights) 
            {
                highlightNext();
                nowShowingHighlights = false;
                this.ShowAllAwaitingText.Text = "Highlight all awaiting solutions";
            }
            else
            {
                highlightAll();
                nowShowingHighlights = true;
                this.ShowAllAwaitingText.Text = "Highlight next solution only";
            }
        }

        private void highlightAll()
        {
            // Copies the tags in queue order into an array sized to the current count, leaving the
            // queue itself unchanged.
            string[] cells = new string[Collections.AwaitingSolutions.Count()];

            int ndx = 0;
            foreach (var sp in Collections.AwaitingSolutions)
            {
                cells[ndx++] = sp.Tag;
            }
            dS.Display(cells);
        }

        private void highlightNext()
        {
            string cell = (Collections.AwaitingSolutions.Count > 0) ? Collections.AwaitingSolutions.Peek().Tag : "";
            dS.Display(cell);
        }

        private void TipSelection(object sender, RoutedEventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            // The radio button's Tag text is parsed case-insensitively as a DisplayMode name.
            // Labels and highlights are then redrawn because the value shown on Record Next
            // depends on the hint mode.
            DisplayParms.ShowHints = (DisplayMode)Enum.Parse(typeof(DisplayMode), radio.Tag.ToString(), true);
            makeButtonLabels();
            if (nowShowingHighlights) highlightAll(); else highlightNext();
        }

        #endregion
    }
}
