/*
 * A WPF window for setting up the puzzle grid's shape: the user types row and column counts,
 * starts a grid, adds or removes rows, columns or selected cells, then commits the layout. Each
 * button forwards to the shared DisplaySoln instance taken from CA.displaySoln. Counts live in the
 * static ProblemType, and selections and deletions live in Collections. GoGeom stays disabled
 * until StartGrid has built the initial array.
 */
using System.Windows;
using System.Windows.Controls;

namespace Sudoku
{
    /// <summary>
    /// Interaction logic for Geom.xaml
    /// </summary>
    public partial class Geom : Window
    {
        DisplaySoln dS;
        public Geom()
        {
            // dS must be assigned before initialiseWindowPosition, which reads its Top and Left.
            dS = CA.displaySoln;
            InitializeComponent();
            initialiseWindowPosition();
            checkControlVisibility();
            // Setting Text raises defRows_TextChanged, which writes the parsed value back into
            // ProblemType.NumRows.
            defRows.Text = ProblemType.NumRows.ToString();
            defCols.Text = ProblemType.NumCols.ToString();
            GoGeom.IsEnabled = false;
            // Registers this window with dS; GoGeom_Click later passes null to unregister it.
            dS.CallingRoutine(this);
        }
        public void GeomControlsVisibility()
        {
            checkControlVisibility();
        }
        private void initialiseWindowPosition()
        {
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.Top = dS.Top;
            // Opens 150 pixels to the left of the display window, aligned with its top.
            this.Left = dS.Left - 150;
        }
        private void checkControlVisibility()
        {
            AddRow.IsEnabled = (ProblemType.NumRows > 0);
            AddCol.IsEnabled = (ProblemType.NumCols > 0);
            // Delete buttons keep at least one row and column; for example, NumRows of 1 disables
            // DeleteRow.
            DeleteRow.IsEnabled = (ProblemType.NumRows > 1);
            DeleteCol.IsEnabled = (ProblemType.NumCols > 1);
            DeleteCells.IsEnabled = (Collections.SelectedBoxes.Count > 0);
            UndoDelete.IsEnabled = (Collections.DeletedBoxes.Count > 0);
            defRows.Text = ProblemType.NumRows.ToString();
            defCols.Text = ProblemType.NumCols.ToString();
        }



        private void StartGrid_Click(object sender, RoutedEventArgs e)
        {
            dS.BuildInitialArray(ProblemType.NumRows, ProblemType.NumCols);
            GoGeom.IsEnabled = true;
        }

        private void AddRow_Click(object sender, RoutedEventArgs e)
        {
            dS.AddRowOfBoxes();
        }

        private void AddCol_Click(object sender, RoutedEventArgs e)
        {
            dS.AddColOfBoxes();
        }
        private void DeleteRow_Click(object sender, RoutedEventArgs e)
        {
            // Emptying DeletedBoxes first means earlier cell deletions can no longer be undone.
            Collections.DeletedBoxes.Clear();
            dS.DeleteLastRow();
        }

        private void DeleteCol_Click(object sender, RoutedEventArgs e)
        {
            Collections.DeletedBoxes.Clear();
            dS.DeleteLastCol();
        }
        private void DeleteCells_Click(object sender, RoutedEventArgs e)
        {
            dS.DeleteCells();
            // The selection is cleared only after DeleteCells has used it, then the grid is
            // redrawn.
            Collections.SelectedBoxes.Clear();
            dS.Display();
        }

        private void UndoDelete_Click(object sender, RoutedEventArgs e)
        {
            dS.UnDeleteCell();
        }
        private void GoGeom_Click(object sender, RoutedEventArgs e)
        {
            dS.CreateCellClassForEachGridCell();
            dS.CallingRoutine(null);
            dS.ClearSolnGrid();
            dS.ResizeAll();
            this.Close();
        }


        private void defRows_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every edit, so NumRows tracks the box as the user types.
            ProblemType.NumRows = Shared.TextToInt(defRows.Text);
        }
        private void defCols_TextChanged(object sender, TextChangedEventArgs e)
        {
            ProblemType.NumCols = Shared.TextToInt(defCols.Text);
        }
    }
}
