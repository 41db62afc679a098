using System.Collections.Generic;
using System.Windows.Forms;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    /// <summary>
    /// The base of the forms the Workbench opens: it keeps the widgets that tie the form's controls
    /// to the project's properties and shows them all at once.
    /// </summary>
    public class baseForm : Form
    {
        private readonly List<Widget> _widgets = new List<Widget>();

        public void AddWidgetToForm(Widget widget)
        {
            _widgets.Add(widget);
        }

        /// <summary>
        /// Shows every widget's property, in SI units when si is set and in imperial units otherwise.
        /// The region widgets' boxes hold their layout until all the widgets are shown.
        /// </summary>
        public void PopulateGUI(bool si)
        {
            foreach (Widget widget in _widgets)
                if (widget is RegionWidget) ((RegionWidget)widget).Box.SuspendLayout();
            foreach (Widget widget in _widgets)
                widget.Populate(si);
            foreach (Widget widget in _widgets)
                if (widget is RegionWidget) ((RegionWidget)widget).Box.ResumeLayout();
        }

        /// <summary>Shows the message in the form's error label, the control named lblErrorMsg; an empty message clears it.</summary>
        public void ShowErrorMessage(string message)
        {
            foreach (Control label in Controls.Find("lblErrorMsg", true))
                label.Text = message;
        }
    }

    /// <summary>The panel the efficiency graph is drawn on; it redraws whole when resized.</summary>
    public class GraphPanel : Panel
    {
        public GraphPanel()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }
    }
}
