/*
 * Builds and draws the puzzle window: a WPF grid of square boxes, each a small three-by-three Grid
 * holding a read-only character TextBox and a killer-sum TextBox, all stored by cell tag in the
 * shared Collections lookups. The grid-building methods add and remove boxes and keep
 * ProblemType's row and column counts in step, then repaint and notify the window registered
 * through CallingRoutine. DisplaySolution repaints every box from the Cells, shapes and stored
 * line identifiers, so changes to those collections show only after it runs. Clicks and typed
 * characters edit the shared selection and are passed to the calling window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using System.Drawing.Imaging;


namespace Sudoku
{
    /// <summary>
    /// Interaction logic for Options Menu to be used after solution
    /// </summary>
    public partial class DisplaySoln : Window
    {
        /// <summary>
        /// Stores this window in CA.displaySoln, through which MakeShapes reaches it; the last one
        /// built is the one reached.
        /// </summary>
        public DisplaySoln()
        {
            InitializeComponent();
            CA.displaySoln = this;
        }

        /// <summary>
        /// The fill waits 100 ms on a DispatcherTimer, and Timer_Tick stops the timer on its first
        /// tick, so DisplaySolution runs once.
        /// </summary>
        void DisplaySoln_Loaded(object sender, EventArgs e)
        {
            //Have to delay filling to allow the SolnBox sizes to be calculated - do not know why - it 
            //is not found when using Dispatcher.BeginInvokse and Dispatcher.Delayed does not work at all.
            System.Windows.Threading.DispatcherTimer Timer = new System.Windows.Threading.DispatcherTimer();
            Timer.Tick += new EventHandler(Timer_Tick);
            Timer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            Timer.Start();
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            (sender as System.Windows.Threading.DispatcherTimer).Stop();

            DisplaySolution();
        }                
        
        /// <summary>
        /// Shows the window and repaints it; each argument is a cell tag to draw highlighted, so
        /// Display() with none just refreshes.
        /// </summary>
        public void Display(params object[] parms)
        {
            this.Visibility = System.Windows.Visibility.Visible;

            DisplaySolution(parms);
        }


        #region Grid building

        /// <summary>
        /// Width and height of one grid box.
        /// </summary>
        private const double boxSize = 50;
        /// <summary>
        /// The window told of each change of the selection, or null.
        /// </summary>
        private Window callingRoutine = null;
        /// <summary>
        /// The Line elements this window has added to SolnGrid, kept so EraseAllLines can remove
        /// just them and leave the boxes.
        /// </summary>
        private List<Line> drawnLines = new List<Line>();

        /// <summary>
        /// An empty grid of rows x cols, with no boxes.
        /// </summary>
        public void CreateXYGrid(int rows, int cols)
        {
            // Resets to an empty rows x cols layout; Collections.Cells and Collections.Lines are
            // not cleared, and are brought in line later by CreateCellClassForEachGridCell and by
            // drawLine skipping missing boxes.
            ProblemType.NumRows = rows;
            ProblemType.NumCols = cols;
            drawnLines.Clear();
            SolnGrid.Children.Clear();
            SolnGrid.RowDefinitions.Clear();
            SolnGrid.ColumnDefinitions.Clear();
            for (int r = 0; r < rows; r++)
                SolnGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(boxSize) });
            for (int c = 0; c < cols; c++)
                SolnGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(boxSize) });
            Collections.GridCells.Clear();
            Collections.TextBoxes.Clear();
            Collections.SumBoxes.Clear();
            Collections.SelectedBoxes.Clear();
        }

        /// <summary>
        /// One box: a Grid tagged with the cell tag, holding the character TextBox and the killer sum box.
        /// </summary>
        public void CreateNewGridCell(int row, int col)
        {
            // The same tag keys the outer Grid, both TextBoxes and the Cell, which is how the
            // click and display code find one from another.
            string tag = Shared.CreateCellTag(row, col);
            Grid box = new Grid { Tag = tag, Margin = new Thickness(0.5) };
            TextBox text = new TextBox { Tag = tag, IsReadOnly = true, BorderThickness = new Thickness(0),
                                         TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center };
            // The sum box ignores the mouse, so clicks pass through it to the character box
            // beneath.
            TextBox sum = new TextBox { Tag = tag, IsHitTestVisible = false, BorderThickness = new Thickness(0),
                                        HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };
            text.PreviewMouseLeftButtonDown += box_Click;
            text.PreviewTextInput += box_TextInput;
            // The top and side parts of the box take the colour of its TextBox.
            box.SetBinding(Panel.BackgroundProperty, new Binding("Background") { Source = text });
            // The character box sits in the middle cell of the three-by-three layout set by
            // sizeBox; the sum box spans all nine cells, pinned top-left, so it overlays the
            // corner.
            Grid.SetRow(text, 1);
            Grid.SetColumn(text, 1);
            Grid.SetRowSpan(sum, 3);
            Grid.SetColumnSpan(sum, 3);
            box.Children.Add(text);
            box.Children.Add(sum);
            Grid.SetRow(box, row);
            Grid.SetColumn(box, col);
            SolnGrid.Children.Add(box);
            Collections.GridCells.Add(tag, box);
            Collections.TextBoxes.Add(tag, text);
            Collections.SumBoxes.Add(tag, sum);
            // sizeBox looks the sum box up in Collections.SumBoxes by tag, so it must run after
            // the Add calls above.
            sizeBox(box);
        }

        public void BuildInitialArray(int rows, int cols)
        {
            // No Cell objects are made here, so the boxes show blank until
            // CreateCellClassForEachGridCell has run and the grid is repainted.
            CreateXYGrid(rows, cols);
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    CreateNewGridCell(r, c);
            Display();
        }

        /// <summary>
        /// One Cell per box: new boxes get one, existing ones keep theirs, deleted boxes lose theirs.
        /// </summary>
        public void CreateCellClassForEachGridCell()
        {
            // Only tags without a Cell get a new one, so existing Cells keep their candidates and
            // solutions.
            foreach (string tag in Collections.GridCells.Keys)
            {
                if (!Collections.Cells.ContainsKey(tag)) Collections.Cells.Add(tag, new Cell(tag));
            }
            // The keys are copied to a list first, because removing entries while enumerating the
            // live Keys would throw.
            foreach (string tag in Collections.Cells.Keys.Cast<string>().ToList())
            {
                if (!Collections.GridCells.ContainsKey(tag)) Collections.Cells.Remove(tag);
            }
        }

        public void AddRowOfBoxes()
        {
            // The new row index is the current count: with 9 rows the boxes go into row 9 and
            // NumRows becomes 10.
            int row = SolnGrid.RowDefinitions.Count;
            SolnGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(boxSize) });
            for (int c = 0; c < SolnGrid.ColumnDefinitions.Count; c++) CreateNewGridCell(row, c);
            ProblemType.NumRows = row + 1;
            gridChanged();
        }

        public void AddColOfBoxes()
        {
            int col = SolnGrid.ColumnDefinitions.Count;
            SolnGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(boxSize) });
            for (int r = 0; r < SolnGrid.RowDefinitions.Count; r++) CreateNewGridCell(r, col);
            ProblemType.NumCols = col + 1;
            gridChanged();
        }

        public void DeleteLastRow()
        {
            // With 9 rows, row 8 goes and NumRows becomes 8; boxes already removed by DeleteCells
            // are skipped by removeBox.
            int row = SolnGrid.RowDefinitions.Count - 1;
            for (int c = 0; c < SolnGrid.ColumnDefinitions.Count; c++) removeBox(Shared.CreateCellTag(row, c));
            SolnGrid.RowDefinitions.RemoveAt(row);
            ProblemType.NumRows = row;
            gridChanged();
        }

        public void DeleteLastCol()
        {
            // As DeleteLastRow, but for the highest column.
            int col = SolnGrid.ColumnDefinitions.Count - 1;
            for (int r = 0; r < SolnGrid.RowDefinitions.Count; r++) removeBox(Shared.CreateCellTag(r, col));
            SolnGrid.ColumnDefinitions.RemoveAt(col);
            ProblemType.NumCols = col;
            gridChanged();
        }

        /// <summary>
        /// Each selected box goes, and is remembered in Collections.DeletedBoxes for UnDeleteCell.
        /// </summary>
        public void DeleteCells()
        {
            // Each box is pushed as it is removed, so UnDeleteCell brings them back in reverse
            // order, last deleted first.
            foreach (TextBox box in Collections.SelectedBoxes)
            {
                removeBox(box.Tag.ToString());
                Collections.DeletedBoxes.Push(box);
            }
            gridChanged();
        }

        public void UnDeleteCell()
        {
            int r, c;
            // Only the tag of the popped TextBox is used: a new box is built at that row and
            // column, so nothing of the old box is carried back.
            Shared.UnpackCellTag(Collections.DeletedBoxes.Pop().Tag.ToString(), out r, out c);
            CreateNewGridCell(r, c);
            gridChanged();
        }

        private void removeBox(string tag)
        {
            if (!Collections.GridCells.ContainsKey(tag)) return;   // already deleted
            // The box's entries in Collections.Lines stay, but drawLine skips tags with no grid
            // box, so its sides are no longer drawn.
            SolnGrid.Children.Remove((Grid)Collections.GridCells[tag]);
            Collections.GridCells.Remove(tag);
            Collections.TextBoxes.Remove(tag);
            Collections.SumBoxes.Remove(tag);
        }

        private void gridChanged()
        {
            // The caller is told with no tag, so InitialValuesForm gets no CellsSelected call
            // while the other windows still update.
            DisplaySolution();
            tellCallingRoutine(null);
        }

        /// <summary>
        /// Applies the box percentages and the sum-box size of DisplayParms to one box.
        /// </summary>
        private void sizeBox(Grid box)
        {
            // The rows and columns use star sizing, so the DisplayParms values act as proportions:
            // heights 1, 2 and 1 give the middle row half the box.
            box.RowDefinitions.Clear();
            box.ColumnDefinitions.Clear();
            foreach (double pc in new double[] { DisplayParms.HeightT, DisplayParms.HeightM, DisplayParms.HeightB })
                box.RowDefinitions.Add(new RowDefinition { Height = new GridLength(pc, GridUnitType.Star) });
            foreach (double pc in new double[] { DisplayParms.WidthL, DisplayParms.WidthM, DisplayParms.WidthR })
                box.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(pc, GridUnitType.Star) });
            TextBox sum = (TextBox)Collections.SumBoxes[box.Tag];
            // The sum box size is a percentage of boxSize: SumBoxWidthPC 40 gives 50 * 40 / 100 =
            // 20 units.
            sum.Width = boxSize * DisplayParms.SumBoxWidthPC / 100;
            sum.Height = boxSize * DisplayParms.SumBoxHeightPC / 100;
        }

        /// <summary>
        /// Every DisplayParms value applied to every box, then the grid redrawn.
        /// </summary>
        public void ResizeAll()
        {
            foreach (Grid box in Collections.GridCells.Values) sizeBox(box);
            // The killer sum box takes SumBoxFontSize, Normal and Highlighted boxes the small text
            // size, and every other type the large size.
            foreach (BoxType type in Enum.GetValues(typeof(BoxType)))
            {
                CellFormat cF = Collections.CellFormats[type];
                if (type == BoxType.KillerSum) cF.Size = DisplayParms.SumBoxFontSize;
                else if (type == BoxType.Normal || type == BoxType.Highlighted) cF.Size = DisplayParms.TextBoxSmallFontSize;
                else cF.Size = DisplayParms.TextBoxLargeFontSize;
                // The edited format is stored back under its type, so the change holds even if
                // CellFormat is a value type.
                Collections.CellFormats[type] = cF;
            }
            DisplaySolution();
        }

        #endregion

        #region Display

        /// <summary>
        /// Shows each box's character or markup in the format of its state; the tags passed in are highlighted.
        /// </summary>
        public void DisplaySolution(params object[] highlight)
        {
            // A solved Cell shows its solution character; otherwise, when ShowHints is Full or
            // Working, each candidate n with cell[n] true is appended in index order, so
            // candidates 0, 3 and 5 show Chars[0] + Chars[3] + Chars[5]. A box with no Cell stays
            // blank.
            foreach (string tag in Collections.TextBoxes.Keys)
            {
                TextBox box = (TextBox)Collections.TextBoxes[tag];
                Cell cell = (Cell)Collections.Cells[tag];
                box.Text = "";
                if (cell != null && cell.Solved)
                    box.Text = Characters.Chars[cell.Solution];
                else if (cell != null && (DisplayParms.ShowHints == DisplayMode.Full || DisplayParms.ShowHints == DisplayMode.Working))
                {
                    for (int n = 0; n < Characters.NumChars; n++)
                        if (cell[n]) box.Text += Characters.Chars[n];
                }
                // Being selected, or named in highlight, outranks the state-based type from
                // boxType.
                BoxType type = (Collections.SelectedBoxes.Contains(box) || highlight.Contains(tag)) ? BoxType.Highlighted : boxType(tag);
                formatBox(box, Collections.CellFormats[type]);

                // Every sum box is blanked first, so only the killer shapes handled below show a
                // sum.
                TextBox sum = (TextBox)Collections.SumBoxes[tag];
                sum.Text = "";
                sum.Background = null;
            }
            foreach (Shape s in Collections.Shapes.Values)
            {
                if (s.Type != ShapeType.Killer) continue;
                // Each killer sum goes into the sum box of its shape's top-left cell, lowest row
                // and then lowest column; if two killers share that cell, the later one
                // overwrites.
                TextBox sum = (TextBox)Collections.SumBoxes[Shared.TopLeftCellInShape(s)];
                sum.Text = s.Sum.ToString();
                formatBox(sum, Collections.CellFormats[BoxType.KillerSum]);
            }
            // All lines are erased and rebuilt from Collections.Lines, so added or removed boxes
            // get exactly the current sides.
            EraseAllLines();
            RedrawAllLines();
        }

        private BoxType boxType(string tag)
        {
            // Precedence: an initial value outranks a guess, a guess outranks solved, and anything
            // else is Normal.
            Cell cell = (Cell)Collections.Cells[tag];
            if (Collections.InitialChars.ContainsKey(tag)) return BoxType.InitialValues;
            if (Collections.GuessOrder.Any(g => g.Tag == tag)) return BoxType.Guess;
            if (cell != null && cell.Solved) return BoxType.Solved;
            return BoxType.Normal;
        }

        private void formatBox(TextBox box, CellFormat format)
        {
            box.Foreground = format.Colour;
            box.Background = format.Background;
            box.FontSize = format.Size;
            box.FontWeight = format.Bold ? FontWeights.Bold : FontWeights.Normal;
        }

        /// <summary>
        /// Every box back to the background of its format.
        /// </summary>
        public void RemoveHighlighting()
        {
            // Only backgrounds are reset: selected boxes lose their highlight but stay in
            // Collections.SelectedBoxes.
            foreach (string tag in Collections.TextBoxes.Keys)
            {
                ((TextBox)Collections.TextBoxes[tag]).Background = Collections.CellFormats[boxType(tag)].Background;
            }
        }

        /// <summary>
        /// Colour 0 or more picks from Colours.Shapes, -1 is the highlight, -2 one colour for every shape.
        /// </summary>
        public void ShowOneShape(Shape shape, int colour)
        {
            // A colour of 0 or more wraps round the palette: with six brushes, colour 7 picks
            // brush 1. Any negative other than -1 falls back to brush 0. These backgrounds last
            // only until the next DisplaySolution or RemoveHighlighting.
            Brush brush = Colours.Shapes[0];
            if (colour >= 0) brush = Colours.Shapes[colour % Colours.Shapes.Length];
            else if (colour == -1) brush = Collections.CellFormats[BoxType.Highlighted].Background;
            foreach (string tag in shape.CellTags)
            {
                ((TextBox)Collections.TextBoxes[tag]).Background = brush;
            }
        }

        public void ClearSolnGrid()
        {
            // Emptying the selection before repainting drops all highlighting.
            Collections.SelectedBoxes.Clear();
            DisplaySolution();
        }

        /// <summary>
        /// A PNG of the control; false when it cannot be written.
        /// </summary>
        public static bool SaveImageOfControl(FrameworkElement control, string fileName)
        {
            // Any exception while rendering or writing is caught and reported as false.
            try
            {
                // Drawn through a brush, so the control's place in its window does not shift the image.
                DrawingVisual visual = new DrawingVisual();
                using (DrawingContext dc = visual.RenderOpen())
                {
                    dc.DrawRectangle(new VisualBrush(control), null, new Rect(0, 0, control.ActualWidth, control.ActualHeight));
                }
                // The size is the control's actual size truncated to whole pixels; at 96 DPI one
                // pixel matches one device-independent unit.
                RenderTargetBitmap bitmap = new RenderTargetBitmap((int)control.ActualWidth, (int)control.ActualHeight, 96, 96, PixelFormats.Pbgra32);
                bitmap.Render(visual);
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                using (FileStream fs = File.Create(fileName))
                {
                    encoder.Save(fs);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Lines

        /// <summary>
        /// Each side of a box of the shape that borders a box outside it is stored once in
        /// Collections.Lines and drawn.
        /// </summary>
        public void DrawShapePerimeter(Shape shape, StyleOfLine style)
        {
            // For each cell the four neighbour tags are built; one beyond the grid, such as R-1C0
            // above row 0, is never in the shape, so the grid edges are drawn too.
            foreach (string tag in shape.CellTags)
            {
                int r, c;
                Shared.UnpackCellTag(tag, out r, out c);
                addSide(shape, style, Direction.HorizontalTop, tag, Shared.CreateCellTag(r - 1, c));
                addSide(shape, style, Direction.HorizontalBottom, tag, Shared.CreateCellTag(r + 1, c));
                addSide(shape, style, Direction.VerticalLeft, tag, Shared.CreateCellTag(r, c - 1));
                addSide(shape, style, Direction.VerticalRight, tag, Shared.CreateCellTag(r, c + 1));
            }
        }

        private void addSide(Shape shape, StyleOfLine style, Direction dir, string tag, string neighbour)
        {
            if (Shared.IsCellInShape(neighbour, shape)) return;
            // The identifier holds style, side and tag, so one side in two styles is stored twice,
            // while a repeat in the same style is stored once.
            string id = Shared.CreateLineIdentifier(style, dir, tag);
            if (Collections.Lines.Contains(id)) return;
            Collections.Lines.Add(id);
            drawLine(id);
        }

        /// <summary>
        /// The drawn lines go; Collections.Lines stays.
        /// </summary>
        public void EraseAllLines()
        {
            // Collections.Lines is kept so RedrawAllLines can rebuild the same lines.
            foreach (Line line in drawnLines) SolnGrid.Children.Remove(line);
            drawnLines.Clear();
        }

        public void RedrawAllLines()
        {
            foreach (string id in Collections.Lines) drawLine(id);
        }

        /// <summary>
        /// A line along one side of a box; killer styles are set in from the side by the killer margin.
        /// </summary>
        private void drawLine(string id)
        {
            StyleOfLine style;
            Direction dir;
            string tag;
            Shared.UnpackLineIdentifier(id, out style, out dir, out tag);
            // A None style, or a box since deleted, is skipped while its identifier stays in
            // Collections.Lines.
            if (style == StyleOfLine.None || !Collections.GridCells.ContainsKey(tag)) return;

            int r, c;
            Shared.UnpackCellTag(tag, out r, out c);
            // Solid lines sit on the box edge; the other styles are set in by a percentage of
            // boxSize, so KillerMargin 10 gives 5 units.
            double margin = (style == StyleOfLine.Solid) ? 0 : boxSize * DisplayParms.KillerMargin / 100;
            Line line = new Line { Stroke = Brushes.Black, StrokeThickness = DisplayParms.LineThickness,
                                   Stretch = Stretch.Fill, IsHitTestVisible = false };
            if (style == StyleOfLine.Dashed) line.StrokeDashArray = new DoubleCollection { 4, 2 };
            if (style == StyleOfLine.Dotted) line.StrokeDashArray = new DoubleCollection { 1, 1 };
            // X runs from 0 to 1 and Stretch.Fill widens the line to the cell; the margin pushes a
            // top line down or a bottom line up, and Direction.Horizontal is placed at the top.
            if (dir == Direction.HorizontalBottom || dir == Direction.HorizontalTop || dir == Direction.Horizontal)
            {
                line.X2 = 1;
                line.VerticalAlignment = (dir == Direction.HorizontalBottom) ? VerticalAlignment.Bottom : VerticalAlignment.Top;
                line.Margin = new Thickness(0, margin, 0, margin);
            }
            else
            {
                // Vertical lines fill the cell height, at the right edge for VerticalRight and at
                // the left otherwise.
                line.Y2 = 1;
                line.HorizontalAlignment = (dir == Direction.VerticalRight) ? HorizontalAlignment.Right : HorizontalAlignment.Left;
                line.Margin = new Thickness(margin, 0, margin, 0);
            }
            Grid.SetRow(line, r);
            Grid.SetColumn(line, c);
            // ZIndex 1 keeps lines over the boxes, which have the default 0; IsHitTestVisible
            // false lets clicks reach the boxes.
            Panel.SetZIndex(line, 1);
            SolnGrid.Children.Add(line);
            drawnLines.Add(line);
        }

        #endregion

        #region Selection

        /// <summary>
        /// The window told of each change of the selection, or null to end it.
        /// </summary>
        public void CallingRoutine(Window caller)
        {
            callingRoutine = caller;
        }

        public void DeselectBoxes()
        {
            // Backgrounds are restored without repainting any text.
            Collections.SelectedBoxes.Clear();
            RemoveHighlighting();
        }

        /// <summary>
        /// A click toggles the box in the selection, then the calling routine is told.
        /// </summary>
        private void box_Click(object sender, MouseButtonEventArgs e)
        {
            // Removing a box restores the background of its state type and adding one applies the
            // Highlighted background; the click is not marked handled.
            TextBox box = (TextBox)sender;
            string tag = box.Tag.ToString();
            if (Collections.SelectedBoxes.Contains(box))
            {
                Collections.SelectedBoxes.Remove(box);
                box.Background = Collections.CellFormats[boxType(tag)].Background;
            }
            else
            {
                Collections.SelectedBoxes.Add(box);
                box.Background = Collections.CellFormats[BoxType.Highlighted].Background;
            }
            tellCallingRoutine(tag);
        }

        private void tellCallingRoutine(string tag)
        {
            // Each known window type gets its own call: InitialValuesForm only for a click with a
            // tag, CellDetails only while something is selected; any other caller, or none, gets
            // nothing.
            if (callingRoutine is InitialValuesForm && tag != null) ((InitialValuesForm)callingRoutine).CellsSelected(tag);
            if (callingRoutine is ApplyGuess) ((ApplyGuess)callingRoutine).CheckForSelectedBox();
            if (callingRoutine is CellDetails && Collections.SelectedBoxes.Count > 0) ((CellDetails)callingRoutine).ShowCell();
            if (callingRoutine is Geom) ((Geom)callingRoutine).GeomControlsVisibility();
        }

        /// <summary>
        /// A character typed into a selected box goes to the calling routine.
        /// </summary>
        private void box_TextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the input handled stops it reaching the box; input on an unselected box is
            // dropped.
            e.Handled = true;
            if (!Collections.SelectedBoxes.Contains((TextBox)sender)) return;
            if (callingRoutine is InitialValuesForm) ((InitialValuesForm)callingRoutine).AddCharacter(e.Text);
            if (callingRoutine is ApplyGuess) ((ApplyGuess)callingRoutine).TextEntered(e.Text);
        }

        /// <summary>
        /// An Initial Values session is ended first, then a new problem is started.
        /// </summary>
        private void closeProblemClick(object sender, RoutedEventArgs e)
        {
            if (callingRoutine is InitialValuesForm) ((InitialValuesForm)callingRoutine).CloseInitialChars();
            CA.mainWindow.NewProblem();
        }

        #endregion
    }
}
