using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;
using System.Collections;
using System.Windows.Media;    // used for Intersect method

namespace Sudoku
{
    /// <summary>
    /// Builds derived shapes for killer problems. Super shapes are unions of non-overlapping
    /// supers. Created shapes are the inner and outer remainders of a super once its killer cages
    /// are accounted for.
    /// </summary>
    class CreateSuperShapes
    {
        private bool noKillerShapesOverlap;

        /// <summary>
        /// Runs only for killer problems with MaxSuperShape above zero, and Manual adds nothing
        /// here. Returns whether any shape was added.
        /// </summary>
        public bool BuildSuperShapes()
        {
            bool NewShapesAdded = false;

            if (ProblemType.IsKiller && ProblemType.MaxSuperShape > 0)
            {
                switch (ProblemType.SuperShapeCalc)
                {
                    case SuperShapeCalcType.Manual:
                        break;

                    case SuperShapeCalcType.AutoFor9X9:
                        // Need to add on all these sizes
                        
                        BoilerPlateGeometries SuperCalcs = new BoilerPlateGeometries();
                        NewShapesAdded = SuperCalcs.Create9X9SuperShapes();

                        break;
                    case SuperShapeCalcType.Auto:

                        NewShapesAdded = AutoBuildSuperShapes();
                        break;
                }
            }

            return NewShapesAdded;
        }

        /// <summary>
        /// Seeds supers from the Sudoku shapes, then keeps joining pairs of non-overlapping supers
        /// until a full pass adds none. Growth stops at MaxSuperShapeCells, and the loop ends once
        /// every union attempt in a pass returns null.
        /// </summary>
        public bool AutoBuildSuperShapes()
        {
            bool NewSuperShapeAdded = MakeSingleSizeSuperShapes();
            bool MoreShapesAdded;

            do
            {
                Shape[] Shapes;
                // This is a snapshot: AddANewShape adds to Collections.Shapes inside the loop, so
                // shapes made in one pass are only tried in the next.
                Shapes = new Shape[Collections.Shapes.Count];
                Collections.Shapes.Values.CopyTo(Shapes, 0);
                MoreShapesAdded = false;

                foreach (Shape Current in Shapes)
                {
                    if (Current.Type != ShapeType.Super) continue;
                    if (Current.Size == ProblemType.MaxSuperShapeCells)
                        continue;  // This shape is already at maximum size

                    // Indexed by shape number, so it needs MaxShapeNo + 1 slots. FindOverlap also
                    // marks the shape's own number, so a shape is never joined with itself.
                    bool[] ShapesThatOverlap = new bool[Shape.MaxShapeNo + 1];
                    Shared.FindOverlap(Current, ShapesThatOverlap);
                    
                    foreach (Shape Candidate in Shapes)
                    {
                        Shape Union;

                        if (Candidate.Type != ShapeType.Super) continue;    // compare supers only
                        if (ShapesThatOverlap[Candidate.Num]) continue;    // do not overlap

                        if (Current.Size + Candidate.Size > ProblemType.MaxSuperShapeCells)
                            continue;    // combining goes over the size limit

                        // Combine shapes
                        Union = CreateUnion(Current, Candidate);

                        // A null union counts as nothing added, which is what lets the do-while
                        // end.
                        MoreShapesAdded |= (Union != null);

                        NewSuperShapeAdded |= MoreShapesAdded;
                    }
                }
            } while (MoreShapesAdded);
            
            return NewSuperShapeAdded;
        }

        /// <summary>
        /// Copies each Sudoku shape as a Super with the same label, sum and cells. Returns true
        /// whenever any Sudoku shape exists, whatever AddANewShape returns.
        /// </summary>
        public bool MakeSingleSizeSuperShapes()
        {
            bool NewSuperShapesAdded = false;
            // Collected first so that adding shapes does not change Collections.Shapes while it is
            // being enumerated.
            List<Shape> NonSuperShapes = new List<Shape>();

            foreach (Shape SudokuShape in Collections.Shapes.Values)
            {
                if (SudokuShape.Type != ShapeType.Sudoku) continue;

                NonSuperShapes.Add(SudokuShape);
            }

            foreach (Shape SudokuShape in NonSuperShapes)
            {
                NewSuperShapesAdded = true;

                NewShapeCalcs.AddANewShape(ShapeType.Super, SudokuShape.Label, SudokuShape.Sum, SudokuShape.CellTags);
            }

            return NewSuperShapesAdded;
        }
        
