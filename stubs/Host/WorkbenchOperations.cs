// Stand-in for the host program (the Workbench), not the host's code: it holds the project, seeded
// with one design point, hands the pump design form its data reference, keeps the form's window
// handle and runs the design update when the form asks for it.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.CoreServices;
using Melmedex.Core.Data;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.Workbench
{
    public class WorkbenchOperations : IWorkbenchOperations
    {
        private readonly DataReference _reference = new DataReference(new DataContainer());

        public WorkbenchOperations()
        {
            Context = new FullContext(new Project());
            object[] designPoint =
            {
                "VistaCPDTitle", "Pump design: 200 m³/hr at 50 m, 2900 rpm",
                "SIunits", true, "ImperialUnits", false,
                "Speed", new Quantity(2900, "rev min^-1"), "Rho", new Quantity(998, "kg m^-3"),
                "VolFlow", new Quantity(200, "m^3 hr^-1"), "Head", new Quantity(50, "m"),
                "AlphaIn", new Quantity(90, "degree"), "MerVelRatio", 0.5,
                "EfficiencyOption", "Correlation", "HydEffUser", 0.9, "VolEffUser", 0.95, "MechEffUser", 0.97, "PumpEffUser", 0.8,
                "D2Opt", "EulerHead", "HeadCoeffUser", 1.0, "D2User", new Quantity(254, "mm"),
                "NumVanes", 6, "MinDiamFactor", 1.2, "ShaftDiamRatio", 1.3, "ThkRatio", 0.02,
                "ShrBeta1Opt", "Incidence", "Beta1BladeShrUser", new Quantity(20, "degree"), "IncShrUser", new Quantity(3, "degree"),
                "Beta2Blade", new Quantity(25, "degree"), "HubInletDraft", new Quantity(10, "degree"), "RakeUser", new Quantity(0, "degree"),
                "HubBeta1Opt", "ShroudIncidence", "Beta1BladeHubUser", new Quantity(35, "degree"), "Beta1BladeUser", new Quantity(25, "degree"),
                "ThetaCR", new Quantity(10, "degree"), "VoluteStyleOpt", "Circular", "AspectRatio", 1.5,
                "UserDiamDiff", false, "DiamDiffUser", new Quantity(120, "mm"), "UserLengthDiff", false, "LengthDiffUser", new Quantity(300, "mm"),
            };
            for (int i = 0; i < designPoint.Length; i += 2)
                Context.Project.SetProperty(_reference, (string)designPoint[i], designPoint[i + 1]);
        }

        public IFullContext Context { get; private set; }

        /// <summary>The handle of the form's window, which the Workbench keeps for as long as the form is open.</summary>
        public IntPtr WindowHandle { get; private set; }

        public DataReference GetDataReference()
        {
            return _reference;
        }

        public void SetWindowHandle(IntPtr handle)
        {
            WindowHandle = handle;
        }

        public void UpdateDesign()
        {
            new DesignUpdate(Context.Project, _reference).Run();
        }
    }
}
