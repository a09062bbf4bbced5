/*
 * A WPF window for editing display and problem settings, which lives in static ProblemType and
 * DisplayParms, and the per-box-type cell formats in Collections.CellFormats. The constructor
 * places the window beside CA.displaySoln, fills each field from the current settings and maps
 * every BoxType to its format button and sample textbox. Most numeric fields are parsed and
 * range-checked on each edit, then written back, after which the solution display is resized.
 * Clicking a format button records its BoxType in savedBT, enlarges that button and reveals the
 * action buttons. The colour, font-size and bold actions then rewrite the CellFormat for savedBT
 * and refresh its sample.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Sudoku
{
    public partial class ModifyParms : Window
    {
        /// <summary>
        /// Inclusive bounds checked by the text-changed handlers. A value outside them shows a
        /// message and leaves the stored setting unchanged.
        /// </summary>
        private const int maxThickness = 3;
        private const int maxKillerOffset = 10;
        private const int minFontSize = 8;
        private const int maxFontSize = 20;
        private const double minSumBoxHeight = 10;
        private const double maxSumBoxHeight = 50;
        private const double minSumBoxWidth = 10;
        private const double maxSumBoxWidth = 100;

        /// <summary>
        /// Font size captured from BUnsolved at setup. resetButtonTextSize restores every format
        /// button to it, which undoes the +4 enlargement that marks the selected button.
        /// </summary>
        private int defaultButtonTextSize;

        private BoxType savedBT;   // Store selected BoxType for modifications to TextColour & FontSize

        /// <summary>
        /// Both lists must hold the same keys: updateDisplay() walks Buttons.Keys and indexes
        /// TextBoxes with each key, so a key missing from TextBoxes would make that lookup throw.
        /// </summary>
        SortedList<BoxType, Button> Buttons = new SortedList<BoxType, Button>();
        SortedList<BoxType, TextBox> TextBoxes = new SortedList<BoxType, TextBox>();

        public ModifyParms()
        {
            // Must run first so that the named controls used by the next two calls exist.
            InitializeComponent();
            initialiseWindowPosition();
            initialiseVariables();
        }

        /// <summary>
        /// Aligns the window's top with the solution display and places it 10 pixels right of that
        /// display's right edge. ActualWidth is only meaningful once the display has been laid out.
        /// </summary>
        private void initialiseWindowPosition()
        {
            WindowStartupLocation = WindowStartupLocation.Manual;
            Top = CA.displaySoln.Top;
            Left = CA.displaySoln.Left + CA.displaySoln.ActualWidth + 10;
        }

        private void initialiseVariables()
        {
            MaxSS.Text = ProblemType.MaxSuperShape.ToString();
            MaxCS.Text = ProblemType.MaxCreatedShape.ToString();

            AutoKillerText.Text = ProblemType.AutoSetup ? "Auto" : "Show Menu";

            // All three SuperShapeCalcType values are covered, so no default case is needed.
            switch (ProblemType.SuperShapeCalc)
            {
                case SuperShapeCalcType.Auto: SSAutoText.Text = "Auto"; break;
                case SuperShapeCalcType.Manual: SSAutoText.Text = "Manual"; break;
                case SuperShapeCalcType.AutoFor9X9: SSAutoText.Text = "Auto for 9X9"; break;
            }

            LThickness.Text = DisplayParms.LineThickness.ToString();
            KMargin.Text = DisplayParms.KillerMargin.ToString();
            SumBoxH.Text = DisplayParms.SumBoxHeightPC.ToString();
            SumBoxW.Text = DisplayParms.SumBoxWidthPC.ToString();
            NormalFontSize.Text = DisplayParms.TextBoxSmallFontSize.ToString();
            LargeFontSize.Text = DisplayParms.TextBoxLargeFontSize.ToString();
            SumFontSize.Text = DisplayParms.SumBoxFontSize.ToString();

            // The action buttons stay hidden until a format button is clicked, so the colour, size
            // and bold actions only run after savedBT has been set by a click.
            hideActions();

            Buttons.Clear();
            Buttons.Add(BoxType.Normal, BUnsolved);
            defaultButtonTextSize = (int)BUnsolved.FontSize; // this is the only instance needed to set the reset to this value
            Buttons.Add(BoxType.Solved, BSolved);
            Buttons.Add(BoxType.Highlighted, BHighlight);
            Buttons.Add(BoxType.InitialValues, BInitialValue);
            Buttons.Add(BoxType.Guess, BGuess);
            Buttons.Add(BoxType.KillerSum, BKillerSum); 

            TextBoxes.Clear();
            TextBoxes.Add(BoxType.Normal, LUnsolved);
            TextBoxes.Add(BoxType.Solved, LSolved);
            TextBoxes.Add(BoxType.Highlighted, LHighlight);
            TextBoxes.Add(BoxType.InitialValues, LInitialValue);
            TextBoxes.Add(BoxType.Guess, LGuess);
            TextBoxes.Add(BoxType.KillerSum, LKillerSum);
        }

        private void integerError(int minValue, int maxValue)
        {
            MessageBox.Show(string.Format("Must be an integer between {0} and {1}", minValue, maxValue));
        }

        private void doubleError(double minValue, double maxValue)
        {
            MessageBox.Show(string.Format("Must be a double between {0} and {1}", minValue, maxValue));
        }

        /// <summary>
        /// Whatever Shared.TextToInt returns is stored on every edit, with no range check, unlike
        /// the other numeric fields.
        /// </summary>
        private void MaxSS_TextChanged(object sender, TextChangedEventArgs e)
        {
            ProblemType.MaxSuperShape = Shared.TextToInt(MaxSS.Text);
        }

        private void MaxCS_TextChanged(object sender, TextChangedEventArgs e)
        {
            ProblemType.MaxCreatedShape = Shared.TextToInt(MaxCS.Text);
        }

        private void AutoKiller_Click(object sender, RoutedEventArgs e)
        {
            if (ProblemType.AutoSetup)
            {
                ProblemType.AutoSetup = false;
                AutoKillerText.Text = "Menu";
            }
            else
            {
                ProblemType.AutoSetup = true;
                AutoKillerText.Text = "Auto";
            }
        }

        /// <summary>
        /// A click from Auto goes to AutoFor9X9, and a click from any other value, Manual included,
        /// goes to Auto.
        /// </summary>
        private void SSAuto_Click(object sender, RoutedEventArgs e)
        {
            if (ProblemType.SuperShapeCalc == SuperShapeCalcType.Auto)
            {
                ProblemType.SuperShapeCalc = SuperShapeCalcType.AutoFor9X9;
                SSAutoText.Text = "Auto for 9X9";
            }
            else
            {
                ProblemType.SuperShapeCalc = SuperShapeCalcType.Auto;
                SSAutoText.Text = "Auto";
            }
        }

        /// <summary>
        /// An empty field returns silently so the user can clear it and retype. Text that will not
        /// parse, or lies outside 1 to maxThickness, shows a message and keeps the old value. For
        /// example, "4" exceeds 3 and is rejected. A valid value is stored and the display is
        /// resized.
        /// </summary>
        private void LThickness_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            int userInt = 0;
            if (LThickness.Text == "")
            {
                return;
            }
            try
            {
                userInt = int.Parse(LThickness.Text);
            }
            catch
            {
                integerError(1, maxThickness);
                return;
            }

            if ((userInt < 1) | (userInt > maxThickness)) { integerError(1, maxThickness); return; }

            DisplayParms.LineThickness = userInt;
            CA.displaySoln.ResizeAll();
        }

        /// <summary>
        /// Same pattern as the line thickness field, but zero is allowed, giving the range 0 to
        /// maxKillerOffset (10).
        /// </summary>
        private void KMargin_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            int userInt = 0;
            if (KMargin.Text == "")
            {
                return;
            }
            try
            {
                userInt = int.Parse(KMargin.Text);
            }
            catch
            {
                integerError(0, maxKillerOffset);
                return;
            }

            if ((userInt < 0) | (userInt > maxKillerOffset)) { integerError(0, maxKillerOffset); return; }

            DisplayParms.KillerMargin = userInt;
            CA.displaySoln.ResizeAll();
        }

        /// <summary>
        /// double.Parse uses the current culture's number format. The accepted range is 10 to 50,
        /// so "55" shows the message and SumBoxHeightPC keeps its previous value.
        /// </summary>
        private void SumBoxH_TextChanged(object sender, TextChangedEventArgs e)
        {
            double userDouble = 0;
            if (SumBoxH.Text == "")
            {
                return;
            }
            try
            {
                userDouble = double.Parse(SumBoxH.Text);
            }
            catch
            {
                doubleError(minSumBoxHeight, maxSumBoxHeight);
                return;
            }

            if ((userDouble < minSumBoxHeight) | (userDouble > maxSumBoxHeight))
            {
                doubleError(minSumBoxHeight, maxSumBoxHeight); return;
            }

            DisplayParms.SumBoxHeightPC = userDouble;
            CA.displaySoln.ResizeAll();
        }

        /// <summary>
        /// Same pattern as the height field, with a range of 10 to 100.
        /// </summary>
        private void SumBoxW_TextChanged(object sender, TextChangedEventArgs e)
        {
            double userDouble = 0;
            if (SumBoxW.Text == "")
            {
                return;
            }
            try
            {
                userDouble = double.Parse(SumBoxW.Text);
            }
            catch
            {
                doubleError(minSumBoxWidth, maxSumBoxWidth);
                return;
            }

            if ((userDouble < minSumBoxWidth) | (userDouble > maxSumBoxWidth))
            {
                doubleError(minSumBoxWidth, maxSumBoxWidth); return;
            }

            DisplayParms.SumBoxWidthPC = userDouble;
            CA.displaySoln.ResizeAll();
        }

        /// <summary>
        /// Accepts 8 to 20. After resizing, Display is also called so that cell text is redrawn at
        /// the new size.
        /// </summary>
        private void NormalFontSize_TextChanged(object sender, TextChangedEventArgs e)
        {
            int userInt = 0;
            if (NormalFontSize.Text == "")
            {
                return;
            }
            try
            {
                userInt = int.Parse(NormalFontSize.Text);
            }
            catch
            {
                integerError(minFontSize, maxFontSize);
                return;
            }

            if ((userInt < minFontSize) | (userInt > maxFontSize)) { integerError(minFontSize, maxFontSize); return; }

            DisplayParms.TextBoxSmallFontSize = userInt;
            CA.displaySoln.ResizeAll();
            // Comes after ResizeAll, so the redraw uses the new layout.
            CA.displaySoln.Display();
        }

        private void LargeFontSize_TextChanged(object sender, TextChangedEventArgs e)
        {
            int userInt= 0;
            if (LargeFontSize.Text == "")
            {
                return;
            }
            try
            {
                userInt = int.Parse(LargeFontSize.Text);
            }
            catch
            {
                integerError(minFontSize, maxFontSize);
                return;
            }

            if ((userInt < minFontSize) | (userInt > maxFontSize)) { integerError(minFontSize, maxFontSize); return; }

            DisplayParms.TextBoxLargeFontSize = userInt;
            CA.displaySoln.ResizeAll();
            CA.displaySoln.Display();
        }

        /// <summary>
        /// Unlike the two cell font fields, this one only resizes and does not call Display.
        /// </summary>
        private void SumFontSize_TextChanged(object sender, TextChangedEventArgs e)
        {
            int userInt = 0;
            if (SumFontSize.Text == "")
            {
                return;
            }
            try
            {
                userInt = int.Parse(SumFontSize.Text);
            }
            catch
            {
                integerError(minFontSize, maxFontSize);
                return;
            }

            if ((userInt < minFontSize) | (userInt > maxFontSize)) { integerError(minFontSize, maxFontSize); return; }

            DisplayParms.SumBoxFontSize = userInt;
            CA.displaySoln.ResizeAll();
        }

        /// <summary>
        /// Refreshes every sample textbox from Collections.CellFormats and returns all format
        /// buttons to normal size. savedBT and the visible action buttons are left as they are.
        /// </summary>
        private void Format_Click(object sender, RoutedEventArgs e)
        {
            updateDisplay();
            resetButtonTextSize();
        }

        private void resetButtonTextSize()
        {
            foreach (Button b in Buttons.Values)
            {
                b.FontSize = defaultButtonTextSize;
            }
        }

        /// <summary>
        /// Each format button handler follows this shape. Recording the type in savedBT before
        /// inputNewFormat is what directs later colour, size and bold clicks at this box type.
        /// </summary>
        private void BUnsolved_Click(object sender, RoutedEventArgs e)
        {
            BoxType boxType = BoxType.Normal;
            savedBT = boxType;

            inputNewFormat(boxType, sender);
        }

        private void BSolved_Click(object sender, RoutedEventArgs e)
        {
            BoxType boxType = BoxType.Solved;
            savedBT = boxType;

            inputNewFormat(boxType, sender);
        }

        private void BHighlight_Click(object sender, RoutedEventArgs e)
        {
            BoxType boxType = BoxType.Highlighted;
            savedBT = boxType;

            inputNewFormat(boxType, sender);
        }

        private void BInitialValue_Click(object sender, RoutedEventArgs e)
        {
            BoxType boxType = BoxType.InitialValues;
            savedBT = boxType;

            inputNewFormat(boxType, sender);
        }

        private void BGuess_Click(object sender, RoutedEventArgs e)
        {
            BoxType boxType = BoxType.Guess;
            savedBT = boxType;

            inputNewFormat(boxType, sender);
        }

        private void BKillerSum_Click(object sender, RoutedEventArgs e)
        {
            BoxType boxType = BoxType.KillerSum;
            savedBT = boxType;

            inputNewFormat(boxType, sender);
        }

        /// <summary>
        /// Resetting all buttons first means only the clicked one ends up enlarged by 4. The sender
        /// must be a Button, or the cast throws.
        /// </summary>
        private void inputNewFormat(BoxType boxType, object sender)
        {
            resetButtonTextSize();

            Button b = (Button)sender;

            b.FontSize += 4;

            unHideActions(sender);
        }

        /// <summary>
        /// Everything is hidden first, so buttons shown for an earlier selection do not stay
        /// visible. A Button's ToString includes its content, so the Highlight test depends on the
        /// button's label.
        /// </summary>
        private void unHideActions(object sender)
        {
            hideActions();

            Action.Visibility = System.Windows.Visibility.Visible;
            Background.Visibility = System.Windows.Visibility.Visible;
            
            // Highlight do not need other modifications apart from the background
            if (!(sender.ToString().Contains("Highlight")))
            {
                TextColour.Visibility = System.Windows.Visibility.Visible;
                FontSizeUp.Visibility = System.Windows.Visibility.Visible;
                FontSizeDown.Visibility = System.Windows.Visibility.Visible;
                Bold.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void hideActions()
        {
            Action.Visibility = System.Windows.Visibility.Hidden;
            TextColour.Visibility = System.Windows.Visibility.Hidden;
            Background.Visibility = System.Windows.Visibility.Hidden;
            FontSizeUp.Visibility = System.Windows.Visibility.Hidden;
            FontSizeDown.Visibility = System.Windows.Visibility.Hidden;
            Bold.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Update textbox container buttons for all box textbox formats
        /// </summary>
        private void updateDisplay()
        {
            foreach (BoxType key in Buttons.Keys)
            {
                updateDisplay(key);
            }
        }

        /// <summary>
        /// Update textbox container button for a selected box textbox format
        /// </summary>
        /// <param name="bT">Selected box type</param>
        private void updateDisplay(BoxType bT)
        {
            CellFormat cellFormat = Collections.CellFormats[bT];
            TextBox tb = TextBoxes[bT];

            // The background is applied for every box type. Font size, colour and weight are
            // skipped for Highlighted, matching the reduced set of actions unHideActions shows for
            // it.
            tb.Background = cellFormat.Background;

            // Don't modify the highlight text
            if (bT != BoxType.Highlighted)
            {
                tb.FontSize = cellFormat.Size;
                tb.Foreground = cellFormat.Colour;
                if (cellFormat.Bold) { tb.FontWeight = FontWeights.Bold; }
                else { tb.FontWeight = FontWeights.Normal; }
            }
            
        }

        /// <summary>
        /// A cancelled dialog leaves the format untouched. Otherwise the edited format is stored
        /// back under savedBT by removing the entry and then adding it, and the sample is
        /// refreshed.
        /// </summary>
        private void TextColour_Click(object sender, RoutedEventArgs e)
        {
            Brush b = colourDialogue();
            if (b == null) return;

            CellFormat cF = Collections.CellFormats[savedBT];
            cF.Colour = b;
            Collections.CellFormats.Remove(savedBT);
            Collections.CellFormats.Add(savedBT, cF);
            updateDisplay(savedBT);
        }

        /// <summary>
        /// Same flow as the text colour action, but it changes the background brush.
        /// </summary>
        private void Background_Click(object sender, RoutedEventArgs e)
        {
            Brush b = colourDialogue();
            if (b == null) return;

            CellFormat cF = Collections.CellFormats[savedBT];
            cF.Background = b;
            Collections.CellFormats.Remove(savedBT);
            Collections.CellFormats.Add(savedBT, cF);
            updateDisplay(savedBT);
        }

        /// <summary>
        /// Shared by both font buttons; the sender's text decides the step, +2 for "Increase Font"
        /// and -1 otherwise; a decrease that would go below minFontSize is ignored, and there is no
        /// upper bound.
        /// </summary>
        private void FontSize_Click(object sender, RoutedEventArgs e)
        {
            int adj;

            if (sender.ToString().Contains("Increase")) { adj = 2; }
            else { adj = -1; } 
            
            CellFormat cF = Collections.CellFormats[savedBT];
            // Worked example: at size 8, a decrease gives 7, which is below 8, so nothing changes.
            // At size 9 a decrease gives 8, which is allowed.
            if (cF.Size + adj < minFontSize) return;
            cF.Size += adj;
            Collections.CellFormats.Remove(savedBT);
            Collections.CellFormats.Add(savedBT, cF);
            updateDisplay(savedBT);
        }

        /// <summary>
        /// Flips the bold flag on savedBT's format and writes the format back in the same
        /// remove-then-add way.
        /// </summary>
        private void Bold_Click(object sender, RoutedEventArgs e)
        {
            CellFormat cF = Collections.CellFormats[savedBT];
            cF.Bold = !cF.Bold;
            Collections.CellFormats.Remove(savedBT);
            Collections.CellFormats.Add(savedBT, cF);
            updateDisplay(savedBT);
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, and the callers then leave the format as it is.
        /// </summary>
        private Brush colourDialogue()
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            cd.AllowFullOpen = true;
            cd.SolidColorOnly = true;
            // Uses the Windows Forms colour dialog. Its System.Drawing.Color channels, alpha
            // included, are copied into a WPF colour for a new solid brush.
            if (cd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return null;
            System.Drawing.Color c = cd.Color;
            System.Windows.Media.SolidColorBrush newBrush = new System.Windows.Media.SolidColorBrush();
            newBrush.Color = System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B);

            return newBrush;
        }

        /// <summary>
        /// Redraws the solution display without resizing it.
        /// </summary>
        private void redrawSoln()
        {
            DisplaySoln ds = CA.displaySoln;
            ds.Display();
            
        }

        /// <summary>
        /// Settings are applied as they are edited, so closing needs no save step. A new
        /// OptionsMenu is shown before this window closes.
        /// </summary>
        private void QuitButton_Click(object sender, RoutedEventArgs e)
        {
            OptionsMenu om = new OptionsMenu();
            om.Visibility = System.Windows.Visibility.Visible;
            this.Close();
        }
    
    }
}
