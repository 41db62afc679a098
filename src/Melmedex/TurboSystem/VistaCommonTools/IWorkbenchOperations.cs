using System;
using Melmedex.Core.Data;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    /// <summary>
    /// What the pump design form asks of the Workbench that opened it; the Workbench hands in its
    /// implementation.
    /// </summary>
    public interface IWorkbenchOperations
    {
        /// <summary>The reference to the data container that holds the pump design's properties.</summary>
        DataReference GetDataReference();

        /// <summary>Tells the Workbench the window handle of the form it opened.</summary>
        void SetWindowHandle(IntPtr handle);

        /// <summary>Runs the Workbench's design update, which computes the result properties from the inputs and options.</summary>
        void UpdateDesign();
    }
}
