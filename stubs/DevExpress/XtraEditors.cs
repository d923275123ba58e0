// Stand-in for DevExpress XtraEditors and DevExpress.Utils (not served here), as far as 003
// View/VirmanView uses them: editors built on WinForms' TextBox, DateTimePicker, CheckBox, Label and
// Panel, each with EditValue/EditValueChanged for MVVMContext binding and a Properties object holding
// the designer's settings (max length, display format, precision, caption). Masks are not enforced.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }

    public enum DefaultBoolean { Default, True, False }

    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }
    }
}

namespace DevExpress.Utils.Behaviors
{
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager(IContainer container)
        {
            container?.Add(this);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.Utils.Extensions
{
    // View/FormArtikliTrazi imports the namespace but uses none of its types.
    internal static class Prazno
    {
    }
}

namespace DevExpress.Data.Mask
{
    public class SimpleMaskManager
    {
    }

    public class DateOnlyMaskManager
    {
    }

    public class NumericMaskManager
    {
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) => Kind = kind;

        public ButtonPredefines Kind { get; }
    }

    public class EditorButtonCollection
    {
        private readonly List<EditorButton> _dugmad = new List<EditorButton>();

        public void AddRange(EditorButton[] buttons) => _dugmad.AddRange(buttons);
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;

    public class MaskSettings
    {
        private readonly Dictionary<string, object> _vrednosti = new Dictionary<string, object>();

        public void Set(string name, object value) => _vrednosti[name] = value;
    }

    public class RepositoryItem : ISupportInitialize
    {
        internal Action Promena;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit() => Promena?.Invoke();
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int _maxLength;

        public int MaxLength
        {
            get => _maxLength;
            set { _maxLength = value; Promena?.Invoke(); }
        }

        /// <summary>
        /// DisplayFormat and EditFormat are only stored for text and number editors, while
        /// DevExpress formats the shown text with them; here only DateEdit reads
        /// DisplayFormat.FormatString, and only when EndInit runs or MaxLength is set.
        /// </summary>
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public MaskSettings MaskSettings { get; } = new MaskSettings();
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
    }

    public class RepositoryItemCalcEdit : RepositoryItemTextEdit
    {
        public int Precision { get; set; } = 2;
    }

    public class RepositoryItemDateEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit CalendarTimeProperties { get; } = new RepositoryItemButtonEdit();
        public DefaultBoolean CalendarTimeEditing { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption;

        public string Caption
        {
            get => _caption;
            set { _caption = value; Promena?.Invoke(); }
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Repository;

    public class XtraUserControl : UserControl
    {
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            BorderStyle = BorderStyle.FixedSingle;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A text box whose EditValue is its text.</summary>
    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            // A MaxLength of 0 leaves the TextBox's own limit of 32767 characters, whereas 0 in
            // DevExpress means no limit; a value is applied when it is set or at EndInit.
            Properties.Promena = () => { if (Properties.MaxLength > 0) MaxLength = Properties.MaxLength; };
        }

        public virtual RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();

        public event EventHandler EditValueChanged;

        public bool EnterMoveNextControl { get; set; }
        public object MenuManager { get; set; }

        public virtual object EditValue
        {
            // The getter returns the text, so a number or date given to EditValue comes back as a
            // string, unlike DevExpress, whose TextEdit keeps the assigned object.
            get => Text;
            set => Text = value == null || value == DBNull.Value ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        protected void OnEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!Focused || !(this is CalcEdit)) OnEditValueChanged();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (EnterMoveNextControl && e.KeyCode == Keys.Return && !Multiline)
            {
                e.Handled = e.SuppressKeyPress = true;
                Parent?.SelectNextControl(this, true, true, true, true);
                return;
            }
            base.OnKeyDown(e);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
            Properties.Promena = () => { if (Properties.MaxLength > 0) MaxLength = Properties.MaxLength; };
        }

        public override RepositoryItemTextEdit Properties => _properties;

        private readonly RepositoryItemMemoEdit _properties = new RepositoryItemMemoEdit();
    }

    /// <summary>A number box: EditValue is a decimal, shown with Properties.Precision decimals.</summary>
    public class CalcEdit : TextEdit
    {
        private decimal _vrednost;

        public CalcEdit()
        {
            TextAlign = HorizontalAlignment.Right;
        }

        public new RepositoryItemCalcEdit Properties => _properties;

        private readonly RepositoryItemCalcEdit _properties = new RepositoryItemCalcEdit();

        public override object EditValue
        {
            get => _vrednost;
            set
            {
                _vrednost = value == null || value == DBNull.Value ? 0m : Convert.ToDecimal(value, CultureInfo.CurrentCulture);
                Text = _vrednost.ToString("N" + _properties.Precision, CultureInfo.CurrentCulture);
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var d))
                _vrednost = Math.Round(d, _properties.Precision);
            Text = _vrednost.ToString("N" + _properties.Precision, CultureInfo.CurrentCulture);
            OnEditValueChanged();
            base.OnValidating(e);
        }
    }

    /// <summary>A date picker: EditValue is the date; a value with Year/Month/Day (e.g. DateOnly) is taken too.</summary>
    public class DateEdit : DateTimePicker
    {
        public DateEdit()
        {
            Format = DateTimePickerFormat.Short;
            Properties.Promena = () =>
            {
                var f = Properties.DisplayFormat.FormatString;
                if (!string.IsNullOrEmpty(f))
                {
                    Format = DateTimePickerFormat.Custom;
                    CustomFormat = f;
                }
            };
        }

        public RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();

        public event EventHandler EditValueChanged;

        public bool EnterMoveNextControl { get; set; }
        public object MenuManager { get; set; }

        public object EditValue
        {
            // EditValue is never null here: the getter always gives Value's date, and a null or
            // unrecognized value leaves the picker unchanged, whereas a DevExpress DateEdit can
            // hold null and show an empty box; dates outside MinDate to MaxDate are clamped to the
            // nearer bound.
            get => Value.Date;
            set
            {
                DateTime? d = null;
                if (value is DateTime dt) d = dt;
                else if (value != null && value.GetType().GetProperty("Year") != null)
                {
                    var t = value.GetType();
                    d = new DateTime((int)t.GetProperty("Year").GetValue(value), (int)t.GetProperty("Month").GetValue(value), (int)t.GetProperty("Day").GetValue(value));
                }
                if (d.HasValue) Value = d.Value < MinDate ? MinDate : d.Value > MaxDate ? MaxDate : d.Value;
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            EditValueChanged?.Invoke(this, eventargs);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (EnterMoveNextControl && e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                Parent?.SelectNextControl(this, true, true, true, true);
                return;
            }
            base.OnKeyDown(e);
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            AutoSize = true;
            Properties.Promena = () => Text = Properties.Caption;
        }

        public RepositoryItemCheckEdit Properties { get; } = new RepositoryItemCheckEdit();

        public event EventHandler EditValueChanged;

        public bool EnterMoveNextControl { get; set; }
        public object MenuManager { get; set; }

        public object EditValue
        {
            get => Checked;
            set => Checked = value is bool b && b;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            EditValueChanged?.Invoke(this, e);
        }
    }
}
