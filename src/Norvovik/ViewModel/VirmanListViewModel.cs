/*
 * Backs a list screen of payment orders (Virman). Once a connection string is supplied, it loads
 * the orders for the date filter and the chosen payer account, newest first, and opens edit or
 * new-order documents through the document manager service. Bulk actions on a selected list are
 * checked for an empty selection and then handed to VirmaniService; these are export to two file
 * formats, marking, changing the payer account and deleting. Single deletes go through the
 * repository instead. PostaviKonekciju must run before any loading, and Refresh rebuilds the list
 * after connecting and after a successful import.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using VelriTec.DapperEx;
using VelriTec.Data;
using VelriTec.Models;
using VelriTec.Models.Virmani;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Linq;

namespace Norvovik.ViewModel
{
    /// <summary>
    /// Virtual properties get change notification from the subclass that ViewModelSource generates,
    /// so instances must come from Create rather than from new.
    /// </summary>
    [POCOViewModel]
    public class VirmanListViewModel
    {
        private readonly IVirmanRepository _virmanRepository;
        private Norvovik.Util.ZiroRacun _selectedZiroRacun;
        [Display(Name = "Račun platioca")]
        public virtual ObservableCollection<Norvovik.Util.ZiroRacun> ZiroRacuni { get; set; }
        public virtual ObservableCollection<Virman> Virmans { get; set; }
        public virtual Virman SelectedVirman { get; set; }
        [Display(Name = "Datum od"), DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:dd.MM.yyyy}"), DataType(DataType.Date)]
        public virtual DateTime OdDatumaFilter { get; set; }
        public virtual string ZiroRacunPlatiocaFilter { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Kept so that EditVirman can pass the same connection string to every edit view model it
        /// opens.
        /// </summary>
        private string _konekcija;
        private readonly VirmaniService _virmaniService;

        /// <summary>
        /// The setter swaps the incoming account for the item in ZiroRacuni with the same Racun, so
        /// the selection is always an item of the bound list, or null when nothing matches. It also
        /// copies the account number into ZiroRacunPlatiocaFilter, which Refresh reads.
        /// </summary>
        public virtual Norvovik.Util.ZiroRacun SelectedZiroRacun
        {
            get => _selectedZiroRacun;
            set
            {
                if (_selectedZiroRacun != value)
                {
                    if (value?.Racun != null)
                        _selectedZiroRacun = ZiroRacuni.FirstOrDefault(r => { return r.Racun == value.Racun; });
                    else
                        _selectedZiroRacun = null;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedZiroRacun)));
                    // A null value or a null Racun resets the filter to an empty string.
                    ZiroRacunPlatiocaFilter = value?.Racun ?? string.Empty;
                }
            }
        }

        public VirmanListViewModel()
        {
            _virmanRepository = Servisi.ServiceProvider.GetRequiredService<IVirmanRepository>();
            _virmaniService = new VirmaniService(_virmanRepository);
            ZiroRacuni = new ObservableCollection<Norvovik.Util.ZiroRacun>(Norvovik.Util.NorvovikSys.FirmaP.GetZiroRacuni());
        }

        public static VirmanListViewModel Create()
        {
            return ViewModelSource.Create(() => new VirmanListViewModel());
        }

        /// <summary>
        /// The null body is overridden by the generated subclass, which returns the service
        /// registered on the view or on one of its parents.
        /// </summary>
        [ServiceProperty(SearchMode = ServiceSearchMode.PreferParents)]
        protected virtual IDocumentManagerService DocumentManagerService { get { return null; } }

        [ServiceProperty(SearchMode = ServiceSearchMode.PreferParents)]
        protected virtual IMessageBoxService MessageBoxService { get { return null; } }

        public void EditVirman(object virmanObject)
        {

            // Arguments that are not a Virman are ignored. The title shows the date as dd.MM.yyyy
            // and the amount with two decimals, so under an English culture 1234.5 becomes
            // 1,234.50.
            if (!(virmanObject is Virman v)) return;
            var doc = DocumentManagerService.CreateDocument("VirmanView", VirmanViewModel.Create(v, _konekcija));
            doc.DestroyOnClose = true;
            doc.Title = string.Format("Izmena virmana - {0:dd.MM.yyyy} {1:n2}", v.Dat_Up, v.Iznos);
            doc.Show();
        }
        public void NewVirman()
        {
            var doc = DocumentManagerService.CreateDocument("VirmanView", VirmanViewModel.Create());
            doc.DestroyOnClose = true;
            doc.Title = "Novi virman";
            doc.Show();
        }
        public void DeleteVirman(object virmanObject)
        {
            if (MessageBoxService.ShowMessage("Da li želite da izbrišete virmana?", "Potvrda", MessageButton.YesNo, MessageIcon.Question) == MessageResult.Yes)
            {
                if (!(virmanObject is Virman v)) return;
                // The order is removed from the database first and then from the bound collection,
                // so the grid updates without a full Refresh.
                _virmanRepository.Delete(v);
                Virmans.Remove(v);
            }
        }
        public void PostaviKonekciju(string konekcija)
        {
            // The repository and the service are opened on the same connection string before
            // Refresh, because Refresh queries the repository.
            _virmanRepository.OtvoriKonekciju(konekcija);
            _virmaniService.OtvoriKonekciju(konekcija);
            _konekcija = konekcija;
            Refresh();
        }

        public void Refresh()
        {
            // A new collection is assigned instead of clearing the old one, so the grid rebinds
            // through the property change.
            Virmans = new ObservableCollection<Virman>();

            // The filter is copied first because assigning SelectedZiroRacun can rewrite
            // ZiroRacunPlatiocaFilter. For example, with filter X and no matching account, the
            // selection becomes null and the filter is reset to an empty string, yet the query
            // still runs with X.
            var zrtmp = ZiroRacunPlatiocaFilter;
            SelectedZiroRacun = ZiroRacuni.FirstOrDefault(r => { return r.Racun == zrtmp; });
            foreach (var item in _virmanRepository.GetVirmaniForDatum(this.OdDatumaFilter, zrtmp).OrderByDescending(v => v.Dat_Up).ToList())
            {
                this.Virmans.Add(item);
            }
        }

        public void ExportOfficeBankingXml(List<Virman> selectedVirmani, string fileName)
        {


            // The export, marking and bulk methods share this guard: a null or empty selection
            // only shows an error box, and nothing is written or changed.
            if (selectedVirmani == null || selectedVirmani.Count == 0)
            {
                MessageBoxService.ShowMessage("Nema selektovanih virmana za eksport.", "Greška", MessageButton.OK, MessageIcon.Error);
                return;
            }

            _virmaniService.IzveziNalogeOfficeBankingXml(selectedVirmani, fileName);
        }

        public void ExportZaHipotekarnuBanku(List<Virman> selectedVirmani, string fileName)
        {

            if (selectedVirmani == null || selectedVirmani.Count == 0)
            {
                MessageBoxService.ShowMessage("Nema selektovanih virmana za eksport.", "Greška", MessageButton.OK, MessageIcon.Error);
                return;
            }
            _virmaniService.IzveziNalogeZaHbTekstualniFormat(selectedVirmani, fileName);
        }

        public void MarkirajNaloge(List<Virman> selectedVirmani, bool ok)
        {

            if (selectedVirmani == null || selectedVirmani.Count == 0)
            {
                MessageBoxService.ShowMessage("Nema selektovanih virmana za markiranje.", "Greška", MessageButton.OK, MessageIcon.Error);
                return;
            }

            _virmaniService.MarkirajNaloge(selectedVirmani, ok);
        }

        public void UveziNalogeIzEmonXmlFajla(string fileName)
        {
            try
            {
                // The count reported by the service decides the outcome. Zero imported orders is
                // shown as an error, and the list is refreshed only when at least one order
                // arrived.
                _virmaniService.UveziNalogeIzEmonXmlFajla(fileName, out int brojNaloga);
                if (brojNaloga > 0)
                {
                    MessageBoxService.ShowMessage($"Uspešno uvezeno {brojNaloga} naloga.", "Uvoz uspešan", MessageButton.OK, MessageIcon.Information);
                    Refresh();
                }
                else
                    MessageBoxService.ShowMessage($"Došlo je do greške prilikom uvoza.", "Greška", MessageButton.OK, MessageIcon.Error);
            }
            catch (Exception ex)
            {
                // Exceptions from the import are shown with their message instead of being passed
                // to the caller.
                MessageBoxService.ShowMessage($"Došlo je do greške prilikom uvoza podataka. {ex.Message}", "Greška", MessageButton.OK, MessageIcon.Error);
            }
        }


        internal void PromeniRacunPlatioca(List<Virman> selectedVirmani, string noviRacunPlatioca)
        {
            if (selectedVirmani == null || selectedVirmani.Count == 0)
            {
                MessageBoxService.ShowMessage("Nema selektovanih virmana za promenu računa platioca.", "Greška", MessageButton.OK, MessageIcon.Error);
                return;
            }

            _virmaniService.PromeniRacunPlatioca(selectedVirmani, noviRacunPlatioca);
        }

        internal void BrisiNaloge(List<Virman> selectedVirmani)
        {
            if (selectedVirmani == null || selectedVirmani.Count == 0)
            {
                MessageBoxService.ShowMessage("Nema selektovanih virmana za brisanje.", "Greška", MessageButton.OK, MessageIcon.Error);
                return;
            }

            // Virmans is not changed here, so the grid keeps the deleted rows until the next
            // Refresh.
            _virmaniService.BrisiNaloge(selectedVirmani);
        }
    }

}
