using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Sudoku
{
    class KillerRoutines
    {
        /// <summary>
        /// The character count is read once, when the instance is created.
        /// </summary>
        private int numChars = Characters.NumChars;
        private List<int[]> validPartitions = new List<int[]>();
        private ArrayList allPossibilities = new ArrayList();
        private ArrayList allCells = new ArrayList();
        private int[] indeces;
        private int[] parts;

        // Creates the partitions for every Killer shape, and for every Created shape
        // that is specified to have no repeats.  Run before the other routines.

        public void CreatePartitions()
        { 
            foreach (Shape s in Collections.Shapes.Values)
            {   if (s.Type == ShapeType.Killer || (s.Type == ShapeType.Created && s.NoRepeatSolns == true))
            {
                s.Partition(); 
            }
                // Do not partition created shapes that are specified to have repeated possibilities
             }
        }
 
        // Applies the partitions to ALL cell possibilities.  Useful either for initial reduction
        // or after a Hidden Single (or any decrease in # possibilities)
      
        public int CheckAllCellsAgainstPartitions()
        {
            int numChanges = 0;
            foreach (Shape shape in Collections.Shapes.Values)
            {
                // Created shapes are handled separately by CheckCreatedShapes.
                if (shape.Type == ShapeType.Killer)
                {
                    numChanges += checkCellsAgainstPartitions(shape);
                }
            }
            return numChanges;
        }

private int checkCellsAgainstPartitions(Shape s)
{
    // Should be only called for Killer Shapes and Created Shapes
    // that are specified to have NO Repeats
    if (s.NPartition == 0)
    { 
        return 0;  // No partitions to use
    }

    int numChanges = 0;
    int numActiveParts = s.NActivePartition;
    int size = s.Size;

    int[,] p = s.Partitions;  // saves copying 'this' again and again

    // create a string of possible numbers
    bool[] possibleNums = new bool[numChars];
    for (int n = 0; n < numChars; n++)
    {
        possibleNums[n] = false;
    }
    // Only the first NActivePartition rows count. The union covers the whole shape, not each cell
    // position.
    for (int pn = 0; pn < numActiveParts; pn++)
    {
        for (int c = 0; c < size; c++)
        {
            possibleNums[p[pn, c]] = true;
        }
    }

    // check each cell in Shape
    foreach (string tag in s.CellTags)
    {
        Cell currCell = (Cell)Collections.Cells[tag];
        for (int n = 0; n < numChars; n++)
        {
            // A candidate survives if any active partition uses that value anywhere in the shape.
            if (currCell[n] == true && possibleNums[n] == false)
            {
                currCell[n] = false;
                numChanges++;
            }
        }
    }
    return numChanges;
}


        // checks all Created shapes.  Those with NoRepeatSolns = true are checked against
        // their partitions; for the others, the number of possibilities per cell is
        // reduced using the limits set by the sum.

        // Like other checks in this library, it's designed to be accessed repeatedly until no
        // more changes occur

        // Provides a count of the number of possibilities removed.

        // usage , for Killer shapes and Created Shapes that specify to have NoRepeats,
        // NumChanges += checkCellsAgainstPartitions

        // for Created Shapes with repeats:
        // NumChanges += checkCellsOfCreatedShape

public int CheckCreatedShapes()
{
    int numChanges = 0;
    foreach (Shape s in Collections.Shapes.Values)
    {
        if (s.Type == ShapeType.Created)
        {
            if (s.NoRepeatSolns == true)
            {
                numChanges += checkCellsAgainstPartitions(s);
            }
            else
            {
                numChanges += checkCellsOfCreatedShape(s);
            }
        }
    }
    return numChanges;
}

// there should only be created shapes with NoRepeatSolns == false
private int checkCellsOfCreatedShape(Shape s)
{
    int numChanges = 0; 
    if (s.Type == ShapeType.Created && s.NoRepeatSolns == false)
    {
        int sum = s.Sum;   // sum of all cells in shape, both solved and unsolved
        int size = s.Size;

        // find out if any cells are solved and adjust values accordingly
        foreach (string t in s.CellTags)
        {
            Cell currCell = (Cell)Collections.Cells[t];
            if (currCell.Solved)
            {
                // Solved cells are taken out of both sum and size, so the bounds below apply only
                // to the unsolved cells.
                sum -= Characters.Values[currCell.Solution];
                size -= 1;
            }
        }

        // Every cell is solved. Size is zero, and the bounds below would not apply.
        if (size < 1)  // all cells in shape are already solved
        {
            return 0;
        }

        // max value will be used to eliminate in the other direction

        int maxVal = Characters.Values.Max();
        int minVal = Characters.Values.Min();
        // This is the most one cell can hold if every other unsolved cell takes the minimum. For
        // values 1 to 9, sum 10 and size 3, it is 10 - 2*1 = 8.
        int leastValue = sum - (size - 1) * minVal;
        int lastAllowable = -1;
        for (int nC = 0; nC < Characters.NumChars; nC++)
        {
            if (Characters.Values[nC] <= leastValue)
            {
                lastAllowable = nC;  // an allowable case
            }
        }
        // This is the least one cell can hold if every other unsolved cell takes the maximum. With
        // the same numbers, it is 10 - 2*9 = -8.
        int greatestValue = sum - (size - 1) * maxVal;
        int firstAllowable = Characters.NumChars;
        for (int nC = Characters.NumChars - 1; nC > -1; nC--)
        {
            if (Characters.Values[nC] >= greatestValue)
            {
                firstAllowable = nC;
            }
        }
        if (firstAllowable == 0 && lastAllowable == Characters.NumChars - 1)
        {
            return 0;  // no change can be made to any shape
        }

        // otherwise, check all cells in cells against these limits
        foreach (string t in s.CellTags)
        {
            Cell currCell = (Cell)Collections.Cells[t];
            if (currCell.Solved == false)
            {
                for (int nC = 0; nC < Characters.NumChars; nC++)
                {
                    if ((nC < firstAllowable || nC > lastAllowable) && currCell[nC] == true)
                    {
                        currCell[nC] = false; // remove all implausible entries
                        numChanges++;
                    }
                }
            }
        }
    }// end if shape is created to have many potential repeated solutions
    return numChanges;
}

        // Examines a Killer shape and counts all partitions that would produce
        // the correct sum.  Does NOT filter out ones that do are "valid," because
        // the point of this routine is to narrow down the cells 

        // not totally foolproof -- it will fail if there is an incompletely filled area
        // it does not test that there are no OTHER parititons.  Therefor, it should be
        // used in conjunction with checkCellsAgainstPartitions

        // order of checking: 

        // 1.  Reduce with checkAllCellsAgainstPartitions
        // 2.  Reduce with hidden singles, naked singles, etc
        // 3.  Repeat #2 until all such reductions are exhausted
        // 4.  Run this function 
        // 5.  Repeat all

        public int TestAllPossibilities()
        {
            int numChanges = 0;
            foreach (Shape shape in Collections.Shapes.Values)
            {
                 if (shape.Type == ShapeType.Killer ||
                    (shape.Type == ShapeType.Created && shape.NoRepeatSolns == true))
                {
                    numChanges += TestAllPossibilitiesForShape(shape);
                }
                 else if (shape.Type == ShapeType.Created && shape.NoRepeatSolns == false)
                 {
                     numChanges += checkCellsOfCreatedShape(shape);
                 }
            }
            return numChanges;
        }


public int TestAllPossibilitiesForShape(Shape s)
{
    InOutUtilities io = new InOutUtilities();
    // Created shapes with repeats are not excluded here. TestAllPossibilities only passes those
    // with NoRepeatSolns true.
    if (s.Type != ShapeType.Killer && s.Type != ShapeType.Created)
    {
        return 0;  // only apply to Killer Shape or created shape with no repeats
    }

    // Every search starts from -1 slots. Otherwise values left from a previous shape would be seen
    // by parts.Contains.
    parts = new int[s.Size];
    indeces = new int[s.Size];

    // identify current chars with partitions
    for (int i = 0; i < s.Size; i++)
    {
        parts[i] = -1;
        indeces[i] = -1;
    }

    // the ArrayLists will store int[] for the possible solutions
    // AND Cell objects for the cells referenced in the partitioning
    allPossibilities.Clear();
    allCells.Clear();
    validPartitions.Clear();

    int numChanges = 0;

    foreach (string tag in s.CellTags)
    {
        Cell currCell = (Cell)Collections.Cells[tag];
        List<int> possibilities = new List<int>();
        for (int i = 0; i < numChars; i++)
        {
            if (currCell[i] == true)
            {
                possibilities.Add(i);
            }
        }
        allPossibilities.Add(possibilities);
        allCells.Add(currCell);
    }
    
    // start checking - each partition must equal the sum, and the 
    // final value fed into validPartitions must be correct
int currCellIndex = 0;
bool found_a_partition;
int sumDifference;
do
{
    // currCellIndex keeps its value between calls, so each call continues from the previous match
    // instead of restarting.
    found_a_partition = findNextPartition(s, ref currCellIndex);
    if (found_a_partition == true)
    {
        // parts holds character indices, so the check is on their mapped values. Zero means the
        // exact cage sum.
        sumDifference = sumOfPossibilities() - s.Sum;
        if (sumDifference == 0) // all have passed = correct match
        {
            int[] partition = new int[s.Size];
            // parts is overwritten by the next search step, so each match must be stored as a
            // copy.
            parts.CopyTo(partition, 0); // duplicates parts
                // something of a kluge -- it would be good to have
                // some other way to store a partition without
                // making a copy, since parts is a member and will
                // be changed with the next finds
            validPartitions.Add(partition);
        }
    }
} while (found_a_partition == true);
 
    // let the user know if there are no valid partitions
if (validPartitions.Count() == 0)
{
    io.Display_And_Pause("Error - no partitions found");
}

    // allCells, allPossibilities and each partition share the CellTags order, so partition[i] is
    // the choice for cell i.
    for (int i = 0; i < s.Size; i++)
    {
        bool[] newPossibilities = new bool[numChars];
        for (int j = 0; j < numChars; j++)
            newPossibilities[j] = false;

        Cell currCell = (Cell)allCells[i];
        foreach (int[] partition in validPartitions)
        {
            newPossibilities[partition[i]] = true;
        }
            // next line is needed if new possibilities are being added back in
            // use for Created shapes with repeats, either alone or located in
            // a Mega-Jigsaw
        for (int m = 0; m < numChars; m++ ) 
        {
            // The cell is set to exactly the union of its valid partition values. This can restore
            // candidates as well as remove them, and with no valid partitions every candidate in
            // the shape is cleared.
            if (currCell[m] != newPossibilities[m])
            {
                if (currCell[m] == false)
                {
                    io.Display_And_Pause("Adding possibilities back in, need to check");
                }
                currCell[m] = newPossibilities[m];
                numChanges += 1;
            }
        }
    }  
    return numChanges;
}

    private int sumOfPossibilities()
    {
        int sum = 0;

        foreach (int i in parts)
        {
            sum += Characters.Values[i];
        }
        return sum;
    }

    // finds next arrangement of cells that satisfies requirements
    // returns false if no further ones found and nullifies indeces and parts
 private bool findNextPartition(Shape s, ref int nC)
{
    // A zero-size shape has nothing to search. The caller's index also stops here once it equals
    // Size.
    if (nC == s.Size)
    {
        return false; 
    }

    int index;
    List<int> currPoss;
    // float the partitions
    while (nC >= 0 && nC < s.Size) 
    {
        // indeces holds the position last tried in this cell's list. Starting one past it resumes
        // the search, and -1 starts at 0.
        index = indeces[nC]+1;
        currPoss = (List<int>)allPossibilities[nC];
        for (; index < currPoss.Count(); index++)
        {
            // A value already chosen for an earlier cell is skipped, so no digit repeats within
            // one partition.
            if (parts.Contains(currPoss[index]) == false)
            {
                indeces[nC] = index;
                parts[nC++] = currPoss[index];
                break;
            }
        }
        if (index >= currPoss.Count())
        {
            // This cell's choices are used up. Reset its slot to -1 before stepping back, so the
            // stale value no longer blocks that digit through parts.Contains for earlier cells.
            indeces[nC] = -1;
            parts[nC--] = -1;
        }
    }
    // The post-decrement matters. After a full match nC drops back to Size - 1, so the next call
    // resumes by advancing the last cell's choice. After exhaustion nC ends below zero, and later
    // calls return false at once.
    return (s.Size == nC--);   
    // if full, return true; otherwise return false
}
    }
}
