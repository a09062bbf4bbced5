using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

// This is the form that defines the first step in the stepwise process

namespace Sudoku
{
    public partial class StepwiseSoln : Window
    {
        Calculate calc = new Calculate();
        /// <summary>
        /// Stays null unless the problem is Killer; only the Killer branch of autoSetup and the
        /// Killer buttons, which are shown only when IsKiller is true, use it.
        /// </summary>
        CreateSuperShapes cSS = null;
        KillerRoutines kR = null;
        /// <summary>
        /// Running count of eliminations across every setup step; it is handed on to StepXStepSoln.
        /// </summary>
        int nPossElim = 0;
        int nSolns = 0;
        int totalSolns = 0;
 
        public StepwiseSoln()
        {
            this.InitializeComponent();
            initialiseWindowPosition();
            // Only set up the fields for Killer Sudoku if that's the current problem
            if (ProblemType.IsKiller)
            {
                cSS = new CreateSuperShapes();
                kR = new KillerRoutines(); 
            }
        }

        /// <summary>
        /// Clearing solution details and any Super or Created shapes first means a repeated run
        /// starts from the same state and does not build on shapes left by an earlier one.
        /// </summary>
        public void StartStepwise()
        {
            // Ensures we start the Stepwise Solution with the cells in a known state
            calc.ClearSolutionDetailsForCells();
            deleteSuperAndCreatedShapes();
            // this method either sets the "Killer" routines to work automatically 
            // or switches on the user form. If this is not a Killer Sudoku it 
            // will go through to set up for a standard Sudoku
            if (ProblemType.AutoSetup)
                autoSetup();
            else
                preparePanel();
        }

        /// <summary>
        /// The order is fixed. Super shapes and the created shapes made from them are built, the
        /// super shapes are cleared, partitions are created, created shapes and cages are checked,
        /// and only then are initial characters entered. The standard path passes true to
        /// EnterInitialChars and the Killer path passes false.
        /// </summary>
        private void autoSetup()
        {
            // Killer is applied by building partitions and checking for cells which can only
            // take characters in that partition
            nPossElim = 0;
            if (ProblemType.IsKiller)
            {
                cSS.BuildSuperShapes();
                cSS.BuildCreatedShapes();
                Clear.Shapes(ShapeType.Super);
                kR.CreatePartitions();
                nPossElim = kR.CheckCreatedShapes();
                nPossElim += kR.CheckAllCellsAgainstPartitions();
                // We enter the initial characters after we have calculated the solutions
                // for the Killer problems.
                if (Collections.InitialChars.Count > 0)
                {
                    // Eliminations from the initial characters add to the partition eliminations.
                    nPossElim += calc.EnterInitialChars(false);
                }
            }
            else
            {
                // If we are not in Killer mode we can apply the solutions initially
                if (Collections.InitialChars.Count > 0)
                {
                    nPossElim += calc.EnterInitialChars(true);
                }
            }
            //  We are either in standard Sudoku mode, or we have finished 
            //  the mechanical setting up for Killer Sudoku
            startStepXStep();
        }

        /// <summary>
        /// Places the window against the right edge of the solution display. For example, a display
        /// at Left 100 with ActualWidth 500 puts this window at Left 600. ActualWidth is only set
        /// once the display has been laid out.
        /// </summary>
        private void initialiseWindowPosition()
        {
            // The form is positioned to the right of the solution display
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.Top = CA.displaySoln.Top;
            this.Left = CA.displaySoln.Left + CA.displaySoln.ActualWidth;
            this.Visibility = Visibility.Visible;
         }

