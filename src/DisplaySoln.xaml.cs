using System;
using System.Windows;
using System.Windows.Controls;

using System.Drawing.Imaging;


namespace Sudoku
{
    /// <summary>
    /// Interaction logic for Options Menu to be used after solution
    /// </summary>
    public partial class DisplaySoln : Window
    {
        public DisplaySoln()
        {
            InitializeComponent();
        }

        void DisplaySoln_Loaded(object sender, EventArgs e)
        {
            //Have to delay filling to allow the SolnBox sizes to be calculated - do not know why - it 
            //is not found when using Dispatcher.BeginInvokse and Dispatcher.Delayed does not work at all.
            System.Windows.Threading.DispatcherTimer Timer = new System.Windows.Threading.DispatcherTimer();
            // One-shot timer: the first tick stops it, so DisplaySolution runs once, 100 ms after
            // Loaded.
            Timer.Tick += new EventHandler(Timer_Tick);
            Timer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            Timer.Start();
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            (sender as System.Windows.Threading.DispatcherTimer).Stop();

            DisplaySolution();
        }                
        
        public void Display(params object[] parms)
        {
            // A hidden window is made visible again before the solution is redrawn.
            this.Visibility = System.Windows.Visibility.Visible;

            DisplaySolution();
        }
        
    }
}
