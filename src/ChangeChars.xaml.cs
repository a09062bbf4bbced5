/*
 * Lets the user edit the problem's characters and the integer value of each, in a window placed
 * beside another. The constructor keeps the fixed count and set name and sets Characters.Proceed.
 * BuildCharacterSet must run before Accept_Click, which reads the boxes it creates. Accept_Click
 * writes both arrays back to Characters and sets Proceed only when every entry passes its checks;
 * otherwise Characters is untouched and the window stays open.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Sudoku
{
    /// <summary>
    /// Interaction logic for ChangeChars.xaml: the characters of the problem and the values they add up to
    /// </summary>
    public partial class ChangeChars : Window
    {
        /// <summary>
        /// Stays the same: the grid's shapes are sized to it.
        /// </summary>
        private int numChars;
        private TextBox[] charBoxes;
        private TextBox[] valueBoxes;

        public ChangeChars(int numChars, string setName, bool proceed)
        {
            InitializeComponent();
            this.numChars = numChars;
            SetName.Text = setName;
            Characters.Proceed = proceed;
        }

        /// <summary>
        /// One row per character, filled from the current set, shown beside the caller.
        /// </summary>
        public void BuildCharacterSet(Window caller)
        {
            // Reads Characters.Chars and Characters.Values at indices 0 to numChars - 1, so each
            // must hold at least numChars entries.
            charBoxes = new TextBox[numChars];
            valueBoxes = new TextBox[numChars];
            for (int i = 0; i < numChars; i++)
            {
                charBoxes[i] = new TextBox { Text = Characters.Chars[i], Margin = new Thickness(2) };
                valueBoxes[i] = new TextBox { Text = Characters.Values[i].ToString(), Margin = new Thickness(2) };
                CharGrid.Children.Add(charBoxes[i]);
                CharGrid.Children.Add(valueBoxes[i]);
            }
            WindowStartupLocation = WindowStartupLocation.Manual;
            // Top edge level with the caller and left edge at its right edge: a caller at Left 100
            // with ActualWidth 400 gives Left 500.
            Top = caller.Top;
            Left = caller.Left + caller.ActualWidth;
            Show();
        }

        private void Accept_Click(object sender, RoutedEventArgs e)
        {
            string[] chars = charBoxes.Select(b => b.Text.Trim()).ToArray();
            int[] values = new int[numChars];
            // Checks the trimmed characters; a repeat shrinks Distinct, so "1", "2", "2" gives 2
            // against a count of 3.
            if (chars.Contains("") || chars.Distinct().Count() != numChars)
            {
                MessageBox.Show("Each character must be given, and differ from the others");
                return;
            }
            for (int i = 0; i < numChars; i++)
            {
                if (!int.TryParse(valueBoxes[i].Text, out values[i]))
                {
                    MessageBox.Show("Each value must be an integer");
                    return;
                }
            }
            Characters.Chars = chars;
            Characters.Values = values;
            Characters.Proceed = true;
            CA.displaySoln.Display();
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
