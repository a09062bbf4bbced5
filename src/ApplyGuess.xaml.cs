using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

// Adds a new Solution line in the same form as the Stepwise entries
// which contains the cell, and the element to be added. It is applied
// to the selected cell. Only available when the program is stopped.

namespace Sudoku
{
    public partial class ApplyGuess : Window
    {
        /// <summary>
        /// SelectCell moves to EnterValue when exactly one cell is selected, and EnterValue moves
        /// to ReadyToGo when a valid guess is pushed. Undo returns to EnterValue.
        /// </summary>
        enum enterGuessState
        {
            SelectCell,
            EnterValue,
            ReadyToGo
        }
        private enterGuessState eGS;

        public ApplyGuess()
        {
            this.InitializeComponent();
            initialiseWindowPosition();
            this.Visibility = Visibility.Visible;
            // The selection is cleared before the display is told about this window, so a stale
            // selection cannot jump straight to EnterValue.
            Collections.SelectedBoxes.Clear();
            CA.displaySoln.CallingRoutine(this);
            eGS = enterGuessState.SelectCell;
            populateOptions();
        }
        
        private void initialiseWindowPosition()
        {
             this.WindowStartupLocation = WindowStartupLocation.Manual;
             this.Top = CA.displaySoln.Top;
             this.Left = CA.displaySoln.Left + CA.displaySoln.ActualWidth;
        }

        /// <summary>
        /// No selection is ignored. More than one selected cell shows a message and leaves the
        /// state unchanged. Exactly one moves on to entering a value.
        /// </summary>
        public void CheckForSelectedBox()
        {
            if (Collections.SelectedBoxes.Count == 0)
                return;
            if (Collections.SelectedBoxes.Count > 1)
            {
                MessageBox.Show(" Do not select more than 1 Cell");
                return;
            }
            // Ensure we are ready to enter the next guess
            eGS = enterGuessState.EnterValue;    
            populateOptions();
        }

        private void populateOptions()
        {
            // Undo is offered only in SelectCell and only when at least one guess is on the stack.
            bool clearPermitted = Collections.GuessOrder.Count > 0;
            CancelButton.IsEnabled = true;
            switch (eGS)
            {
                case enterGuessState.SelectCell:
                    SelectCell.Text = "Select Cell";
                    SelectCell.IsEnabled = true;
                    EnterGuess.IsEnabled = false;
                    EnterGuess.Text = "";
                    Guess.IsEnabled = false;
                    GoButton.IsEnabled = false;
                    UndoButton.IsEnabled = clearPermitted;
                    break;
                case enterGuessState.EnterValue:
                    // The text box Tag is the key into Collections.Cells.
                    TextBox txtBox = Collections.SelectedBoxes[0];
                    SelectCell.Text = "Cell " + txtBox.Tag.ToString();
                    SelectCell.IsEnabled = true;
                    EnterGuess.IsEnabled = true;
                    EnterGuess.Text = "Enter Guess";
                    Guess.IsEnabled = true;
                    GoButton.IsEnabled = false;
                    UndoButton.IsEnabled = false;
                    Guess.Items.Clear();
                    Cell cell = (Cell)Collections.Cells[txtBox.Tag.ToString()];
                    for (int p = 0; p < Characters.NumChars; p++)
                    {
                        // Only characters still possible in the cell are listed, matching the
                        // check in recordNewGuess.
                        if (cell[p])
                        {
                            ListBoxItem l1 = new ListBoxItem();
                            l1.Content = Characters.Chars[p];
                            Guess.Items.Add(l1);
                        }
                    }
                    break;
                case enterGuessState.ReadyToGo:
                    txtBox = Collections.SelectedBoxes[0];
                    SelectCell.Text = "Cell " + txtBox.Tag.ToString();
                    SelectCell.IsEnabled = false;
                    EnterGuess.IsEnabled = false;
                    EnterGuess.Text = "Guess Entered";
                    Guess.IsEnabled = false;
                    Guess.Items.Clear();
                    // Reads the top of GuessOrder, so this state must only be reached after a
                    // guess has been pushed.
                    SolutionPair guess = Collections.GuessOrder.Peek();
                    string character = Characters.Chars[guess.N];
                    Guess.Items.Add(character);
                    GoButton.IsEnabled = true;
                    break;
            }
        }

