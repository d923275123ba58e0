/*
 * Podaci radnika za JPR obrazac (jedinstvena prijava na osiguranje): radnici se citaju iz tabele
 * Radnik baze plata (konekcija kao za IOPPD: komandna linija, [PlateBaza] u ini fajlu), a
 * izabrani radnik se prikazuje kroz RadnikViewModel.
 */
using Dapper;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.ViewModels;
using Plate.Obrasci;
using Plate.Obrasci.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Norvovik.View
{
    public partial class FormJpr : Form
    {
        private readonly RadnikViewModel _vm = new RadnikViewModel();
        private List<Radnik> _radnici = new List<Radnik>();
        private string _radnik;

        public FormJpr()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prikazuje JPR podatke radnika sa sifrom radnik, modalno.
        /// </summary>
        public DialogResult PrikazModal(string radnik)
        {
            _radnik = radnik;
            return ShowDialog();
        }

        private void FormJpr_Load(object sender, EventArgs e)
        {
            try
            {
                // Obrazac postavlja konekciju ka bazi plata u Opcije.
                new Plate.Obrasci.SnimiXml.Obrazac();
                using (var con = NorvovikKonekcija.GetOpenConnection(Plate.Obrasci.Opcije.Konekcija))
                {
                    _radnici = con.Query<Radnik>("select Radnik as Sifra, * from Radnik order by Radnik").ToList();
                }
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod čitanja radnika iz baze plata", ex);
            }

            cmbRadnik.DataSource = _radnici;
            cmbRadnik.DisplayMember = "Sifra";
            var izabrani = _radnici.FirstOrDefault(r => r.Sifra == _radnik);
            if (izabrani != null)
                cmbRadnik.SelectedItem = izabrani;
            Prikazi();
        }

        private void cmbRadnik_SelectedIndexChanged(object sender, EventArgs e)
        {
            Prikazi();
        }

        private void Prikazi()
        {
            var radnik = cmbRadnik.SelectedItem as Radnik;
            if (radnik == null) return;
            _vm.Init(radnik);
            lblIme.Text = $"{radnik.Prezime} {radnik.Ime}";
            // Isti objekat se ponovo zadaje, pa se prvo skida da bi mreza procitala nove vrijednosti.
            propertyGrid.SelectedObject = null;
            propertyGrid.SelectedObject = _vm;
        }
    }
}
