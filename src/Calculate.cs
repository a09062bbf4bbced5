/*
 * Solves a Sudoku or killer puzzle by repeated constraint propagation over the shared cell and
 * shape collections. Solve first picks a start-up path: full preparation, replay of recorded
 * placements after a guess, or nothing after stepwise setup. StartSolving then runs nested loops
 * that call the deduction methods through delegates via runAlgorithm, until no step makes progress
 * or the puzzle is solved or contradicted. Steps that find placements queue them in
 * Collections.AwaitingSolutions, and RecordAwaitingSolutions applies them through RecordSolution,
 * which solves the cell, pushes the pair onto Collections.SolutionOrder and strikes the character
 * from the cell's other shapes. Most state lives in static classes such as Collections,
 * ProblemType and Diagnostic, so call order matters, and runAlgorithm and RecordSolution do
 * nothing once ProblemType.RunOutOfPossibilities is set.
 */
using System;
using MessageBox = System.Windows.MessageBox;
using System.Collections.Generic;
using Console = System.Console;

namespace Sudoku
{
    /// <summary>
    /// Keeps per-run and cumulative counters alongside the delegates; the puzzle itself lives in
    /// the static collections, not in this object.
    /// </summary>
    class Calculate
    {
        /// <summary>
        /// Signature shared by the deduction steps: each returns a count, which runAlgorithm reads
        /// as queued placements or as eliminations depending on the Algorithm value passed with it.
        /// </summary>
        delegate int programToRun();
        /// <summary>
        /// Placements applied during the current runAlgorithm call; reset at the start of each call
        /// and again inside RecordAwaitingSolutions.
        /// </summary>
        private int newSolutionsFound;
        /// <summary>
        /// Cumulative placements across runs; it is only added to in runAlgorithm, and
        /// resetAlgCount leaves it alone.
        /// </summary>
        private int totalSolutionsFound;
        /// <summary>
        /// Running count of eliminated candidates, zeroed in PrepareToSolve and increased by every
        /// runAlgorithm call.
        /// </summary>
        private int totalEliminations;
        /// <summary>
        /// Bound in assignDelegates; the a-number of each delegate matches the AlgCount slot that
        /// runAlgorithm increments for it.
        /// </summary>
        private programToRun a1_SingleCharInShape;
        private programToRun a2_SingleCharInCell;
        private programToRun a3_NPossInNCells;
        private programToRun a4_OverlappingShapes;
        private programToRun a5_CheckPartitions;

        /// <summary>
        /// Copied once when the object is built, so it reflects Characters.NumChars at that moment;
        /// CalculateInequalities reads Characters.NumChars directly instead.
        /// </summary>
        private int numChars = Characters.NumChars;

        /// <summary>
        /// Wall-clock time for a solve; started or restarted in Solve and stopped when the puzzle
        /// is solved or a guess is needed.
        /// </summary>
        private System.Diagnostics.Stopwatch totalTime = new System.Diagnostics.Stopwatch();
        
        /// <summary>
        /// This instance supplies TestAllPossibilities to the a5 delegate; prepareKillerShapes
        /// works with a separate local instance.
        /// </summary>
        private KillerRoutines kR = new KillerRoutines( );
        /// <summary>
        /// Per-step diagnostic timer: each StartStopWatch call is paired with a DiagnosticPrint
        /// that names the step and reports its counts.
        /// </summary>
        private TimingRoutines tR = new TimingRoutines();
        /// <summary>
        /// Delegates must be bound before any solve, because StartSolving passes them straight to
        /// runAlgorithm.
        /// </summary>
        public Calculate()
        {
            assignDelegates();
            resetAlgCount();
        }

        /// <summary>
        /// Public entry point for zeroing the per-algorithm counters without running a solve.
        /// </summary>
        public void ResetAlgCount()
        {
            resetAlgCount();
        }

        public int NewSolutionsFound
        {
            get
            {
                return newSolutionsFound;
            }
        }

        public int TotalSolutionsFound
        {
            get
            {
                return totalSolutionsFound;
            }
        }


