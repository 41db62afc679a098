using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    /// <summary>Ties one control of a form to one property of the project.</summary>
    public abstract class Widget
    {
        protected readonly IFullContext _context;
        protected readonly IWorkbenchOperations _wbOperations;
        protected readonly string _property;
        protected bool _si = true;

        protected Widget(IFullContext context, IWorkbenchOperations wbOperations, string property)
        {
            _context = context;
            _wbOperations = wbOperations;
            _property = property;
        }

        /// <summary>Shows the property in SI units when si is set, in imperial units otherwise.</summary>
        public virtual void Populate(bool si)
        {
            _si = si;
        }

        protected object Read()
        {
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
                return _context.Project.GetProperty(_wbOperations.GetDataReference(), _property);
        }

        protected void Write(object value)
        {
            _context.Project.SetProperty(_wbOperations.GetDataReference(), _property, value);
        }
    }

    /// <summary>A group box of the form, whose layout waits while the form is populated.</summary>
    public class RegionWidget : Widget
    {
        public RegionWidget(GroupBox box) : base(null, null, null)
        {
            Box = box;
        }

        public GroupBox Box { get; private set; }
    }

    /// <summary>A unit label: its SI text or its imperial text.</summary>
    public class UnitsWidget : Widget
    {
        private readonly Label _label;
        private readonly string _siText, _imperialText;

        public UnitsWidget(Label label, string siText, string imperialText) : base(null, null, null)
        {
            _label = label;
            _siText = siText;
            _imperialText = imperialText;
        }

        public override void Populate(bool si)
        {
            _label.Text = si ? _siText : _imperialText;
        }
    }

    /// <summary>A radio button kept in a boolean property; checking it unchecks the others of its group.</summary>
    public class RadioBtnWidget : Widget
    {
        private readonly RadioButton _button;

        public RadioBtnWidget(RadioButton button, IFullContext context, IWorkbenchOperations wbOperations, string property)
            : base(context, wbOperations, property)
        {
            _button = button;
            _button.CheckedChanged += delegate { Write(_button.Checked); };
            Populate(true);  // the form's units are read from the buttons before it is populated
        }

        public override void Populate(bool si)
        {
            if (Convert.ToBoolean(Read()))
                _button.Checked = true;
        }
    }

    /// <summary>A check box kept in a boolean property.</summary>
    public class CheckBoxWidget : Widget
    {
        private readonly CheckBox _box;

        public CheckBoxWidget(CheckBox box, IFullContext context, IWorkbenchOperations wbOperations, string property)
            : base(context, wbOperations, property)
        {
            _box = box;
            _box.CheckedChanged += delegate { Write(_box.Checked); };
        }

        public override void Populate(bool si)
        {
            _box.Checked = Convert.ToBoolean(Read());
        }
    }

    /// <summary>An option list filled from an enum type; the property keeps the chosen value's name.</summary>
    public class DropDownWidget : Widget
    {
        private readonly ComboBox _list;
        private readonly string[] _names;

        public DropDownWidget(ComboBox list, IFullContext context, IWorkbenchOperations wbOperations, Type optionType, string property)
            : base(context, wbOperations, property)
        {
            _list = list;
            _names = Enum.GetNames(optionType);
            _list.Items.Clear();
            foreach (string name in _names)
            {
                DescriptionAttribute[] text = (DescriptionAttribute[])optionType.GetField(name).GetCustomAttributes(typeof(DescriptionAttribute), false);
                _list.Items.Add(text.Length > 0 ? text[0].Description : name);
            }
            _list.SelectedIndexChanged += delegate { if (_list.SelectedIndex >= 0) Write(_names[_list.SelectedIndex]); };
        }

        public override void Populate(bool si)
        {
            _list.SelectedIndex = Array.IndexOf(_names, Convert.ToString(Read()));
        }
    }

    /// <summary>
    /// A number shown in the units of the system chosen (a quantity property) or as a plain number,
    /// with optional limits: quantity strings "value [unit]", or plain numbers; null leaves that side open.
    /// </summary>
    public abstract class ValueWidget : Widget
    {
        private readonly string _siUnit, _imperialUnit, _siFormat, _imperialFormat, _min, _max;
        private readonly int _index;

        protected ValueWidget(IFullContext context, IWorkbenchOperations wbOperations, string property, int index,
            string siUnit, string imperialUnit, string siFormat, string imperialFormat, string min, string max)
            : base(context, wbOperations, property)
        {
            _index = index;
            _siUnit = siUnit;
            _imperialUnit = imperialUnit;
            _siFormat = siFormat;
            _imperialFormat = imperialFormat;
            _min = min;
            _max = max;
        }

        protected string Unit { get { return _si ? _siUnit : _imperialUnit; } }

        protected string Format(double value)
        {
            return string.Format(_si ? _siFormat : _imperialFormat, value);
        }

        /// <summary>The property in the units shown, or null when the project has none yet.</summary>
        protected double? Value()
        {
            object value = Read();
            if (value is Quantity[])
                value = ((Quantity[])value)[_index];
            if (value == null)
                return null;
            return value is Quantity ? ((Quantity)value).ValueIn(Unit) : Convert.ToDouble(value);
        }

        /// <summary>Why the value breaks a limit ("must be at least 1 kg m^-3"), or null when it keeps them.</summary>
        protected string LimitBroken(double value)
        {
            double? min = Limit(_min), max = Limit(_max);
            if (min.HasValue && value < min.Value)
                return "must be at least " + Format(min.Value) + (Unit == null ? "" : " " + Unit);
            if (max.HasValue && value > max.Value)
                return "must be at most " + Format(max.Value) + (Unit == null ? "" : " " + Unit);
            return null;
        }

        private double? Limit(string limit)
        {
            if (limit == null)
                return null;
            return Unit == null ? double.Parse(limit, CultureInfo.InvariantCulture) : Quantity.Parse(limit).ValueIn(Unit);
        }
    }

    /// <summary>
    /// A text box for one input. A value typed in the units shown is kept in the project when the box
    /// is left or validated or Enter is pressed; an empty box, a value that is not a number or one outside the
    /// limits is refused with a message in the owner form's error label, and the box shows the
    /// project's value again.
    /// </summary>
    public abstract class InputWidget : ValueWidget
    {
        private readonly string _label;
        private readonly TextBox _textBox;
        private readonly baseForm _owner;

        // Every caller passes true for the flag after the owner form; none shows what false would
        // mean, so it is taken and not used.
        protected InputWidget(string label, TextBox textBox, IFullContext context, IWorkbenchOperations wbOperations, string property,
            string siUnit, string imperialUnit, string siFormat, string imperialFormat, baseForm owner, bool flag, string min, string max, ToolTip toolTip)
            : base(context, wbOperations, property, -1, siUnit, imperialUnit, siFormat, imperialFormat, min, max)
        {
            _label = label;
            _textBox = textBox;
            _owner = owner;
            toolTip.SetToolTip(textBox, label);
            _textBox.Leave += delegate { Commit(); };
            _textBox.Validating += delegate { Commit(); };
            _textBox.KeyPress += delegate(object sender, KeyPressEventArgs e) { if (e.KeyChar == (char)Keys.Return) Commit(); };
        }

        public override void Populate(bool si)
        {
            base.Populate(si);
            double? value = Value();
            _textBox.Text = value.HasValue ? Format(value.Value) : "";
        }

        protected virtual bool TryParse(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        protected virtual object ToProperty(double value)
        {
            return Unit == null ? (object)value : new Quantity(value, Unit);
        }

        private void Commit()
        {
            double? shown = Value();
            string text = _textBox.Text.Trim();
            if (text == (shown.HasValue ? Format(shown.Value) : ""))
                return;
            double value;
            string error = null;
            if (text == "")
                error = _label + ": a value is required";
            else if (!TryParse(text, out value))
                error = _label + ": \"" + text + "\" is not a number";
            else if ((error = LimitBroken(value)) != null)
                error = _label + " " + error;
            else
                Write(ToProperty(value));
            _owner.ShowErrorMessage(error ?? "");
            Populate(_si);
        }
    }

    public class QtyInputWidget : InputWidget
    {
        public QtyInputWidget(string label, TextBox textBox, IFullContext context, IWorkbenchOperations wbOperations, string property,
            string siUnit, string imperialUnit, string siFormat, string imperialFormat, baseForm owner, bool flag, string min, string max, ToolTip toolTip)
            : base(label, textBox, context, wbOperations, property, siUnit, imperialUnit, siFormat, imperialFormat, owner, flag, min, max, toolTip)
        {
        }
    }

    public class FloatInputWidget : InputWidget
    {
        public FloatInputWidget(string label, TextBox textBox, IFullContext context, IWorkbenchOperations wbOperations, string property,
            string format, baseForm owner, bool flag, string min, string max, ToolTip toolTip)
            : base(label, textBox, context, wbOperations, property, null, null, format, format, owner, flag, min, max, toolTip)
        {
        }
    }

    public class IntInputWidget : InputWidget
    {
        public IntInputWidget(string label, TextBox textBox, IFullContext context, IWorkbenchOperations wbOperations, string property,
            baseForm owner, bool flag, string min, string max, ToolTip toolTip)
            : base(label, textBox, context, wbOperations, property, null, null, "{0:0}", "{0:0}", owner, flag, min, max, toolTip)
        {
        }

        protected override bool TryParse(string text, out double value)
        {
            int number;
            bool parsed = int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out number);
            value = number;
            return parsed;
        }

        protected override object ToProperty(double value)
        {
            return (int)value;
        }
    }

    /// <summary>A label showing one result; a result outside its limits is marked in red, and its tool tip says why.</summary>
    public abstract class ResultWidget : ValueWidget
    {
        private readonly Label _label;
        private readonly ToolTip _toolTip;

        protected ResultWidget(Label label, IFullContext context, IWorkbenchOperations wbOperations, string property, int index,
            string siUnit, string imperialUnit, string siFormat, string imperialFormat, string min, string max, ToolTip toolTip)
            : base(context, wbOperations, property, index, siUnit, imperialUnit, siFormat, imperialFormat, min, max)
        {
            _label = label;
            _toolTip = toolTip;
        }

        public override void Populate(bool si)
        {
            base.Populate(si);
            double? value = Value();
            string broken = value.HasValue ? LimitBroken(value.Value) : null;
            _label.Text = value.HasValue ? Format(value.Value) : "";
            _label.ForeColor = broken == null ? SystemColors.ControlText : Color.Red;
            _toolTip.SetToolTip(_label, broken == null ? null : _property + " " + broken);
        }
    }

    public class QtyResultWidget : ResultWidget
    {
        public QtyResultWidget(Label label, IFullContext context, IWorkbenchOperations wbOperations, string property,
            string siUnit, string imperialUnit, string siFormat, string imperialFormat, string min, string max, ToolTip toolTip)
            : this(label, context, wbOperations, property, -1, siUnit, imperialUnit, siFormat, imperialFormat, min, max, toolTip)
        {
        }

        /// <summary>Shows element index of an array property, such as one volute section's area.</summary>
        public QtyResultWidget(Label label, IFullContext context, IWorkbenchOperations wbOperations, string property, int index,
            string siUnit, string imperialUnit, string siFormat, string imperialFormat, string min, string max, ToolTip toolTip)
            : base(label, context, wbOperations, property, index, siUnit, imperialUnit, siFormat, imperialFormat, min, max, toolTip)
        {
        }
    }

    public class FloatResultWidget : ResultWidget
    {
        public FloatResultWidget(Label label, IFullContext context, IWorkbenchOperations wbOperations, string property,
            string format, string min, string max, ToolTip toolTip)
            : base(label, context, wbOperations, property, -1, null, null, format, format, min, max, toolTip)
        {
        }
    }
}
