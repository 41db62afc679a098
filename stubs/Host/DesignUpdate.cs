// Stand-in for the host's design update (the Workbench's), not the host's code: the plain
// one-dimensional relations of centrifugal pump design, from the project's inputs and options to
// every result property that the pump design form shows. Angles are measured from the
// circumferential direction.
using System;
using System.Linq;
using Melmedex.Core.CoreServices;
using Melmedex.Core.Data;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.VistaCommonTools.Sketch;
using Melmedex.TurboSystem.VistaCommonTools.VistaCPDOptionTypes;

namespace Melmedex.Workbench
{
    public class DesignUpdate
    {
        private const double G = 9.80665;
        private const double AllowableShear = 40e6;  // Pa, for the shaft's torsion
        private const double Deg = Math.PI / 180.0;

        private readonly Project _project;
        private readonly DataReference _reference;

        public DesignUpdate(Project project, DataReference reference)
        {
            _project = project;
            _reference = reference;
        }

        private object Get(string name) { return _project.GetProperty(_reference, name); }
        private double Qty(string name, string unit) { return ((Quantity)Get(name)).ValueIn(unit); }
        private double Number(string name) { return Convert.ToDouble(Get(name)); }
        private T Option<T>(string name) { return (T)Enum.Parse(typeof(T), (string)Get(name)); }
        private void Set(string name, object value) { _project.SetProperty(_reference, name, value); }
        private void Set(string name, double value, string unit) { Set(name, new Quantity(value, unit)); }
        private void Set(string name, double[] values, string unit) { Set(name, values.Select(v => new Quantity(v, unit)).ToArray()); }