        /// <summary>
        /// Runs only for killer problems that contain super shapes. The global overlap test runs
        /// once, and when it passes, the per-shape test in newCreatedShapesFromS is skipped.
        /// </summary>
        public bool BuildCreatedShapes()
        {
            if (!ProblemType.IsKiller) return false;
            if (!ProblemType.ContainsSuperShapes) return false;

            // Killer types check that their shapes do not overlap.  This is done to prevent double counting of cells.  
            //  we need to take this into account here as to not find spurious shapes.  We do this by generating the shape below.
            noKillerShapesOverlap = checkNoKillerShapesOverlap();
            bool AnythingNew = false;

            Shape[] Shapes;
            Shapes = new Shape[Collections.Shapes.Count];
            Collections.Shapes.Values.CopyTo(Shapes, 0);

            foreach (Shape S in Shapes)
            {
                if (S.Type == ShapeType.Super)
                {
                    AnythingNew |= newCreatedShapesFromS(S);
                }
            }

            return AnythingNew;
        }
        /// <summary>
        /// Each killer cage touching sS is either wholly inside it, so its cells and sum come out
        /// of the inner shape, or sticks out, so its outside cells go into the outer shape.
        /// outerSum starts at -sS.Sum and gains the sum of every touching cage. Example: sS has 9
        /// cells with sum 45; cage A has 6 cells inside with sum 30; cage B has 3 cells inside and
        /// 1 outside with sum 20. The inner shape is B's 3 inside cells with 45 - 30 = 15, and the
        /// outer is B's outside cell with -45 + 30 + 20 = 5. When a cell of sS lies in no cage, the
        /// outer sum would miss its value, so no outer shape is built.
        /// </summary>
        private bool newCreatedShapesFromS(Shape sS)
        {
            int innerSum, outerSum;
            bool innerShapeAdded = false;
            bool outerShapeAdded = false;
            bool allCellsInCages = true;

            // Check whether we need to create a shape here - need to ensure that this shape is new.
            // To do this we need to check whether a KILLER shape contains only whole shapes.  
            if (!noKillerShapesOverlap)
            {
                // When two killers touching sS share a cell, no shape is built from sS. This also
                // keeps CellsForKiller.Add from meeting a duplicate key.
                if (killerShapesOverlap(sS))
                {
                    return false;
                }
            }
            
            SortedList remainingCells = new SortedList();   // These are the cells still to be checked, 
            SortedList cellsToBeRemoved = new SortedList();   // these will be cells in the inner shape 
            SortedList CellsForKiller = new SortedList();   // and these will be cells in the outer shape

            innerSum = sS.Sum;
            outerSum = - sS.Sum;

            foreach (string Tag in sS.CellTags)
            {
                cellsToBeRemoved.Add(Tag, (Cell)Collections.Cells[Tag]);
                remainingCells.Add(Tag, (Cell)Collections.Cells[Tag]);
            }

            CellsForKiller.Clear();
            while (remainingCells.Count > 0)
            {
                // Live key list sorted by tag, so index 0 is the lowest remaining tag.
                IList firstTag = remainingCells.GetKeyList();

                Cell firstCell = (Cell)Collections.Cells[firstTag[0]];
                Shape killerShape = null;

                // Identify killer shape that may be a subset
                foreach (int index in firstCell.ShapeNums)
                {
                    if (index == -1) continue;
                    Shape currentShape = (Shape)Collections.Shapes[index];

                    if (currentShape.Type == ShapeType.Killer)
                    {
                        killerShape = currentShape;
                        break;
                    }
                }

                // No killer shape - so move on
                if (killerShape != null)
                {
                    bool subset = true;

                    // firstCell lies in both sS and this cage, so it leaves remainingCells here
                    // and the loop always moves on.
                    foreach (string tag in killerShape.CellTags)
                    {
                        // Remove from freeCells list
                        if (sS.CellTags.Contains(tag))
                        {
                            remainingCells.Remove(tag);
                        }
                        else
                        {
                            subset = false;
                        }
                    }
                        
                    // If a subset then remove values from sums                    
                    if (subset)
                    {
                        foreach (string tag in killerShape.CellTags)
                        {
                            cellsToBeRemoved.Remove(tag);
                        }

                        innerSum -= killerShape.Sum;
                        outerSum += killerShape.Sum;
                    }
                    else    // are overlapping
                    {
                        foreach (string tag in killerShape.CellTags)
                        {
                            // Remove from freeCells list
                            if (!sS.CellTags.Contains(tag))
                            {
                                CellsForKiller.Add(tag, (Cell)Collections.Cells[tag]);
                            }
                        }

                        outerSum += killerShape.Sum;
                    }
                    
                }
                else
                {
                    // A cell with no killer cage stays in the inner shape, and removing it here is
                    // what ends the loop.
                    remainingCells.Remove(firstTag[0]);
                    allCellsInCages = false;
                }


            }

            // Now make the new shapes from the two lists we have built up.
            // first out inner shape forsure as long as some cells have been left 
            int MaxShapeSize = ProblemType.MaxCreatedShape;
            // A shape is built only with 1 to MaxCreatedShape cells. The return value reports
            // these tests, not whether AddANewShape succeeded.
            innerShapeAdded = (cellsToBeRemoved.Count > 0 && cellsToBeRemoved.Count <= MaxShapeSize);
            outerShapeAdded = (allCellsInCages && CellsForKiller.Count > 0 && CellsForKiller.Count <= MaxShapeSize);

            if (innerShapeAdded)
            {
                string[] CellTags = new string[cellsToBeRemoved.Count];
                int iCellTags = 0;

                foreach (string Tag in cellsToBeRemoved.Keys)
                {
                    CellTags[iCellTags++] = Tag;
                }

                NewShapeCalcs.AddANewShape(ShapeType.Created, "Inner", innerSum, CellTags);
            }
            if (outerShapeAdded)
            {
                string[] CellTags = new string[CellsForKiller.Count];
                int iCellTags = 0;

                foreach (string Tag in CellsForKiller.Keys)
                {
                    CellTags[iCellTags++] = Tag;
                }

                NewShapeCalcs.AddANewShape(ShapeType.Created, "Outer", outerSum, CellTags);
            }

            return innerShapeAdded | outerShapeAdded;
        }

