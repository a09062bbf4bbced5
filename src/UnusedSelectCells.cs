/*
 * A Windows Forms form with a 284 by 262 client area and an empty Load handler.
 */
using System;
using System.Windows.Forms;


namespace Sudoku
{
    class UnusedSelectCells : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UnusedSelectCells
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "UnusedSelectCells";
            this.Load += new System.EventHandler(this.UnusedSelectCells_Load);
            this.ResumeLayout(false);

        }

        private void UnusedSelectCells_Load(object sender, EventArgs e)
        {
            
        }
        
    }
}
