/*
 * Window that turns the boxes selected in the puzzle window into shapes: the user sets a sum, a
 * label and a line style, and each Add makes a Sudoku shape when exactly Characters.NumChars boxes
 * are selected, otherwise a Killer shape. The sum is checked against the totals the selected count
 * allows before NewShapeCalcs.AddANewShape stores the shape, and each stored shape is pushed for
 * Undo. The window registers itself as the puzzle window's calling routine while open and releases
 * it on Done, which opens the options menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Sudoku
{
    /// <summary>
    /// Interaction logic for MakeShapes.xaml
    /// </summary>
    public partial class MakeShapes : Window
    {
        /// <summary>
        /// Shapes added in this window, most recent on top, so Undo removes them in reverse order.
        /// </summary>
        private Stack<Shape> shapesAdded = new Stack<Shape>();

        enum status { OK, Error, Retry }

        private StyleOfLine lineType;
        /// <summary>
        /// Also overwritten while existing labels are loaded; makeNewShape reloads it from the
        /// combo box text before use.
        /// </summary>
        private string label;
        /// <summary>
        /// Updated on every edit of ShSum: empty text gives 0, text that does not parse gives -1.
        /// </summary>
        private int sum;

        /// <summary>
        /// Function that creates the window and initializes it's contents
        /// </summary>
        public MakeShapes()
        {
            InitializeComponent();

            // The window is placed against the right edge of the puzzle window, so CA.displaySoln
            // must already exist.
            initialiseWindowPosition();
            labelsForShLabel();     //Shape labels must be unique so we provide a choice
            lineTypeListBox();

            CA.displaySoln.CallingRoutine(this);
        }

        private void initialiseWindowPosition()
        {
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.Top = CA.displaySoln.Top;
            this.Left = CA.displaySoln.Left + CA.displaySoln.ActualWidth;
        }
        private void lineTypeListBox()
        {
            Array ListOfStyles = Enum.GetValues(typeof(StyleOfLine));
            string name;
            ListBoxItem item;

            // Enum values are read as int and turned back into names, one list item per
            // StyleOfLine member; Solid is used until the user picks another.
            foreach (int value in ListOfStyles)
            {
                name = Enum.GetName(typeof(StyleOfLine), value);
                item = new ListBoxItem();
                item.Content = name;

                LineStyle.Items.Add(item);
            }

            lineType = StyleOfLine.Solid;
        }
        private void labelsForShLabel()
        {
            ShLabel.Items.Clear();

            // Preload with existing labels
            foreach (Shape s in Collections.Shapes.Values)
            {
                label = s.Label;
                // Each label is listed once, however many shapes share it.
                if (!ShLabel.Items.Contains(label))
                {
                    ShLabel.Items.Add(label);
                }
            }
        }
        
        private void ShSum_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.sum = Shared.TextToInt(ShSum.Text);
        }
        private void ShAdd_Click(object sender, RoutedEventArgs e)
        {
            checkAndAddShape();
        }
        private void DrawBoundary_Click(object sender, RoutedEventArgs e)
        {
            Shape shape = checkAndAddShape();
            // The perimeter is drawn only when the shape passed the checks and was stored.
            if (shape != null)
            {
                CA.displaySoln.DrawShapePerimeter(shape, lineType);
            }
        }
        
        private Shape checkAndAddShape()
        {
            // Sort out possible formatting problems and if ok then add the new shape
            if (shapeAppearsOK())
            {
                Shape shape = makeNewShape();
                // A null from makeNewShape is taken to mean the shape duplicates one already
                // entered.
                if (shape == null)
                {
                    MessageBox.Show("This shape has already been entered");
                }
                return shape;
            }
            else
            {
                return null;
            }
        }
        private bool shapeAppearsOK()
        {
            string caption = "MakeShapes, Shape input";
            // nSelected must be 1 to NumChars; below a full set, sum must lie between the totals
            // of the first and of the last nSelected entries of Characters.Values, so if those
            // were 1 to 9, three boxes allow 6 to 24.
            int nSelected = Collections.SelectedBoxes.Count;
            
            if (nSelected == 0)
            {
                MessageBox.Show("No Cells selected, please correct", caption);
                return false;
            }
            else if (nSelected > Characters.NumChars)
            {
                MessageBox.Show("Too many Cells selected, please correct", caption);
                return false;
            }

            // Sort out cases where the user has left Sum empty or incorrectly sized.
            if (nSelected == Characters.NumChars)
            {
                // Writing ShSum.Text fires ShSum_TextChanged, which sets sum to the full total
                // before makeNewShape reads it.
                ShSum.Text = Shared.SumValues(0, Characters.NumChars).ToString();
                return true;
            }
            else if (sum < Shared.SumValues(0, nSelected))
            {
                MessageBox.Show("Sum too low for number of Cells selected, please correct", caption);
                return false;
            }
            else if (sum > Shared.SumValues(Characters.NumChars - nSelected, nSelected))
            {
                MessageBox.Show("Sum too high for number of Cells selected, please correct", caption);
                return false;
            }
            else return true;
        }
        private Shape makeNewShape()
        {
            
            label = this.ShLabel.Text;
            int n = Collections.SelectedBoxes.Count;
            ShapeType Type = (n == Characters.NumChars ?
                ShapeType.Sudoku : ShapeType.Killer);
            string[] CellTags = new string[n];
            int iCellTags = 0;
            TextBox TB;

            // The selection is drained from the front and each box turned beige, so it is empty
            // afterwards even when the shape is rejected as a duplicate.
            while (Collections.SelectedBoxes.Count > 0)
            {
                TB = Collections.SelectedBoxes[0];

                Collections.SelectedBoxes.RemoveAt(0);
                TB.Background = Brushes.Beige;

                CellTags[iCellTags++] = TB.Tag.ToString();
            }

            // this changes the Cells so they have the Shape listed in them.            
            Shape shape = NewShapeCalcs.AddANewShape(Type, label, sum, CellTags);
            
            // Only a stored shape is pushed for Undo and has its label offered for reuse.
            if (shape != null)
            {
                // this is how we undo the add.
                shapesAdded.Push(shape);

                // Now add the label to the list of choices.
                addLabelIntoCombox(label);

                // Now enable or disable the Undo button 
                ShUndo.IsEnabled = (shapesAdded.Count > 0);
            }

            return shape;
        }
        private void addLabelIntoCombox(string label)
        {
            if (!ShLabel.Items.Contains(label))
            {
                ShLabel.Items.Add(label);
            }

            // Select the first label.
            ShLabel.Items.MoveCurrentToFirst();
        }

        private void ShUndo_Click(object sender, RoutedEventArgs e)
        {
            // Peek rather than Pop: the shape leaves the stack only when RemoveShape reports
            // success, so a failed removal stays to be tried again.
            Shape shape = shapesAdded.Peek();
            
            // remove shape 
            bool removed = NewShapeCalcs.RemoveShape(shape);

            // take off the stack
            if (removed) shapesAdded.Pop();

            // Now enable or disable the Undo button 
            ShUndo.IsEnabled = (shapesAdded.Count > 0);
        }

        private void ShDone_Click(object sender, RoutedEventArgs e)
        {
            DoneAddingShapes();
        }
        public void DoneAddingShapes()
        {
            // The puzzle window is repainted and its calling routine cleared before this window
            // closes, so it stops treating this window as its caller.
            OptionsMenu options = new OptionsMenu();
            options.Visibility = Visibility.Visible;

            CA.displaySoln.Display();
            CA.displaySoln.CallingRoutine(null);
            this.Close();
        }

       
        private void LineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBoxItem key = (sender as ListBox).SelectedItem as ListBoxItem;
            string name = key.Content.ToString();

            // The item text is the enum name, so parsing it back gives the chosen StyleOfLine.
            lineType = (StyleOfLine)Enum.Parse(typeof(StyleOfLine), name);
        }

    }
}
