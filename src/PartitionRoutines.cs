using System;
using System.Linq;

namespace Sudoku
{
    /// <summary>
    /// Partitioning and on screen diagnostics routines for the 'step by step' solver
    /// </summary>
    class PartitionRoutines
    {
        //========================================================================================================
        //      FIELDS
        //========================================================================================================
        #region Fields

        int size;
        /// <summary>
        /// partitions holds maxPartition rows of size character indices. It grows in steps of 10.
        /// </summary>
        int sum;
        int nPartition;
        int[,] partitions;
        int[] parts;
        /// <summary>
        /// Growth persists between calls, because FindPartitions reuses maxPartition when it
        /// reallocates.
        /// </summary>
        int maxPartition = 10;      // initial 'guess' - will be expaned if needed

        #endregion

        //========================================================================================================
        //      PUBLIC METHODS
        //========================================================================================================
        #region Public Methods

        public int FindPartitions(int Size, int Sum)
        {
            // Finds every set of size distinct character indices, in increasing order, whose
            // Characters.Values add up to Sum. Returns how many were stored.
            size = Size;
            sum = Sum;
            nPartition = 0;
            // Reallocated on every call, so results from an earlier call are lost. Read them with
            // GetPartitions before calling again.
            partitions = new int[maxPartition, size];
            parts = new int[size];

            // smallest possible partition is {0, 1, 2...}, and the largest is {...NumChars-1)
            // Sum may lie outside of those values.
            if ((sum > largestP(size)) | (sum < smallestP(size)))
            {
                // the sum couldn't be partitioned
                nPartition = 0;
            }
            else
            {
                // Special case - for partitions of size 1, we need only find if the sum 
                // is equal to one of the options. We do not need to do anything else
                if (size == 1)
                {
                    if (Characters.Values.Contains(sum))
                    {
                        for (int iC = 0; iC < Characters.NumChars; iC++)
                        {
                            if (Characters.Values[iC] == sum)
                            {
                                // The index of the matching value is stored, not the value itself.
                                partitions[0, 0] = iC;
                                nPartition = 1;
                                return nPartition;
                            }
                        }
                    }
                    else
                    {
                        InOutUtilities inOut = new InOutUtilities();
                        inOut.Display_And_Pause("OOps, error in partition routine. Cannot find value to match sum");
                    }
                }

                // use this to get the next partition
                int index = 0;

                // this is the master loop for finding partititons
                while (true)
                {
                    // Each findPartition call stores at most one partition. The loop stops at the
                    // first call that finds none.
                    bool found = findPartition(ref index);
                    if (!found) break;
                }
            }

            return nPartition;
        }

        /// <summary>
        /// Get the partition array using our own copy of 'partitions'
        /// This isn't the most efficient method, but it is reused for every cell
        /// </summary>
        public void GetPartitions(int[,] PartitionArray)
        {
            // PartitionArray must have at least nPartition rows and size columns.
            for (int iP = 0; iP < nPartition; iP++)
            {
                for (int iS = 0; iS < size; iS++)
                {
                    PartitionArray[iP, iS] = partitions[iP, iS];
                }
            }
        }

        #endregion

        //========================================================================================================
        //      PRIVATE METHODS
        //=========================================================================================================
        #region Private Methods

        /// <summary>
        /// Whats the largest number of integers of 'size' less than 'NumNums'
        /// </summary>
        private int largestP(int size)
        {
            return Shared.SumValues(Characters.NumChars - size, size);
        }

        /// <summary>
        /// Whats the smallest number of integers of 'size'
        /// </summary>
        private int smallestP(int size)
        {
            return Shared.SumValues(0, size);
        }

