/*
 * Browses the shapes in Collections.Shapes by type and label and highlights them on the solution
 * window. The type and label lists filter each other: a pick in one refills the other with only
 * the values found among shapes that match it. SelectShape then gathers the matching shape numbers
 * into shapeNos by position. The ShapeNo box holds a position in that list, and changing it or
 * pressing Next calls ShowShape, which highlights the shape and fills the property panel. Further
 * buttons draw perimeters in the chosen line style, list partitions, highlight every match, delete
 * the shown shape or return to the options menu.
 */
using System.Windows; 
using System.Collections;
using System.Windows.Controls;

namespace Sudoku
{
    /// <summary>
    /// Interaction logic for ShowShapes.xaml
    /// </summary>
    public partial class ShowShapes : Window
    {
        #region Private Variables
        /// <summary>
        /// The shape whose details are shown and which the boundary and delete buttons act on.
        /// ShowShape sets it, and so does colourAllSelectedShapes, which leaves it on the last
        /// match.
        /// </summary>
        private Shape selectedShape;
        /// <summary>
        /// Maps a position (0, 1, 2... in the order of Collections.Shapes.Values) to a shape's Num,
        /// which is the key used to look the shape up in Collections.Shapes. SelectShape rebuilds
        /// it.
        /// </summary>
        private SortedList shapeNos = new SortedList();
        /// <summary>
        /// Each filter holds a ShapeType name or a label; "All" turns that filter off.
        /// </summary>
        private string selectedTypeString = "All";
        private string selectedLabelString = "All";
        private string selectedBoundaryString;
        /// <summary>
        /// Line style for drawn perimeters, Solid until the style list is used;
        /// selectedBoundaryString mirrors its name.
        /// </summary>
        private StyleOfLine selectedBoundaryStyle = StyleOfLine.Solid;
        private Button NewKillerShape = new Button();
        private Button StartMake = new Button();
        private bool autoKillerShapeAdd = false;
        #endregion Private Variables

        #region Constructors
        // ********* Constructor***********
        public ShowShapes()
        {
            InitializeComponent();
            initialiseWindowPosition();
            populateSelectionBoxes();

            // The property panel stays hidden until a shape is shown.
            ShowShapeProperties.Visibility = Visibility.Hidden;
            selectedBoundaryString = selectedBoundaryStyle.ToString();
        }
        #endregion Constructors

        #region Initialisation functions
        private void populateSelectionBoxes()
        {
            populateShapeTypeSelectionBox();
            populateShapeLabelSelectionBox();
            populateBoundaryStyleSelectionBox();
        }

        private void initialiseWindowPosition()
        {
            WindowStartupLocation = WindowStartupLocation.Manual;
            Top = CA.displaySoln.Top;
            Left = CA.displaySoln.Left + CA.displaySoln.ActualWidth;
        }

        private void populateShapeTypeSelectionBox()
        {
            // Lists "All" and then each distinct type among shapes that pass the label filter, in
            // order of first appearance. Clearing the items can leave no selection, and the
            // selection handlers ignore that null item.
            ShapeTypeSelector.Items.Clear();
            ShapeTypeSelector.Items.Add("All");
            foreach (Shape s in Collections.Shapes.Values)
            {
                if (selectedLabelString == "All" || s.Label == selectedLabelString)
                {
                    string shapeType = s.Type.ToString();
                    if (!ShapeTypeSelector.Items.Contains(shapeType))
                    {
                        ShapeTypeSelector.Items.Add(shapeType);
                    }
                }
            }
            ShapeTypeSelector.Items.MoveCurrentToFirst();
        }

        private void populateShapeLabelSelectionBox()
        {
            // Works like the type list with the roles swapped: it lists the labels of shapes that
            // pass the type filter.
            ShapeLabelSelector.Items.Clear();
            ShapeLabelSelector.Items.Add("All");
            foreach (Shape s in Collections.Shapes.Values)
            {
                if (selectedTypeString == "All" || s.Type.ToString() == selectedTypeString)
                {
                    string shapeLabel = s.Label;
                    if (!ShapeLabelSelector.Items.Contains(shapeLabel))
                    {
                        ShapeLabelSelector.Items.Add(shapeLabel);
                    }
                }
            }
            ShapeLabelSelector.Items.MoveCurrentToFirst();
        }

        private void populateBoundaryStyleSelectionBox()
        {
            BoundaryStyle.Items.Clear();
            // Names are listed in the order GetValues returns them, sorted by underlying value;
            // the int loop variable relies on StyleOfLine being int-based.
            System.Array values = System.Enum.GetValues(typeof(StyleOfLine));
            string lineButtonText;
            foreach (int i in values)
            {
                lineButtonText = System.Enum.GetName(typeof(StyleOfLine), i);
                BoundaryStyle.Items.Add(lineButtonText);
            }
        }
        #endregion Initialisation functions

        #region Control Event Handlers

