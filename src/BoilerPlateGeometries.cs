using System;
using System.Collections.Generic;
using System.Linq;

namespace Sudoku
{
    /// <summary>
    /// Standard 'super shapes'
    /// </summary>
    class BoilerPlateGeometries
    {
        /// <summary>
        /// 9x9 standard sudoku grid
        /// </summary>
        public void Create9X9Shape()
        {
            // Rows, then columns, then boxes. Only the box step draws perimeters. The solution
            // grid is cleared once all 27 shapes exist.
            create9Rows();
            create9Columns();
            create9Boxes();
            CA.displaySoln.ClearSolnGrid();
        }

        private void create9Rows()
        {
            for (int iS = 0; iS < 9; iS++)
            {
                // Ok to create a row
                string[] cellTags = new string[9];
                for (int iC = 0; iC < 9; iC++)
                {
                    // Tags are zero-based, "R" + row + "C" + column, e.g. R0C8 is the top-right
                    // cell.
                    cellTags[iC] = "R" + iS + "C" + iC;
                }
                // 45 equals 1+2+...+9, the total of a full set of the nine characters.
                NewShapeCalcs.AddANewShape(ShapeType.Sudoku, "Row", 45, cellTags);
            }
        }

        private void create9Columns()
        {
            for (int iC = 0; iC < 9; iC++)
            {
                // Ok to create a col
                string[] cellTags = new string[9];
                for (int iS = 0; iS < 9; iS++)
                {
                    cellTags[iS] = "R" + iS + "C" + iC;
                }
                NewShapeCalcs.AddANewShape(ShapeType.Sudoku, "Col", 45, cellTags);
            }
        }

        private void create9Boxes()
        {
            for (int iB = 0; iB < 9; iB++)
            {
                // Ok to create a box
                string[] cellTags = new string[9];

                // Boxes are numbered down the columns of boxes. For example, iB = 5 gives minRow 6
                // and minCol 3. The cells are tagged row by row within the box.
                int minRow = 3 * (iB % 3);
                int minCol = 3 * (iB / 3);
                int ndx = 0;
                for (int row = minRow; row < minRow + 3; row++)
                {
                    for (int col = minCol; col < minCol + 3; col++)
                    {
                        cellTags[ndx++] = "R" + row + "C" + col;
                    }
                }
                Shape shape = NewShapeCalcs.AddANewShape(ShapeType.Sudoku, "Box", 45, cellTags);
                // AddANewShape gives null when the box already exists, as on a second press.
                if (shape != null) CA.displaySoln.DrawShapePerimeter(shape, StyleOfLine.Solid);
            }
        }

        /// <summary>
        /// Creates most useful doubles that are part of a sudoku row, column or box
        /// For example, in the first row (say) there are cells in columns 1 & 2. This
        /// is a useful construct, as it means that these cells must have a common value
        /// and we can remove that value from the rest of the columns 1 & 2 (outside of 
        /// super shape and the box (since it is also within the box)
        /// Similarly, if we have row 1 and row 2 , and cell values are such that col 1 has
        /// values 1&2&3 present in these cells, and col 2 has the same values, we can remove those
        /// values from other cells outside of the super shape
        /// </summary>
        public bool Create9X9SuperShapes()
        {
            // shapes is rebuilt on every pass, so super shapes created in one pass take part in
            // the next.
            var shapes = new List<Shape>();
            var cS = new CreateSuperShapes();
            string testCellTag;

            string[] testType = new string[3] { "Row", "Col", "Box" };
            // The first index selects Row, Col or Box. Each entry is the step added to the row and
            // to the column to find the neighbouring cell.
            int[,] gap = new int[3,2] { {1, 0}, {0, 1}, {3, 0} };
            
            // First thing to do is use shapes of same size (1st loop = 1)
            // Then proceed to combine pairs of different shapes until BK reached
            cS.MakeSingleSizeSuperShapes();

            for (int iTest = 0; iTest < 3; iTest++)
            {
                string label = testType[iTest];

                // Do rows, cols and boxes separately

                // gap gives the relative direction to the tested cell.
                // if row, test cell will be in col + 1, if col test cell will be in row + 1
                // If box test cell will be either in col + 3 or row + 3
                int xOffset = gap[iTest, 0];
                int yOffset = gap[iTest, 1];
                while (true)
                {
                    bool cont = false;
                    // For boxes the offsets are swapped at the top of every pass. The first pass
                    // steps 3 columns across, the next 3 rows down, and so on alternately.
                    if (testType[iTest] == "Box") {int t = xOffset; xOffset = yOffset; yOffset = t; }

                    shapes.Clear();
                    foreach (Shape shape in Collections.Shapes.Values) 
                    {
                        if ((shape.Type == ShapeType.Super) && (shape.Label == label)) 
                            shapes.Add(shape);
                    }
                    foreach (var shape in shapes)
                    {
                        // Indexed by Shape.Num; numbers are never reused, so it needs MaxShapeNo + 1 slots.
                        var found = new bool[Shape.MaxShapeNo + 1];
                        Shared.FindOverlap(shape, found);   // found is true for any shape that overlaps this one

                        // check first cell. If there is a cell in the neighbouring location (row or column +3), then we should
                        // try to combine those shapes
                        string tag = shape.CellTags[0];  // first cell

                        int r, c;
                        Shared.UnpackCellTag(tag, out r, out c);
                        // Stepping repeats until the cell is outside the shape. For a shape
                        // covering rows 0 and 1 starting at R0C0, the Row step passes R1C0 and
                        // stops at R2C0.
                        do
                        {
                            r += xOffset;
                            c += yOffset;
                            testCellTag = Shared.CreateCellTag(r, c);
                        } while (Shared.IsCellInShape(testCellTag, shape));

                        // we are going to test testCellTag - is it in any of the other parent shapes?
                        if (Collections.Cells.ContainsKey(testCellTag))

                            // Yes, find the shape
                            foreach (var tryShape in shapes)
                            {
                                // making sure the it does not overlap allows us to
                                // consider smaller shapes
                                if (!found[tryShape.Num]) 
                                {
                                    if (Shared.IsCellInShape(testCellTag, tryShape))
                                    {
                                        // A union is tried only when the combined size stays
                                        // within MaxSuperShapeCells.
                                        if (shape.Size + tryShape.Size <= ProblemType.MaxSuperShapeCells)
                                        {
                                            var newShape = cS.CreateUnion(shape, tryShape);
                                            // cont is set when any union in this pass produced
                                            // a shape; another pass is made only then.
                                            if (newShape != null) cont = true; // we have found a new shape, so there may be others
                                        }
                                    }
                                }
                            }
                    }
                    if (!cont) break;   // end of while (true) loop
                }   // end of while(true) loop
            }  // end of test for different

            // The return value is always true.
            return true;
        }
    }
}
