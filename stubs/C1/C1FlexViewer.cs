// Stand-in for ComponentOne C1.Win.FlexViewer and C1.Win.Ribbon (not served here), as far as 008
// IzvestajiFlex uses them: a viewer that shows what the report stand-in (C1FlexReport.cs) rendered as
// title, header lines, a read-only table and footer lines, with Print and Export (PDF/.xlsx) buttons
// and a status bar. Its ribbon groups hold the print and export buttons under their item names.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Document.Export;
using C1.Win.FlexReport;
using C1.Win.Ribbon;

namespace C1.Win.Ribbon
{
    public class RibbonItem
    {
        private readonly ToolStripItem _stavka;

        internal RibbonItem(ToolStripItem stavka) => _stavka = stavka;

        public string Text
        {
            get => _stavka.Text;
            set => _stavka.Text = value;
        }

        public string ToolTip
        {
            get => _stavka.ToolTipText;
            set => _stavka.ToolTipText = value;
        }
    }

    public class RibbonButton : RibbonItem
    {
        internal RibbonButton(ToolStripItem stavka) : base(stavka)
        {
        }
    }

    public class RibbonItemCollection
    {
        private readonly Dictionary<string, RibbonItem> _stavke = new Dictionary<string, RibbonItem>();

        internal void Dodaj(string ime, RibbonItem s) => _stavke[ime] = s;

        /// <summary>The item of that name, or null.</summary>
        public RibbonItem this[string name] => _stavke.TryGetValue(name, out var s) ? s : null;
    }

    public class RibbonGroup
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }
}

namespace C1.Win.FlexViewer
{
    /// <summary>
    /// This stub's zoom enum has PageWidth only, unlike ComponentOne's FlexViewerZoomMode, which
    /// offers other zoom modes as well.
    /// </summary>
    public enum FlexViewerZoomMode { PageWidth }

    public class OperationErrorEventArgs : EventArgs
    {
        internal OperationErrorEventArgs(Exception ex) => Exception = ex;

        public Exception Exception { get; }
    }

    /// <summary>
    /// The stub stores PageRows, PageColumns and ZoomMode but never reads them, so the table layout
    /// ignores them. ComponentOne's pane arranges and zooms the rendered pages by these values.
    /// </summary>
    public class C1FlexViewerPane
    {
        public int PageRows { get; set; }
        public int PageColumns { get; set; }
        public FlexViewerZoomMode ZoomMode { get; set; }
    }

    public class StatusBarInfo
    {
        private readonly ToolStripStatusLabel _labela;

        internal StatusBarInfo(ToolStripStatusLabel labela) => _labela = labela;

        public string Text
        {
            get => _labela.Text;
            set => _labela.Text = value;
        }
    }

    public class RibbonGroupInfo
    {
        public string Text { get; set; }
        public RibbonGroup RibbonGroup { get; } = new RibbonGroup();
    }

    public class FlexViewerRibbonGroups
    {
        public RibbonGroupInfo Tools { get; } = new RibbonGroupInfo();
        public RibbonGroupInfo View { get; } = new RibbonGroupInfo();
        public RibbonGroupInfo Pages { get; } = new RibbonGroupInfo();
    }

    public class C1FlexViewer : UserControl, ISupportInitialize
    {
        private readonly ToolStrip _alati = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
        private readonly Label _zaglavlje = new Label { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(6) };
        private readonly DataGridView _tabela = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            BackgroundColor = SystemColors.Window
        };
        private readonly Label _dno = new Label { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(6) };
        private readonly StatusStrip _status = new StatusStrip();
        private readonly ToolStripStatusLabel _statusTekst = new ToolStripStatusLabel();
        private C1FlexReport _izvestaj;

        public C1FlexViewer()
        {
            var stampa = new ToolStripButton("Print");
            var izvoz = new ToolStripButton("Export");
            stampa.Click += (s, e) => Radi(Stampaj);
            izvoz.Click += (s, e) => Radi(Izvezi);
            _alati.Items.Add(stampa);
            _alati.Items.Add(izvoz);
            RibbonGroups.Tools.RibbonGroup.Items.Dodaj("_printButton", new RibbonButton(stampa));
            RibbonGroups.Tools.RibbonGroup.Items.Dodaj("_exportButton", new RibbonButton(izvoz));
            _status.Items.Add(_statusTekst);
            _zaglavlje.Font = new Font(Font, FontStyle.Regular);
            Controls.Add(_tabela);
            Controls.Add(_dno);
            Controls.Add(_zaglavlje);
            Controls.Add(_alati);
            Controls.Add(_status);
            StatusBar = new StatusBarInfo(_statusTekst);
        }

        public event EventHandler<OperationErrorEventArgs> OperationError;

        public C1FlexViewerPane Pane { get; } = new C1FlexViewerPane();
        public FlexViewerRibbonGroups RibbonGroups { get; } = new FlexViewerRibbonGroups();
        public StatusBarInfo StatusBar { get; }
        /// <summary>
        /// Always false in this stub, which has no search, whereas ComponentOne's viewer reports
        /// here whether a search is running.
        /// </summary>
        public bool SearchStarted => false;
        /// <summary>
        /// Stored but ignored in this stub, where export always opens a plain save dialog offering
        /// only PDF and Excel.
        /// </summary>
        public bool ShowExportOptions { get; set; }

        /// <summary>Renders the report and shows the result.</summary>
        public object DocumentSource
        {
            get => _izvestaj;
            set
            {
                // Any source that is not a C1FlexReport becomes null here and clears the table,
                // unlike ComponentOne's viewer, which shows any C1DocumentSource.
                _izvestaj = value as C1FlexReport;
                Radi(Prikazi);
            }
        }

        private void Radi(Action a)
        {
            try
            {
                a();
            }
            catch (Exception ex)
            {
                OperationError?.Invoke(this, new OperationErrorEventArgs(ex));
            }
        }

        private void Prikazi()
        {
            if (_izvestaj == null)
            {
                _tabela.DataSource = null;
                return;
            }
            _izvestaj.Render();
            var r = _izvestaj.Rezultat;
            var linije = new List<string>();
            if (!string.IsNullOrEmpty(r.Naslov)) linije.Add(r.Naslov);
            linije.AddRange(r.Zaglavlje);
            _zaglavlje.Text = string.Join(Environment.NewLine, linije);
            _dno.Text = string.Join(Environment.NewLine, r.Dno);
            _tabela.DataSource = r.KaoTabela();
            for (int i = 0; i < _tabela.Columns.Count && i < r.Desno.Count; i++)
                if (r.Desno[i]) _tabela.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        private void Stampaj()
        {
            if (_izvestaj == null) return;
            using (var pd = new PrintDialog())
            {
                if (pd.ShowDialog(FindForm()) == DialogResult.OK) _izvestaj.Print(pd.PrinterSettings);
            }
        }

        private void Izvezi()
        {
            if (_izvestaj == null) return;
            using (var sfd = new SaveFileDialog { Filter = "PDF|*.pdf|Excel|*.xlsx", FileName = _izvestaj.ReportName ?? "" })
            {
                if (sfd.ShowDialog(FindForm()) != DialogResult.OK) return;
                ExportFilter f = sfd.FilterIndex == 2 ? new XlsFilter() : new PdfFilter();
                f.FileName = sfd.FileName;
                _izvestaj.RenderToFilter(f);
            }
        }

        void ISupportInitialize.BeginInit() => SuspendLayout();

        void ISupportInitialize.EndInit() => ResumeLayout(true);
    }
}
