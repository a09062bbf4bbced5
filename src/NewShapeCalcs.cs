namespace Sudoku
{
    /// <summary>
    /// Adds shapes to, and removes them from, Collections.Shapes, Collections.ShapeIds and their cells.
    /// </summary>
    public static class NewShapeCalcs
    {
        /// <summary>
        /// Returns null, adding nothing, when a shape with the same identifier is already there.
        /// A Created shape lying wholly in one Sudoku shape may not repeat a character.
        /// </summary>
        public static Shape AddANewShape(ShapeType type, string label, int sum, string[] cellTags)
        {
            if (Collections.ShapeIds.Contains(Shared.CreateShapeIdentifier(type, label, sum, cellTags)))
                return null;

            Shape shape = new Shape();
            shape.Add(type, label, sum, cellTags);
            Collections.Shapes.Add(shape.Num, shape);
            Collections.ShapeIds.Add(shape.Identifier);
            foreach (string tag in shape.CellTags)
            {
                ((Cell)Collections.Cells[tag]).ShapeNums.Add(shape.Num);
            }
            if (type == ShapeType.Created && Shared.IsInSudokuShape(shape))
                shape.NoRepeatSolns = true;

            return shape;
        }

        /// <summary>
        /// False when the shape was not there.
        /// </summary>
        public static bool RemoveShape(Shape shape)
        {
            if (!Collections.Shapes.Contains(shape.Num)) return false;

            Collections.Shapes.Remove(shape.Num);
            Collections.ShapeIds.Remove(shape.Identifier);
            foreach (string tag in shape.CellTags)
            {
                ((Cell)Collections.Cells[tag]).ShapeNums.Remove(shape.Num);
            }
            return true;
        }
    }
}
