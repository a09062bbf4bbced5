/*
 * Shows, in a window, what is known about one selected Sudoku cell: its position, whether it is
 * solved, which character indices are still possible, and each shape that contains it along with
 * that shape's cell tags. The constructor shows the window and registers it with CA.displaySoln
 * through CallingRoutine. closeDown passes null to undo that registration and then opens a new
 * OptionsMenu. ShowCellDetails puts up a prompt for selecting cells, and ShowCell then reads the
 * first entry of Collections.SelectedBoxes, so a box must be selected first. Every view is built
 * by emptying CellDetailPanel and appending text blocks and one button.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Sudoku
{
    /// <summary>
    /// Interaction logic for CellDetails.xaml
    /// </summary>
    public partial class CellDetails : Window
    {
        public CellDetails()
        {
            InitializeComponent();
            // The window is shown before it is registered, so it is already on screen when
            // CA.displaySoln starts treating it as the calling routine.
            Show();
            this.Visibility = Visibility.Visible;

            CA.displaySoln.CallingRoutine(this);
        }
        public void ShowCellDetails()
        {
            removeOldDetails(); // Removes all possibility and shape details

            CA.displaySoln.DeselectBoxes(); // Removes any selected Boxes

            string label = "Select Cell(s) and press 'OK'";

            // Only a prompt and the Done button are shown here; the cell's contents appear once
            // ShowCell is called.
            addTextBlock(label, TextAlignment.Center, FontWeights.Bold);
            addButtons();

        }
        
        private void removeOldDetails()
        {
            // Removing index 0 until Count is zero empties the panel, so each view starts from
            // nothing instead of adding to the previous one.
            while (CellDetailPanel.Children.Count > 0)
            {
                CellDetailPanel.Children.RemoveAt(0);
            }
        }

        public void ShowCell()
        {
            // Only the first selected box is shown, so Collections.SelectedBoxes must hold at
            // least one entry.
            showIndividualCell(0);
        }
        private void showIndividualCell(int cellIndex)
        {
            TextBox selectedBox = Collections.SelectedBoxes[cellIndex];
            // The box's Tag string is the key that finds its Cell in Collections.Cells, and it is
            // also the text that UnpackCellTag decodes below.
            Cell selectedCell = (Cell)Collections.Cells[selectedBox.Tag.ToString()];

            removeOldDetails();

            // Details about contents of Cell         
            string label;

            // Details about row and column and status
            int i = 0, j = 0;
            Shared.UnpackCellTag(selectedBox.Tag.ToString(), out i, out j);
            // UnpackCellTag returns zero-based i and j, which are shown one-based, so row index 0
            // appears as 1.
            label = String.Format("Contents of Cell {0} at ({1},{2})", selectedBox.Tag, i + 1, j + 1);
            addTextBlock(label, TextAlignment.Left, FontWeights.Bold);

            // A solved cell reports only that fact, while an unsolved one reports its
            // NumPossibilities count; the table below still lists every index the cell marks true.
            label = selectedCell.Solved ? "Cell is Solved" :
                                 String.Format("{0} remaining possibilities", selectedCell.NumPossibilities);
            addTextBlock(label, TextAlignment.Left, FontWeights.Bold);

            // Details about remaining possibilities
            addTextBlock(String.Format("{0,8}{1,8}{2,8}", "Index", "Value", "Char"), TextAlignment.Left, FontWeights.Bold);

            for (int r = 0; r < Characters.NumChars; r++)
            {
                // selectedCell[r] is true for each character index r that is still possible, and
                // each such index gets a row with its index, its value and its character.
                if (selectedCell[r])
                {
                    label = String.Format("{0,10}{1,10}{2,10}", r, Characters.Values[r], Characters.Chars[r]);
                    addTextBlock(label, TextAlignment.Left, FontWeights.Normal);
                }
            }

            // Details about shapes in which selected cell is a member 

            addTextBlock("Shapes containing this Cell", TextAlignment.Left, FontWeights.Bold);
            
            for (int k = 0; k < selectedCell.NumShapes; k++)
            {
                // ShapeNums holds the keys, in Collections.Shapes, of the shapes that contain this
                // cell. Each shape gets a bold line with its number, type, sum and size, then a
                // line listing its cell tags.
                int shapeNum = selectedCell.ShapeNums[k];
                Shape theShape = (Shape) Collections.Shapes[shapeNum];
                label = "{0}, {1}, {2}, {3}";
                label = String.Format(label, theShape.Num, theShape.Type, theShape.Sum, theShape.Size);	
		        addTextBlock(label, TextAlignment.Left, FontWeights.Bold);

                label = "";

                foreach (String s in theShape.CellTags)
                {
                    label += String.Format(", {0}", s);
                }

                // Each tag was added with a leading ", ", so dropping the first two characters
                // leaves a plain list: tags A and B build ", A, B" and show as "A, B".
                label = label.Substring(2);

                addTextBlock(label, TextAlignment.Left, FontWeights.Normal);
            }
            addButtons();
        }
        private void addButtons()
        {
            Button nextButton = new Button();
            nextButton.Content = "Done showing Cell content";

            // This single button is the only way out of the view, and it routes through closeDown.
            nextButton.Click += new RoutedEventHandler(done_Click);

            CellDetailPanel.Children.Add(nextButton);
        }
        private void addTextBlock(string text, TextAlignment alignment, FontWeight weight)
        {
            TextBlock details_Tb = new TextBlock();

            details_Tb.Text = text;
            details_Tb.FontWeight = weight;
            details_Tb.TextWrapping = TextWrapping.Wrap;
            details_Tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            details_Tb.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            details_Tb.TextAlignment = alignment;

            CellDetailPanel.Children.Add(details_Tb);
        }
        void done_Click(object sender, RoutedEventArgs e)
        {
            closeDown();
        }
        private void closeDown()
        {
            // Clearing the selections and passing null to CallingRoutine undoes what the
            // constructor set up, so the display stops reporting to this window before it closes.
            CA.displaySoln.DeselectBoxes();
            CA.displaySoln.CallingRoutine(null);

            // A fresh OptionsMenu is made visible so that control returns to the options screen
            // once this window is gone.
            OptionsMenu om = new OptionsMenu();
            om.Visibility = Visibility.Visible;

            Close();
        }
    }
}
