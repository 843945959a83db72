using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Lorvator.Data;
using Lorvator.Flash.ExternalInterface;

namespace Lorvator.Flash.Graph.Reporting
{
    /// <summary>
    /// Shows a report page for a results file: args[0] is the page's template, args[1] the file.
    /// The template's line holding "$Question$" is repeated for each question, with every
    /// $Column$ of the question summary replaced by its value; $ActivityName$ names the session.
    /// </summary>
    public class frmReportWeb : Form
    {
        private readonly WebBrowser webBrowser = new WebBrowser();

        public frmReportWeb(string[] args)
        {
            Text = Path.GetFileNameWithoutExtension(args[0]);
            ClientSize = new System.Drawing.Size(800, 600);
            webBrowser.Dock = DockStyle.Fill;
            Controls.Add(webBrowser);
            PagePath = WritePage(args[0], args[1]);
            webBrowser.Navigate(new Uri(PagePath));
        }

        /// <summary>
        /// The page written for the results file.
        /// </summary>
        internal string PagePath { get; }

        static string WritePage(string template, string resultsFile)
        {
            ParticipantList list = new ParticipantList(resultsFile);
            DataTable summary = list.CreateQuestionSummaryDataSet().Tables["Summary"];
            List<string> page = new List<string>();
            foreach (string line in File.ReadAllLines(template))
            {
                if (!line.Contains("$Question$"))
                {
                    page.Add(line.Replace("$ActivityName$", WebUtility.HtmlEncode(list.ActivityName)));
                    continue;
                }
                foreach (DataRow row in summary.Rows)
                {
                    string filled = line;
                    foreach (DataColumn column in summary.Columns)
                        filled = filled.Replace("$" + column.ColumnName + "$", WebUtility.HtmlEncode(row[column].ToString()));
                    page.Add(filled);
                }
            }
            string path = Path.Combine(new FlashPath().RootLorvatorTemp, Path.GetFileName(template));
            File.WriteAllLines(path, page);
            return path;
        }
    }
}
