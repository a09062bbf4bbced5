using System.Windows;
using System.Windows.Controls;

namespace Sudoku
{
    /// <summary>
    /// Interaction logic for ManualSuperShapes.xaml
    /// </summary>
    public partial class ManualSuperShapes : Window
    {
        /// <summary>
        /// The window has no content or logic beyond its XAML.
        /// </summary>
        public ManualSuperShapes()
        {
            InitializeComponent();
        }
    }
}
