/*
 * Tests the answer report form on a fixed results file. One test checks that the form's tree has a
 * node for each participant, tagged with their graded answers. Two tests drive the form's only
 * button through Generate and read back the PDFs it writes: one file with everyone's cards, or one
 * file per participant when the only checkbox is set. The Text helper recovers drawn text by
 * mapping glyph codes through each font's ToUnicode map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Lorvator.Flash.ExternalInterface;
using Lorvator.Flash.Graph.Reporting;
using Lorvator.Reporting.PDFReports;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Lorvator.Reporting.Tests
{
    public class AnswerReportPdfTests
    {
        // Two participants, ten questions (the first with a slide image, the fourth ungraded, the
        // fifth an equation) and one spontaneous question.
        static readonly string Results = Path.Combine("Data", "Answers.QRX");

        [Fact]
        public void EachParticipantsNodeHoldsTheirAnswers()
        {
            using (ansreport form = new ansreport(Results))
            {
                TreeNode all = form.Controls.OfType<TreeView>().Single().Nodes[0];
                // The root's children are the participants, and only the checked ones are
                // compared, so the assertion also proves both start checked.
                Assert.Equal(new[] { "Ada Lovelace", "Alan Turing" }, all.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => n.Text));

                // The assertions index this array from 1: question n sits at index n, and the
                // spontaneous question follows at index 11.
                FlashGraphsAnswer[] ada = (FlashGraphsAnswer[])all.Nodes[0].Tag;
                // Right, partly right (A of A,C: 1 of 2 points), wrong.
                Assert.Equal(new[] { "True 1", "True 1", "False 0" }, ada.Skip(1).Take(3).Select(a => a.Correct + " " + a.PointsEarned));
                Assert.Equal("1234", ada[1].ResponseTime);
                Assert.Equal("", ada[10].ResponseTime);
                Assert.Equal("3\u00d7x", ada[5].Response);
                // IsSpontaneousQuestion holds the strings "false" and "true", not bools.
                Assert.Equal(new[] { "false", "true" }, new[] { ada[10].IsSpontaneousQuestion, ada[11].IsSpontaneousQuestion });
            }
        }

        [Fact]
        public void GenerateWritesOnePdfWithEveryonesCards()
        {
            string file = Path.Combine(new FlashPath().RootLorvatorTemp, "Lorvator Answer Report.pdf");
            // Deleting first makes the later PdfReader.Open prove that this run wrote the file.
            File.Delete(file);
            Generate(false);

            PdfDocument pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import);
            // Eleven cards each: nine on a first page, two on a second.
            Assert.Equal(4, pdf.PageCount);
            // Cards are drawn as form XObjects, so the first card is read from its own stream and
            // resources (named /Fm0) rather than from the page content.
            PdfDictionary firstCard = (PdfDictionary)((PdfReference)pdf.Pages[0].Resources.Elements.GetDictionary("/XObject").Elements["/Fm0"]).Value;
            string card = Text(firstCard, firstCard.Stream.UnfilteredValue);
            Assert.Contains("Response: B", card);
            Assert.DoesNotContain("No slide image", card);
            // The total is on page index 1, Ada's second page after her last two cards: 7 / 12 is
            // 0.5833, shown as 58.33%.
            Assert.Contains("Total : 7 / 12   (58.33%)", Text(pdf.Pages[1], pdf.Pages[1].Contents.CreateSingleContent().Stream.UnfilteredValue));
        }

        [Fact]
        public void SeparateGivesEachParticipantTheirOwnPdf()
        {
            string folder = Path.Combine(new FlashPath().RootLorvatorTemp, "PDF");
            Generate(true);

            // One file per participant, named after them; the file names are sorted because
            // GetFiles gives no set order.
            Assert.Equal(new[] { "Ada Lovelace.pdf", "Alan Turing.pdf" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
            // Eleven cards at nine a page take two pages.
            Assert.Equal(2, PdfReader.Open(Path.Combine(folder, "Alan Turing.pdf"), PdfDocumentOpenMode.Import).PageCount);
        }

        static void Generate(bool separate)
        {
            using (ansreport form = new ansreport(Results))
            {
                // Button.PerformClick raises Click only when the button can be selected, which
                // needs a shown form.
                form.Show();
                form.Controls.OfType<CheckBox>().Single().Checked = separate;
                form.Controls.OfType<Button>().Single().PerformClick();
            }
        }

        // The text of a page or card: its strings are glyph numbers, turned back into characters
        // through the fonts' ToUnicode maps.
        static string Text(PdfDictionary holder, byte[] content)
        {
            // Maps each 4-hex-digit glyph code to its character, e.g. an entry <0003><0003><0041>
            // makes glyph 0003 read as 'A'. Only the first code of each range entry is mapped.
            Dictionary<string, char> glyphs = new Dictionary<string, char>();
            PdfDictionary fonts = holder.Elements.GetDictionary("/Resources").Elements.GetDictionary("/Font");
            foreach (string name in fonts.Elements.Keys)
            {
                string map = Encoding.ASCII.GetString(fonts.Elements.GetDictionary(name).Elements.GetDictionary("/ToUnicode").Stream.UnfilteredValue);
                foreach (Match m in Regex.Matches(map, "<(\\w{4})><\\w{4}><(\\w{4})>"))
                    glyphs[m.Groups[1].Value] = (char)Convert.ToInt32(m.Groups[2].Value, 16);
            }
            // Takes each hex string shown with Tj, drops the whitespace that may break it across
            // lines, and cuts it into 4-digit glyph codes: <00030004> Tj gives two characters. A
            // code missing from the map throws.
            IEnumerable<string> strings = Regex.Matches(Encoding.ASCII.GetString(content), "<([\\w\\s]+)>\\s*Tj").Cast<Match>()
                .Select(m => Regex.Replace(m.Groups[1].Value, "\\s", ""))
                .Select(hex => new string(Enumerable.Range(0, hex.Length / 4).Select(i => glyphs[hex.Substring(i * 4, 4)]).ToArray()));
            // Each shown string becomes one line, so a Contains check must match text drawn by a
            // single Tj.
            return String.Join("\n", strings);
        }
    }
}
