/*
 * Builds a small fixed progress window in code for a long job to update as it runs.
 */
using System.Windows.Forms;

namespace Lorvator.Shared
{
    /// <summary>
    /// A small window that shows how far a long job has come.
    /// </summary>
    public class frmProgressBar : Form
    {
        private readonly Label label = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();

        public frmProgressBar()
        {
            Text = "Lorvator";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(320, 60);
            label.SetBounds(10, 8, 300, 18);
            progressBar.SetBounds(10, 30, 300, 20);
            Controls.Add(label);
            Controls.Add(progressBar);
        }

        public void Label(string text)
        {
            label.Text = text;
            // Refresh repaints the label at once, so new text shows even while a busy UI thread
            // handles no paint messages.
            label.Refresh();
        }

        public void Value(int value)
        {
            // Values outside the range last set by Setup (0 to 100 before any call) make
            // ProgressBar throw ArgumentOutOfRangeException.
            progressBar.Value = value;
        }

        public void Setup(int minimum, int maximum)
        {
            progressBar.Minimum = minimum;
            progressBar.Maximum = maximum;
        }
    }
}
