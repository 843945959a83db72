// Replacement for the Telerik WinControls library, which is not served anywhere. Written only from
// the program's callers (ReportGeneratorForm, ParticipantsPicker), with only the members they use.
// This file: the base types, the theme components and the enumerations.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>How a root element sizes itself.</summary>
    public enum RadAutoSizeMode
    {
        Auto,
        FitToAvailableSize
    }

    /// <summary>The settings a control keeps for its (un-themed) look. Values are only kept.</summary>
    public class RootRadElement
    {
        public Padding Padding { get; set; }

        public bool ApplyShapeToControl { get; set; }

        public Size MinSize { get; set; }

        public RadAutoSizeMode AutoSizeMode { get; set; }

        public Color ForeColor { get; set; }
    }

    /// <summary>
    /// Base of every Rad control: a Control with a root element and a theme name. Most controls host
    /// one ordinary Windows Forms control that fills them and shows their Text.
    /// </summary>
    public class RadControl : Control, ISupportInitialize
    {
        private Control hosted;

        public RadControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public RootRadElement RootElement { get; } = new RootRadElement();

        public string ThemeName { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Makes <paramref name="control"/> fill this control and show its Text.</summary>
        protected void Host(Control control)
        {
            hosted = control;
            control.Dock = DockStyle.Fill;
            control.Text = Text;
            Controls.Add(control);
            SetStyle(ControlStyles.Selectable, false);
        }

        /// <summary>The client area inside Padding, where docked children go.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle client = ClientRectangle;
                return new Rectangle(client.X + Padding.Left, client.Y + Padding.Top,
                    Math.Max(0, client.Width - Padding.Horizontal), Math.Max(0, client.Height - Padding.Vertical));
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            if (hosted == null)
                return base.GetPreferredSize(proposedSize);
            Size size = hosted.GetPreferredSize(proposedSize);
            return new Size(size.Width + Padding.Horizontal, size.Height + Padding.Vertical);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (hosted != null)
                hosted.Text = Text;
            base.OnTextChanged(e);
        }
    }

    /// <summary>Holds the themes of a form. No themes are applied.</summary>
    public class RadThemeManager : Component
    {
    }

    /// <summary>Applies a theme's style to an element.</summary>
    public abstract class StyleBuilder
    {
        public abstract void BuildStyle(RootRadElement element);
    }

    /// <summary>Looks up registered themes. None are registered.</summary>
    public static class ThemeResolutionService
    {
        public static StyleBuilder GetRegisteredControlStyleBuilder(string controlType, string elementType, string themeName)
        {
            return null;
        }
    }
}

namespace Telerik.WinControls.Themes
{
    public class Office2007BlackTheme : Component
    {
    }

    public class Office2007SilverTheme : Component
    {
    }

    public class VistaTheme : Component
    {
    }
}

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate
    }
}
