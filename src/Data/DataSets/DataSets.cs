/*
 * Defines the DataSet shapes that the report methods fill. Each subclass names itself and builds
 * its tables in its constructor from column specs, so the order of names there fixes the order of
 * values that Rows.Add must pass. TypedTable lets three of the sets expose tables whose rows have
 * named properties. StandardRow shares the standards file, ID and text accessors between two of
 * those row types.
 */
using System;
using System.Data;

namespace Lorvator.Data.DataSets
{
    /// <summary>
    /// The data sets that ParticipantList fills for the report layouts. A layout names each table
    /// as DataSetName_TableName, e.g. ResultsDataSet_Participant.
    /// </summary>
    public abstract class ReportDataSet : DataSet
    {
        protected ReportDataSet(string name)
        {
            DataSetName = name;
        }

        /// <summary>
        /// Adds a table with the given columns; a name ending in ":int" or ":bool" gives a column
        /// of that type, the others are strings.
        /// </summary>
        protected DataTable AddTable(string name, params string[] columns)
        {
            return AddTable(new DataTable(name), columns);
        }

        protected T AddTable<T>(T table, params string[] columns) where T : DataTable
        {
            foreach (string column in columns)
            {
                // Splits a spec such as "Points:int" into a name and a type; only the part before
                // the first colon names the column.
                string[] parts = column.Split(':');
                // No suffix gives string, ":int" gives int and ":bool" gives bool. Any other
                // suffix, such as the ":guid" used by QuestionStandardsDataSet, gives Guid.
                Type type = parts.Length == 1 ? typeof(string) : parts[1] == "int" ? typeof(int) : parts[1] == "bool" ? typeof(bool) : typeof(Guid);
                table.Columns.Add(parts[0], type);
            }
            // The table joins this set before it is returned, so the constructors can keep the
            // typed table in a property while the set holds it.
            Tables.Add(table);
            return table;
        }
    }

    public class ResultsDataSet : ReportDataSet
    {
        public ResultsDataSet() : base("ResultsDataSet")
        {
            // Each Rows.Add call in ParticipantList passes values in exactly this column order, so
            // adding, removing or reordering a column here means changing those calls too.
            AddTable("Class", "ActivityName", "Participants:int", "LoggedIn:int", "Questions:int");
            AddTable("Participant", "ParticipantID", "Name", "FirstName", "LastName", "Group", "LoggedIn:bool", "LoginTime", "Points:int", "PossiblePoints:int", "Percent:int");
            AddTable("Groups", "Name", "Participants:int");
            AddTable("Question", "Number", "Text", "Type", "Answer", "Points:int");
            AddTable("Answers", "ParticipantID", "Name", "Question", "Answer", "ResponseTime", "Status", "Points:int");
            AddTable("Activity", "ActivityName", "Questions:int", "Participants:int", "AveragePercent:int");
        }
    }

    /// <summary>
    /// How often each answer was given to each question.
    /// </summary>
    public class ScoreDataSet : ReportDataSet
    {
        public ScoreDataSet() : base("ScoreDataSet")
        {
            // IsKey marks a choice that the question's own check grades as fully correct.
            AddTable("Scores", "Question", "Text", "Choice", "Count:int", "Percent:int", "IsKey:bool");
        }
    }

    public class AnswerDataSet : ReportDataSet
    {
        public AnswerDataSet() : base("AnswerDataSet")
        {
            AddTable("Answers", "ParticipantID", "Name", "Question", "Answer", "Status", "Points:int");
            // AnswerStats lacks the Type column that QuestionSummaryDataSet's Summary has;
            // AddQuestionStats adds that column only when asked.
            AddTable("AnswerStats", "Question", "Text", "Answer", "Responses:int", "Correct:int", "PercentCorrect:int");
            // Scores has the same columns as ScoreOverview, so ParticipantList.AddScores fills
            // both.
            AddTable("Scores", "ParticipantID", "Name", "Points:int", "PossiblePoints:int", "Percent:int");
        }
    }

    public class QuestionSummaryDataSet : ReportDataSet
    {
        public QuestionSummaryDataSet() : base("QuestionSummaryDataSet")
        {
            AddTable("Summary", "Question", "Text", "Type", "Answer", "Responses:int", "Correct:int", "PercentCorrect:int");
        }
    }

    public class ScoreOverviewDataSet : ReportDataSet
    {
        public ScoreOverviewDataSet() : base("ScoreOverviewDataSet")
        {
            AddTable("ScoreOverview", "ParticipantID", "Name", "Points:int", "PossiblePoints:int", "Percent:int");
        }
    }

