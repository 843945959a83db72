/*
 * Renders the question summary HTML pages from the FlashGraph templates for the class fixture and
 * checks rows of the output. Page passes the template path and the results file to frmReportWeb,
 * then reads back the file at PagePath before the form is disposed.
 */
using System.IO;
using Lorvator.Flash.Graph.Reporting;
using Xunit;

namespace Lorvator.Reporting.Tests
{
    public class QuestionSummaryPageTests
    {
        static string Page(string template)
        {
            string path = Path.Combine(Lorvator.Data.Data.AssemblyDirectory, "FlashGraph", template);
            using (frmReportWeb form = new frmReportWeb(new[] { path, ResultsFileTests.ClassFile }))
                return File.ReadAllText(form.PagePath);
        }

        [Fact]
        public void ThePagesShowTheQuestionSummaryWithOrWithoutTheKey()
        {
            string withAnswer = Page("FlashReporting_Question Summary (with Answer).htm");
            Assert.Contains("<h2>Fractions Quiz</h2>", withAnswer);
            Assert.Contains("<tr><td>2</td><td>Pick the even numbers</td><td>A,C</td><td>2</td><td>50%</td></tr>", withAnswer);
            // The spontaneous question S1 has no text, so its text cell is empty while its key A
            // and 100% still appear.
            Assert.Contains("<tr><td>S1</td><td></td><td>A</td><td>1</td><td>100%</td></tr>", withAnswer);

            string withoutAnswer = Page("FlashReporting_Question Summary (without Answer).htm");
            Assert.Contains("<tr><td>2</td><td>Pick the even numbers</td><td>2</td><td>50%</td></tr>", withoutAnswer);
            // Without the key, question 2's row loses its A,C cell, and that string must appear
            // nowhere on the page.
            Assert.DoesNotContain("A,C", withoutAnswer);
        }
    }
}
