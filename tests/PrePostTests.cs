/*
 * Runs the PrePost Excel report on the PrePost.QRX fixture and checks the tab-separated lines it
 * writes to standard output. The test captures that output by swapping Console.Out for a
 * StringWriter.
 */
using System;
using System.IO;
using Lorvator.Data;
using Lorvator.Reporting.ExcelReports;
using Xunit;

namespace Lorvator.Reporting.Tests
{
    public class PrePostTests
    {
        [Fact]
        public void TheSheetHoldsALessonBlockOfTheParticipantsWhoLoggedIn()
        {
            string file = Path.Combine(Lorvator.Data.Data.AssemblyDirectory, "Data", "PrePost.QRX");
            TextWriter console = Console.Out;
            StringWriter sheet = new StringWriter();
            Console.SetOut(sheet);
            try
            {
                new PrePost().GenerateReport(new ParticipantList(file), file);
            }
            finally
            {
                // Restores the real console in finally, so a failing report does not leave later
                // tests writing into this buffer.
                Console.SetOut(console);
            }

            // The gain is post minus pre, for example 100 % - 50 % = 50 % for P1. The averages are
            // formulas that sum rows 7 to 8 and divide by the two participants; blank lines are
            // dropped by the split.
            Assert.Equal(new[]
            {
                "\t\tPre/Post Assessment Report",
                "\t\tFile Name: PrePost",
                "\t\tMath - Fractions - Halves",
                "\tParticipant ID\tName\tPre-Assessment\tPost-Assessment\tGain %",
                "\tP1\tAda Lovelace\t50 %\t100 %\t50 %",
                "\tP2\tAlan Turing\t0 %\t50 %\t50 %",
                "\t\tAverage\t=SUM(D7:D8)/2\t=SUM(E7:E8)/2\t=SUM(F7:F8)/2",
            }, sheet.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
