using System.Collections.Generic;
using System.Linq;

namespace Sudoku
{
    /// <summary>
    /// Empties the cells and shapes of a problem.
    /// </summary>
    public static class Clear
    {
        /// <summary>
        /// For a new problem: no cells, shapes, identifiers or overlaps, and shape numbers start from 0.
        /// </summary>
        public static void AllCellsAndShapes()
        {
            Collections.Cells.Clear();
            Shapes();
        }

        /// <summary>
        /// Every shape gone and the cells in none; shape numbers start from 0.
        /// </summary>
        public static void Shapes()
        {
            Collections.Shapes.Clear();
            Collections.ShapeIds.Clear();
            Collections.ShapeOverlaps.Clear();
            foreach (Cell c in Collections.Cells.Values)
            {
                c.ShapeNums.Clear();
            }
            Shape.ResetShapeCount();
        }

        /// <summary>
        /// Removes the shapes of one type only.
        /// </summary>
        public static void Shapes(ShapeType type)
        {
            List<Shape> shapesOfType = Collections.Shapes.Values.Cast<Shape>().Where(s => s.Type == type).ToList();
            foreach (Shape s in shapesOfType)
            {
                NewShapeCalcs.RemoveShape(s);
            }
        }
    }
}
