/*
 * Starts the program by running the main window until it is closed.
 */
using System;
using System.Windows.Forms;

namespace OPL_CFG_Editor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }//end Main
    }//end Program
}
