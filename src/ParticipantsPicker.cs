/*
 * Dialog that shows a participant list as a checkbox tree, lets the user tick participants, and
 * reports whether to generate or to generate and print. Both buttons close the form with
 * DialogResult.OK, so callers read Result to tell the two apart and call GetSelectedParticipants
 * for the ticked entries.
 */
#region Using Directives

using System.Collections.Generic;
using System;
using Lorvator.ActionPoint.Controls;
using Lorvator.Languages;
using Lorvator.Data;
using static Lorvator.Languages.ReadCsv;

#endregion

namespace Lorvator.Reporting
{
	public class ParticipantsPicker : Telerik.WinControls.UI.RadForm, ILocalizable
	{
		#region Fields

		private ParticipantList participantList;
		/// <summary>
		/// Starts at Generate, the enum's first value; only a click on the Generate and Print
		/// button changes it.
		/// </summary>
		private ParticipantsPickerResult result;

		#endregion

		#region Properties

		public ParticipantList ParticipantList
		{
			get { return this.participantList; }
		}

		public ParticipantsPickerResult Result
		{
			get { return this.result; }
		}

		#endregion

		#region Methods

		public List<Participant> GetSelectedParticipants()
		{
			return participantTree.GetSelectedParticipants();
		}

		#endregion

		#region Events

		public ParticipantsPicker(ParticipantList participantList)
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
			this.participantList = participantList;
			// The tree and the labels exist only after InitializeComponent, so building the tree
			// and localizing must follow it.
			this.participantTree.BuildTree(participantList);
			Localize();
		}

		#region ILocalizable

		public void Localize()
		{
			this.radLabelPrompt.Text = SharedLocalizer.GetStringID(512);
			this.radButtonGenerate.Text = SharedLocalizer[Strings.Label.Generate];
			// English shows a fixed, longer caption in place of the designer's "Print"; other
			// languages use string ID 420.
			if (Languages.ReadCsv.IsEnglish)
				this.radButtonGenerateAndPrint.Text = "Generate and Print";
			else
				this.radButtonGenerateAndPrint.Text = SharedLocalizer.GetStringID(420);
		}

		#endregion

		#region Form Controls

		private void radButtonGenerateAndPrint_Click(object sender, EventArgs e)
		{
			// Set on click, while the Generate button has no handler and relies on the field's
			// default value.
			this.result = ParticipantsPickerResult.GenerateAndPrint;
		}
		#endregion

		#endregion

		#region Enums

		public enum ParticipantsPickerResult
		{
			Generate,
			GenerateAndPrint,
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private Telerik.WinControls.UI.RadLabel radLabelPrompt;
		private Telerik.WinControls.UI.RadButton radButtonGenerate;
		private Telerik.WinControls.UI.RadButton radButtonGenerateAndPrint;
		private ParticipantTree participantTree;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.radLabelPrompt = new Telerik.WinControls.UI.RadLabel();
            this.radButtonGenerate = new Telerik.WinControls.UI.RadButton();
            this.radButtonGenerateAndPrint = new Telerik.WinControls.UI.RadButton();
            this.participantTree = new Lorvator.ActionPoint.Controls.ParticipantTree();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelPrompt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonGenerate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonGenerateAndPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.participantTree)).BeginInit();
            this.SuspendLayout();
            // 
            // radLabelPrompt
            // 
            this.radLabelPrompt.Location = new System.Drawing.Point(12, 12);
            this.radLabelPrompt.Name = "radLabelPrompt";
            this.radLabelPrompt.Size = new System.Drawing.Size(230, 18);
            this.radLabelPrompt.TabIndex = 1;
            this.radLabelPrompt.Text = "Please select the participant(s) for the report:";
            // 
            // radButtonGenerate
            // 
            this.radButtonGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.radButtonGenerate.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.radButtonGenerate.Location = new System.Drawing.Point(23, 258);
            this.radButtonGenerate.Name = "radButtonGenerate";
            this.radButtonGenerate.Size = new System.Drawing.Size(130, 24);
            this.radButtonGenerate.TabIndex = 3;
            this.radButtonGenerate.Text = "Generate";
            // 
            // radButtonGenerateAndPrint
            // 
            this.radButtonGenerateAndPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.radButtonGenerateAndPrint.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.radButtonGenerateAndPrint.Location = new System.Drawing.Point(159, 258);
            this.radButtonGenerateAndPrint.Name = "radButtonGenerateAndPrint";
            this.radButtonGenerateAndPrint.Size = new System.Drawing.Size(130, 24);
            this.radButtonGenerateAndPrint.TabIndex = 4;
            this.radButtonGenerateAndPrint.Text = "Print";
            this.radButtonGenerateAndPrint.Click += new System.EventHandler(this.radButtonGenerateAndPrint_Click);
            // 
            // participantTree
            // 
            this.participantTree.BackColor = System.Drawing.SystemColors.Window;
            this.participantTree.CheckBoxes = true;
            this.participantTree.Cursor = System.Windows.Forms.Cursors.Default;
            this.participantTree.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.participantTree.ForeColor = System.Drawing.Color.Black;
            this.participantTree.Location = new System.Drawing.Point(0, 36);
            this.participantTree.Name = "participantTree";
            this.participantTree.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.participantTree.RootElement.ForeColor = System.Drawing.Color.Black;
            this.participantTree.Size = new System.Drawing.Size(301, 216);
            this.participantTree.TabIndex = 0;
            this.participantTree.Text = "participantTree1";
            // 
            // ParticipantsPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 294);
            this.Controls.Add(this.radButtonGenerateAndPrint);
            this.Controls.Add(this.radLabelPrompt);
            this.Controls.Add(this.participantTree);
            this.Controls.Add(this.radButtonGenerate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(309, 332);
            this.Name = "ParticipantsPicker";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MinSize = new System.Drawing.Size(309, 332);
            this.Text = "Participant Report";
            this.ThemeName = "ControlDefault";
            ((System.ComponentModel.ISupportInitialize)(this.radLabelPrompt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonGenerate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonGenerateAndPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.participantTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