        /// <summary>
        /// Example: a fresh puzzle enters with Full, is prepared and propagated, and if it stalls,
        /// EnterGuess hands over to ApplyGuess; the AfterGuess path instead rebuilds the grid from
        /// SolutionOrder before propagating.
        /// </summary>
        public void Solve(SolveMode solveMode)
        {
            // Only the start-up step differs between modes; propagation and the outcome checks
            // below are shared by all three.
            switch(solveMode)
            {
                case SolveMode.Full:  
                    totalTime.Reset();  // if haven't yet begun, do PrepareToSolve
                    totalTime.Start();
                    PrepareToSolve();
                    break;
                case SolveMode.AfterGuess:  // if have been through here one time only, reinstate the Guessed solution (there was at least one)  
                    totalTime.Restart();
                    ReinstateSolution();
                    break;
                case SolveMode.AfterStepwiseSetup:
                    totalTime.Restart();
                    break;
            }
            // When StartSolving returns, the puzzle is solved, contradicted, or stalled with no
            // further deductions, and each case is handled in turn below.
            StartSolving();
            if (ProblemType.ProblemSolved)
            {
                ProblemSolvedRoutine();
            }
            else if (ProblemType.RunOutOfPossibilities)
            {
                // A contradiction that follows guesses can be backed out with Undo; with no guess
                // recorded, the puzzle as entered is inconsistent.
                if (Collections.GuessOrder.Count > 0)
                {
                    NoPossibilitiesFollowingGuess();
                }
                else
                {
                    NoPossibilitiesButNoGuess();
                }
            }
            else
            {
                // Neither solved nor contradicted means the loops stopped making progress, so a
                // guess is requested.
                EnterGuess();
            }
        }
        /// <summary>
        /// Example: an elapsed time of 12.345 s prints as "Problem solved in 12.345 seconds", with
        /// whole seconds taken from TotalSeconds and the fraction from Milliseconds.
        /// </summary>
        public void ProblemSolvedRoutine()
        {
            totalTime.Stop();
            TimeSpan ts = totalTime.Elapsed;
            if(ProblemType.ShowSoln == ShowSolution.Show)
            {
                string str = String.Format("Problem solved in {0:##0}.{1:000} seconds", (int)ts.TotalSeconds, ts.Milliseconds);
                (new InOutUtilities()).Display_And_Pause(new string[] { str });
                new TimingRoutines().EndDiagnosticPrint();
            }
            // Diagnostic lines are flushed to the console and appended to FullHistory whether or
            // not the solution is shown, then cleared so the next solve starts with an empty
            // buffer.
            foreach (string str in Diagnostic.Output)
            {
                Console.WriteLine(str);
                Diagnostic.FullHistory.Add(str);
            }
            Diagnostic.Output.Clear();
        }

        private void resetAlgCount()
        {
            // Six slots: EnterInitialChars sets slot 0 to the number of givens, and slots 1 to 5
            // count calls of each algorithm made through runAlgorithm.
            ProblemType.AlgCount =  // 0 index - total not per se algorithm
                    new int[] { 0, 0, 0, 0, 0, 0 };
        }

        /// <summary>
        /// Reports which cells have no candidates left, then starts guess handling again so the
        /// user can back out.
        /// </summary>
        public void NoPossibilitiesFollowingGuess()
        {
            string str = noPossibilitiesMessage();
            (new InOutUtilities()).Display_And_Pause(new string[] { str + ", use Undo to back out last guesss" });
            // The new object is not stored, so whatever ApplyGuess does happens in its
            // constructor.
            new ApplyGuess();

        }
        public void NoPossibilitiesButNoGuess()
        {
            string str = noPossibilitiesMessage();

            MessageBox.Show("Fatal error - " + str);
        }

        /// <summary>
        /// Lists each cell with zero candidates by tag, each followed by a space; if no cell
        /// qualifies, only the prefix is returned.
        /// </summary>
        private string noPossibilitiesMessage()
        {
            string str = "Run out of possibilities in Cell(s) ";
            foreach (Cell c in Collections.Cells.Values)
            {
                if (c.NumPossibilities == 0)
                {
                    str = str + c.Tag + " ";
                }
            }
            return str;
        }

        /// <summary>
        /// Stops the timer before waiting on the user, so the pause is not counted in the solve
        /// time.
        /// </summary>
        public void EnterGuess()
        {
            totalTime.Stop();
            (new InOutUtilities()).Display_And_Pause(new string[] { "Failed to solve, need to enter a guess" });
            new ApplyGuess();
        }


        /// <summary>
        /// Rebuilds the grid from the placements recorded in SolutionOrder; pending queued
        /// placements are dropped and every cell is unsolved first, so the replay starts from an
        /// empty grid.
        /// </summary>
        public void ReinstateSolution()
        {
            Collections.AwaitingSolutions.Clear();
            ClearSolutionDetailsForCells();

            SolutionPair[] tmpSolnOrder = new SolutionPair[Collections.SolutionOrder.Count];
            Collections.SolutionOrder.CopyTo(tmpSolnOrder, 0);
            // A stack copies out newest first, so reversing replays solutions in the order they
            // were first made. The initial characters are entered first, for killer problems too
            // (whose initial characters are not in SolutionOrder), and the replay skips their cells.
            Array.Reverse(tmpSolnOrder);
            // Cleared because RecordSolution pushes each replayed pair again, which rebuilds the
            // stack in its earlier order.
            Collections.SolutionOrder.Clear();
            // Passing false leaves the cells just cleared above as they are and does not reset the
            // stack a second time.
            EnterInitialChars(false);
            foreach (SolutionPair pair in tmpSolnOrder)
            {
                RecordSolution((Cell)Collections.Cells[pair.Tag], pair.N);
            }
        }
        
        /// <summary>
        /// Unsolves each cell and resets the static solved-cell count, leaving the grid ready for a
        /// fresh set of placements.
        /// </summary>
        public void ClearSolutionDetailsForCells()
        {
            foreach (Cell c in Collections.Cells.Values)
            {
                c.ForceUnSolve();
            }
            Cell.ResetNumSolvedCells();
        }

        /// <summary>
        /// Order matters: killer shapes and partitions are built before the givens go in, and
        /// overlaps are stored last, from the finished shape list.
        /// </summary>
        public void PrepareToSolve()
        {
            resetAlgCount();
            totalEliminations = 0;
            // For killer puzzles the cells are not cleared here, so reductions made by
            // prepareKillerShapes are kept; for Sudoku the grid, the stack and the contradiction
            // flag are reset first.
            if (ProblemType.IsKiller)
            {
                totalEliminations += prepareKillerShapes();
                totalEliminations += EnterInitialChars(false);
            }
            else
            {
                totalEliminations += EnterInitialChars(true);
            }
            // The overlaps computed here are the base list that updateOverlappingShapes trims on
            // every OverlappingShapes run.
            StoreOverlappingShapes();
        }

