namespace Sudoku
{
 using System;
 using System.Collections.Generic;
 using System.Linq;
 using System.Windows;
 using System.Windows.Controls;
 
 public partial class InitialValuesForm : Window
 {
  /// <summary>
  /// Holds the hint display mode in force when the window opened, so CloseInitialChars can restore
  /// it.
  /// </summary>
  private DisplayMode saveShowHints;
  /// <summary>
  /// True until an invalid or already eliminated character is entered, and again once a later entry
  /// succeeds; Accept refuses to close while it is false.
  /// </summary>
  private bool charOK = true;
  private Calculate calc;

  /// <summary>
  /// Tag of the cell picked on the solution grid; null means no cell is chosen and the list shows
  /// the full character set.
  /// </summary>
  private string locationTag = null;

  public InitialValuesForm()
  {
   InitializeComponent();

   initialiseWindowPosition();
   // The window is shown before the display is attached, so the solution grid can call back into
   // it at once.
   Show();

   // initialise the labels
   string initialCharInstructions = "Enter / Delete or Change Initial Characters";
   initialCharInstructions += " directly in the Solution Grid and then press Accept";
   InitialValuesLabel.Text = initialCharInstructions;

   // set up the Character Set for selection
   populateCharacterSet();
   
   // attach the display
   CA.displaySoln.CallingRoutine(this);

   // save Solution display & suppress display of SolnHints
   saveShowHints = DisplayParms.ShowHints;
   // Hints are suppressed while entering starting characters so eliminated characters are not
   // shown as hints.
   DisplayParms.ShowHints = DisplayMode.NoHint;

   // create a Calculate object and clear any confirmed calculations
   calc = new Calculate();
   // Passing true clears any confirmed calculations, so eliminations are rebuilt from the current
   // InitialChars.
   calc.EnterInitialChars(true);
  
   // initialise the display
   CA.displaySoln.Display();
  }

  private void initialiseWindowPosition()
  {
   // Manual placement is needed or WPF ignores Top and Left; the window opens just to the right of
   // the solution display.
   WindowStartupLocation = WindowStartupLocation.Manual;
   Top = CA.displaySoln.Top;
   Left = CA.displaySoln.Left + CA.displaySoln.ActualWidth;
  }

  private void GoButton_Click(object sender, RoutedEventArgs e)
  {
   exitInitialChars();
  }

  private void ClearButton_Click(object sender, RoutedEventArgs e)
  {
   // remove all Initial Values from the InitialChars list
   while (Collections.InitialChars.Count > 0)
   {
    // Always removes the first key, because removing by position shifts the sorted list and a
    // foreach over keys would fail.
    string tag = Collections.InitialChars.Keys[0];
    Collections.InitialChars.Remove(tag);
   }
   // Recomputes eliminations from the now empty list so no cell keeps exclusions from removed
   // characters.
   calc.EnterInitialChars(true);
   // update the display
   CA.displaySoln.Display();
  }

  public void CellsSelected(string tag)
  {
   locationTag = tag;
   populateCharacterSet();
  }

  public void AddCharacter(string character)
  {
   // Does nothing when no grid box is selected; only the first selected box is used.
   if (Collections.SelectedBoxes.Count == 0) return;
   // get the tag for the selected box  
   TextBox box = Collections.SelectedBoxes[0];
   string tag = box.Tag.ToString();
   // add the character
   AddCharacter(tag, character);
  }

  public void AddCharacter(string tag, string character)
  {
   // Reset on every entry so the last entry decides whether Accept may close the window.
   charOK = true;
   // An empty character clears the cell instead of entering one.
   if (character != "")
   {
    // check to see if character is in the set
    if (!Characters.Chars.Contains(character))
    {
     charOK = false;  // will be rectified when Accept is clicked
     MessageBox.Show("Invalid Character");
    }
    else
    {
     // remove any previous initialChar in this tag, keeping it to restore if the new one is rejected
     int oldIndex;
     bool hadOld = Collections.InitialChars.TryGetValue(tag, out oldIndex);
     removeInitialCharAtTag(tag);
     // Any earlier character here is removed first, so the cell is checked against eliminations
     // that ignore its own old value.
     int index = Shared.IndexOfCharacter(character);
     // check that char is not already eliminated in this cell
     Cell cell = (Cell)Collections.Cells[tag];
     // The cell indexer is true while the character at that index is still possible in the cell.
     if (!cell[index])
     {
      charOK = false;  // will be rectified when Accept is clicked
      MessageBox.Show("This Character is already eliminated from this Cell");
      if (hadOld) { Collections.InitialChars.Add(tag, oldIndex); calc.RecordSolution(cell, oldIndex); }
     }
     else
     {
      // all is in order
      Collections.InitialChars.Add(tag, index);
      // eliminate this character from the info for containing cells etc
      calc.RecordSolution(cell, index);
     }
    }
   }
   else
   {
    removeInitialCharAtTag(tag);
   }

   // clear the Selected Boxes queue
   Collections.SelectedBoxes.Clear();
   // update the display
   CA.displaySoln.Display();
  }

  private void removeInitialCharAtTag(string tag)
  {
   // Eliminations are only recomputed when a character was in fact removed, since a full
   // recalculation is needed to undo them.
   if (Collections.InitialChars.Keys.Contains(tag))
   {
    // remove it from the list
    Collections.InitialChars.Remove(tag);
    // clear it from the cell and related eliminations
    calc.EnterInitialChars(true);
   }
  }

  private void exitInitialChars()
  {
   // Accept is refused until the last entry was valid.
   if (!charOK) MessageBox.Show("Invalid character(s)");
   else
   {
    CloseInitialChars();
    // open OptionsMenu
    OptionsMenu menu = new OptionsMenu();
    menu.Visibility = Visibility.Visible;
   }
  }

  /* called from here or closeProblemClick in the solution display window */
  public void CloseInitialChars()
  {
   // restore the display of Solution Hints
   DisplayParms.ShowHints = saveShowHints;
   // detach the InitialChars display
   CA.displaySoln.CallingRoutine(null);
   // restore the regular display
   CA.displaySoln.Display();
   // remove eliminations performed if the InitialChars display is left
   // useful in case an open problem is aborted.
   Collections.SolutionOrder.Clear();
   // close this window
   Close();
  }

  /// <summary>
  /// Rebuilt on each cell selection so only characters still possible there are offered.
  /// </summary>
  private void populateCharacterSet()
  {
   // display the characters still possible in the selected cell, or the full character set
   SelectChar.Items.Clear();
   if (locationTag != null)
   {
    Cell cell = (Cell)Collections.Cells[locationTag];
    for (int i = 0; i < Characters.NumChars; i++)
    {
     if (cell[i]) SelectChar.Items.Add(Characters.Chars[i]);
    }
   }
   else
   {
    foreach (string ch in Characters.Chars)
     SelectChar.Items.Add(ch);
   }
  }

  private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
  {
   // check that anything is selected in the list box
   if ((sender as ListBox).SelectedItem == null) return;
   // get the selected character
   string character = (sender as ListBox).SelectedItem.ToString();
   // check that a Cell has been selected on the Solution Grid
   if (locationTag == null) MessageBox.Show("No Cell Selected");
   else
   {
    // enter character into selected TextBox
    AddCharacter(locationTag, character);
    // The cell is deselected after each entry, so the next character needs a new cell choice.
    locationTag = null;
   }
  }
 }
}
