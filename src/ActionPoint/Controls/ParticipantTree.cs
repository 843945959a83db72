using System.Collections.Generic;
using System.Windows.Forms;
using Lorvator.Data;
using Telerik.WinControls;

namespace Lorvator.ActionPoint.Controls
{
    /// <summary>
    /// The participants of a results list, each with a check box.
    /// </summary>
    public class ParticipantTree : RadControl
    {
        private readonly TreeView treeView = new TreeView();

        public ParticipantTree()
        {
            treeView.Dock = DockStyle.Fill;
            Controls.Add(treeView);
        }

        public bool CheckBoxes
        {
            get { return treeView.CheckBoxes; }
            set { treeView.CheckBoxes = value; }
        }

        /// <summary>
        /// A node per participant, named by the participant and holding it in Tag.
        /// </summary>
        public void BuildTree(ParticipantList participantList)
        {
            treeView.Nodes.Clear();
            foreach (Participant participant in participantList.Participants)
            {
                TreeNode node = treeView.Nodes.Add(participant.Name);
                node.Tag = participant;
            }
        }

        public List<Participant> GetSelectedParticipants()
        {
            List<Participant> selected = new List<Participant>();
            foreach (TreeNode node in treeView.Nodes)
            {
                if (node.Checked)
                    selected.Add((Participant)node.Tag);
            }
            return selected;
        }
    }
}