        public void Run()
        {
            double n = Qty("Speed", "rev min^-1"), omega = 2 * Math.PI * n / 60, rho = Qty("Rho", "kg m^-3");
            double flow = Qty("VolFlow", "m^3 hr^-1") / 3600, head = Qty("Head", "m");

            // specific speeds: nq in rev min^-1, m^3 s^-1 and m; Ns in rev min^-1, US gal min^-1 and ft
            double nq = n * Math.Sqrt(flow) / Math.Pow(head, 0.75);
            Set("Nq", nq);
            Set("OmegaS", omega * Math.Sqrt(flow) / Math.Pow(G * head, 0.75));
            Set("Ns", n * Math.Sqrt(new Quantity(flow * 3600, "m^3 hr^-1").ValueIn("gallonUSliquid min^-1")) / Math.Pow(head / 0.3048, 0.75));

            // efficiencies
            double hydEff, volEff, mechEff, pumpEff;
            switch (Option<EffType>("EfficiencyOption"))
            {
                case EffType.UserComponents:
                    hydEff = Number("HydEffUser"); volEff = Number("VolEffUser"); mechEff = Number("MechEffUser");
                    pumpEff = hydEff * volEff * mechEff;
                    break;
                case EffType.UserOverall:
                    pumpEff = Number("PumpEffUser");
                    volEff = EfficiencyGraph.VolumetricEfficiency(nq, flow); mechEff = EfficiencyGraph.MechanicalEfficiency(flow);
                    hydEff = pumpEff / (volEff * mechEff);
                    break;
                default:
                    hydEff = EfficiencyGraph.HydraulicEfficiency(nq, flow); volEff = EfficiencyGraph.VolumetricEfficiency(nq, flow);
                    mechEff = EfficiencyGraph.MechanicalEfficiency(flow); pumpEff = EfficiencyGraph.PumpEfficiency(nq, flow);
                    break;
            }
            Set("HydEff", hydEff); Set("VolEff", volEff); Set("MechEff", mechEff); Set("PumpEff", pumpEff);
            double power = rho * G * flow * head / pumpEff;
            double impellerFlow = flow / volEff;  // the leakage passes the impeller too
            Set("PowShaft", power / 1000, "kW");

            // shaft sized from the torque, and the hub around it
            double shaft = Number("MinDiamFactor") * Math.Pow(16 * power / omega / (Math.PI * AllowableShear), 1.0 / 3);
            double hub = Number("ShaftDiamRatio") * shaft;

            // inlet: the eye diameter that gives the least relative velocity at the shroud
            double alphaIn = Qty("AlphaIn", "degree") * Deg, size = Math.Pow(impellerFlow / omega, 1.0 / 3);
            Func<double, double> cm1Of = d => impellerFlow / (Math.PI / 4 * (d * d - hub * hub));
            Func<double, double> w1Of = d => Math.Sqrt(Math.Pow(cm1Of(d), 2) + Math.Pow(omega * d / 2 - cm1Of(d) / Math.Tan(alphaIn), 2));
            double eye = Enumerable.Range(1, 1000).Select(i => hub + i * 0.005 * size).OrderBy(w1Of).First();
            double cm1 = cm1Of(eye), cu1 = cm1 / Math.Tan(alphaIn);
            double[] d1 = { hub, Math.Sqrt((hub * hub + eye * eye) / 2), eye };
            double[] u1 = d1.Select(d => omega * d / 2).ToArray();
            double[] beta1 = u1.Select(u => Math.Atan2(cm1, u - cu1) / Deg).ToArray();
            double[] w1 = u1.Select(u => Math.Sqrt(cm1 * cm1 + (u - cu1) * (u - cu1))).ToArray();

            // leading edge blade angles: hub, mean, shroud
            double incShr = Option<ShrLEBetaType>("ShrBeta1Opt") == ShrLEBetaType.Incidence
                ? Qty("IncShrUser", "degree") : Qty("Beta1BladeShrUser", "degree") - beta1[2];
            double[] beta1Blade = beta1.Select(b => b + incShr).ToArray();
            if (Option<HubLEBetaType>("HubBeta1Opt") == HubLEBetaType.UserAngles)
            {
                beta1Blade[0] = Qty("Beta1BladeHubUser", "degree");
                beta1Blade[1] = Qty("Beta1BladeUser", "degree");
            }
            string[] at = { "Hub", "", "Shr" };
            for (int i = 0; i < 3; i++)
            {
                Set("D1" + at[i], d1[i] * 1000, "mm"); Set("U1" + at[i], u1[i], "m s^-1"); Set("W1" + at[i], w1[i], "m s^-1");
                Set("Cm1" + at[i], cm1, "m s^-1"); Set("Cu1" + at[i], cu1, "m s^-1");
                Set("Beta1" + at[i], beta1[i], "degree"); Set("Beta1Blade" + at[i], beta1Blade[i], "degree");
                Set("Inc" + at[i], beta1Blade[i] - beta1[i], "degree");
            }
            Set("DEyeHub", hub * 1000, "mm"); Set("DEye", eye * 1000, "mm");

            // exit: Wiesner's slip factor and Euler's head
            int vanes = Convert.ToInt32(Get("NumVanes"));
            double beta2Blade = Qty("Beta2Blade", "degree") * Deg, cm2 = Number("MerVelRatio") * cm1;
            double slip = 1 - Math.Sqrt(Math.Sin(beta2Blade)) / Math.Pow(vanes, 0.7), u2;
            switch (Option<TipDiamType>("D2Opt"))
            {
                case TipDiamType.HeadCoeff:
                    u2 = Math.Sqrt(2 * G * head / Number("HeadCoeffUser"));
                    break;
                case TipDiamType.UserD2:
                    u2 = omega * Qty("D2User", "m") / 2;
                    break;
                default:  // g H / hydEff = u2 cu2 - u1 cu1, with cu2 = slip u2 - cm2 / tan(beta2Blade)
                    double b = cm2 / Math.Tan(beta2Blade), c = G * head / hydEff + u1[1] * cu1;
                    u2 = (b + Math.Sqrt(b * b + 4 * slip * c)) / (2 * slip);
                    break;
            }
            double d2 = 2 * u2 / omega, thk = Number("ThkRatio") * d2;
            double b2 = impellerFlow / (cm2 * (Math.PI * d2 - vanes * thk / Math.Sin(beta2Blade)));
            double cu2 = slip * u2 - cm2 / Math.Tan(beta2Blade), w2 = Math.Sqrt(cm2 * cm2 + (u2 - cu2) * (u2 - cu2));
            Set("D2", d2 * 1000, "mm"); Set("B2", b2 * 1000, "mm"); Set("Thk", thk * 1000, "mm");
            Set("Rake", Qty("RakeUser", "degree"), "degree"); Set("SlipRatio", slip);
            Set("U2", u2, "m s^-1"); Set("Cu2", cu2, "m s^-1");
            Set("W2", w2, "m s^-1"); Set("C2", Math.Sqrt(cm2 * cm2 + cu2 * cu2), "m s^-1");
            Set("Beta2", Math.Atan2(cm2, u2 - cu2) / Deg, "degree"); Set("Alpha2", Math.Atan2(cm2, cu2) / Deg, "degree");

            // performance
            double npshr = (1.1 * cm1 * cm1 + 0.2 * w1[2] * w1[2]) / (2 * G);
            Set("NPSHr", npshr, "m");
            Set("Nss", omega * Math.Sqrt(flow) / Math.Pow(G * npshr, 0.75));
            Set("HeadCoeff", 2 * G * head / (u2 * u2)); Set("FlowCoeff", cm2 / u2);
            Set("Ks", cm2 / Math.Sqrt(2 * G * head)); Set("DiffRatio", w2 / w1[2]);

            // volute: the base circle past the tongue clearance, and sections at 0, 45, ..., 360 degrees
            // that keep the angular momentum, cu r = cu2 r2, so a section's area A carries
            // flow * angle / 360 = cu2 r2 A / rc about its centroid radius rc
            double r3 = d2 / 2 * (1.03 + 0.05 * nq / 40), b3 = b2 + 0.05 * d2;
            Set("R3", r3 * 1000, "mm"); Set("B3", b3 * 1000, "mm");
            Set("TongueClear", (r3 - d2 / 2) * 1000, "mm"); Set("TongueThk", 0.025 * d2 * 1000, "mm");
            VoluteType style = Option<VoluteType>("VoluteStyleOpt");
            double aspect = style == VoluteType.Circular ? 1 : Number("AspectRatio");
            double[] area = new double[9], rc = new double[9], height = new double[9], width = new double[9];
            for (int i = 0; i < 9; i++)
                for (int pass = 0; pass < 30; pass++)
                {
                    width[i] = style == VoluteType.Rectangular ? Math.Sqrt(area[i] / aspect) : 2 * Math.Sqrt(area[i] / (Math.PI * aspect));
                    height[i] = aspect * width[i];
                    rc[i] = r3 + height[i] / 2;
                    area[i] = flow * i / 8 * rc[i] / (cu2 * d2 / 2);
                }
            Set("VolA", area.Select(a => a * 1e6).ToArray(), "mm^2");
            Set("VolR", rc.Select(r => r * 1000).ToArray(), "mm");
            Set("VolRouter", height.Select(h => (r3 + h) * 1000).ToArray(), "mm");
            Set("VolHeight", height.Select(h => h * 1000).ToArray(), "mm");
            Set("VolWidth", width.Select(w => w * 1000).ToArray(), "mm");
            Set("RMajor", height.Select((h, i) => Math.Max(h, width[i]) * 500).ToArray(), "mm");
            Set("RMinor", height.Select((h, i) => Math.Min(h, width[i]) * 500).ToArray(), "mm");

            // conical diffuser from the throat (section 8): by default it doubles the area over an 8 degree cone
            double throat = Math.Sqrt(4 * area[8] / Math.PI);
            double exit = Convert.ToBoolean(Get("UserDiamDiff")) ? Qty("DiamDiffUser", "m") : Math.Sqrt(2) * throat;
            double length = Convert.ToBoolean(Get("UserLengthDiff")) ? Qty("LengthDiffUser", "m") : (exit - throat) / (2 * Math.Tan(4 * Deg));
            Set("DiamDiff", exit * 1000, "mm"); Set("LengthDiff", length * 1000, "mm");
            Set("AreaDiff", Math.PI * exit * exit / 4 * 1e6, "mm^2");
            Set("ThetaDiff", 2 * Math.Atan((exit - throat) / (2 * length)) / Deg, "degree");
        }
    }
}
