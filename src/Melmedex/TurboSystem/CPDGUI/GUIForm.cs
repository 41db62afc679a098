/*
 * Shows a Windows Forms editor that binds its controls to named properties of a Workbench project
 * and redraws sketches of the design those values produce. The constructor wraps each group box,
 * radio button, text box, drop-down list, check box and result label in a widget passed to
 * AddWidgetToForm. It then reads the window title, fills the controls with PopulateGUI, sets which
 * optional boxes are visible, and only after that attaches the handlers shown here, so these setup
 * steps trigger none of them. Calculate and OK send the inputs through UpdateDesign. Calculate, a
 * unit switch and reactivating the window refill the controls and repaint the three drawing
 * panels. Two flags are shared: one stops the unit-switch handler from re-entering itself, the
 * other lets the paint handlers draw.
 */
#region Using directives


using System;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.TurboSystem.VistaCommonTools.Sketch;
using Melmedex.TurboSystem.VistaCommonTools.VistaCPDOptionTypes;
using Melmedex.TurboSystem.VistaGuiTools;

using Melmedex.Core.Commands;
using Melmedex.Core.Data;
using Melmedex.Core.CoreServices;

using Melmedex.Core.Units;


#endregion

namespace Melmedex.TurboSystem.CPDGUI
{
	/// <summary>
	/// GUIForm is a Windows Form designed to be launched by a Workbench toolbar button.
	/// </summary>

	public partial class GUIForm : baseForm
	{

