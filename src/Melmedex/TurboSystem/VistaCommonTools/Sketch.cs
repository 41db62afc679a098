using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;

namespace Melmedex.TurboSystem.VistaCommonTools.Sketch
{
    /// <summary>Reads the design's properties and fits drawings to bounds.</summary>
    public abstract class SketchBase
    {
        private readonly IFullContext _context;
        private readonly IWorkbenchOperations _wbOperations;

        internal SketchBase(IFullContext context, IWorkbenchOperations wbOperations)
        {
            _context = context;
            _wbOperations = wbOperations;
        }

        // A number, or a quantity or array section in the unit; NaN when absent.
        internal double Get(string name, string unit = null, int section = 0)
        {
            var reference = _wbOperations.GetDataReference();
            using (_context.ContainerReadLock(reference.Container))
            {
                object value = _context.Project.GetProperty(reference, name);
                var quantity = (value as Quantity[])?.ElementAtOrDefault(section) ?? value as Quantity;
                return quantity?.ValueIn(unit) ?? value as double? ?? double.NaN;
            }
        }

        internal static PointF P(double x, double y) => new PointF((float)x, (float)y);

        // True when all are there (results are only after Calculate).
        internal static bool Finite(params double[] values) => values.All(v => Math.Abs(v) <= double.MaxValue);

        // Maps the sets (y up) into the bounds at one scale; false when it cannot.
        internal static bool Fit(Rectangle bounds, params PointF[][] sets)
        {
            var all = sets.SelectMany(p => p).ToArray();
            var box = RectangleF.FromLTRB(all.Min(p => p.X), all.Min(p => p.Y), all.Max(p => p.X), all.Max(p => p.Y));
            float k = 0.85f * Math.Min(bounds.Width / box.Width, bounds.Height / box.Height);
            if (!(k > 0 && k < 1e6f))
                return false;
            using (var map = new Matrix(k, 0, 0, -k, bounds.X + bounds.Width / 2f - k * (box.X + box.Width / 2), bounds.Y + bounds.Height / 2f + k * (box.Y + box.Height / 2)))
                foreach (PointF[] set in sets)
                    map.TransformPoints(set);
            return true;
        }
    }

    /// <summary>The impeller's meridional section, the axis along the bottom.</summary>
    public class ImpellerSketch : SketchBase
    {
        /// <summary>A sketch of the design's impeller.</summary>
        public ImpellerSketch(IFullContext context, IWorkbenchOperations wbOperations) : base(context, wbOperations) { }

        /// <summary>Draws the section to fit the bounds.</summary>
        public void Draw(Graphics g, Rectangle bounds)
        {
            double r1h = Get("D1Hub", "mm") / 2, r1s = Get("D1Shr", "mm") / 2, r2 = Get("D2", "mm") / 2, b2 = Get("B2", "mm");
            double rake = Get("Rake", "degree") * Math.PI / 180, draft = Get("HubInletDraft", "degree") * Math.PI / 180;
            if (!Finite(r1h, r1s, r2, b2, rake, draft))
                return;
            // Shroud inlet at z = 0, hub exit at zh, trailing edge centred on r2.
            double zh = 0.5 * (r2 - r1s) + b2, z1 = 0.5 * (r1s - r1h), zs = zh - b2 * Math.Cos(rake), dr = 0.5 * b2 * Math.Sin(rake);
            PointF[] p =
            {
                P(0, r1s), P(0.55 * zs, r1s), P(zs, r1s + 0.45 * (r2 + dr - r1s)), P(zs, r2 + dr),
                P(z1, r1h), P(z1 + 0.55 * (zh - z1) * Math.Cos(draft), r1h + 0.55 * (zh - z1) * Math.Sin(draft)),
                P(zh, r1h + 0.45 * (r2 - dr - r1h)), P(zh, r2 - dr), P(-0.15 * zh, 0), P(1.15 * zh, 0)
            };
            if (!Fit(bounds, p))
                return;
            g.DrawBezier(Pens.Navy, p[0], p[1], p[2], p[3]);
            g.DrawBezier(Pens.Navy, p[4], p[5], p[6], p[7]);
            g.DrawLine(Pens.Navy, p[0], p[4]);
            g.DrawLine(Pens.Navy, p[3], p[7]);
            using (var axis = new Pen(Color.Gray) { DashStyle = DashStyle.DashDot })
                g.DrawLine(axis, p[8], p[9]);
        }
    }