        /// <summary>
        /// Prepares killer shapes in timed, printed stages: super shapes, created shapes,
        /// partitions, then a check of every cell against the partitions. After each check, cells
        /// left with one candidate are queued and applied at once.
        /// </summary>
        private int prepareKillerShapes( )
        {  
            int numEliminations = 0;
            int numS = 0;
            CreateSuperShapes cSS = new CreateSuperShapes();
            // This local instance hides the kR field for the rest of the method.
            KillerRoutines kR = new KillerRoutines();
            
            // Super shapes are built from the Sudoku shapes unless their calculation is set to
            // Manual.
            if (ProblemType.ContainsSudokuShapes && ProblemType.SuperShapeCalc != SuperShapeCalcType.Manual)
            { 
                tR.StartStopWatch();
                cSS.BuildSuperShapes();
                tR.DiagnosticPrint("BuildSuperShapes", 0, 0);
            }
            if (!ProblemType.ManualCreatedS && ProblemType.ContainsSuperShapes)
            { 
                tR.StartStopWatch();
                cSS.BuildCreatedShapes(); 
                tR.DiagnosticPrint("BuildCreatedShapes", 0, 0);
            }
            // After the build steps above, super shapes are cleared, again unless their
            // calculation is Manual.
            if (ProblemType.ContainsSuperShapes && ProblemType.SuperShapeCalc != SuperShapeCalcType.Manual)
                  Clear.Shapes( ShapeType.Super);
            if (ProblemType.ContainsCreatedShapes)
            {  // Check before partitions - check with partitions may show inconsistent shapes
                tR.StartStopWatch();
                kR.CreatePartitions( );
                numEliminations = kR.CheckCreatedShapes();
                numS = SingleCharInCell();
                if (numS > 0)
                {
                    numEliminations += RecordAwaitingSolutions();
                }
                tR.DiagnosticPrint("CheckCreatedShapes", numEliminations, numS);
            }
            // numEliminations is reassigned here, so when this block runs the returned count
            // covers only this stage; the created-shape count appears only in its diagnostic line.
            if (ProblemType.IsKiller)
            {   // Don't need following check if sudoku - consistency already refined
                tR.StartStopWatch();
                numEliminations = kR.CheckAllCellsAgainstPartitions( );
                numS = SingleCharInCell();
                if (numS > 0)
                {
                    numEliminations += RecordAwaitingSolutions();
                }
                tR.DiagnosticPrint("CreatePartitions", numEliminations, numS);
            }
            return numEliminations;
        }

        /// <summary>
        /// Places every given through RecordSolution, so each one also strikes its character from
        /// the cell's shapes, and the returned total counts those eliminations. With clear set, the
        /// cells, the solution stack and the contradiction flag are reset first; with it unset,
        /// existing cell state is kept.
        /// </summary>
        public int EnterInitialChars(bool clear)
        {
            if (clear)
            {
                ClearSolutionDetailsForCells();
                Collections.SolutionOrder.Clear();
                ProblemType.RunOutOfPossibilities = false;
            }
            // Slot 0 of AlgCount records how many givens were entered.
            ProblemType.AlgCount[0] = Collections.InitialChars.Count;
            int numEliminations = 0;
            foreach (string tag in Collections.InitialChars.Keys) // Dictionary<string, int>
            {
                Cell c = (Cell)Collections.Cells[tag];
                numEliminations += RecordSolution(c, Collections.InitialChars[tag]);
            }
            tR.DiagnosticPrint("EnterInitialChars", numEliminations, 0);
            return numEliminations;
        }

        /// <summary>
        /// Killer puzzles use a loop order that also runs the partition test; both variants stop
        /// only when no step makes further progress.
        /// </summary>
        public void StartSolving()
        {
            if (ProblemType.IsKiller)
                startSolvingKiller();
            else
                startSolvingSudoku();
        }

        /// <summary>
        /// Cheaper steps run to exhaustion before costlier ones: a1 repeats until it finds nothing,
        /// then a2 runs; an a2 success restarts a1, an a3 elimination restarts both, and an a4
        /// elimination restarts everything. All loops unwind at once when the problem is solved or
        /// contradicted, because runAlgorithm then returns 0.
        /// </summary>
        private void startSolvingSudoku()
        {
            int sisResult, siiResult, nresult, osResult;
            do
            {
                do
                {
                    do
                    {
                        do
                        {
                            sisResult = runAlgorithm(a1_SingleCharInShape, 1, Algorithm.ReturnSolutions);
                        }
                        while (sisResult > 0);  // If we found a solution, rerun a1_SingleCharInShape 
                        siiResult = runAlgorithm(a2_SingleCharInCell, 2, Algorithm.ReturnSolutions);
                    }
                    while (siiResult > 0); // If we found a solution, rerun a2_SingleCharInCell
                    nresult = runAlgorithm(a3_NPossInNCells, 3, Algorithm.ReturnEliminations);
                }
                while (nresult > 0); // If we eliminated possibilities, rerun a3_NPossInNCells
                osResult = runAlgorithm(a4_OverlappingShapes, 4, Algorithm.ReturnEliminations);
            }
            while (osResult > 0);   // If we had a successfull overlap, rerun OverlappingShapes
        }