    /// <summary>
    /// One participant's result beside the class's.
    /// </summary>
    public class ParticipantComparisonDataSet : ReportDataSet
    {
        public ParticipantComparisonDataSet() : base("ParticipantComparisonDataSet")
        {
            AddTable("Participant", "ParticipantID", "Name", "Points:int", "PossiblePoints:int", "Percent:int", "ClassPercent:int");
            // ClassPercentCorrect is the share of the answers given to the question that were
            // correct, unanswered participants left out.
            AddTable("Scores", "Question", "Text", "Answer", "ParticipantAnswer", "Status", "Points:int", "PossiblePoints:int", "ClassPercentCorrect:int");
        }
    }

    /// <summary>
    /// A table whose rows are of type TRow, with Count and an int indexer.
    /// </summary>
    public class TypedTable<TRow> : DataTable where TRow : DataRow
    {
        public TypedTable(string name) : base(name)
        {
        }

        public int Count
        {
            // Count and the indexer just read Rows, casting each row to TRow.
            get { return Rows.Count; }
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        /// <summary>
        /// Overriding GetRowType and NewRowFromBuilder makes NewRow and Rows.Add(values) create
        /// TRow instances, so the cast in the indexer holds.
        /// </summary>
        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            // TRow needs a public constructor taking a DataRowBuilder, because
            // Activator.CreateInstance with arguments finds only public constructors by default;
            // the nested row classes declare theirs public.
            return (TRow)Activator.CreateInstance(typeof(TRow), builder);
        }
    }

    public class QuestionStandardsDataSet : ReportDataSet
    {
        public TypedTable<QuestionStandardsRow> QuestionStandards { get; }

        public QuestionStandardsDataSet() : base("QuestionStandardsDataSet")
        {
            // StandardID is the one Guid column, and the row class reads it back as Guid.
            QuestionStandards = AddTable(new TypedTable<QuestionStandardsRow>("QuestionStandards"), "Question", "Text", "StandardFile", "StandardID:guid", "StandardText");
        }

        public class QuestionStandardsRow : DataRow
        {
            public QuestionStandardsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string StandardFile
            {
                get { return (string)this["StandardFile"]; }
            }

            public Guid StandardID
            {
                get { return (Guid)this["StandardID"]; }
            }

            public string StandardText
            {
                // The as cast yields null for a DBNull value instead of throwing, unlike the casts
                // on the read-only properties.
                get { return this["StandardText"] as string; }
                set { this["StandardText"] = value; }
            }
        }
    }

    /// <summary>
    /// A row about one standard of a standards file, whose text the viewer fills in.
    /// </summary>
    public class StandardRow : DataRow
    {
        /// <summary>
        /// The constructor is protected, so rows of this type come only through the concrete
        /// subclasses, whose public constructors TypedTable calls.
        /// </summary>
        protected StandardRow(DataRowBuilder builder) : base(builder)
        {
        }

        public string StandardsFile
        {
            get { return (string)this["StandardsFile"]; }
        }

        public string StandardID
        {
            // StandardID is read as a string here because StandardsDataSet and
            // ParticipantStandardsDataSet store it as text, unlike the Guid column of
            // QuestionStandardsDataSet.
            get { return (string)this["StandardID"]; }
        }

        public string StandardText
        {
            get { return this["StandardText"] as string; }
            set { this["StandardText"] = value; }
        }
    }

    /// <summary>
    /// How well the class mastered each standard.
    /// </summary>
    public class StandardsDataSet : ReportDataSet
    {
        public TypedTable<StandardsRow> Standards { get; }

        public StandardsDataSet() : base("StandardsDataSet")
        {
            // The column names StandardsFile, StandardID and StandardText must match the lookups
            // in StandardRow's properties.
            Standards = AddTable(new TypedTable<StandardsRow>("Standards"), "StandardsFile", "StandardID", "StandardText", "Questions:int", "Responses:int", "Correct:int", "Mastery:int");
        }

        public class StandardsRow : StandardRow
        {
            public StandardsRow(DataRowBuilder builder) : base(builder)
            {
            }
        }
    }

    /// <summary>
    /// How well one participant mastered each standard.
    /// </summary>
    public class ParticipantStandardsDataSet : ReportDataSet
    {
        public TypedTable<ParticipantStandardsRow> ParticipantStandards { get; }

        public ParticipantStandardsDataSet() : base("ParticipantStandardsDataSet")
        {
            // The table has the same three named columns as Standards, so the shared StandardRow
            // properties work on these rows too.
            ParticipantStandards = AddTable(new TypedTable<ParticipantStandardsRow>("ParticipantStandards"), "ParticipantID", "Name", "StandardsFile", "StandardID", "StandardText", "Questions:int", "Correct:int", "Mastery:int");
        }

        public class ParticipantStandardsRow : StandardRow
        {
            public ParticipantStandardsRow(DataRowBuilder builder) : base(builder)
            {
            }
        }
    }
}