        private void Guess_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only undertake this code if the list box is enabled
            if(!Guess.IsEnabled)
                return;
            // Disabling the list first stops a later selection change from recording a second
            // guess. A null selection records nothing.
            Guess.IsEnabled = false;
            ListBoxItem tbi = (sender as ListBox).SelectedItem as ListBoxItem;
            if (tbi != null)
            {
                recordNewGuess(tbi.Content.ToString());
            }
        }

        public void TextEntered(string character)
        {
            recordNewGuess(character);
        }

        /// <summary>
        /// Empty text or no selected cell does nothing. A character outside the set, or one no
        /// longer possible in the cell, clears the box and leaves the state as it was.
        /// </summary>
        private void recordNewGuess(string character)
        {
            // Code determines if the guess is allowed, and if so adds it to the
            // guess stack for later use. Also then ensures the logic can deal
            // with the new guess
            if (character == "")
                return;
            if (Collections.SelectedBoxes.Count == 0)
                return;
            if (!Characters.Chars.Contains(character))
            {
                // If the character doesn't exist,delete it and restart the process
                invalidCharacterMethod();
                return;
            }
            TextBox tb = Collections.SelectedBoxes[0];
            Cell cell = (Cell)Collections.Cells[tb.Tag];
            int n = Shared.IndexOfCharacter(character);
            if (!cell[n])
            {
                // If it is impossible to have that character, delete it and restart
                invalidCharacterMethod();
                return;
            }
            // If we continue on from here then we have a valid guess. 
            // The guess goes directly to the Guess Stack for use in
            // later calculations
            SolutionPair g = new SolutionPair();
            g.Tag = tb.Tag.ToString();
            g.N = n;
            // The guess is pushed before the state changes, because ReadyToGo peeks at it.
            Collections.GuessOrder.Push(g);
            Calculate calc = new Calculate();
            calc.RecordSolution(cell, n);
            eGS = enterGuessState.ReadyToGo;
            populateOptions();
            // The selection is cleared only after populateOptions, which still reads
            // SelectedBoxes[0].
            Collections.SelectedBoxes.Clear();
            CA.displaySoln.Display();
        }

        private void invalidCharacterMethod()
        {
            // Tell the user the attempt to enter a guess failed
            MessageBox.Show("Invalid character");
            // Callers check that a cell is selected before coming here.
            TextBox tb = Collections.SelectedBoxes[0];
            tb.Text = "";
        }

        private void GoButton_Click(object sender, RoutedEventArgs e)
        {
            // The display is unhooked from this window before solving resumes.
            shutDownThisWindow();
            Calculate calc = new Calculate();
            calc.Solve(SolveMode.AfterGuess);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            shutDownThisWindow();
        }

        private void shutDownThisWindow()
        {
            CA.displaySoln.CallingRoutine(null);
            Close();
        }

        private void UndoButton_Click(object sender, RoutedEventArgs e)
        {
            // Pops the latest guess, then discards solutions back to and including the most recent
            // one on the guessed cell. Solving then restarts and that cell is reselected so a
            // different guess can be chosen.
            ProblemType.RunOutOfPossibilities = false;
            //First get the solution-pair entry against the guess
            SolutionPair guess = Collections.GuessOrder.Pop();
            SolutionPair sol;
            // then find the last solution on that cell before the guess
            do
            {
                sol = Collections.SolutionOrder.Pop();
            } while (sol.Tag != guess.Tag);

            Calculate calc = new Calculate();
            calc.ReinstateSolution();
            calc.StartSolving();
            TextBox tb = (TextBox)Collections.TextBoxes[guess.Tag];
            Collections.SelectedBoxes.Add(tb);
            CA.displaySoln.Display();
            eGS = enterGuessState.EnterValue;
            populateOptions();
        }
    }
}
