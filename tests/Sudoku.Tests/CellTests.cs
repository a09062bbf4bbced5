/*
 * Checks a cell's possibilities, its solved count and its resizing against the static character
 * set.
 */
using Xunit;

namespace Sudoku.Tests
{
    public class CellTests
    {
        [Fact]
        public void Cell_LastPossibilityIsItsSolution_SolvedIsCountedOnce_UnSolveTakesTheCurrentSet()
        {
            Characters.Chars = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9" };
            Cell.ResetNumSolvedCells();
            Cell cell = new Cell("R0C0");
            Assert.Equal(9, cell.NumPossibilities);
            // Leaves only index 4 possible, so Solution reports 4 while Solved is still false.
            for (int n = 0; n < 9; n++) cell[n] = (n == 4);
            Assert.False(cell.Solved);
            Assert.Equal(4, cell.Solution);

            cell.ForceSolve(4);
            // A second ForceSolve on a solved cell must not count it again.
            cell.ForceSolve(4);
            Assert.True(cell.Solved);
            Assert.Equal(1, Cell.NumSolvedCells);

            Characters.Chars = new string[] { "a", "b", "c", "d" };
            cell.ForceUnSolve();
            Assert.False(cell.Solved);
            Assert.Equal(4, cell.NumPossibilities);
            Assert.Equal(0, Cell.NumSolvedCells);
        }
    }
}
