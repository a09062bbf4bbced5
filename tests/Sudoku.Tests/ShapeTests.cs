/*
 * Checks Shape.Add, with its numbering, identifier and repeat rule, and checks Shape.Partition on
 * killer cages.
 */
using Xunit;

namespace Sudoku.Tests
{
    public class ShapeTests
    {
        public ShapeTests()
        {
            Characters.Chars = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9" };
            Characters.Values = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            // Shape numbers come from a static counter; resetting it makes each test start at 0.
            Shape.ResetShapeCount();
        }

        [Fact]
        public void Add_NumbersFromZero_AndTheIdentifierIgnoresTheOrderOfTheCells()
        {
            Shape first = new Shape();
            Shape second = new Shape();
            Assert.Equal(0, first.Add(ShapeType.Killer, "Cage", 15, new[] { "R1C2", "R1C1" }));
            Assert.Equal(1, second.Add(ShapeType.Killer, "Cage", 15, new[] { "R1C1", "R1C2" }));
            Assert.Equal(1, Shape.MaxShapeNo);
            // Type, label, sum and cell count come first, then the tags sorted, each followed by a
            // bar; hence both cell orders give one identifier.
            Assert.Equal("Killer|Cage|15|2|R1C1|R1C2|", first.Identifier);
            Assert.Equal(first.Identifier, second.Identifier);
        }

        [Fact]
        public void Add_ForbidsRepeatsInSudokuAndKillerShapes_AllowsThemInSuperAndCreated()
        {
            string[] cells = { "R0C0", "R0C1" };
            Shape sudoku = new Shape(), killer = new Shape(), super = new Shape(), created = new Shape();
            sudoku.Add(ShapeType.Sudoku, "Row", 3, cells);
            killer.Add(ShapeType.Killer, "Cage", 3, cells);
            super.Add(ShapeType.Super, "Row", 3, cells);
            // Add sets NoRepeatSolns from the type; NewShapeCalcs.AddANewShape can later set it on
            // a Created shape that lies in a Sudoku shape.
            created.Add(ShapeType.Created, "Inner", 3, cells);
            Assert.True(sudoku.NoRepeatSolns);
            Assert.True(killer.NoRepeatSolns);
            Assert.False(super.NoRepeatSolns);
            Assert.False(created.NoRepeatSolns);
        }

        [Fact]
        public void Partition_FillsThePartitionsOfAKillerCage_AndNoneForAnUnreachableSum()
        {
            Shape cage = new Shape();
            cage.Add(ShapeType.Killer, "Cage", 10, new[] { "R0C0", "R0C1" });
            cage.Partition();
            Assert.Equal(4, cage.NPartition);
            // Every partition starts active.
            Assert.Equal(4, cage.NActivePartition);
            Assert.Equal(new int[,] { { 0, 8 }, { 1, 7 }, { 2, 6 }, { 3, 5 } }, cage.Partitions);

            Shape impossible = new Shape();
            // Two distinct values from 1 to 9 reach at most 8 + 9 = 17, so 18 has no partition and
            // Partitions stays null.
            impossible.Add(ShapeType.Killer, "Cage", 18, new[] { "R1C0", "R1C1" });
            impossible.Partition();
            Assert.Equal(0, impossible.NPartition);
            Assert.Null(impossible.Partitions);
        }
    }
}
