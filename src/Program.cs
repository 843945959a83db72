/*
 * Starts the report generator window, handing it the first command-line argument when at least one
 * is given.
 */
using System;
using System.Windows.Forms;

namespace Lorvator.Reporting
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(args.Length > 0 ? new ReportGeneratorForm(args[0]) : new ReportGeneratorForm());
        }
    }
}
