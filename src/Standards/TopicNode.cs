using System;
using System.Collections.Generic;

namespace Lorvator.Standards
{
    /// <summary>
    /// One topic (standard) of a standards file, with its child topics.
    /// </summary>
    public class TopicNode
    {
        public Guid ID { get; set; }

        public string Text { get; set; }

        public List<TopicNode> Topics { get; } = new List<TopicNode>();
    }
}
