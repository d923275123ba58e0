// Stand-in for ComponentOne C1.Win.C1InputPanel (not served here), as far as the PD tax forms and
// ZaglavljeIzvestajaForm in 003 use it. The panel lays its items out in a flow of rows: a label stays
// on the line of the editor after it, an editor ends its row unless its Break says otherwise, Column
// starts a new column of rows, and a group header starts a new section that can be collapsed. Every
// item hosts a WinForms control, and DataBindings are that control's, so the designer's
// Binding("BoundValue", ...) / Binding("Text", ...) run through WinForms' own binding engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace C1.Framework
{
    public enum AutoSizeElement { None, Both }
}

namespace C1.Win.C1InputPanel
{
    public enum BreakType { None, Row, Column, Group, BeforeItem }

    public enum InputContentAlignment { Near, Far }

    public enum Visibility { Visible, Hidden }

    public enum InputComboBoxStyle { DropDown, DropDownList }

    [Flags]
    public enum InputNavigatorItems
    {
        MoveFirst = 1,
        MovePrevious = 2,
        Position = 4,
        MoveNext = 8,
        MoveLast = 16,
        AddNew = 32,
        Apply = 64,
        Cancel = 128
    }

    public class C1InputPanel : Panel, ISupportInitialize
    {
        private int _init;

        public C1InputPanel()
        {
            AutoScroll = true;
            BackColor = SystemColors.Window;
            Items = new InputComponentCollection(this);
        }

        public InputComponentCollection Items { get; }
        /// <summary>
        /// AutoSizeElement and DesignScaleFactor are stored but never read by this stub's layout,
        /// unlike ComponentOne's panel, which uses them for sizing and scaling.
        /// </summary>
        public C1.Framework.AutoSizeElement AutoSizeElement { get; set; }
        public float DesignScaleFactor { get; set; }

        private object _dataSource;

