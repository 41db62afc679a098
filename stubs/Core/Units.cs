// Stand-in for the host program's units service (the Workbench's), not the host's code: a quantity
// is a value with its unit, written "value [unit]", and converts between the units the pump design
// form names.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Melmedex.Core.Units
{
    public class Quantity
    {
        // unit -> (dimension, factor to the dimension's SI unit)
        private static readonly Dictionary<string, Tuple<string, double>> Units = new Dictionary<string, Tuple<string, double>>
        {
            { "rev min^-1", Tuple.Create("speed", 1.0) },
            { "kg m^-3", Tuple.Create("density", 1.0) }, { "lb ft^-3", Tuple.Create("density", 0.45359237 / Math.Pow(0.3048, 3)) },
            { "m^3 hr^-1", Tuple.Create("flow", 1.0 / 3600.0) }, { "gallonUSliquid min^-1", Tuple.Create("flow", 0.003785411784 / 60.0) },
            { "m", Tuple.Create("length", 1.0) }, { "ft", Tuple.Create("length", 0.3048) },
            { "mm", Tuple.Create("length", 0.001) }, { "in", Tuple.Create("length", 0.0254) },
            { "mm^2", Tuple.Create("area", 1e-6) }, { "in^2", Tuple.Create("area", 0.0254 * 0.0254) },
            { "m s^-1", Tuple.Create("velocity", 1.0) }, { "ft s^-1", Tuple.Create("velocity", 0.3048) },
            { "degree", Tuple.Create("angle", Math.PI / 180.0) },
            { "kW", Tuple.Create("power", 1000.0) }, { "HP", Tuple.Create("power", 745.69987158227022) },
        };

        public double Value { get; private set; }
        public string Unit { get; private set; }

        public Quantity(double value, string unit)
        {
            if (!Units.ContainsKey(unit))
                throw new ArgumentException("Unknown unit: " + unit);
            Value = value;
            Unit = unit;
        }

        /// <summary>Reads "value [unit]".</summary>
        public static Quantity Parse(string text)
        {
            int open = text.IndexOf('[');
            if (open < 0 || !text.TrimEnd().EndsWith("]"))
                throw new FormatException("A quantity is written \"value [unit]\": " + text);
            return new Quantity(double.Parse(text.Substring(0, open), NumberStyles.Float, CultureInfo.InvariantCulture),
                text.Substring(open + 1, text.TrimEnd().Length - open - 2).Trim());
        }

        public double ValueIn(string unit)
        {
            Tuple<string, double> from = Units[Unit];
            Tuple<string, double> to;
            if (!Units.TryGetValue(unit, out to) || to.Item1 != from.Item1)
                throw new ArgumentException("Cannot convert " + Unit + " to " + unit);
            return Value * from.Item2 / to.Item2;
        }

        public override string ToString()
        {
            return Value.ToString("R", CultureInfo.InvariantCulture) + " [" + Unit + "]";
        }
    }
}