        /// <summary>
        /// Same nesting as the Sudoku loop, except that the innermost level pairs a2 with the
        /// partition test a5, summing their counts, and a1 runs after them.
        /// </summary>
        private void startSolvingKiller()
        {
            int sisResult, siiResult, nresult, osResult;
            do
            {
                do
                {
                    do
                    {
                        do
                        {
                            siiResult = runAlgorithm(a2_SingleCharInCell, 2, Algorithm.ReturnSolutions);
                            siiResult += runAlgorithm(a5_CheckPartitions, 5, Algorithm.ReturnEliminations);
                        }
                        while (siiResult > 0); // If we found a solution, rerun a2_SingleCharInCell
                        sisResult = runAlgorithm(a1_SingleCharInShape, 1, Algorithm.ReturnSolutions);
                    }
                    while (sisResult > 0);  // If we found a solution, rerun a1_SingleCharInShape 
                    nresult = runAlgorithm(a3_NPossInNCells, 3, Algorithm.ReturnEliminations);
                }
                while (nresult > 0); // If we eliminated possibilities, rerun a3_NPossInNCells
                osResult = runAlgorithm(a4_OverlappingShapes, 4, Algorithm.ReturnEliminations);
            }
            while (osResult > 0);   // If we had a successfull overlap, rerun OverlappingShapes
        }
        
        /// <summary>
        /// a5 is bound to the method of the kR field, so it acts on that instance's state.
        /// </summary>
        private void assignDelegates()
        {
            a1_SingleCharInShape = new programToRun(SingleCharInShape);
            a2_SingleCharInCell = new programToRun(SingleCharInCell);
            a3_NPossInNCells = new programToRun(NPossInNCells);
            a4_OverlappingShapes = new programToRun(OverlappingShapes);
            a5_CheckPartitions  = new programToRun(kR.TestAllPossibilities);
        }

        /// <summary>
        /// Runs one deduction, normalises its count and logs it. Returning 0 on a solved or
        /// contradicted problem is what lets the nested loops in StartSolving unwind.
        /// </summary>
        private int runAlgorithm(programToRun algorithm, int algNo, Algorithm algType)
        {
            if ( ProblemType.RunOutOfPossibilities )
                return 0;       // Don't run anything

            if ( ProblemType.ProblemSolved )
                return 0;       // Problem has been solved

            newSolutionsFound = 0;
            tR.StartStopWatch();
            int numEliminations = algorithm();
            // For placement-finding steps the queued placements are applied here, so the value
            // returned to the loops is the eliminations they caused, not the number of placements.
            if (algType == Algorithm.ReturnSolutions)
            {  // cannot just add numEliminations, could add 100 because of 100 eliminations
                if (numEliminations > 0)
                {
                    numEliminations = RecordAwaitingSolutions();
                }
            }
            totalEliminations += numEliminations;
            totalSolutionsFound += newSolutionsFound;
            // algNo selects the AlgCount slot, so it must be between 1 and 5 to fit the six-slot
            // array.
            ProblemType.AlgCount[algNo]++;

            string algName;
            // Example: a method that prints as "Int32 SingleCharInShape()" becomes
            // "SingleCharInShape()" after the first space is cut, and "SingleCharInShape" once the
            // "()" is removed.
            algName = algorithm.Method.ToString();
            algName = algName.Substring(algName.IndexOf(" ") + 1);
            if (algName.Contains( "()" ))
                algName = algName.Substring(0, algName.IndexOf("()"));
            tR.DiagnosticPrint(algName, numEliminations, newSolutionsFound);
            return numEliminations;
        }

        /// <summary>
        /// Drains the queue in FIFO order, applying each pair with RecordSolution;
        /// newSolutionsFound counts every dequeued pair, including those whose cell was already
        /// solved.
        /// </summary>
        public int RecordAwaitingSolutions()
        {
            int numEliminations = 0;
            newSolutionsFound = 0;  // Should be more than 1
            while (Collections.AwaitingSolutions.Count > 0)
            {
                SolutionPair soln = Collections.AwaitingSolutions.Dequeue();
                Cell c = (Cell)Collections.Cells[soln.Tag];
                numEliminations += RecordSolution(c, soln.N);
                newSolutionsFound++;
            }
            return numEliminations;
        }

        /// <summary>
        /// Example: a cell with candidates 2, 5 and 8 solved to 5 scores 2, plus one for each peer
        /// in its enclosing shapes that still allowed 5. The count is taken before ForceSolve, and
        /// an already solved cell is neither changed nor pushed again.
        /// </summary>
        public int RecordSolution(Cell c, int n)
        {  // can be done for one cell (perhaps n = 0 and c.Solution = 0), or as part of guess (n > 0)
            if (ProblemType.RunOutOfPossibilities)
                return 0;       // Don't do anything if RunOutOfPossibilities 
            
            int numEliminations = c.NumPossibilities - 1; // 1 for the solution
            if (!c.Solved)
            {
                c.ForceSolve(n);   // even if in list twice, cannot set same c to two solutions
                SolutionPair soln = new SolutionPair();
                soln.Tag = c.Tag;
                soln.N = n;
                // Every placement, given or deduced, is pushed so that ReinstateSolution can
                // replay them after a guess.
                Collections.SolutionOrder.Push(soln);
                numEliminations += eliminateFromEnclosingShapes(c, n);
            }
            return numEliminations;
        }

