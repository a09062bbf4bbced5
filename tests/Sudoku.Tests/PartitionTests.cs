/*
 * Checks that PartitionRoutines.FindPartitions counts the sets of distinct character indices whose
 * values add up to a sum over a number of cells. It also checks that GetPartitions then copies
 * those sets, in ascending order, into an array sized by the caller.
 */
using Xunit;

// Characters, Shape and the diagnostic log are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sudoku.Tests
{
    public class PartitionTests
    {
        /// <summary>
        /// Each test gets values 1 to 9, so index i stands for value i + 1.
        /// </summary>
        public PartitionTests()
        {
            Characters.Chars = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9" };
            Characters.Values = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        }

        [Fact]
        public void FindPartitions_GivesEverySetOfDistinctIndicesMakingTheSum_InOrder()
        {
            PartitionRoutines partition = new PartitionRoutines();
            // 5 + 5 repeats a value, so 10 in two cells has four answers: 1+9, 2+8, 3+7 and 4+6.
            Assert.Equal(4, partition.FindPartitions(2, 10));
            int[,] parts = new int[4, 2];
            partition.GetPartitions(parts);
            Assert.Equal(new int[,] { { 0, 8 }, { 1, 7 }, { 2, 6 }, { 3, 5 } }, parts);
        }

        [Fact]
        public void FindPartitions_SumsAtAndBeyondTheReachableRange()
        {
            PartitionRoutines partition = new PartitionRoutines();
            // Three distinct values reach from 1+2+3 = 6 up to 7+8+9 = 24.
            Assert.Equal(0, partition.FindPartitions(3, 5));
            Assert.Equal(0, partition.FindPartitions(3, 25));
            Assert.Equal(1, partition.FindPartitions(3, 6));
            Assert.Equal(1, partition.FindPartitions(3, 24));
            int[,] parts = new int[1, 3];
            // Copies the partitions of the last call, the one for 24.
            partition.GetPartitions(parts);
            Assert.Equal(new int[,] { { 6, 7, 8 } }, parts);
        }

        [Fact]
        public void FindPartitions_OfOneCell_IsTheIndexOfTheValue()
        {
            // With the values doubled, 14 is index 6.
            Characters.Values = new int[] { 2, 4, 6, 8, 10, 12, 14, 16, 18 };
            PartitionRoutines partition = new PartitionRoutines();
            Assert.Equal(1, partition.FindPartitions(1, 14));
            int[,] parts = new int[1, 1];
            partition.GetPartitions(parts);
            Assert.Equal(6, parts[0, 0]);
        }

        [Fact]
        public void FindPartitions_BeyondTenPartitions_GrowsTheTableAndKeepsEarlierRows()
        {
            PartitionRoutines partition = new PartitionRoutines();
            // Twelve rows, from 1+2+8+9 first to 3+4+6+7 last; row 9 is 2+5+6+7.
            Assert.Equal(12, partition.FindPartitions(4, 20));
            int[,] parts = new int[12, 4];
            partition.GetPartitions(parts);
            Assert.Equal(new[] { 0, 1, 7, 8 }, new[] { parts[0, 0], parts[0, 1], parts[0, 2], parts[0, 3] });
            Assert.Equal(new[] { 1, 4, 5, 6 }, new[] { parts[9, 0], parts[9, 1], parts[9, 2], parts[9, 3] });
            Assert.Equal(new[] { 2, 3, 5, 6 }, new[] { parts[11, 0], parts[11, 1], parts[11, 2], parts[11, 3] });
        }
    }
}
