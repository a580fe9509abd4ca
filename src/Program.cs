/*
 * The entry point: it enables visual styles and runs the main form on an STA thread until the form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace PLC1x
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormPLC1x());
        }
    }
}
