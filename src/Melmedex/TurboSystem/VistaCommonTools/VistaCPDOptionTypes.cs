using System.ComponentModel;

namespace Melmedex.TurboSystem.VistaCommonTools.VistaCPDOptionTypes
{
    /// <summary>Where the efficiencies come from (EfficiencyOption).</summary>
    public enum EffType
    {
        [Description("Correlation")] Correlation,
        [Description("User hydraulic, volumetric, mechanical")] UserComponents,
        [Description("User overall pump efficiency")] UserOverall
    }

    /// <summary>How the tip diameter is found (D2Opt).</summary>
    public enum TipDiamType
    {
        [Description("From Euler head with slip")] EulerHead,
        [Description("From head coefficient")] HeadCoeff,
        [Description("User tip diameter")] UserD2
    }

    /// <summary>How the shroud leading edge blade angle is found (ShrBeta1Opt).</summary>
    public enum ShrLEBetaType
    {
        [Description("From incidence")] Incidence,
        [Description("User blade angle")] UserAngle
    }

    /// <summary>How the hub and mean leading edge blade angles are found (HubBeta1Opt).</summary>
    public enum HubLEBetaType
    {
        [Description("Same incidence as shroud")] ShroudIncidence,
        [Description("User blade angles")] UserAngles
    }

    /// <summary>The shape of the volute's cross sections (VoluteStyleOpt).</summary>
    public enum VoluteType
    {
        [Description("Circular")] Circular,
        [Description("Elliptical")] Elliptical,
        [Description("Rectangular")] Rectangular
    }
}