        /// <summary>
        /// For Killer, the setup buttons are enabled one at a time: BuildSS, then BuildCS, then
        /// RemoveSS and PartitionKS, then ApplyInitial or continue. Every count box starts at "0".
        /// </summary>
        private void preparePanel()
        {
            if (ProblemType.IsKiller)
            {
                KillerPrepParms.Visibility = Visibility.Visible;
                MaxSSSize.Text = ProblemType.MaxSuperShape.ToString();
                MaxCSSize.Text = ProblemType.MaxCreatedShape.ToString();
                // Setting IsChecked raises SSSelector_Checked, which writes the same value back to
                // ProblemType.SuperShapeCalc.
                switch (ProblemType.SuperShapeCalc)
                { 
                    case SuperShapeCalcType.Auto:
                        Automatic.IsChecked = true; break;
                    case SuperShapeCalcType.AutoFor9X9:
                        AutoFor9X9.IsChecked = true; break;
                    case SuperShapeCalcType.Manual:
                        Manual.IsChecked = true; break;
                }
                BuildSS.Visibility = Visibility.Visible;
                BuildCS.Visibility = Visibility.Visible;
                RemoveSS.Visibility = Visibility.Visible;
                PartitionKS.Visibility = Visibility.Visible;
                BSSLabel1.Visibility = Visibility.Visible;
                BSSLabel1.Visibility = Visibility.Visible;
                BCSElims.Visibility = Visibility.Visible;
                BCSElims.Text = "0";
                RemoveSSLabel1.Visibility = Visibility.Visible;
                PartitionElims.Visibility = Visibility.Visible;
                PartitionElims.Text = "0";
                BSSLabel2.Visibility = Visibility.Visible;
                BCSSolns.Visibility = Visibility.Visible;
                BCSSolns.Text = "0";
                RemoveSSLabel2.Visibility = Visibility.Visible;
                PartitionSolns.Visibility = Visibility.Visible;
                PartitionSolns.Text = "0";
                // Make it easier for the user to proceed with the mechanical setting up
                BuildSS.IsEnabled = true;
                BuildCS.IsEnabled = false;
                RemoveSS.IsEnabled = false;
                PartitionKS.IsEnabled = false;               
            }
            else
            {
                KillerPrepParms.Visibility = Visibility.Hidden;
                BuildSS.Visibility = Visibility.Hidden;
                BuildCS.Visibility = Visibility.Hidden;
                RemoveSS.Visibility = Visibility.Hidden;
                PartitionKS.Visibility = Visibility.Hidden;
                BSSLabel1.Visibility = Visibility.Hidden;
                BCSElims.Visibility = Visibility.Hidden;
                RemoveSSLabel1.Visibility = Visibility.Hidden;
                PartitionElims.Visibility = Visibility.Hidden;
                BSSLabel2.Visibility = Visibility.Hidden;
                BCSSolns.Visibility = Visibility.Hidden;
                RemoveSSLabel2.Visibility = Visibility.Hidden;
                PartitionSolns.Visibility = Visibility.Hidden;
            }
            // Ensure these items are ready to go before we have checked for
            // initial characters
            ContStepwise.IsEnabled = false;
            AutoSoln.IsEnabled = false;
            if (Collections.InitialChars.Count() > 0)
            {
                ApplyInitial.Visibility = Visibility.Visible;
                InitialCharElims.Visibility = Visibility.Visible;
                InitialCharElims.Text = "0";
                InitialCharSolns.Visibility = Visibility.Visible;
                InitialCharSolns.Text = "0";
                // Make it easier for the user to proceed with the mechanical setting up
                if (!ProblemType.IsKiller)
                    ApplyInitial.IsEnabled = true;
             }
            else
            {
                ApplyInitial.Visibility = Visibility.Hidden;
                InitialCharElims.Visibility = Visibility.Hidden;
                InitialCharSolns.Visibility = Visibility.Hidden;
                // A standard problem with no initial characters has nothing to set up.
                if (!ProblemType.IsKiller)
                {
                    ContStepwise.IsEnabled = true;
                    AutoSoln.IsEnabled = true;
                }
            }
            displaySoln();
        }
        private void displaySoln()
        {
            CA.displaySoln.Display();
        }
        private void deleteSuperAndCreatedShapes()
        {
            Clear.Shapes(ShapeType.Created);
            Clear.Shapes(ShapeType.Super);
        }

        private void SSSelector_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton clicked = (RadioButton)sender;
            // Each Tag must spell a SuperShapeCalcType name exactly ("Auto", "AutoFor9X9",
            // "Manual"), otherwise Enum.Parse throws.
            ProblemType.SuperShapeCalc = (SuperShapeCalcType)Enum.Parse(typeof(SuperShapeCalcType), clicked.Tag.ToString());
        }
        