        /// <summary>
        /// Strikes n from each shape the cell belongs to, skipping unset (-1) numbers, shapes
        /// absent from the collection, shapes already solved and shapes that permit repeats. It
        /// stops at the first contradiction and returns only the eliminations counted before that
        /// shape.
        /// </summary>
        private int eliminateFromEnclosingShapes(Cell c, int n)
        {
            int numEliminations = 0;
            foreach (int shapeNo in c.ShapeNums)   // ShapeNums goes to 26 with extra shape superMax
            {   // eliminate from shape(s) cell is in (not yet done; if ShapeNums has 25 as numShapes is 25)
                if (shapeNo == -1)          // not yet set, no shapeNo available
                    continue;
                if (!Collections.Shapes.Contains(shapeNo))
                {   // eliminate from shape cell is in
                    continue;        // For killer without all shapes yet present
                }
                Shape s = (Shape)Collections.Shapes[shapeNo];
                if (Shared.IsShapeSolved(s))  // Skip if already solved
                    continue;
                if (s.NoRepeatSolns == false)   
                    continue; // Repeat is allowed - usually with special shapes
                
                int iTemp = EliminateFromSingleShape(s, c, n);
                if (ProblemType.RunOutOfPossibilities)
                    return numEliminations;
                numEliminations += iTemp;
            }
            return numEliminations;
        }
        
        /// <summary>
        /// Removes n from every other unsolved cell of s. The zero-candidate check runs on every
        /// visited cell, including c and solved cells; the first hit sets RunOutOfPossibilities and
        /// ends the scan, and the partial count is returned.
        /// </summary>
        public int EliminateFromSingleShape(Shape s, Cell c, int n)
        {
            int numEliminations = 0;
            foreach (string tag in s.CellTags)
            {
                Cell temp = (Cell)Collections.Cells[tag];
                if (temp != c && !temp.Solved)            // ignore current cell (already solved), or any cell already solved
                {
                    if (temp[n])                // if possibility still exists
                    {
                        temp[n] = false;        // set to false
                        numEliminations++;      // And count number of eliminations
                    }
                }

                if (temp.NumPossibilities == 0) // Fatal mistake - can't perform any Alg anyway,
                {
                    ProblemType.RunOutOfPossibilities = true;       
                    break;                                          
                }                                                   
            }
            return numEliminations;
        }

        /// <summary>
        /// Returns 1 when the pair is queued and 0 when the queue already reports it as present;
        /// callers add these values up as counts of new placements.
        /// </summary>
        private int storeAwaitingSolution(string cTag, int n)
        {
            SolutionPair soln = new SolutionPair();
            soln.N = n;
            soln.Tag = cTag;
            if (Collections.AwaitingSolutions.Contains(soln))
                return 0;
            Collections.AwaitingSolutions.Enqueue(soln);
            return 1;
        }

        /// <summary>
        /// Queues each unsolved cell that has exactly one candidate, passing c.Solution as its
        /// character; nothing is applied until RecordAwaitingSolutions runs.
        /// </summary>
        public int SingleCharInCell()
        {
            int numFound = 0;                       // this is the return value - number of new solution pairs found
            foreach (Cell c in Collections.Cells.Values)
            {
                if (!c.Solved && c.NumPossibilities == 1)
                {
                    numFound += storeAwaitingSolution(c.Tag, c.Solution);
                }
            }
            return numFound;
        }

        /// <summary>
        /// For each unsolved Sudoku-type shape and each character, counts the cells where that
        /// character is still possible, stopping once the count reaches two. If exactly one cell
        /// allows it, the character can go nowhere else in the shape, so that pair is queued.
        /// Example: if 7 is possible in only one cell of a row, that cell is queued with 7.
        /// </summary>
        public int SingleCharInShape()
        {

            int numFound = 0;
            Cell singleChar = null;     // To calm Visual Studio down on possible NULLref exception
            foreach (Shape s in Collections.Shapes.Values)
            {
                if (s.Type != ShapeType.Sudoku)
                        continue;           // Only do this with Sudoku type shape
                if (Shared.IsShapeSolved(s))  // Skip if already solved
                    continue;

                for (int n = 0; n < numChars; n++)
                {
                    int numTrues = 0;       // Count number of cells in this shape where char n possible
                    foreach (string str in s.CellTags)
                    {
                        Cell c = (Cell)Collections.Cells[str];
                        // Solved cells are counted too, so for a character already placed in the
                        // shape the one cell found is solved and is skipped below.
                        if (c[n])
                        {
                            numTrues++;
                            if (numTrues > 1)
                                break;
                            singleChar = c;
                        }
                    }
                    if (numTrues == 1)  // Single occurrence of char n found in shape s
                    {
                        // This routine only enters new solutions so don't check if unknowns eliminated,
                        if ( !singleChar.Solved )
                        {
                            numFound += storeAwaitingSolution(singleChar.Tag, n);
                        }
                    }
                }
            }
            return numFound;
        }

