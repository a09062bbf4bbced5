/*
 * Checks the static helpers in Shared: modulus, cell and line tags, the top-left cell, value sums
 * and character lookup. Each check runs against the character set the constructor sets.
 */
using Xunit;

namespace Sudoku.Tests
{
    public class SharedTests
    {
        public SharedTests()
        {
            Characters.Chars = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9" };
            Characters.Values = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        }

        [Fact]
        public void Mod_TakesTheSignOfTheDivisor()
        {
            Assert.Equal(1, Shared.Mod(7, 3));
            // C# % gives -1 here, but Mod gives 2, taking the sign of the divisor.
            Assert.Equal(2, Shared.Mod(-7, 3));
            Assert.Equal(0, Shared.Mod(-6, 3));
            // Here % would give 1; with a negative divisor the result is -2.
            Assert.Equal(-2, Shared.Mod(7, -3));
            Assert.Equal(-1, Shared.Mod(-7, -3));
            Assert.Equal(0, Shared.Mod(0, 5));
        }

        [Fact]
        public void CellTags_WithTwoDigitRowsAndColumns_PackAndUnpack()
        {
            // Row and column are written in full, so two-digit numbers unpack unchanged.
            Assert.Equal("R12C3", Shared.CreateCellTag(12, 3));
            int r, c;
            Shared.UnpackCellTag("R3C12", out r, out c);
            Assert.Equal(3, r);
            Assert.Equal(12, c);
            Shared.UnpackCellTag(Shared.CreateCellTag(10, 15), out r, out c);
            Assert.Equal(10, r);
            Assert.Equal(15, c);
        }

        [Fact]
        public void LineIdentifier_UnpacksToWhatMadeIt()
        {
            string id = Shared.CreateLineIdentifier(StyleOfLine.Dashed, Direction.VerticalRight, 10, 2);
            // Style, direction and cell tag, separated by bars.
            Assert.Equal("Dashed|VerticalRight|R10C2", id);
            StyleOfLine style;
            Direction dir;
            string tag;
            Shared.UnpackLineIdentifier(id, out style, out dir, out tag);
            Assert.Equal(StyleOfLine.Dashed, style);
            Assert.Equal(Direction.VerticalRight, dir);
            Assert.Equal("R10C2", tag);
        }

        [Fact]
        public void TopLeftCellInSet_IsTheLowestRowThenColumn_ComparedAsNumbers()
        {
            Assert.Equal("R1C2", Shared.TopLeftCellInSet(new[] { "R2C0", "R1C5", "R1C2", "R3C1" }));
            // As strings, "R10C0" would sort before "R9C10", so rows and columns must be compared
            // as numbers.
            Assert.Equal("R9C10", Shared.TopLeftCellInSet(new[] { "R10C0", "R9C11", "R9C10" }));
        }

        [Fact]
        public void SumValues_AddsTheCharacterValuesFromFirst()
        {
            // Adds count values from the first index: 1+2+3 = 6 and 7+8+9 = 24; a count of 0 gives
            // 0.
            Assert.Equal(6, Shared.SumValues(0, 3));
            Assert.Equal(24, Shared.SumValues(6, 3));
            Assert.Equal(0, Shared.SumValues(4, 0));
            Characters.Values = new int[] { 5, 10, 20, 40, 0, 0, 0, 0, 0 };
            // With the new values, indices 1 to 3 give 10+20+40 = 70.
            Assert.Equal(70, Shared.SumValues(1, 3));
        }

        [Fact]
        public void IndexOfCharacter_IsItsPlaceInTheSet_OrMinusOne()
        {
            Characters.Chars = new string[] { "a", "b", "c", "d" };
            Assert.Equal(2, Shared.IndexOfCharacter("c"));
            Assert.Equal(-1, Shared.IndexOfCharacter("5"));
        }
    }
}