        /// <summary>
        /// True when no two Killer shapes share a cell, and also when there are no killers at all.
        /// </summary>
        private bool checkNoKillerShapesOverlap()
        {
            string[] unionKillerCells = new string[0];
            string[] cellTags;

            foreach (Shape s in Collections.Shapes.Values)
            {
                if (s.Type != ShapeType.Killer) continue;
                
                cellTags = s.CellTags;

                if (intersectionIsEmpty(unionKillerCells, cellTags))
                    addToUnionSet(ref unionKillerCells, cellTags);
                else
                    return false;
            }

            return true;
        }
        private bool killerShapesOverlap(Shape s)
        {
            // Processed stops a cage reached from several of its cells from being compared with
            // its own cells already in unionSet.
            List<Shape> Processed = new List<Shape>();
            string[] unionSet = new string[0];
            string[] cellTags;

            foreach (string cellTag in s.CellTags)
            {
                Cell cell = (Cell)Collections.Cells[cellTag];

                foreach (int shapeNum in cell.ShapeNums)
                {
                    if (shapeNum < 0) continue;

                    Shape s2 = (Shape)Collections.Shapes[shapeNum];
                    if (s2.Type != ShapeType.Killer) continue;
                    if (Processed.Contains(s2)) continue;
                    Processed.Add(s2);
                    cellTags = s2.CellTags;

                    if (intersectionIsEmpty(unionSet, cellTags))
                    {
                        addToUnionSet(ref unionSet, cellTags);
                    }
                    else
                    {
                        return true;    // answer known so push on.
                    }
                }
            }

            return false;
        }
        private bool intersectionIsEmpty(string[] set1, string[] set2)
        {
            bool IntersectionEmpty = true;

            // check for overlap
            foreach (String cellTag in set2)
            {
                if (set1.Contains(cellTag))
                {
                    IntersectionEmpty = false;
                    break;
                }
            }
            
            return IntersectionEmpty;
        }
        /// <summary>
        /// Grows unionSet by the length of set2 and copies set2 into the new tail.
        /// </summary>
        private void addToUnionSet(ref string[] unionSet, string[] set2)
        {
            int len2 = set2.Length;
            int len1 = unionSet.Length;

            expandUnion(ref unionSet, len2);
            set2.CopyTo(unionSet, len1);
        }
        private void expandUnion(ref string[] unionSet, int len)
        {
            int len1 = unionSet.Length;
            int newLen = len1 + len;
            // New slots are null until addToUnionSet fills them.
            string[] newFill = new string[newLen];
            
            unionSet.CopyTo(newFill, 0);
            unionSet = newFill;
        }
        /// <summary>
        /// s1 and s2 must share no cell, which callers check, and Size must equal the CellTags
        /// length, since s1.Size is the copy offset. Sums add, and the label is taken from s1.
        /// </summary>
        public Shape CreateUnion(Shape s1, Shape s2)
        {
            int sizeOfUnion = s1.Size + s2.Size;
            int sumOfUnion = s1.Sum + s2.Sum;
            string[] newCellTags = new string[sizeOfUnion];
            
            // Copy list of cells from S1 and then the others
            s1.CellTags.CopyTo(newCellTags, 0);
            s2.CellTags.CopyTo(newCellTags, s1.Size);

            Shape s = NewShapeCalcs.AddANewShape(ShapeType.Super, s1.Label, sumOfUnion, newCellTags);
            
            return s;
        }
    }
}