        /// <summary>
        /// Trims the stored overlaps to their unsolved cells, then applies the overlap rule to each
        /// remaining pair and sums the eliminations.
        /// </summary>
        public int OverlappingShapes()
        {
            updateOverlappingShapes();
            int numEliminations = 0;
            Shape shape1, shape2;
            string[] overlappingCells;
            foreach (ShapeOverlap o in Collections.ShapeOverlaps)
            {
                shape1 = o.Shape1;
                shape2 = o.Shape2;
                overlappingCells = o.CellTags;
                numEliminations += overlapWithShapeS(shape1, shape2, overlappingCells);
            }
            return numEliminations;
        }

        /// <summary>
        /// Pairs each Sudoku shape with every other Sudoku or killer shape and keeps the pairs that
        /// share at least two cells. A pair of Sudoku shapes is stored in both orders, since each
        /// takes a turn as shape1, and overlapWithShapeS treats the two roles differently.
        /// </summary>
        public void StoreOverlappingShapes()
        {
            Collections.ShapeOverlaps.Clear();

            foreach (Shape shape1 in Collections.Shapes.Values)
            {
                if (shape1.Type == ShapeType.Sudoku)
                {
                    bool[] shape1Shapes = new bool[Shape.MaxShapeNo + 1];
                    bool shape1ContainsShapeS = Shared.FindOverlap(shape1, shape1Shapes);
                    foreach (Shape shape2 in Collections.Shapes.Values)
                    {
                        if (shape1 == shape2)
                            continue;
                        if (shape2.Type == ShapeType.Sudoku || shape2.Type == ShapeType.Killer)
                        {
                            List<string> overlappingCells = new List<string>();
                            foreach (string tag in shape1.CellTags)
                            {
                                if (Shared.IsCellInShape(tag, shape2))
                                    overlappingCells.Add(tag);
                            }
                            if ( overlappingCells.Count > 1)
                            {
                                ShapeOverlap so = new ShapeOverlap();
                                so.Shape1 = shape1;
                                so.Shape2 = shape2;
                                so.CellTags = overlappingCells.ToArray();
                                Collections.ShapeOverlaps.Add(so);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the overlap list with copies that hold only unsolved cells and drops overlaps
        /// left with fewer than two; the list shrinks as the grid fills until
        /// StoreOverlappingShapes rebuilds it.
        /// </summary>
        private void updateOverlappingShapes()
        {
            List<ShapeOverlap> newShapeOverlaps = new List<ShapeOverlap>();
            List<string> overlappingCells;
            foreach (ShapeOverlap so in Collections.ShapeOverlaps)
            {
                overlappingCells = new List<string>();
                foreach (string tag in so.CellTags)
                {
                    Cell c = (Cell)Collections.Cells[tag];
                    if ( !c.Solved )
                        overlappingCells.Add(tag);
                }
                if (overlappingCells.Count > 1)
                {
                    ShapeOverlap s = new ShapeOverlap();
                    s.Shape1 = so.Shape1;
                    s.Shape2 = so.Shape2;
                    s.CellTags = overlappingCells.ToArray();
                    newShapeOverlaps.Add(s);
                }
            }
            Collections.ShapeOverlaps = newShapeOverlaps;
        }

        /// <summary>
        /// s1 is a Sudoku shape in every stored overlap, so a character that is possible in the
        /// overlap but in no cell of s1 outside it must be placed within the overlap, which also
        /// lies in s2. That character is therefore removed from the cells of s2 outside the
        /// overlap. Example: if 4 is among the overlap candidates and in none of s1's other cells,
        /// 4 is struck from s2's other cells.
        /// </summary>
        private int overlapWithShapeS(Shape s1, Shape s2, string[] cellTags)
        {
            int numEliminations = 0;
            List<string> overlappingCells = new  List<string>();
            List<string> onlyInS1 = new List<string>();
            List<string> onlyInS2 = new List<string>();
            List<int> possCharsToDisplay = new List<int>();
            
            bool[] charPossInOverlap = new bool[numChars];
            for (int i = 0; i < numChars; i++)
            {
                charPossInOverlap[i] = false;
            }
            
            foreach (string tag in cellTags)   // OR the possibilities with Overlapping cells
            {
                overlappingCells.Add(tag);
                Cell temp = (Cell)Collections.Cells[tag];
                for (int i = 0; i < numChars; i++)
                {
                    charPossInOverlap[i] |= temp[i];       // OR possibilities for Overlapping cells
                }
            }
            // The outside lists include the solved cells of each shape, because s1.CellTags and
            // s2.CellTags are unfiltered while the overlap tags hold unsolved cells only.
            foreach (string tag in s1.CellTags)
            {
                if (!overlappingCells.Contains(tag))   // only for those not in overlap
                    onlyInS1.Add(tag);
            }
            foreach (string tag in s2.CellTags)
            {
                if (!overlappingCells.Contains(tag))   // only for those not in overlap
                    onlyInS2.Add(tag);
            }
            foreach (string tag in onlyInS1)
            {
                Cell c = (Cell)Collections.Cells[tag];
                for (int i = 0; i < numChars; i++)
                {
                    if (c[i])
                    {
                        charPossInOverlap[i] = false;        // Remove possibilities also in llOnlyInS1
                    }
                }
            }
            int numTrues = 0;
            for (int i = 0; i < numChars; i++)
            {
                if (charPossInOverlap[i])
                    numTrues++;
            }
            // Nothing is struck when no character is confined to the overlap.
            if (numTrues > 0)
            {
                foreach (string tag in onlyInS2)
                {
                    Cell c = (Cell)Collections.Cells[tag];
                    for (int i = 0; i < numChars; i++)
                    {
                        if (c[i] && charPossInOverlap[i])
                        {
                            c[i] = false;
                            numEliminations++;
                            // In Working hint mode, each struck character is collected once for
                            // the explanation shown below.
                            if (DisplayParms.ShowHints == DisplayMode.Working)
                            {
                                if (!possCharsToDisplay.Contains(i))
                                {
                                    possCharsToDisplay.Add(i);
                                }
                            }
                        }
                    }
                }
                if (DisplayParms.ShowHints == DisplayMode.Working)
                {
                    if (possCharsToDisplay.Count > 0)
                    {
                        // Highlights s2 and s1 in two styles, shows the explanation in a blocking
                        // message box, then redraws the grid.
                        CA.displaySoln.ShowOneShape(s2, 3);
                        CA.displaySoln.ShowOneShape(s1, 4);
                        possCharsToDisplay.Sort();
                        string str = String.Format("Overlap of Shapes {0} and {1}, overlapping Cells: {2}  Remove chars {3} from Cells {4}",
                                            s1.Num, s2.Num, createListOfCells(overlappingCells), createListOfPossChars(possCharsToDisplay), createListOfCells(onlyInS2));
                        System.Windows.MessageBox.Show(str);
                        CA.displaySoln.Display();
                    }
                }
            }
            return numEliminations;
        }

        /// <summary>
        /// Formats the tags as one-based (row,column) pairs, each with a leading space and a
        /// trailing comma; an empty list gives an empty string.
        /// </summary>
        private string createListOfCells(List<string> tags)
        {
            string str = "";
            int r, c;
            foreach (string tag in tags)
            {
                Shared.UnpackCellTag(tag, out r, out c);
                str += String.Format(" ({0},{1}),", r + 1, c + 1);
            }
            return str;
        }

        /// <summary>
        /// Maps character indices to their display characters through Characters.Chars, each
        /// followed by a space.
        /// </summary>
        private string createListOfPossChars(List<int> possibilities)
        {
            string str = "";
            foreach (int i in possibilities)
            {
                str = str + Characters.Chars[i] + " ";
            }
            return str;
        }

        /// <summary>
        /// Applies the N-candidates-in-N-cells rule to every unsolved Sudoku or killer shape and
        /// sums the eliminations.
        /// </summary>
        public int NPossInNCells()
        {
            int totalEliminations = 0;
            foreach (Shape s in Collections.Shapes.Values)
            {
                if ( Shared.IsShapeSolved(s))  // Skip if already solved
                    continue;
                if ( (s.Type == ShapeType.Sudoku | s.Type == ShapeType.Killer))
                {
                    totalEliminations += nPossInNCellsInShapeS(s);
                }
            }
            return totalEliminations;
        }

        /// <summary>
        /// If N unsolved cells of a shape together allow only the same N characters, those
        /// characters must fill those cells, so they are removed from the shape's other unsolved
        /// cells. The unsolved tags are gathered in two passes: one to size the array and one to
        /// fill it.
        /// </summary>
        private int nPossInNCellsInShapeS(Shape s)
        {
            int totalEliminations = 0;
            int numCellsInShape = 0;
            
            foreach (string tag in s.CellTags)
            {
                Cell cTemp = (Cell)Collections.Cells[tag];
                if (!cTemp.Solved)
                    numCellsInShape++;
            }

            bool[] possChar = new bool[numChars];
            List<string> cellTagsWithPossChars = new List<string>();
            List<int> possCharsToDisplay = new List<int>();

            string[] cellTags = new string[numCellsInShape];
            int j = 0;
            foreach (string tag in s.CellTags)
            {
                Cell cTemp = (Cell)Collections.Cells[tag];
                if (!cTemp.Solved)
                {
                    cellTags[j++] = tag;
                }
            }

            // N runs from 2 up to two less than the unsolved count, so shapes with three or fewer
            // unsolved cells are skipped. Example: with six unsolved cells, N takes the values 2,
            // 3 and 4.
            for (int numCells = 2; numCells < numCellsInShape - 1; numCells++)
            {  //For each  possCharibility of any N cells having the same N possChars
                foreach (string tagS in cellTags)
                {   // unmark all possibilities
                    cellTagsWithPossChars.Clear();
                    Cell cT = (Cell)Collections.Cells[tagS];
                    // Each cell with exactly N candidates acts as a template, and every other
                    // unsolved cell whose candidates form a subset of it joins the group, which
                    // must then hold exactly N cells including the template. Example: with N = 2,
                    // two cells holding {3,7} form a group, and 3 and 7 are removed from the rest.
                    if (cT.NumPossibilities == numCells) // need only do for N cells
                    {
                        possChar = cT.Possibilities;
                        cellTagsWithPossChars.Add(tagS);
                        foreach (string tag in cellTags)
                        {
                            if (tag == tagS)
                                continue;// skip for j = i
                            Cell cT1 = (Cell)Collections.Cells[tag];
                            int k;
                            for (k = 0; k < numChars; k++)
                            {
                                // A candidate outside the template stops the scan early, leaving k
                                // below numChars, so the cell is not added.
                                if (!possChar[k] && cT1[k])
                                    break;  // continue the outerloop, if k < numChars
                            }
                            if (k == numChars)     // cT1 one of list of Cells with N possChars
                            {
                                cellTagsWithPossChars.Add(tag);
                            }
                        }
                        if (cellTagsWithPossChars.Count == numCells)
                        {
                            foreach (string tag in cellTags)
                            {
                                if (!cellTagsWithPossChars.Contains(tag))
                                {   // Don't include cells with the possChars while eliminating
                                    Cell temp = (Cell)Collections.Cells[tag];
                                    for (int k = 0; k < numChars; k++)
                                    {   // Eliminate possChars[k] from all but cellTagsWithPossChars
                                        if (possChar[k] && temp[k])
                                        {
                                            totalEliminations++;
                                            temp[k] = false;
                                            if (DisplayParms.ShowHints == DisplayMode.Working)
                                            {
                                                if (!possCharsToDisplay.Contains(k))
                                                {
                                                    possCharsToDisplay.Add(k);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // possCharsToDisplay is filled only in Working mode, so this display
                            // happens only then; it is cleared afterwards so the next group starts
                            // empty.
                            if (possCharsToDisplay.Count > 0)
                            {
                                CA.displaySoln.ShowOneShape(s, 3);
                                possCharsToDisplay.Sort();
                                string str = String.Format("{0} possibilities in {0} Cells, in Shape {1} Remove chars {2} from remainder",
                                            numCells, s.Num, createListOfPossChars(possCharsToDisplay));
                                System.Windows.MessageBox.Show(str);
                                CA.displaySoln.Display();
                                possCharsToDisplay.Clear();
                            }
                        }
                    }
                }
            }
            return totalEliminations;
        }

        /// <summary>
        /// For each smaller/larger pair, maxSmaller ends as the lowest candidate index of the
        /// smaller cell and minLarger as the highest index of the larger cell, because the first is
        /// set only once and the second is overwritten on every match. The larger cell then loses
        /// every index up to maxSmaller, and the smaller cell every index from minLarger up. Passes
        /// repeat until one makes no eliminations, since a change in one pair can tighten another
        /// pair that shares a cell.
        /// </summary>
        public int CalculateInequalities()
        {
            int totalEliminations = 0;
            int numElim = 0;
            int c;
            do
            {
                int minLarger;
                int maxSmaller;
                numElim = 0;
                foreach (CellPair pair in Collections.Inequalities)
                {
                    Cell CSmaller = pair.CSmaller;
                    Cell CLarger = pair.CLarger;
                    // A cell with no candidates leaves its bound at int.MinValue or int.MaxValue,
                    // so nothing is removed from the other cell of the pair.
                    minLarger = int.MaxValue;
                    maxSmaller = int.MinValue;
                    for (c = 0; c < Characters.NumChars; c++)
                    {
                        if (maxSmaller == int.MinValue && CSmaller[c])
                            maxSmaller = c;
                        if (CLarger[c])
                            minLarger = c;
                    }
                    // Example: with smaller {1,4} and larger {0,2,5}, maxSmaller is 1 and
                    // minLarger is 5, so the larger cell loses 0 and the smaller cell keeps both
                    // its candidates.
                    for (c = 0; c < Characters.NumChars; c++)
                    {
                        if (c <= maxSmaller)
                        {
                            if (CLarger[c])
                                numElim++;
                            CLarger[c] = false;
                        }
                        if (c >= minLarger)
                        {
                            if (CSmaller[c])
                                numElim++;
                            CSmaller[c] = false;
                        }
                    }
                }
                totalEliminations += numElim;
            }
            while (numElim > 0);
            return totalEliminations;
        }

        /// <summary>
        /// Adds a fixed set of inequality pairs to Collections.Inequalities, each given as smaller
        /// row and column followed by larger row and column.
        /// </summary>
        private void createPairsForTesting()
        {
            createSinglePair(1, 0, 0, 0); // 4 > 0,0
            createSinglePair(0, 2, 0, 3); // 2 < 0,2 < 0,3
            createSinglePair(0, 3, 0, 4); // (2 or 5) < 0,3 < 0,4 -out cross check must be > 0,2
            createSinglePair(1, 4, 2, 4); // 3 1,4 < 2,4
            createSinglePair(3, 0, 2, 0); // 2 < 3,0 < 2,0
            createSinglePair(3, 3, 4, 3); // 8 or 9 < 3,3 < 4,3
            createSinglePair(4, 1, 4, 0); // 4 < 4,1 < 4,0
            createSinglePair(4, 3, 4, 2); // 2 4,3 < 4,2
            createSinglePair(4, 3, 4, 4); // 1-4 4,3 < 4,4
        }

        /// <summary>
        /// Rows and columns are zero-based; the first position becomes CSmaller and the second
        /// CLarger, and the pair is appended without any duplicate check.
        /// </summary>
        private void createSinglePair(int lowerRow, int lowerColumn, int higherRow, int higherColumn)
        {
            string tagLow = Shared.CreateCellTag(lowerRow, lowerColumn);
            Cell c = (Cell)Collections.Cells[tagLow];
            string tagHigh = Shared.CreateCellTag(higherRow, higherColumn);
            Cell d = (Cell)Collections.Cells[tagHigh];
            CellPair pair = new CellPair();
            pair.CSmaller = c;
            pair.CLarger = d;
            Collections.Inequalities.Add(pair);
        }
    }
}
