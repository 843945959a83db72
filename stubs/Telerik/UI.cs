// Replacement for the Telerik WinControls library, which is not served anywhere. Written only from
// the program's callers (ReportGeneratorForm, ParticipantsPicker), with only the members they use.
// This file: the controls and the form, built on ordinary Windows Forms controls.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    /// <summary>A Form with a root element and a theme name.</summary>
    public class RadForm : Form, ISupportInitialize
    {
        /// <summary>
        /// These RadForm members do nothing themselves: RootElement and ThemeName are only kept,
        /// and BeginInit and EndInit are empty.
        /// </summary>
        public RootRadElement RootElement { get; } = new RootRadElement();

        /// <summary>
        /// ThemeName is only stored here and changes nothing on screen, whereas in Telerik setting
        /// it restyles the form with that registered theme.
        /// </summary>
        public string ThemeName { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A push button; like Button, a DialogResult other than None is given to its form on click.</summary>
    public class RadButton : RadControl, IButtonControl
    {
        private readonly Button button = new Button();

        public RadButton()
        {
            button.Click += (sender, e) => OnClick(e);
            Host(button);
        }

        public DialogResult DialogResult
        {
            get { return button.DialogResult; }
            set { button.DialogResult = value; }
        }

        public void NotifyDefault(bool value)
        {
            button.NotifyDefault(value);
        }

        public void PerformClick()
        {
            button.PerformClick();
        }
    }

    public class RadCheckBox : RadControl
    {
        private readonly CheckBox checkBox = new CheckBox();

        public RadCheckBox()
        {
            Host(checkBox);
        }

        public bool Checked
        {
            get { return checkBox.Checked; }
            set { checkBox.Checked = value; }
        }
    }

    /// <summary>A single-line editable text box.</summary>
    public class RadTextBox : RadControl
    {
        private readonly TextBox textBox = new TextBox();

        public RadTextBox()
        {
            Host(textBox);
        }

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }
    }

    public class RadLabel : RadControl
    {
        public RadLabel()
        {
            Host(new Label());
        }

        /// <summary>
        /// EnableTheming is only stored, whereas in Telerik false keeps the current theme from
        /// styling the label.
        /// </summary>
        public bool EnableTheming { get; set; }
    }

    /// <summary>A container drawn like a GroupBox whose caption is HeaderText (the same as Text).</summary>
    public class RadGroupBox : RadControl
    {
        public RadGroupBox()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string HeaderText
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// The header and footer image and margin properties are only stored, and OnPaint draws
        /// none of them, whereas Telerik's group box shows the header image and places the header
        /// by HeaderMargin.
        /// </summary>
        public int HeaderImageIndex { get; set; } = -1;

        public string HeaderImageKey { get; set; } = "";

        public int FooterImageIndex { get; set; } = -1;

        public string FooterImageKey { get; set; } = "";

        public Padding HeaderMargin { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            GroupBoxRenderer.DrawGroupBox(e.Graphics, ClientRectangle, Text, Font,
                Enabled ? System.Windows.Forms.VisualStyles.GroupBoxState.Normal : System.Windows.Forms.VisualStyles.GroupBoxState.Disabled);
            base.OnPaint(e);
        }
    }

    public class RadComboBoxItem
    {
        public string Text { get; set; }

        public object Tag { get; set; }

        /// <summary>The drop-down list shows this.</summary>
        public override string ToString()
        {
            return Text;
        }
    }

    public class RadComboBoxItemCollection
    {
        private readonly ComboBox.ObjectCollection items;

        internal RadComboBoxItemCollection(ComboBox.ObjectCollection items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public RadComboBoxItem this[int index]
        {
            get { return (RadComboBoxItem)items[index]; }
        }

        public void Add(RadComboBoxItem item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }
    }

    /// <summary>A drop-down list of RadComboBoxItems.</summary>
    public class RadComboBox : RadControl
    {
        private readonly ComboBox comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public RadComboBox()
        {
            Items = new RadComboBoxItemCollection(comboBox.Items);
            Host(comboBox);
        }

        public RadComboBoxItemCollection Items { get; }

        public int SelectedIndex
        {
            get { return comboBox.SelectedIndex; }
            set { comboBox.SelectedIndex = value; }
        }

        public object SelectedItem
        {
            get { return comboBox.SelectedItem; }
        }
    }

    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ToggleState toggleState)
        {
            ToggleState = toggleState;
        }

        /// <summary>The new state.</summary>
        public ToggleState ToggleState { get; }
    }

    /// <summary>
    /// A radio button. Clicking it turns it On; turning it On turns its RadRadioButton siblings in
    /// the same parent Off. Each change raises ToggleStateChanged.
    /// </summary>
    public class RadRadioButton : RadControl
    {
        private readonly RadioButton radioButton = new RadioButton { AutoCheck = false, AutoSize = true };
        private ToggleState toggleState = ToggleState.Off;

        public RadRadioButton()
        {
            radioButton.Click += (sender, e) => ToggleState = ToggleState.On;
            Host(radioButton);
        }

        public event StateChangedEventHandler ToggleStateChanged;

        public ToggleState ToggleState
        {
            get { return toggleState; }
            set
            {
                if (toggleState == value)
                    return;
                toggleState = value;
                radioButton.Checked = value == ToggleState.On;
                if (value == ToggleState.On && Parent != null)
                {
                    foreach (Control sibling in Parent.Controls)
                    {
                        RadRadioButton other = sibling as RadRadioButton;
                        if (other != null && other != this)
                            other.ToggleState = ToggleState.Off;
                    }
                }
                ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(value));
            }
        }
    }
}