        /// <summary>The data source that items with a DataField bind to.</summary>
        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                foreach (InputComponent i in Items) i.VeziPolje();
            }
        }

        internal void Dodato(InputComponent item)
        {
            item.Panel = this;
            Controls.Add(item.Kontrola);
            item.VeziPolje();
            Rasporedi();
        }

        void ISupportInitialize.BeginInit() => _init++;

        void ISupportInitialize.EndInit()
        {
            _init--;
            Rasporedi();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Rasporedi();
        }

        internal void Rasporedi()
        {
            if (_init > 0 || Items == null) return;
            const int razmak = 4;
            int x0 = razmak + AutoScrollPosition.X, y = razmak + AutoScrollPosition.Y;
            int x = x0, visinaReda = 0, vrhKolone = y, sirinaKolone = 0, dnoKolone = y;
            bool skupljeno = false;
            SuspendLayout();
            foreach (InputComponent item in Items)
            {
                var k = item.Kontrola;
                if (item is InputGroupHeader gh)
                {
                    skupljeno = false;
                    if (x != x0 || visinaReda > 0) { y += visinaReda + razmak; visinaReda = 0; }
                    y = Math.Max(y, dnoKolone);
                    x0 = razmak + AutoScrollPosition.X;
                    x = x0;
                    sirinaKolone = 0;
                    k.Visible = item.Visibility == Visibility.Visible;
                    k.SetBounds(x, y + 2, Math.Max(ClientSize.Width - 2 * razmak, 100), k.PreferredSize.Height + 2);
                    y += k.Height + razmak + 2;
                    vrhKolone = y;
                    dnoKolone = y;
                    skupljeno = gh.Collapsed;
                    continue;
                }
                bool vidljiv = item.Visibility == Visibility.Visible && !skupljeno;
                k.Visible = vidljiv;
                if (!vidljiv) continue;
                if (item.Break == BreakType.BeforeItem && x != x0)
                {
                    y += visinaReda + razmak;
                    x = x0;
                    visinaReda = 0;
                }
                int w = item.Sirina(), h = item.Visina();
                var p = item.Padding;
                k.SetBounds(x + p.Left, y + p.Top, w, h);
                x += w + p.Horizontal + razmak;
                visinaReda = Math.Max(visinaReda, h + p.Vertical);
                sirinaKolone = Math.Max(sirinaKolone, x - x0);
                dnoKolone = Math.Max(dnoKolone, y + visinaReda + razmak);
                switch (item.KrajReda())
                {
                    case BreakType.Row:
                    case BreakType.Group:
                        y += visinaReda + razmak + (item.KrajReda() == BreakType.Group ? razmak * 2 : 0);
                        x = x0;
                        visinaReda = 0;
                        break;
                    case BreakType.Column:
                        x0 += sirinaKolone + razmak * 4;
                        x = x0;
                        y = vrhKolone;
                        visinaReda = 0;
                        sirinaKolone = 0;
                        break;
                }
            }
            ResumeLayout(false);
        }
    }

    public class InputComponentCollection : IEnumerable
    {
        private readonly List<InputComponent> _stavke = new List<InputComponent>();
        private readonly Action<InputComponent> _dodato;

        internal InputComponentCollection(C1InputPanel panel) => _dodato = panel.Dodato;

        internal InputComponentCollection(Action<InputComponent> dodato) => _dodato = dodato;

        public int Count => _stavke.Count;

        public InputComponent this[int index] => _stavke[index];

        public void Add(InputComponent item)
        {
            _stavke.Add(item);
            _dodato(item);
        }

        public IEnumerator GetEnumerator() => _stavke.ToList().GetEnumerator();
    }

    /// <summary>An item of the panel; it hosts one WinForms control.</summary>
    public abstract class InputComponent
    {
        private int _width = -1;
        private int _height = -1;
        private Visibility _visibility = Visibility.Visible;
        private BreakType? _break;
        private string _dataField;
        private Binding _poljeVeza;

        protected InputComponent(Control kontrola)
        {
            Kontrola = kontrola;
            Kontrola.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
            Kontrola.Validated += (s, e) => Validated?.Invoke(this, e);
        }

        internal Control Kontrola { get; }
        internal C1InputPanel Panel { get; set; }

        public event EventHandler DoubleClick;
        public event EventHandler Validated;

        public string Name
        {
            get => Kontrola.Name;
            set => Kontrola.Name = value;
        }

        public virtual string Text
        {
            get => Kontrola.Text;
            set => Kontrola.Text = value;
        }

        public BreakType Break
        {
            get => _break ?? PodrazumevaniKraj;
            set { _break = value; Panel?.Rasporedi(); }
        }

        protected virtual BreakType PodrazumevaniKraj => BreakType.Row;

        internal BreakType KrajReda() => Break == BreakType.BeforeItem ? BreakType.None : Break;

        public int Width
        {
            get => _width;
            set { _width = value; Panel?.Rasporedi(); }
        }

        public int Height
        {
            get => _height;
            set { _height = value; Panel?.Rasporedi(); }
        }

        internal virtual int Sirina() => _width > 0 ? _width : Math.Max(Kontrola.PreferredSize.Width, PodrazumevanaSirina);

        internal int Visina() => _height > 0 ? _height : Kontrola.PreferredSize.Height;

        protected virtual int PodrazumevanaSirina => 120;

        public Font Font
        {
            get => Kontrola.Font;
            set => Kontrola.Font = value;
        }

        public Padding Padding { get; set; }

        /// <summary>
        /// In this stub only InputLabel reads HorizontalAlign and nothing reads VerticalAlign,
        /// unlike ComponentOne, which uses both to place an item's content.
        /// </summary>
        public InputContentAlignment HorizontalAlign { get; set; }

        public InputContentAlignment VerticalAlign { get; set; }

        public Visibility Visibility
        {
            get => _visibility;
            set { _visibility = value; Panel?.Rasporedi(); }
        }

        public ControlBindingsCollection DataBindings => Kontrola.DataBindings;

        /// <summary>Binds the item's value to this field of the panel's DataSource; null unbinds it.</summary>
        public string DataField
        {
            get => _dataField;
            set
            {
                _dataField = value;
                VeziPolje();
            }
        }

        internal virtual string VezanoSvojstvo => null;

        internal void VeziPolje()
        {
            if (_poljeVeza != null)
            {
                if (Kontrola.DataBindings.Cast<Binding>().Contains(_poljeVeza)) Kontrola.DataBindings.Remove(_poljeVeza);
                _poljeVeza = null;
            }
            if (string.IsNullOrEmpty(_dataField) || Panel?.DataSource == null || VezanoSvojstvo == null) return;
            if (Kontrola.DataBindings[VezanoSvojstvo] != null) return;
            _poljeVeza = new Binding(VezanoSvojstvo, Panel.DataSource, _dataField, true);
            Kontrola.DataBindings.Add(_poljeVeza);
        }
    }

    public class InputLabel : InputComponent
    {
        public InputLabel() : base(new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft })
        {
        }

        protected override BreakType PodrazumevaniKraj => BreakType.None;

        internal override int Sirina()
        {
            ((Label)Kontrola).TextAlign = HorizontalAlign == InputContentAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            return Width > 0 ? Width : TextRenderer.MeasureText(Text ?? "", Kontrola.Font).Width + 6;
        }
    }

    public class InputSeparator : InputComponent
    {
        public InputSeparator() : base(new Label { AutoSize = false, BorderStyle = BorderStyle.Fixed3D, Height = 2 })
        {
        }
    }

    public class InputGroupHeader : InputComponent
    {
        private bool _collapsed;

        public InputGroupHeader() : base(new Label { AutoSize = false, Font = new Font(Control.DefaultFont, FontStyle.Bold), BorderStyle = BorderStyle.None, Cursor = Cursors.Hand })
        {
            Kontrola.Click += (s, e) =>
            {
                _collapsed = !_collapsed;
                Osvezi();
                Panel?.Rasporedi();
                CollapsedChanged?.Invoke(this, EventArgs.Empty);
            };
            Osvezi();
        }

        private string _text = "";

        public override string Text
        {
            get => _text;
            set { _text = value ?? ""; Osvezi(); }
        }

        internal bool Collapsed => _collapsed;

        private void Osvezi() => Kontrola.Text = (_collapsed ? "\u25B8 " : "\u25BE ") + _text.Replace("&", "");

        public event EventHandler CollapsedChanged;
    }

    public class InputTextBox : InputComponent
    {
        public InputTextBox() : base(new TekstPolje())
        {
        }

        public int MaxLength
        {
            get => ((TextBox)Kontrola).MaxLength;
            set => ((TextBox)Kontrola).MaxLength = value;
        }

        internal override string VezanoSvojstvo => "BoundValue";

        internal class TekstPolje : TextBox
        {
            public event EventHandler BoundValueChanged;

            [Bindable(true)]
            public object BoundValue
            {
                get => Text;
                set => Text = value == null || value == DBNull.Value ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
            }

            protected override void OnTextChanged(EventArgs e)
            {
                base.OnTextChanged(e);
                BoundValueChanged?.Invoke(this, e);
            }
        }
    }

    public class InputNumericBox : InputComponent
    {
        public InputNumericBox() : base(new BrojPolje())
        {
            ((BrojPolje)Kontrola).TextAlign = HorizontalAlignment.Right;
        }

        private BrojPolje Polje => (BrojPolje)Kontrola;

        public decimal Value
        {
            get => Polje.Vrednost;
            set => Polje.BoundValue = value;
        }

        public int DecimalPlaces
        {
            get => Polje.Decimale;
            set { Polje.Decimale = value; Polje.Prikazi(); }
        }

        public string Format
        {
            get => Polje.Format;
            set { Polje.Format = value; Polje.Prikazi(); }
        }

        public decimal Minimum
        {
            get => Polje.Minimum;
            set => Polje.Minimum = value;
        }

        public decimal Maximum
        {
            get => Polje.Maximum;
            set => Polje.Maximum = value;
        }

        /// <summary>
        /// Only stored in this stub, which shows no spin buttons, unlike ComponentOne's numeric
        /// box, which shows them when this is true.
        /// </summary>
        public bool ShowSpinButtons { get; set; }

        internal override string VezanoSvojstvo => "BoundValue";

        /// <summary>A text box that takes a number in the current culture and shows it with Format.</summary>
        internal class BrojPolje : TextBox
        {
            internal decimal Vrednost;
            internal int Decimale;
            internal string Format;
            internal decimal Minimum = decimal.MinValue;
            internal decimal Maximum = decimal.MaxValue;

            public event EventHandler BoundValueChanged;

            [Bindable(true)]
            public object BoundValue
            {
                get => Vrednost;
                set
                {
                    Vrednost = value == null || value == DBNull.Value ? 0m : Convert.ToDecimal(value, CultureInfo.CurrentCulture);
                    Prikazi();
                    BoundValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            internal void Prikazi()
            {
                Text = Vrednost.ToString(string.IsNullOrEmpty(Format) ? "N" + Decimale : Format, CultureInfo.CurrentCulture);
            }

            protected override void OnEnter(EventArgs e)
            {
                base.OnEnter(e);
                Text = Vrednost.ToString(CultureInfo.CurrentCulture);
                SelectAll();
            }

            protected override void OnValidating(CancelEventArgs e)
            {
                var t = (Text ?? "").Trim();
                if (t.Length == 0) Vrednost = 0m;
                else if (decimal.TryParse(t, NumberStyles.Number, CultureInfo.CurrentCulture, out var d))
                    Vrednost = Math.Min(Math.Max(d, Minimum), Maximum);
                Prikazi();
                BoundValueChanged?.Invoke(this, EventArgs.Empty);
                base.OnValidating(e);
            }
        }
    }

    public class InputDatePicker : InputComponent
    {
        public InputDatePicker() : base(new DatumPolje { Format = DateTimePickerFormat.Short, Width = 110 })
        {
        }

        protected override int PodrazumevanaSirina => 110;

        internal override int Sirina() => Width > 0 ? Width : PodrazumevanaSirina;

        internal override string VezanoSvojstvo => "BoundValue";

        internal class DatumPolje : DateTimePicker
        {
            public event EventHandler BoundValueChanged;

            [Bindable(true)]
            public object BoundValue
            {
                get => Value;
                set
                {
                    if (value is DateTime d)
                        Value = d < MinDate ? MinDate : d > MaxDate ? MaxDate : d;
                }
            }

            protected override void OnValueChanged(EventArgs eventargs)
            {
                base.OnValueChanged(eventargs);
                BoundValueChanged?.Invoke(this, eventargs);
            }
        }
    }

    public class InputCheckBox : InputComponent
    {
        public InputCheckBox() : base(new KvacicaPolje { AutoSize = true })
        {
            ((CheckBox)Kontrola).CheckedChanged += (s, e) => CheckedChanged?.Invoke(this, e);
        }

        public event EventHandler CheckedChanged;

        internal override string VezanoSvojstvo => "BoundValue";

        internal class KvacicaPolje : CheckBox
        {
            public event EventHandler BoundValueChanged;

            [Bindable(true)]
            public object BoundValue
            {
                get => Checked;
                set => Checked = value is bool b && b;
            }

            protected override void OnCheckedChanged(EventArgs e)
            {
                base.OnCheckedChanged(e);
                BoundValueChanged?.Invoke(this, e);
            }
        }
    }

    public class InputOption : InputComponent
    {
        public InputOption() : base(new Label())
        {
        }

        public override string ToString() => Text;
    }

    public class InputComboBox : InputComponent
    {
        public InputComboBox() : base(new ComboBox())
        {
            Items = new InputComponentCollection(o => Combo.Items.Add(o));
        }

        private ComboBox Combo => (ComboBox)Kontrola;

        public InputComponentCollection Items { get; }

        public object DataSource
        {
            get => Combo.DataSource;
            set => Combo.DataSource = value;
        }

        public string DisplayMember
        {
            get => Combo.DisplayMember;
            set => Combo.DisplayMember = value;
        }

        public InputComboBoxStyle DropDownStyle
        {
            get => Combo.DropDownStyle == ComboBoxStyle.DropDownList ? InputComboBoxStyle.DropDownList : InputComboBoxStyle.DropDown;
            set => Combo.DropDownStyle = value == InputComboBoxStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }

        internal override string VezanoSvojstvo => "Text";
    }

    /// <summary>Moves through the records of its DataSource, adds one, and applies or cancels edits.</summary>
    public class InputDataNavigator : InputComponent
    {
        private object _dataSource;
        private InputNavigatorItems _items = InputNavigatorItems.MoveFirst | InputNavigatorItems.MovePrevious |
                                             InputNavigatorItems.Position | InputNavigatorItems.MoveNext | InputNavigatorItems.MoveLast;
        private readonly Dictionary<string, ToolStripItem> _dugmad = new Dictionary<string, ToolStripItem>();
        private readonly ToolStripTextBox _pozicija = new ToolStripTextBox { Width = 40 };
        private readonly ToolStripLabel _broj = new ToolStripLabel();
        private string _countLabelFormat = "/ {0}";

        public InputDataNavigator() : base(new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = true })
        {
            var ts = (ToolStrip)Kontrola;
            Dugme(ts, "MoveFirst", "|<", () => Menadzer.Position = 0);
            Dugme(ts, "MovePrevious", "<", () => Menadzer.Position--);
            ts.Items.Add(_pozicija);
            ts.Items.Add(_broj);
            Dugme(ts, "MoveNext", ">", () => Menadzer.Position++);
            Dugme(ts, "MoveLast", ">|", () => Menadzer.Position = Menadzer.Count - 1);
            Dugme(ts, "AddNew", "+", () => Menadzer.AddNew());
            Dugme(ts, "Apply", "\u2713", () => Menadzer.EndCurrentEdit());
            Dugme(ts, "Cancel", "\u2717", () => Menadzer.CancelCurrentEdit());
            Dugme(ts, "Save", "S", () => Menadzer.EndCurrentEdit());
            _pozicija.KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Return || Menadzer == null) return;
                if (int.TryParse(_pozicija.Text, out int p) && p >= 1 && p <= Menadzer.Count) Menadzer.Position = p - 1;
                else MessageBox.Show(string.Format(WrongPositionErrorText ?? "{0}", _pozicija.Text));
            };
            ts.HandleCreated += (s, e) => Prikazi();
            Prikazi();
        }

        private void Dugme(ToolStrip ts, string ime, string tekst, Action akcija)
        {
            var b = new ToolStripButton(tekst) { Name = ime };
            b.Click += (s, e) =>
            {
                if (Menadzer == null) return;
                akcija();
                Prikazi();
            };
            _dugmad[ime] = b;
            ts.Items.Add(b);
        }

        protected override BreakType PodrazumevaniKraj => BreakType.Row;

        internal override int Sirina() => Width > 0 ? Width : Kontrola.PreferredSize.Width;

        private CurrencyManager Menadzer => CurrencyManager;

        public CurrencyManager CurrencyManager
        {
            get
            {
                if (_dataSource is BindingSource bs) return bs.CurrencyManager;
                if (_dataSource == null) return null;
                var ctx = Kontrola.BindingContext ?? Panel?.BindingContext ?? new BindingContext();
                return ctx[_dataSource] as CurrencyManager;
            }
        }

        public object DataSource
        {
            get => _dataSource;
            set
            {
                var stari = Menadzer;
                if (stari != null)
                {
                    stari.PositionChanged -= Promena;
                    stari.ItemChanged -= Promena;
                }
                _dataSource = value;
                var novi = Menadzer;
                if (novi != null)
                {
                    novi.PositionChanged += Promena;
                    novi.ItemChanged += Promena;
                }
                Prikazi();
            }
        }

        private void Promena(object sender, EventArgs e) => Prikazi();

        public InputNavigatorItems NavigatorItems
        {
            get => _items;
            set { _items = value; Prikazi(); }
        }

        public bool ShowSaveButton { get; set; }

        public string CountLabelFormat
        {
            get => _countLabelFormat;
            set { _countLabelFormat = value; Prikazi(); }
        }

        public string WrongPositionErrorText { get; set; }

        private void Prikazi()
        {
            foreach (var d in _dugmad)
            {
                d.Value.Visible = d.Key == "Save"
                    ? ShowSaveButton
                    : Enum.TryParse(d.Key, out InputNavigatorItems i) && (_items & i) != 0;
            }
            _pozicija.Visible = _broj.Visible = (_items & InputNavigatorItems.Position) != 0;
            var m = Menadzer;
            _pozicija.Text = m == null ? "" : (m.Position + 1).ToString();
            _broj.Text = string.Format(_countLabelFormat ?? "{0}", m?.Count ?? 0);
        }

        private void Slika(string ime, Image slika)
        {
            if (_dugmad.TryGetValue(ime, out var b) && slika != null)
            {
                b.Image = slika;
                b.DisplayStyle = ToolStripItemDisplayStyle.Image;
            }
        }

        private void Savet(string ime, string tekst)
        {
            if (_dugmad.TryGetValue(ime, out var b)) b.ToolTipText = tekst;
        }

        public Image AddNewImage { set => Slika("AddNew", value); }
        public Image ApplyImage { set => Slika("Apply", value); }
        public Image CancelImage { set => Slika("Cancel", value); }
        /// <summary>
        /// This setter ignores its value, as do ReloadImage and the Delete, Edit and Reload tooltip
        /// setters, because this stub creates no Delete, Edit or Reload buttons, unlike
        /// ComponentOne's navigator.
        /// </summary>
        public Image DeleteImage { set { } }
        public Image EditImage { set { } }
        public Image MoveFirstImage { set => Slika("MoveFirst", value); }
        public Image MoveLastImage { set => Slika("MoveLast", value); }
        public Image MoveNextImage { set => Slika("MoveNext", value); }
        public Image MovePreviousImage { set => Slika("MovePrevious", value); }
        public Image ReloadImage { set { } }
        public Image SaveImage { set => Slika("Save", value); }
        public string AddNewToolTip { set => Savet("AddNew", value); }
        public string ApplyToolTip { set => Savet("Apply", value); }
        public string CancelToolTip { set => Savet("Cancel", value); }
        public string DeleteToolTip { set { } }
        public string EditToolTip { set { } }
        public string MoveFirstToolTip { set => Savet("MoveFirst", value); }
        public string MoveLastToolTip { set => Savet("MoveLast", value); }
        public string MoveNextToolTip { set => Savet("MoveNext", value); }
        public string MovePreviousToolTip { set => Savet("MovePrevious", value); }
        public string ReloadToolTip { set { } }
        public string SaveToolTip { set => Savet("Save", value); }
    }
}
