using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.CPDGUI;
using Melmedex.Workbench;
using Xunit;

namespace CPDGUI.Tests
{
    /// <summary>The pump design form, opened on the host's stand-in as the start program opens it.</summary>
    public class GUIFormTests : IDisposable
    {
        private readonly WorkbenchOperations _ops = new WorkbenchOperations();
        private readonly GUIForm _form;

        public GUIFormTests()
        {
            // Show creates the controls, and a form that is never shown reports every control as
            // not visible.
            _form = new GUIForm(_ops, _ops.Context);
            _form.Show();
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        /// <summary>
        /// Searches all nested controls, and Single fails the test on a missing or duplicated name
        /// rather than picking one.
        /// </summary>
        private T Find<T>(string name) where T : Control { return (T)_form.Controls.Find(name, true).Single(); }
        private string Text(string name) { return Find<Control>(name).Text; }
        /// <summary>
        /// Reads through the project and data reference that the form was given, so it sees exactly
        /// what the form stored.
        /// </summary>
        private object Property(string name) { return _ops.Context.Project.GetProperty(_ops.GetDataReference(), name); }
        private double Qty(string name, string unit) { return ((Quantity)Property(name)).ValueIn(unit); }
        private void Click(string name) { Find<Button>(name).PerformClick(); }
        private void Choose(string list, int index) { Find<ComboBox>(list).SelectedIndex = index; }

        private static void Raise(Control control, string method, EventArgs args)
        {
            // The On... methods are protected, so they are reached through reflection, and
            // GetMethod on the runtime type also finds the ones inherited from the WinForms base
            // classes.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
        }

        /// <summary>Types the text into the box and leaves it, as a user tabbing on would.</summary>
        private void Type(string box, string text)
        {
            Find<TextBox>(box).Text = text;
            // Setting Text alone raises no Leave, so OnLeave is raised here to run whatever the
            // form does when a box is left by tabbing away.
            Raise(Find<TextBox>(box), "OnLeave", EventArgs.Empty);
        }

        /// <summary>Whether the control is shown, once the tab page that holds it is selected.</summary>
        private bool Shown(string name)
        {
            Control control = Find<Control>(name);
            // In WinForms a control reports Visible false while any parent is hidden, so every
            // enclosing tab page is selected first, and the result then depends only on the form's
            // own show and hide logic.
            for (Control c = control; c != null; c = c.Parent)
                if (c is TabPage)
                    ((TabControl)c.Parent).SelectedTab = (TabPage)c;
            return control.Visible;
        }

        [Fact]
        public void OpensWithTheDesignPointInSIAndTheSavedOptionsApplied()
        {
            Assert.Equal("Pump design: 200 m³/hr at 50 m, 2900 rpm", _form.Text);
            // The seeded values come back in SI units, with D2User's 254 mm shown to two decimals.
            Assert.Equal(new[] { "2900", "998", "200", "50", "0.5", "6", "254.00", "kg/m³", "m³/hr" },
                new[] { "txtSpeed", "txtRho", "txtVolFlow", "txtHead", "txtMerVelRatio", "txtNumVanes", "txtD2User", "lblRhoUnits", "lblVolFlowUnits" }.Select(Text));
            Assert.True(Find<RadioButton>("btnSI").Checked);
            // The seeded options are Correlation, EulerHead, Incidence and ShroudIncidence, so
            // none of the boxes for user efficiencies, tip diameter or leading edge angles should
            // show.
            Assert.False(Shown("HydEffBox") || Shown("PumpEffBox") || Shown("headCoeffBox") || Shown("tipDiameterBox") || Shown("HubLEUserBox") || Shown("ShrLEUserBox"));
            Assert.True(Shown("IncBox") && Shown("GeomBox") && !Shown("VoluteGeomBox"));
        }

        [Fact]
        public void AValueTypedIsKeptAndABadOneIsRefusedWithItsField()
        {
            Type("txtRho", "1000");
            Assert.Equal(1000, Qty("Rho", "kg m^-3"));

            // A value below the minimum is refused: the message names the field, the box goes back
            // to its last good value and the project keeps 1000.
            Type("txtRho", "0.5");
            Assert.Contains("Density must be at least 1", Text("lblErrorMsg"));
            Assert.Equal("1000", Text("txtRho"));
            Assert.Equal(1000, Qty("Rho", "kg m^-3"));

            // An empty box, a word and an out-of-range fraction are each refused, and none of them
            // reaches the project, where Head and NumVanes keep 50 and 6.
            Type("txtHead", "");
            Assert.Contains("Head rise", Text("lblErrorMsg"));
            Type("txtNumVanes", "six");
            Assert.Contains("Number of vanes: \"six\" is not a number", Text("lblErrorMsg"));
            Type("txtHydEff", "1.5");
            Assert.Contains("Hydraulic efficiency must be at most 1", Text("lblErrorMsg"));
            Assert.Equal(50, Qty("Head", "m"));
            Assert.Equal(6, Property("NumVanes"));

            // A good value clears the message. NumVanes must be stored as an int, because a boxed
            // double would not equal the boxed 7.
            Type("txtNumVanes", "7");
            Assert.Equal("", Text("lblErrorMsg"));
            Assert.Equal(7, Property("NumVanes"));
        }

        [Fact]
        public void ImperialUnitsShowEveryValueInTheOtherSystemAndKeepTheQuantity()
        {
            // Checking the radio button flips both unit flags in the project.
            Find<RadioButton>("btnImperial").Checked = true;
            Assert.Equal(new object[] { false, true }, new[] { Property("SIunits"), Property("ImperialUnits") });
            // 254 mm shows as 10.000 in, and 200 m³/hr shows as 880.574 US gal/min.
            Assert.Equal(new[] { "10.000", "880.574", "lb/ft³", "USgal/min", "in" },
                new[] { "txtD2User", "txtVolFlow", "lblRhoUnits", "lblVolFlowUnits", "lblD2UserUnits" }.Select(Text));
            // 100 typed in feet is stored as 30.48 m, so the project keeps one quantity whatever
            // units are shown.
            Type("txtHead", "100");
            Assert.Equal(30.48, Qty("Head", "m"), 6);
            Click("btnCalculate");
            Assert.Equal("D2 (in)", Text("lblD2Title"));
            Assert.Equal(Qty("D2", "in").ToString("0.00"), Text("lblD2"));

            // A second form on the same project still shows the head in feet, so the unit choice
            // lives in the project and not in the first form.
            using (GUIForm reopened = new GUIForm(_ops, _ops.Context))
                Assert.Equal("100", reopened.Controls.Find("txtHead", true).Single().Text);
        }

        [Fact]
        public void EachOptionIsKeptAndShowsItsBoxes()
        {
            Choose("EffOptList", 1);
            Assert.Equal("UserComponents", Property("EfficiencyOption"));
            Assert.True(Shown("HydEffBox") && Shown("MechEffBox") && !Shown("PumpEffBox"));
            // Index 2 of the tip diameter list is UserD2, and index 1 of each leading edge list is
            // its user angle option, as the last assert confirms.
            Choose("D2OptList", 2);
            Assert.True(Shown("tipDiameterBox") && !Shown("headCoeffBox"));
            Choose("ShrBeta1OptList", 1);
            Assert.True(Shown("ShrLEUserBox") && !Shown("IncBox"));
            Choose("HubBeta1OptList", 1);
            Assert.True(Shown("HubLEUserBox") && Shown("MeanLEUserBox"));
            Assert.Equal(new object[] { "UserD2", "UserAngle", "UserAngles" }, new[] { Property("D2Opt"), Property("ShrBeta1Opt"), Property("HubBeta1Opt") });
        }

        [Fact]
        public void TheComponentListShowsTheVoluteInPlaceOfTheImpeller()
        {
            // Index 1 of the component list swaps the geometry, results and sketch from impeller
            // to volute, and index 0 swaps them back.
            Choose("comptList", 1);
            Assert.True(Shown("VoluteGeomBox") && !Shown("GeomBox") && Shown("VoluteResultsBox") && !Shown("ResultsBox"));
            Assert.True(Shown("VoluteSketchPanel") && !Shown("sketchPanel"));
            // With the seeded Circular style and UserDiamDiff false, these boxes stay hidden until
            // index 2 (Rectangular) and the check box are chosen.
            Assert.False(Shown("SectionTypeBox") || Shown("DiamDiffUserBox"));
            Choose("voluteStyleList", 2);
            Find<CheckBox>("chkUserDiamDiff").Checked = true;
            Assert.True(Shown("SectionTypeBox") && Shown("DiamDiffUserBox"));
            Assert.Equal(new object[] { "Rectangular", true }, new[] { Property("VoluteStyleOpt"), Property("UserDiamDiff") });
            Choose("comptList", 0);
            Assert.True(Shown("GeomBox") && !Shown("VoluteGeomBox"));
        }

        [Fact]
        public void CalculateShowsResultsThatFollowTheInputsAndMarksOnesOutOfLimits()
        {
            Click("btnCalculate");
            double power = Qty("PowShaft", "kW"), slip = (double)Property("SlipRatio");
            Assert.Equal((Math.PI * Qty("D2", "m") * 2900 / 60).ToString("0.00"), Text("lblU2"));
            Assert.Equal(power.ToString("0.0"), Text("lblPowShaft"));
            // At the seeded point the diffuser's exit is √2 times the throat over a 4-degree
            // half-cone, so ThetaDiff is 2 atan(tan 4°) = 8 degrees, and its label is not red.
            Assert.NotEqual(Color.Red, Find<Label>("lblThetaDiff").ForeColor);

            // Doubling the flow doubles rho g Q H, and the 1.9 margin leaves room for pumpEff to
            // differ at the new flow. Going from 6 to 8 vanes raises 1 - sqrt(sin 25°) / z^0.7
            // from about 0.814 to about 0.848.
            Type("txtVolFlow", "400");
            Type("txtNumVanes", "8");
            // A 50 mm length is much shorter than the default length, so the cone angle passes 10
            // degrees and its label is expected in red.
            Find<CheckBox>("chkUserLengthDiff").Checked = true;
            Type("txtLengthDiffUser", "50");
            Click("btnCalculate");
            Assert.True(Qty("PowShaft", "kW") > 1.9 * power);
            Assert.True((double)Property("SlipRatio") > slip);
            Assert.True(Qty("ThetaDiff", "degree") > 10);
            Assert.Equal(Color.Red, Find<Label>("lblThetaDiff").ForeColor);
        }

        [Fact]
        public void TheOptionsChooseHowTheDesignIsCalculated()
        {
            Click("btnCalculate");
            double u2 = Qty("U2", "m s^-1"), hydEff = (double)Property("HydEff");
            // With AlphaIn at 90 degrees, cu1 is almost zero, so gH / hydEff = u2 cu2 - u1 cu1
            // reduces to u2 cu2, checked to 6 digits.
            Assert.Equal(9.80665 * 50 / hydEff, u2 * Qty("Cu2", "m s^-1"), 6);

            // The head coefficient mode sets u2 = sqrt(2gH / 1.1), so 2gH / u2² gives back 1.1.
            // The UserD2 mode turns the seeded 254 mm back into D2.
            Choose("D2OptList", 1);
            Type("txtHeadCoeffUser", "1.1");
            Click("btnCalculate");
            Assert.Equal("1.100", Text("lblHeadCoeff"));
            Choose("D2OptList", 2);
            Click("btnCalculate");
            Assert.Equal("254.0", Text("lblD2"));

            // The user components 0.9, 0.95 and 0.97 multiply to 0.82935, so the power is 998 ×
            // 9.80665 × (200/3600) × 50 / 0.82935 W, about 32.78 kW.
            Choose("EffOptList", 1);
            Click("btnCalculate");
            Assert.Equal(998 * 9.80665 * 200 / 3600 * 50 / (0.9 * 0.95 * 0.97) / 1000, Qty("PowShaft", "kW"), 6);

            // The user angles put the seeded 20, 35 and 25 degrees straight into the blade angles.
            // A rectangular volute keeps height at 1.5 × width, checked at section 8, the throat.
            Choose("ShrBeta1OptList", 1);
            Choose("HubBeta1OptList", 1);
            Choose("voluteStyleList", 2);
            Click("btnCalculate");
            Assert.Equal(new[] { "20.00", "35.00", "25.00" }, new[] { "lblBeta1BladeShr", "lblBeta1BladeHub", "lblBeta1Blade" }.Select(Text));
            Assert.Equal(1.5, ((Quantity[])Property("VolHeight"))[8].Value / ((Quantity[])Property("VolWidth"))[8].Value, 6);
        }

        [Fact]
        public void LeavingOrEnterInAnEfficiencyBoxCalculates()
        {
            // Index 2 is the user's overall efficiency. Leaving the box calculates without a
            // Calculate click, so 0.5 gives about 27.19 kW / 0.5 ≈ 54.37 kW, and Enter then scales
            // that by 0.5/0.8.
            Choose("EffOptList", 2);
            Type("txtPumpEff", "0.5");
            double power = Qty("PowShaft", "kW");
            Assert.Equal(998 * 9.80665 * 200 / 3600 * 50 / 0.5 / 1000, power, 6);
            Find<TextBox>("txtPumpEff").Text = "0.8";
            Raise(Find<TextBox>("txtPumpEff"), "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.Equal(power * 0.5 / 0.8, Qty("PowShaft", "kW"), 6);
        }

        [Fact]
        public void OkKeepsTheResultsAndClosesAndCancelCloses()
        {
            // The form may end up disposed or only hidden, so either counts. The seeded design
            // point has no PowShaft, so a stored value shows that OK ran the design.
            Click("btnOK");
            Assert.True(_form.IsDisposed || !_form.Visible);
            Assert.NotNull(Property("PowShaft"));
            GUIForm other = new GUIForm(_ops, _ops.Context);
            other.Show();
            ((Button)other.Controls.Find("btnCancel", true).Single()).PerformClick();
            Assert.True(other.IsDisposed || !other.Visible);
        }

        [Fact]
        public void DeactivateKeepsTheValueTypedAndActivatedShowsTheProjectAgain()
        {
            // The text is set without leaving the box, and deactivating the form must still store
            // it. A change made in the project while the form is inactive must show again on
            // activation.
            Find<TextBox>("txtHead").Text = "60";
            Raise(_form, "OnDeactivate", EventArgs.Empty);
            Assert.Equal(60, Qty("Head", "m"));
            _ops.Context.Project.SetProperty(_ops.GetDataReference(), "Head", new Quantity(70, "m"));
            Raise(_form, "OnActivated", EventArgs.Empty);
            Assert.Equal("70", Text("txtHead"));
        }

        /// <summary>Counts the pixels that the panel's paint handler draws in other colours than the background.</summary>
        private int Drawn(string panel)
        {
            Control control = Find<Control>(panel);
            // The panel paints into a white 400 by 360 bitmap instead of onto the screen, and
            // every second pixel in each direction is sampled, 36,000 in all, so counts are only
            // compared with each other.
            using (Bitmap bitmap = new Bitmap(400, 360))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                Raise(control, "OnPaint", new PaintEventArgs(graphics, new Rectangle(0, 0, 400, 360)));
                int count = 0;
                for (int x = 0; x < 400; x += 2)
                    for (int y = 0; y < 360; y += 2)
                        if (bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                            count++;
                return count;
            }
        }

        [Fact]
        public void TheSketchesAreDrawnFromTheProjectAfterCalculate()
        {
            // Each sketch must draw more after Calculate than from the seeded inputs alone, and a
            // flow of 50 m³/hr must change both sketches and the graph.
            string[] panels = { "sketchPanel", "VoluteSketchPanel" };
            int[] before = panels.Select(Drawn).ToArray();
            Click("btnCalculate");
            int[] after = panels.Select(Drawn).ToArray();
            Assert.True(after[0] > before[0] && after[1] > before[1]);
            int graph = Drawn("graphPanel");
            Assert.True(graph > 0);
            Type("txtVolFlow", "50");
            Click("btnCalculate");
            Assert.NotEqual(after, panels.Select(Drawn).ToArray());
            Assert.NotEqual(graph, Drawn("graphPanel"));
        }
    }
}