		/// <summary>
		/// Both arguments are required. Every widget built below keeps them, and the constructor
		/// reads the title through them before returning, so a null for either makes construction
		/// throw at the ContainerReadLock call at the latest.
		/// </summary>
		public GUIForm(IWorkbenchOperations wbOperations, IFullContext context)
		{
		    //
		    // Required for Windows Form Designer support
		    //
		    InitializeComponent();

		    // These fields must be set before any widget is built, because each widget constructor
		    // below is given _context and _wbOperations rather than the parameters.
		    _wbOperations = wbOperations;
            // The component list gets index 0 below, before its SelectedIndexChanged handler is
            // attached. comptList_SelectedIndexChanged therefore does not run for this first
            // choice, and the impeller and volute boxes keep whatever visibility they already had.
            _context = context;

            // enable checked changed events
            _enableCheckedChanged = true;

            // select the first component
            comptList.SelectedIndex = 0;

            //
            // Set up widgets
            //

            // regionWidgets
            this.AddWidgetToForm(new RegionWidget(mainBox));
            // Region widgets take only the group box. They have no context, operations or property
            // name, unlike the input and result widgets registered further down.
            this.AddWidgetToForm(new RegionWidget(errorBox));
            this.AddWidgetToForm(new RegionWidget(AeroBox));
            this.AddWidgetToForm(new RegionWidget(UnitsBox));
            this.AddWidgetToForm(new RegionWidget(MiscAeroBox));
            this.AddWidgetToForm(new RegionWidget(EffBox));
            this.AddWidgetToForm(new RegionWidget(GeomBox));
            this.AddWidgetToForm(new RegionWidget(shaftGeomBox));
            this.AddWidgetToForm(new RegionWidget(TipDiamBox));
            this.AddWidgetToForm(new RegionWidget(LEBladeAnglesBox));
            this.AddWidgetToForm(new RegionWidget(HubLEBox));
            this.AddWidgetToForm(new RegionWidget(ShroudLEBox));
            this.AddWidgetToForm(new RegionWidget(HubLEUserBox));
            this.AddWidgetToForm(new RegionWidget(MeanLEUserBox));
            this.AddWidgetToForm(new RegionWidget(TEBladeAnglesBox));
            this.AddWidgetToForm(new RegionWidget(MiscGeomBox));
            this.AddWidgetToForm(new RegionWidget(VoluteGeomBox));
            this.AddWidgetToForm(new RegionWidget(VoluteGeomGeneralBox));
            this.AddWidgetToForm(new RegionWidget(SectionTypeBox));
            this.AddWidgetToForm(new RegionWidget(DiffuserGeomBox));
            this.AddWidgetToForm(new RegionWidget(ResultsBox));
            this.AddWidgetToForm(new RegionWidget(ResultsPerformanceBox));
            this.AddWidgetToForm(new RegionWidget(ResultsInletBox));
            this.AddWidgetToForm(new RegionWidget(ResultsExitBox));
            this.AddWidgetToForm(new RegionWidget(VoluteResultsBox));
            this.AddWidgetToForm(new RegionWidget(VoluteResultsGeneralBox));
            this.AddWidgetToForm(new RegionWidget(SectionsBox));
            this.AddWidgetToForm(new RegionWidget(DiffuserBox));
            this.AddWidgetToForm(new RegionWidget(headCoeffBox));
            this.AddWidgetToForm(new RegionWidget(tipDiameterBox));
            this.AddWidgetToForm(new RegionWidget(IncBox));
            this.AddWidgetToForm(new RegionWidget(ShrLEUserBox));

            // radio buttons
            this.AddWidgetToForm(new RadioBtnWidget(btnSI, _context, _wbOperations, "SIunits"));
            // Each radio button is bound to its own property, SIunits and ImperialUnits. Elsewhere
            // the form only reads btnSI.Checked, passing it to PopulateGUI to choose the unit
            // system for every display.
            this.AddWidgetToForm(new RadioBtnWidget(btnImperial, _context, _wbOperations, "ImperialUnits"));

            // Units inputs
            this.AddWidgetToForm(new QtyInputWidget("Rotational speed", txtSpeed, _context, _wbOperations, "Speed", "rev min^-1", "rev min^-1", "{0:0}", "{0:0}", this, true, "0.0 [rev min^-1]", null, toolTip1));           
            // Quantity inputs take a label, the text box, context, operations, the property name,
            // the SI and imperial unit strings, an SI and an imperial format, this form, a flag, a
            // lower and an upper limit (null for none), and the tooltip. Rotational speed above
            // uses rev min^-1 in both systems. Density starts at 1.0 kg m^-3 with no upper limit,
            // and with {0:0.###} a value of 998.2071 shows as 998.207.
            this.AddWidgetToForm(new QtyInputWidget("Density", txtRho, _context, _wbOperations, "Rho", "kg m^-3", "lb ft^-3", "{0:0.###}", "{0:0.###}", this, true, "1.0 [kg m^-3]", null, toolTip1));
            // Unit labels have no property binding. Each holds one text per unit system, here
            // kg/m³ for SI and lb/ft³ for imperial.
            this.AddWidgetToForm(new UnitsWidget(lblRhoUnits, "kg/m³", "lb/ft³"));
            // Flow is shown in m³/hr or US liquid gallons per minute. The lower limit of 1.0e-5
            // m^3 hr^-1 excludes zero and negative flow.
            this.AddWidgetToForm(new QtyInputWidget("Volume flow rate", txtVolFlow, _context, _wbOperations, "VolFlow", "m^3 hr^-1", "gallonUSliquid min^-1", "{0:0.###}", "{0:0.###}", this, true, "1.0e-5 [m^3 hr^-1]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblVolFlowUnits, "m³/hr", "USgal/min"));
            this.AddWidgetToForm(new QtyInputWidget("Head rise", txtHead, _context, _wbOperations, "Head", "m", "ft", "{0:0.###}", "{0:0.###}", this, true, "0.0 [m]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblHeadUnits, "m", "ft"));

            // Number inputs
            this.AddWidgetToForm(new QtyInputWidget("Inlet flow angle", txtAlphaIn, _context, _wbOperations, "AlphaIn", "degree", "degree", "{0:0.###}", "{0:0.###}", this, true, "5.0 [degree]", "175.0 [degree]", toolTip1));
            // Plain number inputs have no unit strings and one format for both systems. The
            // meridional velocity ratio is limited to 0.1 through 5.0.
            this.AddWidgetToForm(new FloatInputWidget("Meridional velocity ratio", txtMerVelRatio, _context, _wbOperations, "MerVelRatio", "{0:0.###}", this, true, "0.1", "5.0", toolTip1));

            // Drop-down widgets bind a list to a property through an enum type. EffVisibility
            // casts this list's SelectedIndex straight to EffType, so the order of the items must
            // match the enum's numeric values.
            this.AddWidgetToForm(new DropDownWidget(EffOptList, _context, _wbOperations, typeof(VistaCommonTools.VistaCPDOptionTypes.EffType), "EfficiencyOption"));
            // All four efficiencies are fractions limited to 0.0 through 1.0, so 85 % is entered
            // as 0.85. EffVisibility decides which of them are on screen, depending on
            // EfficiencyOption.
            this.AddWidgetToForm(new FloatInputWidget("Hydraulic efficiency", txtHydEff, _context, _wbOperations, "HydEffUser", "{0:0.###}", this, true, "0.0", "1.0", toolTip1));
            this.AddWidgetToForm(new FloatInputWidget("Volumetric efficiency", txtVolEff, _context, _wbOperations, "VolEffUser", "{0:0.###}", this, true, "0.0", "1.0", toolTip1));
            this.AddWidgetToForm(new FloatInputWidget("Mechanical efficiency", txtMechEff, _context, _wbOperations, "MechEffUser", "{0:0.###}", this, true, "0.0", "1.0", toolTip1));
            this.AddWidgetToForm(new FloatInputWidget("Overall pump efficiency", txtPumpEff, _context, _wbOperations, "PumpEffUser", "{0:0.###}", this, true, "0.0", "1.0", toolTip1));


            // geomerty tab controls
            this.AddWidgetToForm(new DropDownWidget(D2OptList, _context, _wbOperations, typeof(VistaCommonTools.VistaCPDOptionTypes.TipDiamType), "D2Opt"));
            // Head coefficient and user tip diameter have no limits. D2Visibility shows only the
            // one that matches the D2Opt choice.
            this.AddWidgetToForm(new FloatInputWidget("Head coefficient", txtHeadCoeffUser, _context, _wbOperations, "HeadCoeffUser", "{0:0.###}", this, true, null, null, toolTip1));
            // Tip diameter shows two decimals in millimetres and three in inches. A diameter of
            // 250 mm shows as 250.00, and the same length, 9.84252 in, shows as 9.843.
            this.AddWidgetToForm(new QtyInputWidget("Tip diameter", txtD2User, _context, _wbOperations, "D2User", "mm", "in", "{0:0.00}", "{0:0.000}", this, true, null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblD2UserUnits, "mm", "in"));
            // Integer inputs take no format string. The vane count must be at least 3 and has no
            // upper limit.
            this.AddWidgetToForm(new IntInputWidget("Number of vanes", txtNumVanes, _context, _wbOperations, "NumVanes", this, true, "3", null, toolTip1));
            this.AddWidgetToForm(new FloatInputWidget("Shaft min diameter factor", txtMinDiamFactor, _context, _wbOperations, "MinDiamFactor", "{0:0.###}", this, true, "1.0", null, toolTip1));
            this.AddWidgetToForm(new FloatInputWidget("Dhub / Dshaft", txtShaftDiamRatio, _context, _wbOperations, "ShaftDiamRatio", "{0:0.###}", this, true, "1.0", null, toolTip1));
            // This ratio is dimensionless and has a lower limit of 0.001. For a 250 mm tip
            // diameter that means a thickness of at least 0.25 mm.
            this.AddWidgetToForm(new FloatInputWidget("Thickness / tip diameter", txtThkRatio, _context, _wbOperations, "ThkRatio", "{0:0.###}", this, true, "0.001", null, toolTip1));
            // ShrBeta1Opt drives IncVisibility. The shroud incidence and the user shroud blade
            // angle two lines below are each shown only for their own option.
            this.AddWidgetToForm(new DropDownWidget(ShrBeta1OptList, _context, _wbOperations, typeof(VistaCommonTools.VistaCPDOptionTypes.ShrLEBetaType), "ShrBeta1Opt"));
            this.AddWidgetToForm(new QtyInputWidget("Shroud leading edge blade angle", txtBeta1BladeShrUser, _context, _wbOperations, "Beta1BladeShrUser", "degree", "degree", "{0:0.###}", "{0:0.###}", this, true, null, null, toolTip1));
            this.AddWidgetToForm(new QtyInputWidget("Incidence at shroud", txtIncShrUser, _context, _wbOperations, "IncShrUser", "degree", "degree", "{0:0.###}", "{0:0.###}", this, true, null, null, toolTip1));
            this.AddWidgetToForm(new QtyInputWidget("Trailing edge blade angle", txtBeta2Blade, _context, _wbOperations, "Beta2Blade", "degree", "degree", "{0:0.###}", "{0:0.###}", this, true, null, null, toolTip1));
            // Hub inlet draft has a lower limit of zero degrees and no upper limit. Angle inputs
            // use degrees in both unit systems, so no units label is registered for them.
            this.AddWidgetToForm(new QtyInputWidget("Hub inlet draft angle", txtHubInletDraft, _context, _wbOperations, "HubInletDraft", "degree", "degree", "{0:0.###}", "{0:0.###}", this, true, "0.0 [degree]", null, toolTip1));
            this.AddWidgetToForm(new QtyInputWidget("Rake angle", txtRakeUser, _context, _wbOperations, "RakeUser", "degree", "degree", "{0:0.###}", "{0:0.###}", this, true, null, null, toolTip1));
            // HubBeta1Opt drives HubLEVisibility. The hub and mean user blade angles below are
            // shown or hidden together.
            this.AddWidgetToForm(new DropDownWidget(HubBeta1OptList, _context, _wbOperations, typeof(VistaCommonTools.VistaCPDOptionTypes.HubLEBetaType), "HubBeta1Opt"));
            this.AddWidgetToForm(new QtyInputWidget("Hub leading edge blade angle", txtBeta1BladeHubUser, _context, _wbOperations, "Beta1BladeHubUser", "degree", "degree", "{0:0.###}", "{0:0.###}", this, true, null, null, toolTip1));
            this.AddWidgetToForm(new QtyInputWidget("Mean leading edge blade angle", txtBeta1BladeUser, _context, _wbOperations, "Beta1BladeUser", "degree", "degree", "{0:0.###}", "{0:0.###}", this, true, null, null, toolTip1));


            // volute geometry tab controls
            this.AddWidgetToForm(new QtyInputWidget("Casing rotation angle", txtThetaCR, _context, _wbOperations, "ThetaCR", "degree", "degree", "{0:0.###}", "{0:0.###}", this, true, "0.0 [degree]", "45.0 [degree]", toolTip1));

            // VoluteStyleOpt drives VoluteTypeVisibility. The aspect ratio box is hidden for
            // circular sections.
            this.AddWidgetToForm(new DropDownWidget(voluteStyleList, _context, _wbOperations, typeof(VistaCommonTools.VistaCPDOptionTypes.VoluteType), "VoluteStyleOpt"));
            this.AddWidgetToForm(new FloatInputWidget("Aspect ratio (height/width)", txtAspectRatio, _context, _wbOperations, "AspectRatio", "{0:0.###}", this, true, null, null, toolTip1));
            // The check box is bound to UserDiamDiff, and DiamDiffVisibility shows the diameter
            // input below only while it is checked.
            this.AddWidgetToForm(new CheckBoxWidget(chkUserDiamDiff, _context, _wbOperations, "UserDiamDiff"));
            this.AddWidgetToForm(new QtyInputWidget("Diffuser exit hydraulic diameter", txtDiamDiffUser, _context, _wbOperations, "DiamDiffUser", "mm", "in", "{0:0.###}", "{0:0.###}", this, true, null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblDiamDiffUserUnits, "mm", "in"));

            // Same pairing as the diameter: UserLengthDiff is bound to this check box, and
            // LengthDiffVisibility shows the length input only while it is checked.
            this.AddWidgetToForm(new CheckBoxWidget(chkUserLengthDiff, _context, _wbOperations, "UserLengthDiff"));
            this.AddWidgetToForm(new QtyInputWidget("Diffuser length", txtLengthDiffUser, _context, _wbOperations, "LengthDiffUser", "mm", "in", "{0:0.###}", "{0:0.###}", this, true, null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblLengthDiffUserUnits, "mm", "in"));

            // Result widgets mirror the quantity inputs but fill a label and take no form
            // reference or flag. With {0:0.0} in millimetres and {0:0.00} in inches, 52.37 mm
            // shows as 52.4 and 2.0618 in as 2.06.
            this.AddWidgetToForm(new QtyResultWidget(lblDEyeHub, _context, _wbOperations, "DEyeHub", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            // Column titles carry the unit inside the text, switching between "Dh (mm)" and "Dh
            // (in)".
            this.AddWidgetToForm(new UnitsWidget(lblDEyeHubTitle, "Dh (mm)", "Dh (in)"));
            this.AddWidgetToForm(new QtyResultWidget(lblDEye, _context, _wbOperations, "DEye", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblDEyeTitle, "De (mm)", "De (in)"));
            this.AddWidgetToForm(new QtyResultWidget(lblThk, _context, _wbOperations, "Thk", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblThkTitle, "Thk (mm)", "Thk (in)"));
            
            // Meridional Section results
            // Inlet plane
            this.AddWidgetToForm(new QtyResultWidget(lblD1Hub, _context, _wbOperations, "D1Hub", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            // Inlet results come in hub, mean and shroud triples, one property per label. A single
            // units title follows each triple.
            this.AddWidgetToForm(new QtyResultWidget(lblD1, _context, _wbOperations, "D1", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblD1Shr, _context, _wbOperations, "D1Shr", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblD1Title, "D1 (mm)", "D1 (in)"));
            // Velocities show two decimals in m/s or ft/s and have no limit strings.
            this.AddWidgetToForm(new QtyResultWidget(lblCu1Hub, _context, _wbOperations, "Cu1Hub", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblCu1, _context, _wbOperations, "Cu1", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblCu1Shr, _context, _wbOperations, "Cu1Shr", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblCu1Title, "Cu1 (m/s)", "Cu1 (ft/s)"));
            this.AddWidgetToForm(new QtyResultWidget(lblCm1Hub, _context, _wbOperations, "Cm1Hub", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblCm1, _context, _wbOperations, "Cm1", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblCm1Shr, _context, _wbOperations, "Cm1Shr", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblCm1Title, "Cm1 (m/s)", "Cm1 (ft/s)"));
            this.AddWidgetToForm(new QtyResultWidget(lblU1Hub, _context, _wbOperations, "U1Hub", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblU1, _context, _wbOperations, "U1", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblU1Shr, _context, _wbOperations, "U1Shr", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblU1Title, "U1 (m/s)", "U1 (ft/s)"));
            this.AddWidgetToForm(new QtyResultWidget(lblW1Hub, _context, _wbOperations, "W1Hub", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblW1, _context, _wbOperations, "W1", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblW1Shr, _context, _wbOperations, "W1Shr", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblW1Title, "W1 (m/s)", "W1 (ft/s)"));
            // Blade angles, flow angles and incidences are in degrees in both systems, so these
            // rows get no units title.
            this.AddWidgetToForm(new QtyResultWidget(lblBeta1BladeHub, _context, _wbOperations, "Beta1BladeHub", "degree", "degree", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblBeta1Blade, _context, _wbOperations, "Beta1Blade", "degree", "degree", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblBeta1BladeShr, _context, _wbOperations, "Beta1BladeShr", "degree", "degree", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblBeta1Hub, _context, _wbOperations, "Beta1Hub", "degree", "degree", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblBeta1, _context, _wbOperations, "Beta1", "degree", "degree", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblBeta1Shr, _context, _wbOperations, "Beta1Shr", "degree", "degree", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblIncHub, _context, _wbOperations, "IncHub", "degree", "degree", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblInc, _context, _wbOperations, "Inc", "degree", "degree", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblIncShr, _context, _wbOperations, "IncShr", "degree", "degree", "{0:0.00}", "{0:0.00}", null, null, toolTip1));

            // Outlet plane
            this.AddWidgetToForm(new QtyResultWidget(lblD2, _context, _wbOperations, "D2", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblD2Title, "D2 (mm)", "D2 (in)"));
            this.AddWidgetToForm(new QtyResultWidget(lblB2, _context, _wbOperations, "B2", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblB2Title, "B2 (mm)", "B2 (in)"));
            // The exit rake result is displayed here.
            this.AddWidgetToForm(new QtyResultWidget(lblRake, _context, _wbOperations, "Rake", "degree", "degree", "{0:0.0}", "{0:0.0}", null, null, toolTip1));
            // Outlet angles and velocities follow the same pattern as the inlet triples, but each
            // is a single value with no hub or shroud entry.
            this.AddWidgetToForm(new QtyResultWidget(lblBeta2, _context, _wbOperations, "Beta2", "degree", "degree", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblW2, _context, _wbOperations, "W2", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblW2Title, "W2 (m/s)", "W2 (ft/s)"));
            this.AddWidgetToForm(new QtyResultWidget(lblAlpha2, _context, _wbOperations, "Alpha2", "degree", "degree", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblC2, _context, _wbOperations, "C2", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblC2Title, "C2 (m/s)", "C2 (ft/s)"));
            // The slip ratio is dimensionless, so it uses a plain number widget with one format
            // and no unit strings.
            this.AddWidgetToForm(new FloatResultWidget(lblSlipRatio, _context, _wbOperations, "SlipRatio", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblU2, _context, _wbOperations, "U2", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblU2Title, "U2 (m/s)", "U2 (ft/s)"));
            this.AddWidgetToForm(new QtyResultWidget(lblCu2, _context, _wbOperations, "Cu2", "m s^-1", "ft s^-1", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblCu2Title, "Cu2 (m/s)", "Cu2 (ft/s)"));

            // Performance outputs
            this.AddWidgetToForm(new FloatResultWidget(lblOmega_s, _context, _wbOperations, "OmegaS", "{0:0.00}", null, null, toolTip1));
            // Specific speed Ns rounds to a whole number, so 1234.6 shows as 1235. Nq keeps one
            // decimal and Nss two.
            this.AddWidgetToForm(new FloatResultWidget(lblNs, _context, _wbOperations, "Ns", "{0:0}", null, null, toolTip1));
            this.AddWidgetToForm(new FloatResultWidget(lblNq, _context, _wbOperations, "Nq", "{0:0.0}", null, null, toolTip1));
            this.AddWidgetToForm(new FloatResultWidget(lblNss, _context, _wbOperations, "Nss", "{0:0.00}", null, null, toolTip1));
            // Shaft power is shown in kilowatts or horsepower, with one decimal in either system.
            this.AddWidgetToForm(new QtyResultWidget(lblPowShaft, _context, _wbOperations, "PowShaft", "kW", "HP", "{0:0.0}", "{0:0.0}", null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblPowShaftTitle, "power (kW)", "power (HP)"));
            this.AddWidgetToForm(new FloatResultWidget(lblHeadCoeff, _context, _wbOperations, "HeadCoeff", "{0:0.000}", null, null, toolTip1));
            this.AddWidgetToForm(new FloatResultWidget(lblFlowCoeff, _context, _wbOperations, "FlowCoeff", "{0:0.000}", null, null, toolTip1));
            this.AddWidgetToForm(new FloatResultWidget(lblKs, _context, _wbOperations, "Ks", "{0:0.000}", null, null, toolTip1));
            // NPSHr is shown in metres or feet with two decimals. Its title label switches unit
            // text like the others.
            this.AddWidgetToForm(new QtyResultWidget(lblNPSHr, _context, _wbOperations, "NPSHr", "m", "ft", "{0:0.00}", "{0:0.00}", null, null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblNPSHrTitle, "NPSHr (m)", "NPSHr (ft)"));
            this.AddWidgetToForm(new FloatResultWidget(lblDiffRatio, _context, _wbOperations, "DiffRatio", "{0:0.000}", null, null, toolTip1));

            // These four volute results give a lower limit of 0.0 mm, each followed by its own
            // units label.
            this.AddWidgetToForm(new QtyResultWidget(lblB3, _context, _wbOperations, "B3", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblB3units, "mm", "in"));
            this.AddWidgetToForm(new QtyResultWidget(lblR3, _context, _wbOperations, "R3", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblR3Units, "mm", "in"));
            this.AddWidgetToForm(new QtyResultWidget(lblTongueClear, _context, _wbOperations, "TongueClear", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblTongueClearUnits, "mm", "in"));
            this.AddWidgetToForm(new QtyResultWidget(lblTongueThk, _context, _wbOperations, "TongueThk", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblTongueThkUnits, "mm", "in"));

            // volute geometry calculated results
            this.AddWidgetToForm(new UnitsWidget(lblAreaSectUnits, "mm²", "in²"));
            // This overload adds an index after the property name, so each label shows one element
            // of VolA. Sections 0 through 8 give nine labels per property. Areas show whole mm² or
            // two decimals of in², so 2000 mm² reads 2000 or 3.10.
            this.AddWidgetToForm(new QtyResultWidget(lblAreaSect0, _context, _wbOperations, "VolA", 0, "mm^2", "in^2", "{0:0}", "{0:0.00}", "0.0 [mm^2]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblAreaSect1, _context, _wbOperations, "VolA", 1, "mm^2", "in^2", "{0:0}", "{0:0.00}", "0.0 [mm^2]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblAreaSect2, _context, _wbOperations, "VolA", 2, "mm^2", "in^2", "{0:0}", "{0:0.00}", "0.0 [mm^2]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblAreaSect3, _context, _wbOperations, "VolA", 3, "mm^2", "in^2", "{0:0}", "{0:0.00}", "0.0 [mm^2]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblAreaSect4, _context, _wbOperations, "VolA", 4, "mm^2", "in^2", "{0:0}", "{0:0.00}", "0.0 [mm^2]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblAreaSect5, _context, _wbOperations, "VolA", 5, "mm^2", "in^2", "{0:0}", "{0:0.00}", "0.0 [mm^2]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblAreaSect6, _context, _wbOperations, "VolA", 6, "mm^2", "in^2", "{0:0}", "{0:0.00}", "0.0 [mm^2]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblAreaSect7, _context, _wbOperations, "VolA", 7, "mm^2", "in^2", "{0:0}", "{0:0.00}", "0.0 [mm^2]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblAreaSect8, _context, _wbOperations, "VolA", 8, "mm^2", "in^2", "{0:0}", "{0:0.00}", "0.0 [mm^2]", null, toolTip1));

            // VolR and the five properties after it repeat the same nine-index layout. Showing a
            // different number of sections would need a label per index in every one of these
            // blocks.
            this.AddWidgetToForm(new UnitsWidget(lblRadSectUnits, "mm", "in"));
            this.AddWidgetToForm(new QtyResultWidget(lblRadSect0, _context, _wbOperations, "VolR", 0, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRadSect1, _context, _wbOperations, "VolR", 1, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRadSect2, _context, _wbOperations, "VolR", 2, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRadSect3, _context, _wbOperations, "VolR", 3, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRadSect4, _context, _wbOperations, "VolR", 4, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRadSect5, _context, _wbOperations, "VolR", 5, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRadSect6, _context, _wbOperations, "VolR", 6, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRadSect7, _context, _wbOperations, "VolR", 7, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRadSect8, _context, _wbOperations, "VolR", 8, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));

            this.AddWidgetToForm(new UnitsWidget(lblOuterRadSectUnits, "mm", "in"));
            this.AddWidgetToForm(new QtyResultWidget(lblOuterRadSect0, _context, _wbOperations, "VolRouter", 0, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblOuterRadSect1, _context, _wbOperations, "VolRouter", 1, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblOuterRadSect2, _context, _wbOperations, "VolRouter", 2, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblOuterRadSect3, _context, _wbOperations, "VolRouter", 3, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblOuterRadSect4, _context, _wbOperations, "VolRouter", 4, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblOuterRadSect5, _context, _wbOperations, "VolRouter", 5, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblOuterRadSect6, _context, _wbOperations, "VolRouter", 6, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblOuterRadSect7, _context, _wbOperations, "VolRouter", 7, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblOuterRadSect8, _context, _wbOperations, "VolRouter", 8, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));

            this.AddWidgetToForm(new UnitsWidget(lblRmajSectUnits, "mm", "in"));
            this.AddWidgetToForm(new QtyResultWidget(lblRmajSect0, _context, _wbOperations, "RMajor", 0, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRmajSect1, _context, _wbOperations, "RMajor", 1, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRmajSect2, _context, _wbOperations, "RMajor", 2, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRmajSect3, _context, _wbOperations, "RMajor", 3, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRmajSect4, _context, _wbOperations, "RMajor", 4, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRmajSect5, _context, _wbOperations, "RMajor", 5, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRmajSect6, _context, _wbOperations, "RMajor", 6, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRmajSect7, _context, _wbOperations, "RMajor", 7, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRmajSect8, _context, _wbOperations, "RMajor", 8, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));

            this.AddWidgetToForm(new UnitsWidget(lblRminSectUnits, "mm", "in"));
            this.AddWidgetToForm(new QtyResultWidget(lblRminSect0, _context, _wbOperations, "RMinor", 0, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRminSect1, _context, _wbOperations, "RMinor", 1, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRminSect2, _context, _wbOperations, "RMinor", 2, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRminSect3, _context, _wbOperations, "RMinor", 3, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRminSect4, _context, _wbOperations, "RMinor", 4, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRminSect5, _context, _wbOperations, "RMinor", 5, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRminSect6, _context, _wbOperations, "RMinor", 6, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRminSect7, _context, _wbOperations, "RMinor", 7, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblRminSect8, _context, _wbOperations, "RMinor", 8, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));

            this.AddWidgetToForm(new UnitsWidget(lblHeightSectUnits, "mm", "in"));
            this.AddWidgetToForm(new QtyResultWidget(lblHeightSect0, _context, _wbOperations, "VolHeight", 0, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblHeightSect1, _context, _wbOperations, "VolHeight", 1, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblHeightSect2, _context, _wbOperations, "VolHeight", 2, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblHeightSect3, _context, _wbOperations, "VolHeight", 3, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblHeightSect4, _context, _wbOperations, "VolHeight", 4, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblHeightSect5, _context, _wbOperations, "VolHeight", 5, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblHeightSect6, _context, _wbOperations, "VolHeight", 6, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblHeightSect7, _context, _wbOperations, "VolHeight", 7, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblHeightSect8, _context, _wbOperations, "VolHeight", 8, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));

            this.AddWidgetToForm(new UnitsWidget(lblWidthSectUnits, "mm", "in"));
            this.AddWidgetToForm(new QtyResultWidget(lblWidthSect0, _context, _wbOperations, "VolWidth", 0, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblWidthSect1, _context, _wbOperations, "VolWidth", 1, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblWidthSect2, _context, _wbOperations, "VolWidth", 2, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblWidthSect3, _context, _wbOperations, "VolWidth", 3, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblWidthSect4, _context, _wbOperations, "VolWidth", 4, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblWidthSect5, _context, _wbOperations, "VolWidth", 5, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblWidthSect6, _context, _wbOperations, "VolWidth", 6, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblWidthSect7, _context, _wbOperations, "VolWidth", 7, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblWidthSect8, _context, _wbOperations, "VolWidth", 8, "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));

            // The diffuser results that follow are single values, not per-section arrays.
            this.AddWidgetToForm(new QtyResultWidget(lblAreaDiff, _context, _wbOperations, "AreaDiff", "mm^2", "in^2", "{0:0}", "{0:0.00}", "0.0 [mm^2]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblAreaDiffUnits, "mm²", "in²"));
            this.AddWidgetToForm(new QtyResultWidget(lblLengthDiff, _context, _wbOperations, "LengthDiff", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblLengthDiffUnits, "mm", "in"));
            // Result widgets also accept limits. The diffuser angle result is given 0.0 to 10.0
            // degrees.
            this.AddWidgetToForm(new QtyResultWidget(lblThetaDiff, _context, _wbOperations, "ThetaDiff", "degree", "degree", "{0:0.0}", "{0:0.0}", "0.0 [degree]", "10.0 [degree]", toolTip1));
            this.AddWidgetToForm(new QtyResultWidget(lblDiamDiff, _context, _wbOperations, "DiamDiff", "mm", "in", "{0:0.0}", "{0:0.00}", "0.0 [mm]", null, toolTip1));
            this.AddWidgetToForm(new UnitsWidget(lblDiamDiffUnits, "mm", "in"));


            // The read lock is held only for the title lookup, and the using block releases it
            // even if GetProperty throws. The result is cast to string, so a non-string value
            // would throw here.
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                // Get Data from ACT 
                this.Text = (string)_context.Project.GetProperty(_wbOperations.GetDataReference(), "VistaCPDTitle");
            }

            // populate the GUI with the ACT Extension Properties 
            PopulateGUI(btnSI.Checked);


            // do this to avoid a crash that sometimes occurs on the getOfflinePath step in the Workbench launch (because ACT data source is null at that point)
            _wbOperations.SetWindowHandle(this.Handle);


            // The visibility methods read the list indices and check states, so they run after
            // PopulateGUI and act on the values it loaded.
            this.EffVisibility();

            this.D2Visibility();

            this.HubLEVisibility();

            this.IncVisibility();

            this.VoluteTypeVisibility();

            this.DiamDiffVisibility();

            this.LengthDiffVisibility();

            // All three paint handlers return at once while this flag is false. It is set before
            // they are attached.
            _drawSketch = true;
            // Each panel gets its own handler, and each handler builds a fresh drawing object from
            // the project data on every paint.
            sketchPanel.Paint += new PaintEventHandler(sketchPanel_Paint);
            VoluteSketchPanel.Paint += new PaintEventHandler(VoluteSketchPanel_Paint);
            graphPanel.Paint += new PaintEventHandler(graphPanel_Paint);

            // event handlers
            this.btnCalculate.Click += new EventHandler(this.btnCalculate_Click);
            // OK and Cancel close the form with different DialogResult values. Only OK calls
            // UpdateDesign first.
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // Only btnSI is watched. When the two radio buttons share a container, checking
            // btnImperial clears btnSI and raises this same event.
            this.btnSI.CheckedChanged += new EventHandler(this.btnSI_CheckedChanged);
            this.chkUserLengthDiff.CheckedChanged += new EventHandler(this.chkUserLengthDiff_CheckedChanged);
            this.chkUserDiamDiff.CheckedChanged += new EventHandler(this.chkUserDiamDiff_CheckedChanged);
            // Each option list and check box handler below only updates visibility. None of them
            // recalculates.
            this.voluteStyleList.SelectedIndexChanged += new EventHandler(this.voluteStyleList_SelectedIndexChanged);
            this.D2OptList.SelectedIndexChanged += new EventHandler(this.D2OptList_SelectedIndexChanged);
            this.HubBeta1OptList.SelectedIndexChanged += new EventHandler(this.HubBeta1OptList_SelectedIndexChanged);
            this.ShrBeta1OptList.SelectedIndexChanged += new EventHandler(this.ShrBeta1OptList_SelectedIndexChanged);
            this.EffOptList.SelectedIndexChanged += new EventHandler(this.EffOptList_SelectedIndexChanged);
            // Attached only now, so the SelectedIndex = 0 set earlier in the constructor did not
            // trigger it.
            this.comptList.SelectedIndexChanged += new EventHandler(this.comptList_SelectedIndexChanged);

            // leave events are used to force the user to click the "calculate" button to update the calculations if desired
            this.txtHydEff.Leave += new EventHandler(Eff_Leave);
            // Leave fires whenever focus moves off these boxes, so a full calculation runs even if
            // nothing was changed.
            this.txtVolEff.Leave += new EventHandler(Eff_Leave);
            this.txtMechEff.Leave += new EventHandler(Eff_Leave);
            this.txtPumpEff.Leave += new EventHandler(Eff_Leave);
            // keystroke events are also used to force the click of "calculate", because Workbench ignores enter key pressed events
            this.txtHydEff.KeyPress += new KeyPressEventHandler(Eff_KeyPress);
            // All four efficiency boxes share one handler, which reacts only to the Return key.
            this.txtVolEff.KeyPress += new KeyPressEventHandler(Eff_KeyPress);
            this.txtMechEff.KeyPress += new KeyPressEventHandler(Eff_KeyPress);
            this.txtPumpEff.KeyPress += new KeyPressEventHandler(Eff_KeyPress);

            // These handlers keep the form and the project in step when the user switches between
            // the form and the Workbench.
            this.Activated += new EventHandler(GUIForm_Activated);
            this.Deactivate += new EventHandler(GUIForm_Deactivate);


        }

		#region Visibility

		/// <summary>Shows the user efficiency boxes that the efficiency option asks for.</summary>
		private void EffVisibility()
		{
			// The cast relies on the list items being in EffType order. A SelectedIndex of -1
			// matches neither option below, so all four boxes are hidden.
			EffType option = (EffType)EffOptList.SelectedIndex;
			// A chained assignment gives the three component boxes the same value. They appear
			// together only for the UserComponents option.
			HydEffBox.Visible = VolEffBox.Visible = MechEffBox.Visible = option == EffType.UserComponents;
			// Any option other than the two user choices hides all four efficiency boxes.
			PumpEffBox.Visible = option == EffType.UserOverall;
		}

		/// <summary>Shows the head coefficient or the user tip diameter, as the tip diameter option asks.</summary>
		private void D2Visibility()
		{
			// The cast assumes D2OptList lists its items in TipDiamType order.
			TipDiamType option = (TipDiamType)D2OptList.SelectedIndex;
			// Options other than HeadCoeff and UserD2 hide both boxes, leaving neither input on
			// screen.
			headCoeffBox.Visible = option == TipDiamType.HeadCoeff;
			tipDiameterBox.Visible = option == TipDiamType.UserD2;
		}

		/// <summary>Shows the user hub and mean leading edge blade angles when the hub option asks for them.</summary>
		private void HubLEVisibility()
		{
			// Hub and mean angle boxes share one value. Only the UserAngles option shows them.
			HubLEUserBox.Visible = MeanLEUserBox.Visible = (HubLEBetaType)HubBeta1OptList.SelectedIndex == HubLEBetaType.UserAngles;
		}

		/// <summary>Shows the shroud incidence or the user shroud blade angle, as the shroud option asks.</summary>
		private void IncVisibility()
		{
			// The cast assumes ShrBeta1OptList lists its items in ShrLEBetaType order.
			ShrLEBetaType option = (ShrLEBetaType)ShrBeta1OptList.SelectedIndex;
			// At most one of these boxes is visible. Any other option hides both.
			IncBox.Visible = option == ShrLEBetaType.Incidence;
			ShrLEUserBox.Visible = option == ShrLEBetaType.UserAngle;
		}

		/// <summary>Shows the section aspect ratio unless the volute's sections are circular.</summary>
		private void VoluteTypeVisibility()
		{
			// The index is checked first, so a list with no selection (-1) hides the box instead
			// of casting -1 to VoluteType.
			SectionTypeBox.Visible = voluteStyleList.SelectedIndex >= 0 && (VoluteType)voluteStyleList.SelectedIndex != VoluteType.Circular;
		}

		/// <summary>
		/// Visibility follows the check box alone. This runs both from the constructor and from the
		/// check box handler.
		/// </summary>
		private void DiamDiffVisibility()
		{
			DiamDiffUserBox.Visible = chkUserDiamDiff.Checked;
		}

		/// <summary>
		/// Mirrors DiamDiffVisibility for the diffuser length input.
		/// </summary>
		private void LengthDiffVisibility()
		{
			LengthDiffUserBox.Visible = chkUserLengthDiff.Checked;
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// The order matters: UpdateDesign recalculates first, PopulateGUI then shows the new
		/// results, and the sketches are invalidated last so they repaint from the updated data.
		/// </summary>
		private void btnCalculate_Click(object sender, EventArgs e)
		{
			_wbOperations.UpdateDesign();
			PopulateGUI(btnSI.Checked);
			RedrawSketches();
		}

		/// <summary>
		/// No refill or redraw is needed, because the form closes right after the design is
		/// updated.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			_wbOperations.UpdateDesign();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Closes without calling UpdateDesign, so no recalculation runs.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnSI_CheckedChanged(object sender, EventArgs e)
		{
			// Any CheckedChanged that arrives while the flag is false, including one raised while
			// PopulateGUI runs below, is ignored.
			if (!_enableCheckedChanged)
				return;
			// The flag is cleared only around PopulateGUI. If PopulateGUI throws, it stays false
			// and later unit switches are ignored.
			_enableCheckedChanged = false;
			PopulateGUI(btnSI.Checked);
			_enableCheckedChanged = true;
			// Redrawing comes after the flag is restored, because painting does not depend on it.
			RedrawSketches();
		}

		/// <summary>
		/// Only toggles the visibility of the user length box. The design is not recalculated here.
		/// </summary>
		private void chkUserLengthDiff_CheckedChanged(object sender, EventArgs e)
		{
			this.LengthDiffVisibility();
		}

		private void chkUserDiamDiff_CheckedChanged(object sender, EventArgs e)
		{
			this.DiamDiffVisibility();
		}

		private void voluteStyleList_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.VoluteTypeVisibility();
		}

		private void D2OptList_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.D2Visibility();
		}

		private void HubBeta1OptList_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.HubLEVisibility();
		}

		private void ShrBeta1OptList_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.IncVisibility();
		}

		private void EffOptList_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.EffVisibility();
		}

		/// <summary>Shows the boxes and the sketch of the component chosen: the impeller (0) or the volute (1).</summary>
		private void comptList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 selects the impeller. Any other index, including -1 for no selection, shows
			// the volute boxes and sketch instead.
			bool impeller = comptList.SelectedIndex == 0;
			// The geometry box, results box and sketch panel of one component are shown together,
			// and those of the other component are hidden.
			GeomBox.Visible = ResultsBox.Visible = sketchPanel.Visible = impeller;
			VoluteGeomBox.Visible = VoluteResultsBox.Visible = VoluteSketchPanel.Visible = !impeller;
			// The newly shown panel is invalidated together with the others, so it paints from
			// current data.
			RedrawSketches();
		}

		/// <summary>
		/// Uses PerformClick instead of calling the handler directly, so it goes through the same
		/// UpdateDesign, PopulateGUI and redraw path as a real click.
		/// </summary>
		private void Eff_Leave(object sender, EventArgs e)
		{
			btnCalculate.PerformClick();
		}

		private void Eff_KeyPress(object sender, KeyPressEventArgs e)
		{
			// (char)Keys.Return is the carriage-return character, code 13, which a single-line
			// text box receives when Enter is pressed.
			if (e.KeyChar == (char)Keys.Return)
			{
				// Marking the key as handled stops the text box from processing the Enter
				// character itself before the calculation starts.
				e.Handled = true;
				btnCalculate.PerformClick();
			}
		}

		/// <summary>Shows the project's values again, which the Workbench may have changed while the form was inactive.</summary>
		private void GUIForm_Activated(object sender, EventArgs e)
		{
			// Activated also fires when the form is first shown, so the controls are filled once
			// more right after construction.
			PopulateGUI(btnSI.Checked);
			RedrawSketches();
		}

		/// <summary>Keeps the value being typed before the Workbench takes over.</summary>
		private void GUIForm_Deactivate(object sender, EventArgs e)
		{
			// ValidateChildren raises the validation events of the child controls, so a value
			// still being edited goes through its widget before focus moves elsewhere.
			this.ValidateChildren();
		}

		#endregion

		#region Sketches

		/// <summary>
		/// Invalidate only marks each panel for repainting. The Paint handlers run later on the UI
		/// thread, and a hidden panel is not painted until it is shown.
		/// </summary>
		private void RedrawSketches()
		{
			sketchPanel.Invalidate();
			VoluteSketchPanel.Invalidate();
			graphPanel.Invalidate();
		}

		/// <summary>
		/// Each paint builds a new ImpellerSketch from the current context and operations and draws
		/// it to fit the panel's client area.
		/// </summary>
		private void sketchPanel_Paint(object sender, PaintEventArgs e)
		{
			if (!_drawSketch)
				return;
			// Anti-aliasing is set on the Graphics object before drawing, so it applies to this
			// paint only.
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			new ImpellerSketch(_context, _wbOperations).Draw(e.Graphics, sketchPanel.ClientRectangle);
		}

		/// <summary>
		/// Same steps as the impeller sketch, but draws a VoluteSketch inside VoluteSketchPanel's
		/// client area.
		/// </summary>
		private void VoluteSketchPanel_Paint(object sender, PaintEventArgs e)
		{
			if (!_drawSketch)
				return;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			new VoluteSketch(_context, _wbOperations).Draw(e.Graphics, VoluteSketchPanel.ClientRectangle);
		}

		/// <summary>
		/// Draws an EfficiencyGraph in graphPanel, and is also gated by _drawSketch like the two
		/// sketch panels.
		/// </summary>
		private void graphPanel_Paint(object sender, PaintEventArgs e)
		{
			if (!_drawSketch)
				return;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			new EfficiencyGraph(_context, _wbOperations).Draw(e.Graphics, graphPanel.ClientRectangle);
		}

		#endregion

	}

}
