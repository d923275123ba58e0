    /*
     * Runs a modal partner search dialog: Prikaz fills the grid from a passed-in list or from the
     * repository, shows the form and turns the current grid row into a PartnerViewModel when the
     * dialog ends with OK. The code, name and PIB boxes all restart one shared 500 ms timer, and
     * on its tick the box that has focus decides how the grid is narrowed. Key handlers move focus
     * between the boxes and the grid, while Enter in the grid or the Selektuj button confirms. The
     * new and edit buttons open a partner editor, save through the repository and reload the whole
     * list.
     */
    using C1.Win.C1FlexGrid;
    using CommunityToolkit.Mvvm.Messaging;
    using CyvaRex;
    using Norvovik.ViewModel;
    using VelriTec;
    using VelriTec.Application.Sifarnici.Dto;
    using VelriTec.Repositories;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    namespace Norvovik.View
    {
	    public partial class FormPartneriTrazi : Form
	    {

		    /// <summary>
		    /// Full unfiltered list; filters bind the grid to derived lists, and an empty filter
		    /// box rebinds to this one.
		    /// </summary>
		    SortableBindingList<DobavljacDto> _lista;                
		
		    readonly IPartnerRepository _partnerRepository;		
            /// <summary>
            /// Values passed to Prikaz, shown in the labels and used as the defaults for a new
            /// partner in Unos.
            /// </summary>
            private string _pib;
            private string _naziv;
            /// <summary>
            /// Customer flag from Prikaz, passed to the repository on the first load and reused for
            /// the reload after a save.
            /// </summary>
            private bool _kupci;
            /// <summary>
            /// One timer for all three boxes; which box is focused when it fires decides which
            /// filter runs.
            /// </summary>
            private readonly System.Windows.Forms.Timer _debounceTimer = new System.Windows.Forms.Timer();

            public FormPartneriTrazi()
		    {
			    InitializeComponent();            
                _partnerRepository = Servisi.ServiceProvider.GetRequiredService<IPartnerRepository>();
		    }

            /// <summary>
            /// Attaches the Tick handler, so it must run once per form; Prikaz calls it once,
            /// before ShowDialog.
            /// </summary>
            private void InitializeDebounceTimer()
            {
                _debounceTimer.Interval = 500; // 500 ms debounce interval
                _debounceTimer.Tick += DebounceTimer_Tick;
            }

            private void DebounceTimer_Tick(object sender, EventArgs e)
            {
                // Stopping makes the tick fire once per pause in typing; the next keystroke starts
                // the count again.
                _debounceTimer.Stop();
                // Perform the filtering operation here

                if (txtPartner.Focused)
                {
                    // Case-sensitive prefix match on the code, e.g. "12" keeps "120" and "1203"
                    // but not "012".
                    if (txtPartner.Text.Length > 0)
                    {
                        var lista = _lista.Where(x => x.Partner.StartsWith(txtPartner.Text)).ToList();
                        flex.SetDataBinding(lista, "", true);
                    }
                    else
                    {
                        flex.SetDataBinding(_lista, "", true);

                    }
                }

                if (txtNaziv.Focused)
                {
                    // Checked Filter narrows rows by case-insensitive substring; unchecked, the
                    // bound list is left as it is and the grid's own search is applied instead.
                    if (chkFilter.Checked)
                    {
                        if (txtNaziv.Text.Length > 0)
                        {
                            var lista = _lista.Where(x => x.Naziv.ToUpper().Contains(txtNaziv.Text.ToUpper())).ToList();
                            flex.SetDataBinding(lista, "", true);
                        }
                        else
                        {
                            flex.SetDataBinding(_lista, "", true);
                        }
                    }
                    else
                    {
                        flex.ApplySearch(txtNaziv.Text, SearchHighlightMode.All);
                        // Moves the cursor to the row GetNext(0) returns, but only when it is a
                        // data row above the header row 0.
                        int row = flex.Rows.GetNext(0);
                        if (row > 0)
                        {
                            flex.Row = row;
                        }
                    }
                }

                if (textBoxPib.Focused)
                {
                    if (textBoxPib.Text.Length > 0)
                    {
                        // Rows with a null Pib are dropped first so StartsWith is never called on
                        // null.
                        var lista = _lista.Where(s => s.Pib != null).Where(x => x.Pib.StartsWith(textBoxPib.Text)).ToList();
                        flex.SetDataBinding(lista, "", true);
                    }
                    else
                    {
                        flex.SetDataBinding(_lista, "", true);

                    }
                }
            }

            /// <summary>
            /// Returns a model only when the dialog ends with OK and the current row above 0 holds
            /// a DobavljacDto; every other outcome returns null.
            /// </summary>
            public async Task<PartnerViewModel> Prikaz(IEnumerable<DobavljacDto> dobavljaciLista, string naziv=null, string pib=null, bool kupci=false)
		    {                
                _kupci = kupci;
                // Awaited before ShowDialog so the grid is already bound when the form appears.
                await OtvoriDb(dobavljaciLista, kupci);

                InitializeDebounceTimer();

                _pib = pib ?? "";
			    _naziv = naziv ?? "";

			    lblPib.Text = $"Pib: {_pib}";
			    lblNaziv.Text = $"Naziv: {_naziv}";

			    // Blocks until DialogResult is set by Enter or Escape in the grid, Escape in empty
			    // boxes, Selektuj, or the window closing.
			    ShowDialog();

			    if (flex.Row> 0)
                {
                    if (DialogResult == DialogResult.OK)
			        {
					    DobavljacDto selectedItem = flex.Rows[flex.Row].DataSource as DobavljacDto;

					    if (selectedItem!= null)
                        {
						    return new PartnerViewModel() { 
							    Sifra = selectedItem.Partner, 
							    Naziv = selectedItem.Naziv, 
							    Adresa = selectedItem.Adresa, 
							    Mesto = selectedItem.Mesto, 
							    Pib = selectedItem.Pib, 
							    PdvBroj=selectedItem.PdvBroj,
							    KontoTroska = selectedItem.KontoTroska
						    };
					    }
				    }
			        else
			        {
				        return  null;
			        }
		        }
			    return null;
		    }


        private async Task OtvoriDb(IEnumerable<DobavljacDto> dobavljaciLista, bool kupci = false)
        {
            // A null or empty argument loads from the repository sorted by code; a non-empty one
            // is used in its given order.
            if (dobavljaciLista == null || dobavljaciLista.Count() == 0)
			{                
                var lista = await _partnerRepository.GetDobavljaciAsync(false, kupci);

                if (lista != null)
                {
					_lista = new SortableBindingList<DobavljacDto>(lista.OrderBy(x => x.Partner).ToList());
				}
            }
			else
			{
                _lista = new SortableBindingList<DobavljacDto>(dobavljaciLista);
            }

            flex.SetDataBinding(_lista, "", true);
            // Subscribed here, so the handler is attached once for each call of OtvoriDb.
            flex.AfterFilter += Flex_AfterFilter;
        }

        private void flexKonta_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter only sets OK; Prikaz still checks that a data row is current before building a
            // result.
            if (e.KeyCode == Keys.Return )
			{
				DialogResult = DialogResult.OK;
			}

            if (e.KeyCode == Keys.Escape)
            {
                // Escape in the grid cancels at once, unlike Escape in the text boxes, which needs
                // them all empty.
                DialogResult = DialogResult.Cancel;
            }
		}

       
        private void Naziv_TextChanged(object sender, EventArgs e)
        {
            // Stop then Start restarts the full 500 ms count, e.g. three keys 200 ms apart filter
            // once, 500 ms after the last.
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }

        private void Partner_TextChanged(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }


        private void FormPartneriTrazi_Load(object sender, EventArgs e)
        {

        }

        private void Naziv_KeyUp(object sender, KeyEventArgs e)
		{
            // Enter goes on to the PIB box, Up goes back to the code box, and Down or PageDown
            // (Keys.Next) moves into the grid.
            if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;

				textBoxPib.Focus();
			}

			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				IzlazIzForme();
			}

            if (e.KeyCode == Keys.Up)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
				txtPartner.Focus();
            }

            if (e.KeyCode == Keys.Down || e.KeyCode ==Keys.Next)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                flex.Focus();
            }

        }
		
		private void Partner_KeyUp(object sender, KeyEventArgs e)
		{			
			// Enter moves to the name box; this box has no Up handling.
			if (e.KeyCode == Keys.Return)
			{				
				e.Handled = true;
				e.SuppressKeyPress = true;
				txtNaziv.Focus();
			}

			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				IzlazIzForme();				
			}
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Next)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                flex.Focus();
            }            
        }

        private void TextBoxPib_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the PIB box moves back to the name box rather than on to the grid.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                txtNaziv.Focus();
            }

            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                IzlazIzForme();
            }
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Next)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                flex.Focus();
            }
        }

        private void IzlazIzForme()
		{
			// Escape closes only when all three boxes are empty; with any text present the key
			// does nothing.
			if (txtPartner.Text.Length <= 0 && txtNaziv.Text.Length <= 0 && textBoxPib.Text.Length <= 0)
			{
				DialogResult = DialogResult.Cancel;
			}
		}

		private void ClearFilter()
		{
			txtPartner.Text = "";			
			txtNaziv.Text = "";
            textBoxPib.Text = "";

            txtNaziv.Focus();
			
			flex.ApplySearch("", SearchHighlightMode.All);

            flex.SetDataBinding(_lista, "", true);

        }

        private void TextBoxPib_TextChanged(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }

        private async void btnNovi_Click(object sender, EventArgs e)
        {
            await Unos(true);
        }

        private async void btnIzmena_Click(object sender, EventArgs e)
        {
            await Unos(false);
        }

        /// <summary>
        /// For a new partner the next code comes from the repository and name and PIB start from
        /// the values Prikaz received; for an edit the current row is copied, and with no data row
        /// the method returns without opening anything.
        /// </summary>
        private async Task Unos(bool novi)
        {
            PartnerViewModel model;
            if (novi)
            {
                var sifra = await _partnerRepository.NextSifraPartneraAsync();
                model = new PartnerViewModel()
                {
                    Sifra = sifra,
                    Naziv = _naziv,
                    Mesto = "",
                    Adresa = "",
                    Pib = _pib,
                    KontoTroska = "",
                    PdvBroj = ""
                };
            }
            else
            {
                var dobavljac_ = flex.Row > 0 ? flex.Rows[flex.Row].DataSource as DobavljacDto : null;
                if (dobavljac_ == null)
                {
                    return;
                }
                model = new PartnerViewModel()
                {
                    Sifra = dobavljac_.Partner,
                    Naziv = dobavljac_.Naziv,
                    Adresa = dobavljac_.Adresa,
                    Mesto = dobavljac_.Mesto,
                    Pib = dobavljac_.Pib,
                    KontoTroska = dobavljac_.KontoTroska,
                    PdvBroj = dobavljac_.PdvBroj

                };
            }

            var forma = new FormPartnerLite();

            // The editor's Prikaz is called synchronously; nothing is saved unless it returns a
            // model and its DialogResult is OK.
            var izmijenjen = forma.Prikaz(model);

            if (izmijenjen != null && forma.DialogResult == DialogResult.OK)
            {

                var dobavljac = new DobavljacDto()
                {
                    Partner = izmijenjen.Sifra,
                    Naziv = izmijenjen.Naziv,
                    Mesto = izmijenjen.Mesto,
                    Ulica = izmijenjen.Adresa,
                    Pib = izmijenjen.Pib,
                    KontoTroska = izmijenjen.KontoTroska,
                    PdvBroj = izmijenjen.PdvBroj
                };

                if (novi)
                {
                    // The choice between insert and update follows the button pressed, not whether
                    // the code already exists.
                    await _partnerRepository.InsertDobavljacAsync(dobavljac);
                }
                else
                {
                    await _partnerRepository.UpdateDobavljacAsync(dobavljac);
                }

                // After saving, the whole list is reloaded and sorted by code, which drops any
                // active filter. The reload passes the same customers flag as the first load.
                var dobavljaci = await _partnerRepository.GetDobavljaciAsync(false, _kupci);

                _lista = new SortableBindingList<DobavljacDto>(dobavljaci.OrderBy(x => x.Partner).ToList());
                // The text boxes keep their text after the rebind, so the grid shows the full list
                // until the next filter tick.
                flex.SetDataBinding(_lista, "", true);

            }

        }

        private void Flex_AfterFilter(object sender, EventArgs e)
        {
            // focus on first row if exist
            var grid = sender as C1FlexGrid;

            // Runs after a grid column filter and puts the cursor on the first data row GetNext(0)
            // returns, if any.
            if (grid != null && grid.Rows.Count > 0)
            {
                int row = grid.Rows.GetNext(0);
                if (row > 0)
                {
                    grid.Row = row;
                }
            }

        }

        private void btnSelektuj_Click(object sender, EventArgs e)
        {
            // With no current data row, nothing is selected.
            DobavljacDto selectedItem = flex.Row > 0 ? flex.Rows[flex.Row].DataSource as DobavljacDto : null;

            if (selectedItem != null)
            {
                // Setting DialogResult on the modal form closes it, and Prikaz then builds the
                // result from the same current row.
                DialogResult = DialogResult.OK;
            }
        }
    }

    }