        /// <summary>
        /// This routine is used to check if there is a partition equal to sum for a partition of size Size.
        /// It starts with a partition containing integers (0, 1, 2,.. Size-1) and increments each number in sucessive
        /// cycles.
        /// </summary>
        private bool findPartition(ref int index)
        {
            // Extra definitions to make loops easier to read
            int newSum;
            bool found = false;

            // Index 0 means parts has not been set up. parts becomes {0, 1, ..., size-1}, and the
            // search then starts by raising its last element.
            if (index == 0)
            {
                // This ensures that the parts array is initialised when first called
                parts[0] = 0;
                fillFromIndex(parts, 0);

                // The for loop below needs to start with Parts[Size-1] +1, so that
                // loop starts by incrementing that value.
                index = size - 1;
            }
            else
                index = increaseAtIndex(parts, index);

            // Every time we call increase parts array, index is either one number greater, 
            // or we are in a recursive call of increaseAtIndex within it self because we tried
            // to increment too far (recursively calling at the point where the integer could be increased)
            // Note - integer increase and fill are in seperate for-loops so that increaseAtIndex
            // only has to work with one set of integers at a time. We know they are sequential at all times
            if (index >= 0)
            {
                // A zero remainder records parts. A negative remainder (too large) raises the
                // element at index. A positive remainder (too small) raises the last element. With
                // Values 1 to 9 at indices 0 to 8, size 2 and sum 10, successive calls give {0,8},
                // {1,7}, {2,6}, {3,5}, then none.
                do
                {
                    // once we have the next sequentail array of values, fill in the remainder of the 
                    // parts from index + 1 to Size-1
                    fillFromIndex(parts, index);

                    // And we work out what the remainder is
                    newSum = remainder(parts);

                    // if its 0, we have found a partitiion
                    if (newSum == 0)
                    {
                        // Ensure that there is sufficent space for the partitions array
                        expandIfFull();

                        for (int jP = 0; jP < size; jP++)
                        {
                            partitions[nPartition, jP] = parts[jP];
                        }
                        nPartition++;

                        found = true;

                    }
                    else if (newSum < 0)
                    {
                        // If the remainder is -ve, we have passed the target value - so increment and recurse
                        index = increaseAtIndex(parts, index);
                        found = false;
                        if (index < 0)
                        {
                            break;      // we have tried every combination available and still not found a match
                        }
                    }
                    else if (newSum > 0)
                    {
                        // We've incremented the parts too far (but less than altogether) so we need to 
                        // go back to increasing parts[Serial-1] and test again
                        index = increaseAtIndex(parts, size - 1);
                        found = false;
                        if (index < 0)
                        {
                            break;  // we can find any values for this SubArry - so need to try the next one
                        }
                    }
                } while (!found);
            }

            // If we don't find a partition, as a fail safe reset the value of index
            index = size - 1;
            return found;
        }

        /// <summary>
        /// This increases the value of the integer at 'index' by one.
        /// In order that the combination of integers are unique in some way
        /// we do not allow the value to go above an offset of (number of stages from the end).
        /// For example, if the integers are {0, 1, 2... LastValue}
        /// when index = 0 (the second integer, since zero is 'first'), we can increase that to (say) 5, provided
        /// that LastValue is &gt;= 4 (ie. size - 1). It doesn't matter what LastValue is, we only need to be able to 
        /// subsequently increment at index 1 a further three (nMax - (0 from the end)).
        /// This ensures that we use all possible combinations, and that there is at least one combination
        /// to make the 'closure' process work within partition.
        /// 
        /// If we cannot increase the value, we recurse again with index decreasing until we find an integer
        /// we can increase.
        /// 
        /// If we return index = -1, we cannot find this sub-array and all combinations on have been used
        /// </summary>
        private int increaseAtIndex(int[] Parts, int index)
        {
            bool incremented = false;
            while (true)
            {
                // The element at index may reach NumChars - (size - index), leaving room for the
                // larger elements after it. With NumChars 9 and size 3 the limits are 6, 7 and 8.
                if (Parts[index] < Characters.NumChars - (size - index))
                {
                    incremented = true;
                    Parts[index]++;
                }
                else
                {
                    // When an element is at its limit, the element before it is raised instead.
                    // The result is -1 once the first element is also at its limit, meaning every
                    // combination has been tried.
                    index--;    // back to lower value of index
                    if (index < 0)
                        break;          // we've reached the low point limit index = 0

                    incremented = false;
                }

                if (incremented) break;
            }
            return index;
        }

        /// <summary>
        /// Fills parts from a specific point so as to keep inceasing integers after
        /// an integer in the sequence has been increased
        /// </summary>
        private void fillFromIndex(int[] parts, int index)
        {
            // The elements after index become consecutive, which keeps parts strictly increasing
            // with no repeated index.
            for (int ii = index; ii < size - 1; ii++)
            {
                parts[ii + 1] = parts[ii] + 1;
            }
        }

        /// <summary>
        /// Check if sum of parts = Sum
        /// </summary>
        private int remainder(int[] parts)
        {
            int newSum = sum;
            for (int ii = 0; ii < size; ii++)
            {
                // A positive result means parts adds up to less than sum. A negative result means
                // it exceeds sum.
                newSum -= (Characters.Values[parts[ii]]);
            }
            return newSum;
        }

        /// <summary>
        /// Create more space for partition results in partitions
        /// </summary>
        private void expandIfFull()
        {
            // The array grows by 10 rows only when full, and existing rows are copied across.
            if (nPartition == maxPartition)
            {
                int iP = maxPartition;
                maxPartition += 10;
                var tempPart = new int[maxPartition, size];
                for (int ii = 0; ii < iP; ii++)
                {
                    for (int jj = 0; jj < size; jj++)
                    {
                        tempPart[ii, jj] = partitions[ii, jj];
                    }
                }
                partitions = tempPart;
            }
        }

        #endregion
    }
}