    /// <summary>The volute in plan with its discharge diffuser.</summary>
    public class VoluteSketch : SketchBase
    {
        /// <summary>A sketch of the design's volute.</summary>
        public VoluteSketch(IFullContext context, IWorkbenchOperations wbOperations) : base(context, wbOperations) { }

        /// <summary>Draws the volute to fit the bounds.</summary>
        public void Draw(Graphics g, Rectangle bounds)
        {
            double r2 = Get("D2", "mm") / 2, r3 = Get("R3", "mm"), t = Get("TongueThk", "mm"), e = Get("DiamDiff", "mm") / 2;
            double l = Get("LengthDiff", "mm"), turn = Get("ThetaCR", "degree") * Math.PI / 180;
            double[] r = Enumerable.Range(0, 9).Select(i => Get("VolRouter", "mm", i)).ToArray();
            if (!Finite(r.Concat(new[] { r2, r3, t, e, l, turn }).ToArray()))
                return;
            // Unturned, the tongue is on +x and the flow turns anticlockwise.
            PointF At(double x, double y) => P(x * Math.Cos(turn) - y * Math.Sin(turn), x * Math.Sin(turn) + y * Math.Cos(turn));
            PointF[] Ring(Func<int, double> radius) =>
                Enumerable.Range(0, 73).Select(i => At(radius(i) * Math.Cos(i * Math.PI / 36), radius(i) * Math.Sin(i * Math.PI / 36))).ToArray();
            // The cone leaves the throat tangentially; the tongue lines its inner wall.
            double c = (r[8] - r3) / 2 - e;
            PointF[] impeller = Ring(i => r2), circle = Ring(i => r3), outer = Ring(i => i < 72 ? r[i / 9] + i % 9 / 9.0 * (r[i / 9 + 1] - r[i / 9]) : r[8]);
            PointF[] cone = { At(r3, 0), At(r3 + c, l), At(r3 + c + 2 * e, l), At(r[8], 0) };
            PointF[] tongue = { At(r3, 0), At(r3 + c / 4, l / 4), At(r3 + c / 4 - t, l / 4) };
            if (!Fit(bounds, impeller, circle, outer, cone, tongue))
                return;
            g.DrawLines(Pens.Gray, impeller);
            g.DrawLines(Pens.DarkGray, circle);
            g.DrawLines(Pens.Navy, outer);
            g.DrawLines(Pens.Navy, cone);
            g.FillPolygon(Brushes.Navy, tongue);
        }
    }

    /// <summary>
    /// The efficiency correlation of the pump design against specific speed, with the design's
    /// efficiencies marked at its specific speed. The design update uses the same correlation.
    /// </summary>
    public class EfficiencyGraph : SketchBase
    {
        private static readonly Font Font = SystemFonts.DefaultFont;

        /// <summary>A graph of the design's efficiencies.</summary>
        public EfficiencyGraph(IFullContext context, IWorkbenchOperations wbOperations) : base(context, wbOperations) { }

