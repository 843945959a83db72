using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace Lorvator.Standards
{
    /// <summary>
    /// One standards file of the Standards folder: a tree of topics, each with a Guid ID and a text.
    /// <code>
    /// &lt;Standards Name="Common Core Mathematics"&gt;
    ///   &lt;Topic ID="guid" Text="Grade 3"&gt;
    ///     &lt;Topic ID="guid" Text="..."&gt; ... &lt;/Topic&gt;
    ///   &lt;/Topic&gt;
    /// &lt;/Standards&gt;
    /// </code>
    /// </summary>
    public class XmlStandard
    {
        private static readonly Regex stateCommonCoreFileName =
            new Regex(@"^[A-Z]{2}_CCSS_.+\.xml$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private readonly List<TopicNode> topics = new List<TopicNode>();

        /// <summary>
        /// Reads the standards file of that name (e.g. "CCSS_Math.xml") in the Standards folder.
        /// Throws FileNotFoundException when it is not installed, XmlException or FormatException
        /// when it is malformed.
        /// </summary>
        public XmlStandard(string fileName)
        {
            string path = XmlStandards.FindFile(fileName);
            if (path == null)
                throw new FileNotFoundException("Standards file not installed: " + fileName, fileName);

            XmlDocument document = new XmlDocument();
            document.Load(path);
            ReadTopics(document.DocumentElement, this.topics);
        }

        /// <summary>The topic with that ID anywhere in the tree; null when there is none.</summary>
        public TopicNode GetStandard(Guid id)
        {
            return Find(this.topics, id);
        }

        /// <summary>
        /// True for a state's Common Core file name "&lt;ST&gt;_CCSS_&lt;subject&gt;.xml" (case-insensitive);
        /// false for the national "CCSS_&lt;subject&gt;.xml" and a state's own "&lt;ST&gt;_&lt;name&gt;.xml".
        /// </summary>
        public static bool IsStateCommonCoreStandardFileName(string fileName)
        {
            return fileName != null && stateCommonCoreFileName.IsMatch(fileName);
        }

        private static void ReadTopics(XmlElement parent, List<TopicNode> into)
        {
            foreach (XmlNode child in parent.ChildNodes)
            {
                XmlElement element = child as XmlElement;
                if (element == null || element.Name != "Topic")
                    continue;
                TopicNode node = new TopicNode();
                node.ID = new Guid(element.GetAttribute("ID"));
                node.Text = element.GetAttribute("Text");
                ReadTopics(element, node.Topics);
                into.Add(node);
            }
        }

        private static TopicNode Find(List<TopicNode> nodes, Guid id)
        {
            foreach (TopicNode node in nodes)
            {
                if (node.ID == id)
                    return node;
                TopicNode found = Find(node.Topics, id);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
