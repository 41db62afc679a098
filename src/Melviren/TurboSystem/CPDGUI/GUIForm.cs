using System.Windows.Forms;
using Melviren.Core.Commands;
using Melviren.TurboSystem.VistaGuiTools;

namespace Melviren.TurboSystem.CPDGUI
{
    public partial class GUIForm : baseForm
    {
        #region FIELDS
        /// <summary>
        /// Internal rather than private, so other types in this assembly can set or read it; the
        /// form itself never assigns it.
        /// </summary>
        internal VistaCommonTools.IWorkbenchOperations _wbOperations;
        internal IFullContext _context;
        /// <summary>
        /// False by default, like every bool field, until some code sets it.
        /// </summary>
        private bool _drawSketch;
        /// <summary>
        /// Also false by default; anything that depends on it stays off until it is set to true.
        /// </summary>
        private bool _enableCheckedChanged;
        #endregion

        private System.ComponentModel.IContainer components;
        private Button btnCalculate;
        private GroupBox AeroBox;
        private Label lblHeadUnits;
        private TextBox txtHead;
        private Label label1;
        private Label label3;
        private TextBox txtSpeed;
        private Label label4;
        private Label lblVolFlowUnits;
        private TextBox txtVolFlow;
        private Label label6;
        private Label lblRhoUnits;
        private TextBox txtRho;
        private Label label8;
        private Label label9;
        private TextBox txtAlphaIn;
        private Label label10;
        private TextBox txtMerVelRatio;
        private Label label12;
        private TextBox txtVolEff;
        private TextBox txtHydEff;
        private TextBox txtMechEff;
        private GroupBox ResultsBox;
        private GroupBox ResultsInletBox;
        private Label lblDEyeHubTitle;
        private Label lblDEyeHub;
        private Label lblBeta1BladeTitle;
        private Label lblW1Title;
        private Label lblU1Title;
        private Label lblCm1Title;
        private Label lblCu1Title;
        private Label lblD1Title;
        private Label lblThk;
        private Label lblThkTitle;
        private Label lblDEye;
        private Label lblDEyeTitle;
        private Label lblIncShr;
        private Label lblBeta1Shr;
        private Label lblBeta1BladeShr;
        private Label lblW1Shr;
        private Label lblU1Shr;
        private Label lblCm1Shr;
        private Label lblCu1Shr;
        private Label lblD1Shr;
        private Label lblInc;
        private Label lblBeta1;
        private Label lblBeta1Blade;
        private Label lblW1;
        private Label lblU1;
        private Label lblCm1;
        private Label lblCu1;
        private Label lblD1;
        private Label lblIncHub;
        private Label lblBeta1Hub;
        private Label lblBeta1BladeHub;
        private Label lblW1Hub;
        private Label lblU1Hub;
        private Label lblCm1Hub;
        private Label lblCu1Hub;
        private Label lblD1Hub;
        private Label lblIncTitle;
        private Label lblBeta1Title;
        private GroupBox ResultsExitBox;
        private Label lblU2Title;
        private Label lblSlipRatioTitle;
        private Label lblC2Title;
        private Label lblAlpha2Title;
        private Label lblW2Title;
        private Label lblBeta2Title;
        private Label lblLeanTitle;
        private Label lblB2Title;
        private Label lblD2Title;
        private GroupBox ResultsPerformanceBox;
        private Label lblCu2;
        private Label lblU2;
        private Label lblSlipRatio;
        private Label lblC2;
        private Label lblAlpha2;
        private Label lblW2;
        private Label lblBeta2;
        private Label lblLean;
        private Label lblB2;
        private Label lblD2;
        private Label lblCu2Title;
        private Label lblDiffRatio;
        private Label lblDiffRatioTitle;
        private Label lblNPSHr;
        private Label lblNPSHrTitle;
        private Label lblKs;
        private Label lblKsTitle;
        private Label lblHeadCoeff;
        private Label lblPowShaft;
        private Label lblNss;
        private Label lblNq;
        private Label lblNs;
        private Label lblOmega_s;
        private Label lblHeadCoeffTitle;
        private Label lblPowShaftTitle;
        private Label lblNssTitle;
        private Label lblNqTitle;
        private Label lblNsTitle;
        private Label lblOmega_sTitle;
        private Label lblFlowCoeff;
        private Label lblFlowCoeffTitle;
        private TextBox txtPumpEff;
        private GroupBox EffBox;
        private GroupBox MiscAeroBox;
        private GroupBox UnitsBox;
        private RadioButton btnImperial;
        private RadioButton btnSI;
        private Panel sketchPanel;
        private TabControl tabControl1;
        private TabPage tabPageAero;
        private TabPage tabPageGeom;
        private TabPage tabPageResults;
        private TabControl tabControl2;
        private TabPage tabPageSketch;
        private TabPage tabPageEfficiency;
        private GraphPanel graphPanel;
        private GroupBox GeomBox;
        private GroupBox LEBladeAnglesBox;
        private GroupBox HubLEBox;
        private GroupBox HubLEUserBox;
        private Label label7;
        private Label label2;
        private Label label5;
        private TextBox txtBeta1BladeHubUser;
        private Label label11;
        private GroupBox ShroudLEBox;
        private Label label18;
        private Label label23;
        private Label label16;
        private Label label22;
        private GroupBox MiscGeomBox;
        private Label label17;
        private TextBox txtNumVanes;
        private Label label20;
        private Label label30;
        private TextBox txtMinDiamFactor;
        private TextBox txtHubInletDraft;
        private Label label19;
        private Label label31;
        private TextBox txtShaftDiamRatio;
        private Label label24;
        private Label label21;
        private TextBox txtBeta2Blade;
        private TextBox txtThkRatio;
        private Label label25;
        private GroupBox TipDiamBox;
        private Label lblD2UserUnits;
        private TextBox txtD2User;
        private TextBox txtHeadCoeffUser;
        private GroupBox VoluteGeomBox;
        private Label lblAspectRatioTitle;
        private TextBox txtAspectRatio;
        private Label label27;
        private Label label26;
        private TextBox txtThetaCR;
        private GroupBox SectionTypeBox;
        private GroupBox VoluteResultsBox;
        private GroupBox SectionsBox;
        /// <summary>
        /// The volute section table keeps one label per section for each column, with suffixes 0 to
        /// 8. Adding or removing a section means changing the width, height, Rmin, Rmaj, radius,
        /// area, number and outer-radius columns together.
        /// </summary>
        private Label lblWidthSect8;
        private Label lblWidthSect7;
        private Label lblWidthSect6;
        private Label lblWidthSect5;
        private Label lblWidthSect4;
        private Label lblWidthSect3;
        private Label lblWidthSect2;
        private Label lblWidthSect1;
        private Label lblWidthSect0;
        private Label lblHeightSect8;
        private Label lblHeightSect7;
        private Label lblHeightSect6;
        private Label lblHeightSect5;
        private Label lblHeightSect4;
        private Label lblHeightSect3;
        private Label lblHeightSect2;
        private Label lblHeightSect1;
        private Label lblHeightSect0;
        private Label lblWidthSectTitle;
        private Label lblHeightSectTitle;
        private Label lblRminSect8;
        private Label lblRminSect7;
        private Label lblRminSect6;
        private Label lblRminSect5;
        private Label lblRminSect4;
        private Label lblRminSect3;
        private Label lblRminSect2;
        private Label lblRminSect1;
        private Label lblRminSect0;
        private Label lblRmajSect8;
        private Label lblRmajSect7;
        private Label lblRmajSect6;
        private Label lblRmajSect5;
        private Label lblRmajSect4;
        private Label lblRmajSect3;
        private Label lblRmajSect2;
        private Label lblRmajSect1;
        private Label lblRmajSect0;
        private Label lblRadSect8;
        private Label lblRadSect7;
        private Label lblRadSect6;
        private Label lblRadSect5;
        private Label lblRadSect4;
        private Label lblRadSect3;
        private Label lblRadSect2;
        private Label lblRadSect1;
        private Label lblRadSect0;
        private Label label14;
        private Label label13;
        private Label lblRadSectTitle;
        private Label lblRmajSectTitle;
        private Label lblRminSectTitle;
        private Label lblAreaSectTitle;
        private Label lblNumSectTitle;
        /// <summary>
        /// The area labels are declared out of order (8, 7, 6, 4, 5), so the suffix, not the
        /// declaration order, gives each label's section.
        /// </summary>
        private Label lblAreaSect8;
        private Label lblAreaSect7;
        private Label lblAreaSect6;
        private Label lblAreaSect4;
        private Label lblAreaSect5;
        private Label lblAreaSect3;
        private Label lblAreaSect2;
        private Label lblAreaSect1;
        private Label lblAreaSect0;
        private Label lblNumSect8;
        private Label lblNumSect7;
        private Label lblNumSect6;
        private Label lblNumSect5;
        private Label lblNumSect4;
        private Label lblNumSect3;
        private Label lblNumSect2;
        private Label lblNumSect1;
        private Label lblNumSect0;
        private Label lblB3units;
        private Label lblB3;
        private Label label29;
        private GroupBox DiffuserBox;
        private Label lblAreaDiff;
        private Label label39;
        private Label lblAreaDiffUnits;
        private Label label55;
        private GroupBox VoluteResultsGeneralBox;
        private Label label61;
        private Label lblR3Units;
        private Label lblR3;
        private Label lblLengthDiffUnits;
        private Label lblLengthDiff;
        private Label lblTongueClearUnits;
        private Label lblTongueClear;
        private Label label62;
        private Label label64;
        private Label lblThetaDiff;
        private Label label63;
        private Label lblDiamDiff;
        private Label label65;
        private Label lblDiamDiffUnits;
        private Label lblOuterRadSect8;
        private Label lblOuterRadSect7;
        private Label lblOuterRadSect6;
        private Label lblOuterRadSect5;
        private Label lblOuterRadSect4;
        private Label lblOuterRadSect3;
        private Label lblOuterRadSect2;
        private Label lblOuterRadSect1;
        private Label lblOuterRadSect0;
        private Label lblOuterRadSectTitle;
        private Label lblTongueThkUnits;
        private Label lblTongueThk;
        private Label label66;
        private GroupBox VoluteGeomGeneralBox;
        private GroupBox DiffuserGeomBox;
        private CheckBox chkUserDiamDiff;
        private TextBox txtDiamDiffUser;
        private TextBox txtLengthDiffUser;
        private CheckBox chkUserLengthDiff;
        private Label lblDiamDiffUserUnits;
        private Label lblLengthDiffUserUnits;
        private Panel VoluteSketchPanel;
        private Label label67;
        private TextBox txtRakeUser;
        private Label label28;
        private GroupBox TEBladeAnglesBox;
        private GroupBox shaftGeomBox;
        private Label label71;
        private Label label69;
        /// <summary>
        /// The option lists for D2, hub and shroud Beta1 and efficiency are declared next to each
        /// other. Their positions relative to the matching text boxes are not set here.
        /// </summary>
        private ComboBox D2OptList;
        private ComboBox HubBeta1OptList;
        private ComboBox ShrBeta1OptList;
        private ComboBox EffOptList;
        private Label label73;
        private Label label76;
        private Label label75;
        private Label label74;
        private ComboBox comptList;
        private Button btnCancel;
        private ToolTip toolTip1;
        private GroupBox mainBox;
        private GroupBox errorBox;
        private Button btnOK;
        private Label lblErrorMsg;
        private GroupBox headCoeffBox;
        private GroupBox tipDiameterBox;
        private GroupBox IncBox;
        private TextBox txtIncShrUser;
        private GroupBox ShrLEUserBox;
        private TextBox txtBeta1BladeShrUser;
        private GroupBox MeanLEUserBox;
        private TextBox txtBeta1BladeUser;
        private GroupBox HydEffBox;
        private GroupBox MechEffBox;
        private GroupBox VolEffBox;
        private GroupBox PumpEffBox;
        private GroupBox LengthDiffUserBox;
        private GroupBox DiamDiffUserBox;
        private GroupBox AspectRatioBox;
        private Label lblWidthSectUnits;
        private Label lblHeightSectUnits;
        private Label lblOuterRadSectUnits;
        private Label lblRadSectUnits;
        private Label lblAreaSectUnits;
        private Label lblRmajSectUnits;
        private Label lblRminSectUnits;
        private ComboBox voluteStyleList;

        // constructor
        public GUIForm()
        {
            // Every control field above is null until this call. Code that reads a control, or
            // sets _wbOperations or _context before the first use, must run after it.
            InitializeComponent();
        }
    }
}
