/*
 * Enables visual styles and runs Form1 as the main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace LPrinterTest
{
	internal static class Program
	{
		[STAThread()]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run( new Form1() );
        }
	}
}