        // **** ListBox processors **** 
        private void ShapeTypeSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ShapeTypeSelector.SelectedItem != null)
            {
                selectedTypeString = ShapeTypeSelector.SelectedItem.ToString();
                // Only the other list is refilled, so the list just clicked keeps its items and
                // selection.
                populateShapeLabelSelectionBox();
                SelectShape();
            }
        }

        private void ShapeLabelSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ShapeLabelSelector.SelectedItem != null)
            {
                selectedLabelString = ShapeLabelSelector.SelectedItem.ToString();
                populateShapeTypeSelectionBox();
                SelectShape();
            }
        }

        /// <summary>
        /// The four branches amount to one rule: the type matches or is "All", and the label
        /// matches or is "All". Matches get consecutive keys from counter. For example, with label
        /// "A", type "All" and shapes numbered 4, 7 and 9 labelled A, B and A, shapeNos becomes
        /// {0→4, 1→9}. Navigation controls are enabled only when there is more than one match.
        /// </summary>
        private Shape SelectShape()
        {
            shapeNos.Clear();
            // This local hides the field, so the field is set by ShowShape, not here; the shape
            // returned is the one at position 0.
            Shape selectedShape;
            int counter = 0;

            foreach (Shape s in Collections.Shapes.Values)
            {
                ShapeType type = s.Type;
                string label = s.Label;

                if (selectedTypeString == "All" && selectedLabelString == "All")
                {
                    // Show all shapes....            
                    shapeNos.Add(counter++, s.Num);
                }
                else if (selectedTypeString == type.ToString() && selectedLabelString == "All")
                {
                    shapeNos.Add(counter++, s.Num);
                }
                else if (selectedTypeString == "All" && selectedLabelString == label)
                {
                    shapeNos.Add(counter++, s.Num);
                }
                else if (selectedTypeString == type.ToString() && selectedLabelString == label)
                {
                    shapeNos.Add(counter++, s.Num);
                }
            }
            // Resetting the box to "0" raises TextChanged if it held other text, which also shows
            // the shape. ShowShape is called directly as well, so position 0 is shown even when
            // the text was already "0".
            ShapeNo.Text = "0";
            ShowShape();

            textBlock1.IsEnabled = shapeNos.Count > 1;
            ShapeNo.IsEnabled = shapeNos.Count > 1;
            NextShape.IsEnabled = shapeNos.Count > 1;
            AllShapes.IsEnabled = shapeNos.Count > 1;

            selectedShape = (Shape)Collections.Shapes[shapeNos[0]];
            return selectedShape;
        }

        private void ShapeNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Test for empty box on initialisation
            int validatedInput = Shared.TextToInt(ShapeNo.Text);
            // TextToInt gives -1 for text that is not a number, and that case is ignored. An empty
            // box, as after the reset below, gives 0.
            if (validatedInput == -1) return;
            // A position at or past Count is refused and the box is cleared. The empty box then
            // reads as 0 and re-enters this handler, which shows the first match. For example,
            // with 3 matches, typing 5 brings up "Must be an integer 0 through 2".
            if (!(validatedInput < shapeNos.Count))
            {
                MessageBox.Show(string.Format("Must be an integer 0 through {0}", shapeNos.Count - 1));
                ShapeNo.Text = "";
            }
            else
            {
                ShowShape();
                // Next is enabled only while a later position exists.
                NextShape.IsEnabled = validatedInput + 1 < shapeNos.Count;
            }
        }

        private void NextShape_Click(object sender, RoutedEventArgs e)
        {
            // Setting the text raises TextChanged, which already shows the shape, and ShowShape
            // then runs again. Next is disabled at the last position: with 3 matches, moving to 2
            // gives 2 + 2 > 3 (true), while moving to 1 gives 3 > 3 (false).
            int No = Shared.TextToInt(ShapeNo.Text);
            No++;
            ShapeNo.Text = No.ToString();
            ShowShape();
            if (No + 2 > shapeNos.Count)
            {
                NextShape.IsEnabled = false;
            }
        }

        private void AllShapes_Click(object sender, RoutedEventArgs e)
        {
            colourAllSelectedShapes(false);
        }

        /// <summary>
        /// Clears highlighting, then highlights each match. With sameColour false the position is
        /// passed as the colour index; with true, -2 is passed for every shape. Each pass
        /// overwrites the selectedShape field, so it ends on the last match.
        /// </summary>
        private void colourAllSelectedShapes(bool sameColour)
        {
            DisplaySoln ds = CA.displaySoln;
            ds.RemoveHighlighting();

            // Highlight other shapes....
            for (int i = 0; i < shapeNos.Count; i++)
            {
                selectedShape = (Shape)Collections.Shapes[shapeNos[i]];
                if (sameColour == false)
                    ds.ShowOneShape(selectedShape, i);
                else
                    ds.ShowOneShape(selectedShape, -2);
            }
        }
        private void ShowShape()
        {
            int ShapeNum = Shared.TextToInt(ShapeNo.Text);
            selectedShape = (Shape)Collections.Shapes[shapeNos[ShapeNum]];
            DisplaySoln ds = CA.displaySoln;
            ds.RemoveHighlighting();
            // -1 is the argument used for a single shown shape, unlike the position or -2 passed
            // in colourAllSelectedShapes.
            ds.ShowOneShape(selectedShape, -1);
            ShowShapeProperties.Visibility = Visibility.Visible;
            ShowType.Text = selectedShape.Type.ToString();
            ShowNum.Text = selectedShape.Num.ToString();
            ShowLabel.Text = selectedShape.Label;
            ShowTotInLabel.Text = shapeNos.Count.ToString();
            ShowSize.Text = selectedShape.Size.ToString();
            ShowSum.Text = selectedShape.Sum.ToString();
            Duplicates.Text = selectedShape.NoRepeatSolns ? "No Duplicates" : "Duplicates OK";
            ShapeBoundary.IsEnabled = true;
            SelectionBoundary.IsEnabled = true;
            DeleteShape.IsEnabled = true;
            // Show Part'ns is usable only when the shape has partitions, and its text shows the
            // NPartition count.
            ShowPartitions.IsEnabled = selectedShape.NPartition > 0;
            ShowPartitions.Content = "Show Part'ns (" + selectedShape.NPartition.ToString() + ")";

            // Any partition list left from the previous shape is hidden.
            PartitionList.Visibility = Visibility.Hidden;
        }
        
        /// <summary>
        /// Removes highlighting, redraws and opens a new options menu before closing; this pairs
        /// with the menu's Display Shapes button, which closes the menu.
        /// </summary>
        private void CloseHighlight_Click(object sender, RoutedEventArgs e)
        {
            DisplaySoln ds = CA.displaySoln;
            ds.RemoveHighlighting();
            ds.Display();
            OptionsMenu opts = new OptionsMenu();
            opts.Visibility = Visibility.Visible;

            this.Close();
        }

        private void SelectionBoundary_Click(object sender, RoutedEventArgs e)
        {
            DisplaySoln ds = CA.displaySoln;
           
            // Draws the perimeter of every shape in the current filtered list, not just the shown
            // one, in the chosen style.
            foreach (int num in shapeNos.Values)
            {
                Shape s = (Shape)Collections.Shapes[num];
                ds.DrawShapePerimeter(s, selectedBoundaryStyle);
            }
        }

        private void ShapeBoundary_Click(object sender, RoutedEventArgs e)
        {
            DisplaySoln ds = CA.displaySoln;
            ds.DrawShapePerimeter(selectedShape, selectedBoundaryStyle);
        }

        private void BoundaryStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (BoundaryStyle.SelectedItem == null) return;
            selectedBoundaryString = BoundaryStyle.SelectedItem.ToString();
            // The list items are the enum names themselves, so Parse maps the chosen name back to
            // its value.
            selectedBoundaryStyle = (StyleOfLine)System.Enum.Parse(typeof(StyleOfLine), selectedBoundaryString);
        }

        private void ShowPartitions_Click(object sender, RoutedEventArgs e)
        {
            populatePartitionDisplay();
        }

        private void populatePartitionDisplay()
        {
            // Populate the list box with a heading, then one line for each partition:
            Shape s = selectedShape;
            PartitionList.Visibility = Visibility.Visible;
            PartitionList.Items.Clear();
            // One line per active partition (NActivePartition, which may differ from the
            // NPartition shown on the button). Each line holds Size characters separated by ", ".
            int nPartition = s.NActivePartition;
            int nSize = s.Size;

            for (int i = 0; i < nPartition; i++)
            {
                // Each partition entry is an index into Characters.Values, so the lines show the
                // puzzle's own characters; for a Size 3 row {0, 1, 4}, the line is Values[0],
                // Values[1] and Values[4] joined by ", ".
                string partn = Characters.Values[s.Partitions[i, 0]].ToString();
                for (int j = 1; j < nSize; j++)
                {
                    partn += ", " + Characters.Values[s.Partitions[i, j]];
                }
                PartitionList.Items.Add(partn);
            }
        }

        private void DeleteAllBoundaries_Click(object sender, RoutedEventArgs e)
        {
            // Clears the shared line collection, as the options menu's Erase Lines does, then
            // redraws the solution window.
            Collections.Lines.Clear();
            CA.displaySoln.Display();
        }

        private void DeleteShape_Click(object sender, RoutedEventArgs e)
        {
            // shapeNos is checked before it is rebuilt, so its Count still includes the deleted
            // shape.
            NewShapeCalcs.RemoveShape(selectedShape);
            // Lists are rebuilt from the remaining shapes, and the view returns to the first match
            // of the current filters, or of All when the deleted shape was their only match.
            if (shapeNos.Count == 1) { selectedTypeString = "All"; selectedLabelString = "All"; }
            populateSelectionBoxes();
            SelectShape();
            ShowShape();
        }

        #endregion Control Event Handlers
    }
}