        /// <summary>
        /// This window closes first, overlapping shapes are stored, and the next window receives
        /// the total eliminations.
        /// </summary>
        private void startStepXStep()
        {
            // We are finished with this form
            Close();
            // Make sure we know what overlapping shapes let us explore
            calc.StoreOverlappingShapes();
            // Set up to continue with Step X Step
            StepXStepSoln stepXStepSoln = new StepXStepSoln(nPossElim);
            stepXStepSoln.Visibility = Visibility.Visible;
        }

        private void BuildSS_Click(object sender, RoutedEventArgs e)
        {
            // Created shapes can only be built after Super shapes.
            BuildSS.IsEnabled = false;
            BuildCS.IsEnabled = true;
            cSS.BuildSuperShapes();
            displaySoln();
        }
        private void BuildCS_Click(object sender, RoutedEventArgs e)
        {
            BuildCS.IsEnabled = false;
            RemoveSS.IsEnabled = true;
            PartitionKS.IsEnabled = true;
            cSS.BuildCreatedShapes();
            // Only Created shapes flagged NoRepeatSolns are partitioned, and this happens before
            // CheckCreatedShapes runs.
            foreach (Shape s in Collections.Shapes.Values)
            {
                if (s.Type == ShapeType.Created)
                    if (s.NoRepeatSolns)
                        s.Partition();
            }
            int temp = kR.CheckCreatedShapes();
            // Counts cells left with a single character. Those are recorded only when there is at
            // least one, and any eliminations from recording them join this step's count.
            nSolns = calc.SingleCharInCell();
            if (nSolns > 0)
            {
                temp += calc.RecordAwaitingSolutions();
            }
            BCSElims.Text = temp.ToString();
            BCSSolns.Text = nSolns.ToString();
            // The per-step counts go to the text boxes, and the running totals carry them forward.
            nPossElim += temp;
            totalSolns += nSolns;
            displaySoln();
        }
        private void RemoveSS_Click(object sender, RoutedEventArgs e)
        {
            RemoveSS.IsEnabled = false;
            Clear.Shapes(ShapeType.Super);
         }
        private void PartitionKS_Click(object sender, RoutedEventArgs e)
        {
            // The next button depends on initial characters. With none, solving can start now;
            // otherwise ApplyInitial must run first.
            PartitionKS.IsEnabled = false;
            // Continue if no initial characters, otherwise switch on
            // Apply Initial button
            if (Collections.InitialChars.Count() == 0)
            {
                ContStepwise.IsEnabled = true;
                AutoSoln.IsEnabled = true;
            }
            else
            {
                ApplyInitial.IsEnabled = true;
            }
            
            kR.CreatePartitions();
            int temp = kR.CheckAllCellsAgainstPartitions();
            nSolns = calc.SingleCharInCell();
            if (nSolns > 0)
            {
                temp += calc.RecordAwaitingSolutions();
            }
            PartitionElims.Text = temp.ToString();
            PartitionSolns.Text = nSolns.ToString();
            nPossElim += temp;
            totalSolns += nSolns;
            displaySoln();
        }
        private void ApplyInitial_Click(object sender, RoutedEventArgs e)
        {
            ApplyInitial.IsEnabled = false;
            ContStepwise.IsEnabled = true;
            AutoSoln.IsEnabled = true;
            // Solutions from initial characters are the change in solved cells, e.g. 20 before and
            // 27 after gives 7. totalSolns takes the absolute count, not a sum.
            int original = Cell.NumSolvedCells;
            int temp = calc.EnterInitialChars(false);
            InitialCharElims.Text = temp.ToString();
            InitialCharSolns.Text = (Cell.NumSolvedCells - original).ToString();
            nPossElim += temp;
            totalSolns = Cell.NumSolvedCells;
            displaySoln();
        }
        private void MaxSSSize_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Fires on every keystroke and also when preparePanel fills the box.
            ProblemType.MaxSuperShape = Shared.TextToInt(MaxSSSize.Text);
        }

        private void MaxCSSize_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            ProblemType.MaxCreatedShape = Shared.TextToInt(MaxCSSize.Text);
        }
 
        private void ContStepwise_Click(object sender, RoutedEventArgs e)
        {
            startStepXStep();
        }

        private void AutoSoln_Click(object sender, RoutedEventArgs e)
        {
            // The window closes before the full solve starts.
            Close();
            calc.Solve(SolveMode.AfterStepwiseSetup);
        }
        private void Quit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
