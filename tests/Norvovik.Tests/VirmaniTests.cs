/*
 * Drives payment orders end to end against the book database: orders are created and saved through
 * VirmanViewModel, found again through the list view model filtered from the book year's first
 * day, edited and re-read. The checks cover the save rules on payee account, payee name and
 * amount, and an export round trip in which orders written to XML are imported back as new rows by
 * VirmaniService. They also cover a fixed-width text export whose columns are checked by position.
 * Each test uses its own payee name, since the import adds a second order under its name and
 * Single elsewhere would fail.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Norvovik.Util;
using Norvovik.ViewModel;
using VelriTec.Data;
using VelriTec.Models;
using Xunit;

namespace Norvovik.Tests
{
    // Payment orders (/VIRMANI): the list and the order view models over the book DB's Virman table.
    [Collection("Program")]
    public class VirmaniTests
    {
        /// <summary>
        /// The parameter makes xUnit build the shared Okruzenje fixture of the Program collection
        /// before these tests run; the body uses nothing of it.
        /// </summary>
        public VirmaniTests(Okruzenje okruzenje) { }

        static VirmanListViewModel Lista()
        {
            var lista = VirmanListViewModel.Create();
            // The date filter starts at 1 January of the current book year, so orders saved during
            // this run fall inside the listed range.
            lista.OdDatumaFilter = new DateTime(NorvovikSys.GodinaInt, 1, 1);
            lista.PostaviKonekciju(NorvovikKonekcija.ConString);
            return lista;
        }

        static void NoviNalog(string primalac, decimal iznos)
        {
            // Fills the payee account, name and amount that CanSave requires, plus both places;
            // SaveAndClose must assign a positive Id, which the assertion uses to confirm the row
            // was written.
            var nalog = VirmanViewModel.Create();
            nalog.ZiroRacunPlatioca = "510-0000000012345-67";
            nalog.ZiroRacunPrimaoca = "530-0000000098765-43";
            nalog.NazivPrimaoca = primalac;
            nalog.MestoPrimaoca = "Nikšić";
            nalog.Iznos = iznos;
            nalog.SaveAndClose();
            Assert.True(nalog.Id > 0);
        }

        [Fact]
        public void A_new_order_is_listed_and_an_edited_order_is_saved_and_listed_again()
        {
            NoviNalog("Dobavljač Lista d.o.o.", 150.25m);

            var lista = Lista();
            var v = lista.Virmans.Single(x => x.NazivPrimaoca == "Dobavljač Lista d.o.o.");
            Assert.Equal(150.25m, v.Iznos);

            // Opens the listed order for editing over the given connection; Save keeps the view
            // model open, and lista.Refresh re-reads the table so the new amount and description
            // show.
            var izmjena = VirmanViewModel.Create(v, NorvovikKonekcija.ConString);
            Assert.Equal("Nikšić", izmjena.MestoPrimaoca);
            izmjena.Iznos = 175m;
            izmjena.Opis = "Po računu 7/2025";
            izmjena.Save();

            lista.Refresh();
            v = lista.Virmans.Single(x => x.NazivPrimaoca == "Dobavljač Lista d.o.o.");
            Assert.Equal(175m, v.Iznos);
            Assert.Equal("Po računu 7/2025", v.OpisPlacanja);
            // Opening and saving keeps each place in its own column.
            Assert.Equal("Nikšić", v.Mest1);
            Assert.Equal(NorvovikSys.FirmaP.Mesto, v.Mesto);
        }

        [Fact]
        public void An_order_without_payee_account_name_or_amount_cannot_be_saved()
        {
            var nalog = VirmanViewModel.Create();
            nalog.ZiroRacunPlatioca = "510-0000000012345-67";
            nalog.NazivPrimaoca = "Primalac";
            nalog.Iznos = 10m;
            Assert.False(nalog.CanSave());

            // The payee account is trimmed as it is typed.
            nalog.ZiroRacunPrimaoca = "  530-0000000098765-43 ";
            Assert.Equal("530-0000000098765-43", nalog.ZiroRacunPrimaoca);
            Assert.True(nalog.CanSaveAndClose());

            // A payee account that is too short, a zero amount and a whitespace-only name each
            // make CanSave false on their own, the other fields being valid at each step.
            nalog.ZiroRacunPrimaoca = "530-12";
            Assert.False(nalog.CanSave());
            nalog.ZiroRacunPrimaoca = "530-0000000098765-43";
            nalog.Iznos = 0m;
            Assert.False(nalog.CanSave());
            nalog.Iznos = 10m;
            nalog.NazivPrimaoca = " ";
            Assert.False(nalog.CanSave());
        }

        [Fact]
        public void Exported_orders_are_read_back_from_the_xml_and_written_to_the_bank_text_file()
        {
            NoviNalog("Izvoz Test d.o.o.", 1234.5m);
            var lista = Lista();
            var izabrani = lista.Virmans.Where(x => x.NazivPrimaoca == "Izvoz Test d.o.o.").ToList();
            Assert.Single(izabrani);

            var xml = Path.GetTempFileName();
            var txt = Path.GetTempFileName();
            try
            {
                lista.ExportOfficeBankingXml(izabrani, xml);
                var servis = new VirmaniService(Servisi.ServiceProvider.GetRequiredService<IVirmanRepository>());
                servis.OtvoriKonekciju(NorvovikKonekcija.ConString);
                // Importing the file just exported reports one order read and inserts it as a new
                // row, so after Refresh the list holds two orders with the same payee, amount and
                // account.
                servis.UveziNalogeIzEmonXmlFajla(xml, out int broj);
                Assert.Equal(1, broj);
                lista.Refresh();
                var uvezeni = lista.Virmans.Where(x => x.NazivPrimaoca == "Izvoz Test d.o.o.").ToList();
                Assert.Equal(2, uvezeni.Count);
                Assert.All(uvezeni, x => Assert.Equal(1234.5m, x.Iznos));
                Assert.All(uvezeni, x => Assert.Equal("530-0000000098765-43", x.Ziro));

                lista.ExportZaHipotekarnuBanku(izabrani, txt);
                // Each exported order is one line read as code page 1250: payer and payee accounts
                // without dashes in 18 characters each (510-0000000012345-67 becomes
                // 510000000001234567), the payee name padded to 35, and at offset 81 the amount in
                // hundredths zero-filled to 13 digits, 1234.5 giving 0000000123450.
                var red = File.ReadAllLines(txt, Encoding.GetEncoding(1250)).Single();
                Assert.Equal("510000000001234567", red.Substring(0, 18));
                Assert.Equal("530000000009876543", red.Substring(18, 18));
                Assert.Equal("Izvoz Test d.o.o.".PadRight(35), red.Substring(36, 35));
                Assert.Equal("0000000123450", red.Substring(81, 13));
            }
            finally
            {
                File.Delete(xml);
                File.Delete(txt);
            }
        }
    }
}
