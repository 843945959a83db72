/*
 * Checks standards reporting on the class fixture: mastery of each standard across the class, one
 * participant's mastery, and lookups in CCSS_Math.xml. Fractions and Multiply are the IDs of the
 * two standards that appear in the fixture's results.
 */
using System;
using System.Linq;
using Lorvator.Data;
using Lorvator.Data.DataSets;
using Lorvator.Standards;
using Xunit;

namespace Lorvator.Reporting.Tests
{
    public class StandardsTests
    {
        const string Fractions = "cbf5d9ad-2083-412f-a70f-3c51504eb44e";
        const string Multiply = "e24ef491-ea76-430f-95a1-c932bd78da3e";

        [Fact]
        public void TheClassMasteryOfEachStandardComesFromTheAnswersGiven()
        {
            StandardsDataSet dataSet = new ParticipantList(ResultsFileTests.ClassFile).CreateStandardsDataSet();
            using (MSReportViewer viewer = new MSReportViewer())
                viewer.FillStandardDataSet(dataSet);

            // Each row reads ID, text, then the counts of questions, responses and correct
            // answers, then mastery.
            Assert.Equal(new[]
            {
                Fractions + " 3.NF.A.1 Understand a unit fraction 1/b as one of b equal parts of a whole. 2 4 2 67",
                Multiply + " 3.OA.C.7 Multiply and divide within 100 quickly and accurately. 1 2 1 75",
            }, dataSet.Standards.Rows.Cast<StandardsDataSet.StandardsRow>()
                .Select(r => r.StandardID + " " + r.StandardText + " " + r["Questions"] + " " + r["Responses"] + " " + r["Correct"] + " " + r["Mastery"]));
        }

        [Fact]
        public void AParticipantsMasteryCountsEveryQuestionOfTheStandard()
        {
            ParticipantList list = new ParticipantList(ResultsFileTests.ClassFile);
            ParticipantStandardsDataSet alan = list.CreateParticipantStandardDataSet("P2");

            // P2 has 0 correct answers under both standards, yet the expected mastery is 33 and
            // 50, not 0.
            Assert.Equal(new[] { Fractions + " 0 33", Multiply + " 0 50" },
                alan.ParticipantStandards.Rows.Cast<ParticipantStandardsDataSet.ParticipantStandardsRow>()
                    .Select(r => r.StandardID + " " + r["Correct"] + " " + r["Mastery"]));
            // P3 still gets a row, with mastery 0, while the unknown P9 gives null.
            Assert.Equal("0", list.CreateParticipantStandardDataSet("P3").ParticipantStandards[0]["Mastery"].ToString());
            Assert.Null(list.CreateParticipantStandardDataSet("P9"));
        }

        [Fact]
        public void GetStandardFindsANestedTopic()
        {
            XmlStandard standard = new XmlStandard("CCSS_Math.xml");

            Assert.Equal("3.NF.A.1 Understand a unit fraction 1/b as one of b equal parts of a whole.", standard.GetStandard(new Guid(Fractions)).Text);
            // The lookup also reaches a topic entry whose text is Grade 4.
            Assert.Equal("Grade 4", standard.GetStandard(new Guid("a3bfb16b-234f-4b33-bb05-30d23063db24")).Text);
            // A new random GUID matches no entry, and the lookup returns null rather than
            // throwing.
            Assert.Null(standard.GetStandard(Guid.NewGuid()));
        }

        [Fact]
        public void OnlyAStatesCommonCoreFileIsAStateCommonCoreFile()
        {
            // Both a state prefix and CCSS are required: the national file and a state file
            // without CCSS are both rejected.
            Assert.True(XmlStandard.IsStateCommonCoreStandardFileName("TX_CCSS_Math.xml"));
            Assert.False(XmlStandard.IsStateCommonCoreStandardFileName("CCSS_Math.xml"));
            Assert.False(XmlStandard.IsStateCommonCoreStandardFileName("TX_Math.xml"));
        }
    }
}