        /// <summary>Draws the curves for the flow rate and, once calculated, the design.</summary>
        public void Draw(Graphics g, Rectangle bounds)
        {
            var plot = new Rectangle(bounds.X + 40, bounds.Y + 24, bounds.Width - 52, bounds.Height - 60);
            double flow = Get("VolFlow", "m^3 hr^-1") / 3600, nq = Get("Nq");
            float X(double n) => (float)(plot.Left + plot.Width * Math.Log(Math.Min(1e4, n > 1 ? n : 1) / 5, 60));
            float Y(double v) => (float)(plot.Bottom - plot.Height * ((v > 0 ? Math.Min(2, v) : 0) - 0.4) / 0.6); // NaN as 0
            void Text(string s, float x, float y, float align = 0, Brush brush = null) =>
                g.DrawString(s, Font, brush ?? Brushes.Black, x - align * g.MeasureString(s, Font).Width, y - 7);
            foreach (int n in new[] { 10, 20, 50, 100, 200 })
                Text(n.ToString(), X(n), plot.Bottom + 9, 0.5f);
            for (int i = 4; i < 11; i++)
                Text((i / 10.0).ToString("0.0"), plot.Left - 3, Y(i / 10.0), 1);
            g.DrawRectangle(Pens.Gray, plot);
            Text("nq", plot.Left + plot.Width / 2f, plot.Bottom + 25, 0.5f);
            Text("efficiency", bounds.Left + 4, bounds.Top + 11);
            string[] names = { "HydEff", "PumpEff", "VolEff", "MechEff" }, labels = { "hydraulic", "overall", "volumetric", "mechanical" };
            g.SetClip(plot);
            using (var dashed = new Pen(Color.DimGray) { DashStyle = DashStyle.Dash })
                if (nq > 0)
                    g.DrawLine(dashed, X(nq), plot.Top, X(nq), plot.Bottom);
            for (int i = 0; i < 4; i++)
                using (var pen = new Pen(i == 0 ? Color.RoyalBlue : i == 1 ? Color.Firebrick : Color.DimGray, 2))
                using (var brush = new SolidBrush(pen.Color))
                {
                    if (i < 2 && flow > 0)
                    {
                        var nqs = Enumerable.Range(0, 61).Select(k => 5 * Math.Pow(60, k / 60.0));
                        g.DrawLines(pen, nqs.Select(n => new PointF(X(n), Y(i == 0 ? HydraulicEfficiency(n, flow) : PumpEfficiency(n, flow)))).ToArray());
                        Text(labels[i], plot.Right - 6, plot.Bottom - 26 + 15 * i, 1, brush);
                    }
                    double value = Get(names[i]);
                    float left = i % 3 == 0 ? 1 : 0;
                    if (nq > 0 && value > 0 && value < 2)
                    {
                        g.FillEllipse(brush, X(nq) - 3.5f, Y(value) - 3.5f, 7, 7);
                        Text(labels[i], X(nq) + 6 - 12 * left, Y(value), left, brush);
                    }
                }
            g.ResetClip();
        }

        // Specific speed nq in rev min^-1, m^3 s^-1 and m; flow rate in m^3 s^-1, against 1 m^3 s^-1.
        private static double Exponent(double nq, double flow)
        {
            return (flow <= 1.0 ? 0.1 : 0.05) * Math.Pow(1.0 / flow, 0.15) * Math.Pow(45.0 / nq, 0.06);
        }

        /// <summary>The best overall pump efficiency for the specific speed and flow rate.</summary>
        public static double PumpEfficiency(double nq, double flow)
        {
            return 1.0 - 0.095 * Math.Pow(1.0 / flow, Exponent(nq, flow)) - 0.3 * Math.Pow(0.35 - Math.Log10(nq / 23.0), 2) * Math.Pow(1.0 / flow, 0.05);
        }

        /// <summary>The hydraulic efficiency for the specific speed and flow rate.</summary>
        public static double HydraulicEfficiency(double nq, double flow)
        {
            return 1.0 - 0.055 * Math.Pow(1.0 / flow, Exponent(nq, flow)) - 0.2 * Math.Pow(0.26 - Math.Log10(nq / 25.0), 2) * Math.Pow(1.0 / flow, 0.1);
        }

        /// <summary>The mechanical efficiency for the flow rate: bearing and seal losses weigh more in a small pump.</summary>
        public static double MechanicalEfficiency(double flow)
        {
            return 1.0 - 0.02 * Math.Pow(1.0 / flow, 0.1);
        }

        /// <summary>The volumetric efficiency that the other three leave.</summary>
        public static double VolumetricEfficiency(double nq, double flow)
        {
            return Math.Min(1.0, PumpEfficiency(nq, flow) / (HydraulicEfficiency(nq, flow) * MechanicalEfficiency(flow)));
        }
    }
}
