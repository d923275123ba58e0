/*
 * Runs a depreciation calculation for the month typed into textBox1 and shows the result, either
 * for every asset or for the single inventory number typed into txtInvBroj. The result list is
 * kept in osLista and bound through osnBindingSource to flexAmort. lAmortBindingSource follows the
 * current row's LAmort member into gridControl1. After a full run, grdPogresne is rebound to only
 * the assets whose LAmort is null. The month goes into the static AmortPeriod before any
 * calculation, and Snimi saves whatever list the last calculation left in osLista.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using Norvovik.Util;
using Norvovik.Os.Util;
using System.Linq;
using Norvovik.Izvestaji;
using C1.Win.C1TrueDBGrid;
using AutoMapper;


namespace Norvovik.Os
{
    /// <summary>
    /// Keeps the result of the last calculation between clicks: btnOk_Click builds and binds
    /// osLista, btnSnimi_Click saves it, and progressBar1 is shared by the calculation's progress
    /// events and the save's marquee.
    /// </summary>
    public class FormAmort : System.Windows.Forms.Form
    {
        /// <summary>
        /// OS is set only on the single-asset path; osLista is replaced on every calculation and is
        /// the list that btnSnimi_Click saves.
        /// </summary>
        OsnAmort OS;
        /// <summary>
        /// Null until the first successful calculation, and set back to null when a calculation
        /// throws, which makes btnSnimi_Click return without saving.
        /// </summary>
        OsnAmortLista osLista;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtInvBroj;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblSekundi;
        private System.Windows.Forms.ProgressBar progressBar1;
        /// <summary>
        /// Holds the month; the designer gives it the text "6".
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.BindingSource osnBindingSource;
        /// <summary>
        /// Its DataMember "LAmort" is chained to osnBindingSource, so gridControl1 shows the LAmort
        /// entries of whichever asset row is current in flexAmort.
        /// </summary>
        private System.Windows.Forms.BindingSource lAmortBindingSource;
        private C1.Win.C1FlexGrid.C1FlexGrid flexAmort;
        private Button btnExcel;
        private Button btnSnimi;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colInvBroj;
        private DevExpress.XtraGrid.Columns.GridColumn colMesec;
        private DevExpress.XtraGrid.Columns.GridColumn colOsnovica;
        private DevExpress.XtraGrid.Columns.GridColumn colAmortPg;
        private DevExpress.XtraGrid.Columns.GridColumn colAmortizacija;
        private DevExpress.XtraGrid.Columns.GridColumn colAmortUkupno;
        private DevExpress.XtraGrid.Columns.GridColumn colDatumDogradnje;
        private DevExpress.XtraGrid.Columns.GridColumn colDogradnja;
        private DevExpress.XtraGrid.Columns.GridColumn colOtudjenje;
        private DevExpress.XtraGrid.Columns.GridColumn colSadasnja;
        private DevExpress.XtraGrid.GridControl grdPogresne;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colKonto;
        private DevExpress.XtraGrid.Columns.GridColumn colObjekat;
        private DevExpress.XtraGrid.Columns.GridColumn colInvBroj1;
        private DevExpress.XtraGrid.Columns.GridColumn colNaziv;
        private DevExpress.XtraGrid.Columns.GridColumn colVek;
        private DevExpress.XtraGrid.Columns.GridColumn colNabavnaVr;
        private DevExpress.XtraGrid.Columns.GridColumn colOtpisanaVrPG;
        private DevExpress.XtraGrid.Columns.GridColumn colAmortizacija1;
        private DevExpress.XtraGrid.Columns.GridColumn colAmortizacijaMesec;
        private DevExpress.XtraGrid.Columns.GridColumn colDatumNabavke;
        private DevExpress.XtraGrid.Columns.GridColumn colDatumOtudjenja;
        private DevExpress.XtraGrid.Columns.GridColumn colOtudjenje1;
        private DevExpress.XtraGrid.Columns.GridColumn colSadasnjaVr;
        private DevExpress.XtraGrid.Columns.GridColumn colStopa;
        private DevExpress.XtraGrid.Columns.GridColumn colOsnovica1;
        private DevExpress.XtraGrid.Columns.GridColumn colMeseci;

        /// <summary>
        /// InitializeComponent runs first so that the controls and bindings exist; this form reads
        /// NorvovikSys.GodinaInt only here, so a later change to it is not seen by this form.
        /// </summary>
        public FormAmort()
        {
            InitializeComponent();
            // The year is copied once, at construction, while the month is copied on each
            // calculation.
            AmortPeriod.Godina = NorvovikSys.GodinaInt ; 
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Redraw is off while the subtotals are rebuilt, so the grid repaints once at the end.
        /// Calls with -1, -1 add grand totals for columns 6, 7, 8, 9 and 12; calls with 0, 1 add
        /// group totals on the same columns, and only the first of those passes the "Konto {0}"
        /// caption.
        /// </summary>
        void SumaGrida()
        {
            C1.Win.C1FlexGrid.C1FlexGrid g = this.flexAmort;
            g.Redraw = false;

            // calculate subtotals
            g.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Clear);
            // Subtotal groups runs of adjacent equal values, so the rows are sorted first; without
            // sorting, one group value could produce several subtotal rows.
            g.Sort(C1.Win.C1FlexGrid.SortFlags.Ascending, 0, 12);
            // The outline tree that collapses and expands the subtotal groups is drawn in column
            // 0.
            g.Tree.Column = 0;
            g.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, -1, -1, 6);
            g.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, -1, -1, 7);
            g.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, -1, -1, 8);
            g.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, -1, -1, 9);
            g.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, -1, -1, 12);
            g.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, 0, 1, 6, "Konto {0}");

            g.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, 0, 1, 7);
            g.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, 0, 1, 8);
            g.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, 0, 1, 9);
            g.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, 0, 1, 12);
            g.Redraw = true;
        }
        /// <summary>
        /// Each click replaces osLista and the grid binding. An exception from either path clears
        /// both and hides the progress bar.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {

            // The month is checked before the try block; text that is not an integer shows a
            // message and stops the calculation.
            int mesec;
            // Any integer passes, including 0, negative values or values above 12, because no
            // range is checked here. For example, "6" gives 6, while "6a" or empty text fails.
            if (!int.TryParse(textBox1.Text, out mesec))
            {
                MessageBox.Show("Mesec nije ispravan.");
                return;
            }
            // The static period is set before the try block, so it keeps the new month even when
            // the calculation then fails.
            AmortPeriod.Mesec = mesec;
            try
            {
                // Only empty text selects the all-assets path; any other text, even spaces, is
                // treated as an inventory number.
                if (this.txtInvBroj.Text.Length == 0)
                {
                    // Ticks are 100-nanosecond units, so wrapping them in a TimeSpan lets the
                    // later subtraction give the elapsed time.
                    TimeSpan t = new TimeSpan(DateTime.Now.Ticks);

                    // A new list is created on each run, so a list that failed earlier is never
                    // reused or extended.
                    osLista = new OsnAmortLista();


                    // The handler is attached to a fresh list on each click, so progress events
                    // from earlier lists do not reach this run.
                    osLista.progr += new ProgresEventHandler(osLista_progr);
                    // This call blocks the handler until it returns, and progress events raised
                    // during it reach osLista_progr.
                    osLista.ObracunAm();
                    // Binding happens after ObracunAm returns, so the grids only ever see a
                    // finished calculation.
                    this.osnBindingSource.DataSource = osLista;

                    TimeSpan t1 = new TimeSpan(DateTime.Now.Ticks);
                    // The tick difference becomes seconds with two decimals, e.g. 23,456,000 ticks
                    // is 2.3456 s, shown as "2.35".
                    var vreme = t1.Subtract(t).TotalSeconds.ToString("n2");

                    lblSekundi.Text = vreme;

                    // Assets without LAmort are copied into their own sortable list, which
                    // replaces grdPogresne's designer binding to osnBindingSource.
                    SortableBindingList<OsnAmort> Pogresne = new SortableBindingList<Norvovik.Os.OsnAmort>(osLista.Where(ll => ll.LAmort == null).ToList());
                    // Any() is false when every asset got an LAmort, so grdPogresne is hidden
                    // rather than shown empty.
                    if (Pogresne.Any())
                    {
                        // From here on grdPogresne is bound to this separate list rather than to
                        // osnBindingSource. Row changes in flexAmort therefore no longer move its
                        // current row.
                        this.grdPogresne.DataSource = Pogresne;
                        this.grdPogresne.Visible = true;
                    }
                    else
                    {
                        // DataSource is left as it was, so the hidden grid still holds the
                        // previous run's list or the designer binding.
                        this.grdPogresne.Visible = false;
                    }

                }
                else
                {

                    TimeSpan t = new TimeSpan(DateTime.Now.Ticks);

                    // ObracunAm is not called on this path, and grdPogresne keeps whatever
                    // visibility and data the previous full run left.
                    this.OS = new OsnAmort(txtInvBroj.Text);
                    osLista = new OsnAmortLista();
                    // The single asset is wrapped in a list so the grids and btnSnimi_Click work
                    // the same way as after a full run.
                    osLista.Add(OS);
                    this.osnBindingSource.DataSource = osLista;

                    TimeSpan t1 = new TimeSpan(DateTime.Now.Ticks);
                    // Milliseconds are divided by 1000 and shown with three decimals, e.g. 1500 ms
                    // gives "1.500".
                    var vreme = ((t1.Subtract(t).TotalMilliseconds) / 1000).ToString("n3");

                    lblSekundi.Text = vreme;
                }
            }
            catch (Exception ex)
            {
                // Clearing osLista keeps btnSnimi_Click from saving the new list when it was only
                // partly filled.
                osLista = null;
                // Setting DataSource back to the type leaves the grids with the OsnAmort columns
                // and no rows, as at design time.
                this.osnBindingSource.DataSource = typeof(Norvovik.Os.OsnAmort);
                // A failure inside ObracunAm may come before the Ukupno event that would hide the
                // bar, so it is hidden here.
                progressBar1.Visible = false;
                MessageBox.Show(ex.Message);
            }

        }
        /// <summary>
        /// Progress events may arrive from a thread other than the UI thread; in that case the call
        /// is queued to the UI thread and control returns at once.
        /// </summary>
        private void osLista_progr(object sender, PrenosProgressCancelEventArgs e)
        {
            // InvokeRequired is the clue...
            if (this.InvokeRequired)
            {
                // Indeed, we're not on the UI thread...
                // Get back on the UI thread for the real work
                ProgresEventHandler d = new ProgresEventHandler(osLista_progr);
                // BeginInvoke does not wait, so events raised in quick succession are queued and
                // applied later, in order, on the UI thread.
                this.BeginInvoke(d, new object[] { e });
                return;
            }

            // Maximum is set before Value so that a Value up to the new Max is accepted; a Value
            // above Maximum raises ArgumentOutOfRangeException.
            progressBar1.Maximum = (int)e.Max;
            progressBar1.Value = (int)e.Value;
            // The first event of a run makes the bar visible; the check only skips setting Visible
            // again on later events.
            if (progressBar1.Visible == false)
            {
                progressBar1.Visible = true;
            }
            // Pumps pending messages so the bar can repaint while work runs on the UI thread.
            Application.DoEvents();
            // The Ukupno action ends the display and hides the bar until the next event shows it
            // again.
            if (e.Akcija == ProgresAkcija.Ukupno)
            {
                progressBar1.Visible = false;
            }
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            // Writes the grid as displayed, with its fixed cells, to Test.xls in the current
            // directory, replacing any earlier file, then opens it with the associated program.
            flexAmort.SaveExcel("Test.xls", C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells | C1.Win.C1FlexGrid.FileFlags.AsDisplayed);
            // This starts only after SaveExcel has returned, so the file is complete when it is
            // opened.
            System.Diagnostics.Process.Start("Test.xls");
        }

        /// <summary>
        /// The save can work on a full-run list or a single-asset list, whichever btnOk_Click built
        /// last. Errors are shown in a message box, and the finally block always puts the bar back.
        /// </summary>
        private void btnSnimi_Click(object sender, EventArgs e)
        {
            // Nothing is saved until a calculation has filled osLista.
            if (osLista == null) return;
            // A marquee bar is used because the save reports no progress; DoEvents lets the bar
            // appear before the blocking call.
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.Visible = true;
            Application.DoEvents();

            try
            {
                // On failure osLista is kept, so the same result can be saved again without
                // running the calculation again.
                osLista.SnimiObracun();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Restores the continuous style so that the next calculation's progress events show
                // real values.
                progressBar1.Style = ProgressBarStyle.Continuous;
                progressBar1.Visible = false;
                Application.DoEvents();
            }
        }

       

        #endregion
        /// <summary>
        /// The components container, which owns both binding sources, is disposed only on an
        /// explicit Dispose and not from a finalizer. The base call then disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer code creates both binding sources first and chains lAmortBindingSource to
        /// osnBindingSource through the "LAmort" member. The BeginInit and EndInit pairs defer
        /// setup of the grids and binding sources until all their properties are set. flexAmort has
        /// AutoGenerateColumns off, so its columns come only from the ColumnInfo resource.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAmort));
            this.osnBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lAmortBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txtInvBroj = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblSekundi = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.flexAmort = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnExcel = new System.Windows.Forms.Button();
            this.btnSnimi = new System.Windows.Forms.Button();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colInvBroj = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMesec = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOsnovica = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmortPg = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmortizacija = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmortUkupno = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDatumDogradnje = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDogradnja = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOtudjenje = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSadasnja = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdPogresne = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colKonto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjekat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvBroj1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNaziv = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVek = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNabavnaVr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOtpisanaVrPG = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmortizacija1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmortizacijaMesec = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDatumNabavke = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDatumOtudjenja = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOtudjenje1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSadasnjaVr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStopa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOsnovica1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMeseci = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.osnBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lAmortBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexAmort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPogresne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // osnBindingSource
            // 
            this.osnBindingSource.DataSource = typeof(Norvovik.Os.OsnAmort);
            // 
            // lAmortBindingSource
            // 
            this.lAmortBindingSource.DataMember = "LAmort";
            this.lAmortBindingSource.DataSource = this.osnBindingSource;
            // 
            // txtInvBroj
            // 
            this.txtInvBroj.Location = new System.Drawing.Point(58, 12);
            this.txtInvBroj.Name = "txtInvBroj";
            this.txtInvBroj.Size = new System.Drawing.Size(79, 20);
            this.txtInvBroj.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "InvBroj";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(249, 9);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(83, 32);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "Obračunaj";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblSekundi
            // 
            this.lblSekundi.AutoSize = true;
            this.lblSekundi.Location = new System.Drawing.Point(413, 15);
            this.lblSekundi.Name = "lblSekundi";
            this.lblSekundi.Size = new System.Drawing.Size(13, 13);
            this.lblSekundi.TabIndex = 5;
            this.lblSekundi.Text = "0";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(504, 9);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(387, 23);
            this.progressBar1.TabIndex = 6;
            this.progressBar1.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(206, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(37, 20);
            this.textBox1.TabIndex = 8;
            this.textBox1.Text = "6";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(160, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Mesec";
            // 
            // flexAmort
            // 
            this.flexAmort.AllowEditing = false;
            this.flexAmort.AllowFiltering = true;
            this.flexAmort.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flexAmort.AutoGenerateColumns = false;
            this.flexAmort.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.FromTop;
            this.flexAmort.ColumnInfo = resources.GetString("flexAmort.ColumnInfo");
            this.flexAmort.DataSource = this.osnBindingSource;
            this.flexAmort.Location = new System.Drawing.Point(12, 47);
            this.flexAmort.Name = "flexAmort";
            this.flexAmort.Rows.Count = 1;
            this.flexAmort.Rows.DefaultSize = 19;
            this.flexAmort.Size = new System.Drawing.Size(879, 167);
            this.flexAmort.StyleInfo = resources.GetString("flexAmort.StyleInfo");
            this.flexAmort.TabIndex = 14;
            this.flexAmort.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Silver;
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(449, 9);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(49, 32);
            this.btnExcel.TabIndex = 15;
            this.btnExcel.Text = "Excel";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnSnimi
            // 
            this.btnSnimi.Location = new System.Drawing.Point(338, 9);
            this.btnSnimi.Name = "btnSnimi";
            this.btnSnimi.Size = new System.Drawing.Size(69, 32);
            this.btnSnimi.TabIndex = 16;
            this.btnSnimi.Text = "Snimi";
            this.btnSnimi.UseVisualStyleBackColor = true;
            this.btnSnimi.Click += new System.EventHandler(this.btnSnimi_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.DataSource = this.lAmortBindingSource;
            this.gridControl1.Location = new System.Drawing.Point(12, 219);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(626, 209);
            this.gridControl1.TabIndex = 17;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colInvBroj,
            this.colMesec,
            this.colOsnovica,
            this.colAmortPg,
            this.colAmortizacija,
            this.colAmortUkupno,
            this.colDatumDogradnje,
            this.colDogradnja,
            this.colOtudjenje,
            this.colSadasnja});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colInvBroj
            // 
            this.colInvBroj.FieldName = "InvBroj";
            this.colInvBroj.Name = "colInvBroj";
            this.colInvBroj.Visible = true;
            this.colInvBroj.VisibleIndex = 0;
            // 
            // colMesec
            // 
            this.colMesec.FieldName = "Mesec";
            this.colMesec.Name = "colMesec";
            this.colMesec.Visible = true;
            this.colMesec.VisibleIndex = 1;
            // 
            // colOsnovica
            // 
            this.colOsnovica.FieldName = "Osnovica";
            this.colOsnovica.Name = "colOsnovica";
            this.colOsnovica.Visible = true;
            this.colOsnovica.VisibleIndex = 2;
            // 
            // colAmortPg
            // 
            this.colAmortPg.FieldName = "AmortPg";
            this.colAmortPg.Name = "colAmortPg";
            this.colAmortPg.Visible = true;
            this.colAmortPg.VisibleIndex = 3;
            // 
            // colAmortizacija
            // 
            this.colAmortizacija.FieldName = "Amortizacija";
            this.colAmortizacija.Name = "colAmortizacija";
            this.colAmortizacija.Visible = true;
            this.colAmortizacija.VisibleIndex = 4;
            // 
            // colAmortUkupno
            // 
            this.colAmortUkupno.FieldName = "AmortUkupno";
            this.colAmortUkupno.Name = "colAmortUkupno";
            this.colAmortUkupno.Visible = true;
            this.colAmortUkupno.VisibleIndex = 5;
            // 
            // colDatumDogradnje
            // 
            this.colDatumDogradnje.FieldName = "DatumDogradnje";
            this.colDatumDogradnje.Name = "colDatumDogradnje";
            this.colDatumDogradnje.Visible = true;
            this.colDatumDogradnje.VisibleIndex = 6;
            // 
            // colDogradnja
            // 
            this.colDogradnja.FieldName = "Dogradnja";
            this.colDogradnja.Name = "colDogradnja";
            this.colDogradnja.Visible = true;
            this.colDogradnja.VisibleIndex = 7;
            // 
            // colOtudjenje
            // 
            this.colOtudjenje.FieldName = "Otudjenje";
            this.colOtudjenje.Name = "colOtudjenje";
            this.colOtudjenje.Visible = true;
            this.colOtudjenje.VisibleIndex = 8;
            // 
            // colSadasnja
            // 
            this.colSadasnja.FieldName = "Sadasnja";
            this.colSadasnja.Name = "colSadasnja";
            this.colSadasnja.Visible = true;
            this.colSadasnja.VisibleIndex = 9;
            // 
            // grdPogresne
            // 
            this.grdPogresne.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdPogresne.DataSource = this.osnBindingSource;
            this.grdPogresne.Location = new System.Drawing.Point(644, 219);
            this.grdPogresne.MainView = this.gridView2;
            this.grdPogresne.Name = "grdPogresne";
            this.grdPogresne.Size = new System.Drawing.Size(247, 209);
            this.grdPogresne.TabIndex = 18;
            this.grdPogresne.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKonto,
            this.colObjekat,
            this.colInvBroj1,
            this.colNaziv,
            this.colVek,
            this.colNabavnaVr,
            this.colOtpisanaVrPG,
            this.colAmortizacija1,
            this.colAmortizacijaMesec,
            this.colDatumNabavke,
            this.colDatumOtudjenja,
            this.colOtudjenje1,
            this.colSadasnjaVr,
            this.colStopa,
            this.colOsnovica1,
            this.colMeseci});
            this.gridView2.GridControl = this.grdPogresne;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // colKonto
            // 
            this.colKonto.FieldName = "Konto";
            this.colKonto.Name = "colKonto";
            this.colKonto.Visible = true;
            this.colKonto.VisibleIndex = 0;
            // 
            // colObjekat
            // 
            this.colObjekat.FieldName = "Objekat";
            this.colObjekat.Name = "colObjekat";
            this.colObjekat.Visible = true;
            this.colObjekat.VisibleIndex = 1;
            // 
            // colInvBroj1
            // 
            this.colInvBroj1.FieldName = "InvBroj";
            this.colInvBroj1.Name = "colInvBroj1";
            this.colInvBroj1.Visible = true;
            this.colInvBroj1.VisibleIndex = 2;
            // 
            // colNaziv
            // 
            this.colNaziv.FieldName = "Naziv";
            this.colNaziv.Name = "colNaziv";
            this.colNaziv.Visible = true;
            this.colNaziv.VisibleIndex = 3;
            // 
            // colVek
            // 
            this.colVek.FieldName = "Vek";
            this.colVek.Name = "colVek";
            this.colVek.Visible = true;
            this.colVek.VisibleIndex = 4;
            // 
            // colNabavnaVr
            // 
            this.colNabavnaVr.FieldName = "NabavnaVr";
            this.colNabavnaVr.Name = "colNabavnaVr";
            this.colNabavnaVr.Visible = true;
            this.colNabavnaVr.VisibleIndex = 5;
            // 
            // colOtpisanaVrPG
            // 
            this.colOtpisanaVrPG.FieldName = "OtpisanaVrPG";
            this.colOtpisanaVrPG.Name = "colOtpisanaVrPG";
            this.colOtpisanaVrPG.Visible = true;
            this.colOtpisanaVrPG.VisibleIndex = 6;
            // 
            // colAmortizacija1
            // 
            this.colAmortizacija1.FieldName = "Amortizacija";
            this.colAmortizacija1.Name = "colAmortizacija1";
            this.colAmortizacija1.Visible = true;
            this.colAmortizacija1.VisibleIndex = 7;
            // 
            // colAmortizacijaMesec
            // 
            this.colAmortizacijaMesec.FieldName = "AmortizacijaMesec";
            this.colAmortizacijaMesec.Name = "colAmortizacijaMesec";
            this.colAmortizacijaMesec.Visible = true;
            this.colAmortizacijaMesec.VisibleIndex = 8;
            // 
            // colDatumNabavke
            // 
            this.colDatumNabavke.FieldName = "DatumNabavke";
            this.colDatumNabavke.Name = "colDatumNabavke";
            this.colDatumNabavke.Visible = true;
            this.colDatumNabavke.VisibleIndex = 9;
            // 
            // colDatumOtudjenja
            // 
            this.colDatumOtudjenja.FieldName = "DatumOtudjenja";
            this.colDatumOtudjenja.Name = "colDatumOtudjenja";
            this.colDatumOtudjenja.Visible = true;
            this.colDatumOtudjenja.VisibleIndex = 10;
            // 
            // colOtudjenje1
            // 
            this.colOtudjenje1.FieldName = "Otudjenje";
            this.colOtudjenje1.Name = "colOtudjenje1";
            this.colOtudjenje1.Visible = true;
            this.colOtudjenje1.VisibleIndex = 11;
            // 
            // colSadasnjaVr
            // 
            this.colSadasnjaVr.FieldName = "SadasnjaVr";
            this.colSadasnjaVr.Name = "colSadasnjaVr";
            this.colSadasnjaVr.Visible = true;
            this.colSadasnjaVr.VisibleIndex = 12;
            // 
            // colStopa
            // 
            this.colStopa.FieldName = "Stopa";
            this.colStopa.Name = "colStopa";
            this.colStopa.Visible = true;
            this.colStopa.VisibleIndex = 13;
            // 
            // colOsnovica1
            // 
            this.colOsnovica1.FieldName = "Osnovica";
            this.colOsnovica1.Name = "colOsnovica1";
            this.colOsnovica1.Visible = true;
            this.colOsnovica1.VisibleIndex = 14;
            // 
            // colMeseci
            // 
            this.colMeseci.FieldName = "Meseci";
            this.colMeseci.Name = "colMeseci";
            this.colMeseci.Visible = true;
            this.colMeseci.VisibleIndex = 15;
            // 
            // FormAmort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(903, 441);
            this.Controls.Add(this.grdPogresne);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.btnSnimi);
            this.Controls.Add(this.btnExcel);
            this.Controls.Add(this.flexAmort);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblSekundi);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtInvBroj);
            this.Name = "FormAmort";
            this.Text = "FormAmort";
            ((System.ComponentModel.ISupportInitialize)(this.osnBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lAmortBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexAmort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPogresne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
