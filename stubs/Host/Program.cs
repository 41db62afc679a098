// Stand-in for the host program (the Workbench), not the host's code: its toolbar button opens the
// pump design form on the Workbench's project.
using System;
using System.Windows.Forms;
using Melmedex.TurboSystem.CPDGUI;

namespace Melmedex.Workbench
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            WorkbenchOperations operations = new WorkbenchOperations();
            Application.Run(new GUIForm(operations, operations.Context));
        }
    }
}
