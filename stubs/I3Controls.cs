// Stand-in for the host's Codice.I3 Windows Forms controls (Plastic SCM): plain subclasses
// of the standard controls that keep the values the extension library sets, with no
// painting of their own.
using System.Drawing;
using System.Windows.Forms;

namespace Codice.I3
{
    public enum I3ButtonStyle
    {
        Normal,
        Flat
    }

    public class I3Panel : Panel
    {
    }

    public class I3Label : Label
    {
        public bool AutoWidth;
    }

    public class I3TextBox : TextBox
    {
        public int DelayedTextChangedMilliseconds;
    }

    public class I3RadioButton : RadioButton
    {
    }

    public class I3Button : Button
    {
        public Color ActiveColor;
        public I3ButtonStyle ButtonStyle;
        public Image ImageDisabled;
        public new int Padding;
        public string TooltipText;
    }
}
