/*
 * Checks how TimingRoutines writes its per-routine counts and totals to the static
 * Diagnostic.Output log.
 */
using Xunit;

namespace Sudoku.Tests
{
    public class TimingRoutinesTests
    {
        [Fact]
        public void DiagnosticPrint_StartsANewLogWithItsHeader_AndEndDiagnosticPrintAddsTotalsOnlyToALog()
        {
            TimingRoutines timing = new TimingRoutines();
            Diagnostic.Output.Clear();
            // On an empty log the totals line is not written.
            timing.EndDiagnosticPrint();
            Assert.Empty(Diagnostic.Output);

            timing.StartStopWatch();
            timing.DiagnosticPrint("SingleCharInCell", 3, 1);
            // The first print adds three lines, then a header starting "Routine", then the row,
            // with its counts right-aligned in 15 characters.
            Assert.Equal(5, Diagnostic.Output.Count);
            Assert.StartsWith("Routine", Diagnostic.Output[3]);
            Assert.StartsWith("SingleCharInCell", Diagnostic.Output[4]);
            Assert.EndsWith(string.Format("{0,15}{1,15}", 3, 1), Diagnostic.Output[4]);

            timing.DiagnosticPrint("NPossInNCells", 4, 0);
            timing.EndDiagnosticPrint();
            Assert.Equal(7, Diagnostic.Output.Count);
            Assert.StartsWith("NPossInNCells", Diagnostic.Output[5]);
            Assert.StartsWith("Totals", Diagnostic.Output[6]);
            // Totals add each column: 3 + 4 = 7 and 1 + 0 = 1.
            Assert.EndsWith(string.Format("{0,15}{1,15}", 7, 1), Diagnostic.Output[6]);
        }
    }
}
