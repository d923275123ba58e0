/*
 * Runs the OsnAmortLista calculation for the month typed in textBox1, then shows, saves or exports
 * the result. btnOk_Click builds osLista either from every asset through ObracunAm or from the
 * single asset whose inventory number is typed. It then binds osLista to osnBindingSource, which
 * feeds flexAmort, and the constructor's handler puts the current asset's monthly rows in
 * grdAmortMes. Progress events from ObracunAm drive progressBar1. btnSnimi_Click saves the last
 * osLista, and btnExcel_Click exports flexAmort as displayed.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using VelriTec;

namespace Norvovik.Os
{
    public partial class FormAmort : Form
    {
        /// <summary>
        /// Holds the asset built from a typed inventory number; it is overwritten on each such
        /// calculation.
        /// </summary>
        private OsnAmort OS;
        /// <summary>
        /// The list last bound to the grids, replaced on every calculation; btnSnimi_Click saves
        /// this one.
        /// </summary>
        private OsnAmortLista osLista;
        public FormAmort()
        {
            InitializeComponent();
            // Mono's BindingSource drops the designer's DataMember "LAmort" of lAmortBindingSource, so the
            // monthly rows of the current asset are bound here.
            osnBindingSource.CurrentChanged += (s, e) => grdAmortMes.DataSource = (osnBindingSource.Current as OsnAmort)?.LAmort;
            // The year is fixed once, when the form is built, while the month is read again on
            // every calculation.
            AmortPeriod.Godina = Util.NorvovikSys.GodinaInt;
        }

        private void SumaGrida()
        {
            C1.Win.C1FlexGrid.C1FlexGrid f = flexAmort;

            f.Redraw = false;
            f.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Clear);
            f.Sort(C1.Win.C1FlexGrid.SortFlags.Ascending, 0, 12);
            f.Tree.Column = 0;
            f.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, -1, -1, 6);
            f.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, -1, -1, 7);
            f.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, -1, -1, 8);
            f.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, -1, -1, 9);
            f.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, -1, -1, 12);
            f.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, 0, 1, 6, "Konto {0}");
            f.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, 0, 1, 7);
            f.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, 0, 1, 8);
            f.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, 0, 1, 9);
            f.Subtotal(C1.Win.C1FlexGrid.AggregateEnum.Sum, 0, 1, 12);
            f.Redraw = true;
        }


        private void btnOk_Click(object sender, EventArgs e)
        {

            AmortPeriod.Mesec = int.Parse(textBox1.Text);
            try
            {
                // An empty inventory number calculates every asset; any other text loads just that
                // one asset.
                if (txtInvBroj.Text.Length == 0)
                {
                    System.TimeSpan t1 = new System.TimeSpan(System.DateTime.Now.Ticks);

                    osLista = new OsnAmortLista();
                    // The handler is attached before ObracunAm runs so that its progress events
                    // reach the bar.
                    osLista.progr += new Util.ProgresEventHandler(osLista_progr);
                    osLista.ObracunAm();

                    osnBindingSource.DataSource = osLista;
                    System.TimeSpan t2 = new System.TimeSpan(System.DateTime.Now.Ticks);

                    lblSekundi.Text = t2.Subtract(t1).TotalSeconds.ToString("n2");

                    // Assets left with a null LAmort are gathered into their own list, which
                    // replaces grdPogresne's designer binding; the grid is hidden when no asset is
                    // left in that state.
                    var pogresne = new SortableBindingList<OsnAmort>(osLista.Where(ll => ll.LAmort == null).ToList());
                    if (pogresne.Any())
                    {
                        grdPogresne.DataSource = pogresne;
                        grdPogresne.Visible = true;
                    }
                    else
                    {
                        grdPogresne.Visible = false;
                    }
                }
                else
                {
                    System.TimeSpan t1 = new System.TimeSpan(System.DateTime.Now.Ticks);
                    OS = new OsnAmort(txtInvBroj.Text);
                    osLista = new OsnAmortLista();
                    osLista.Add(OS);
                    osnBindingSource.DataSource = osLista;
                    System.TimeSpan t2 = new System.TimeSpan(System.DateTime.Now.Ticks);
                    // Milliseconds divided by 1000 give seconds with three decimals, so 1234 ms
                    // shows as 1.234.
                    lblSekundi.Text = (t2.Subtract(t1).TotalMilliseconds / 1000).ToString("n3");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }

        private void osLista_progr(object sender, Util.PrenosProgressCancelEventArgs e)
        {
            // When raised off the UI thread, the event is re-posted to the form's thread with the
            // same arguments, because the bar may only be touched there.
            if (this.InvokeRequired)
            {
                Util.ProgresEventHandler l = new Util.ProgresEventHandler(osLista_progr);
                this.BeginInvoke(l, new object[] { sender, e });
                return;
            }

            // Maximum is set before Value because setting a Value above the old Maximum would
            // throw ArgumentOutOfRangeException.
            progressBar1.Maximum = (int)e.Max;
            progressBar1.Value = (int)e.Value;
            if (!progressBar1.Visible)
            {
                progressBar1.Visible = true;
            }
            // Lets the bar repaint while the calculation keeps the UI thread busy.
            Application.DoEvents();

            if (e.Akcija == Util.ProgresAkcija.Zavrsio)
            {
                progressBar1.Visible = false;
            }
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            // IncludeFixedCells keeps the header row, and AsDisplayed writes the formatted text
            // rather than raw values; the file goes to the working directory and is then opened by
            // its shell association.
            flexAmort.SaveExcel("Test.xls",
                C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells | C1.Win.C1FlexGrid.FileFlags.AsDisplayed);
            System.Diagnostics.Process.Start("Test.xls");
        }

        private void btnSnimi_Click(object sender, EventArgs e)
        {
            // Saving does nothing until a calculation has filled osLista.
            if (osLista == null)
            {
                return;
            }

            // A marquee is used because SnimiObracun reports no progress; DoEvents shows the bar
            // before the blocking call starts.
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.Visible = true;
            Application.DoEvents();

            osLista.SnimiObracun();
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.Visible = false;
            Application.DoEvents();
        }
    }
}
