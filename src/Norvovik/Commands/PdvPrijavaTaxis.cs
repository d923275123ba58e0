/*
 * Builds a VAT return XML for one bookkeeping code, year and month from the PdvObr table and saves
 * it where the user chooses. The constructor does the whole job and starts with the licence check.
 * For years from 2025 on, Import loads the row into PR_PDV_2025 and SnimiXml writes it through the
 * IRMS save form. For earlier years, ImportPre2025 loads a PortalVatReturn and SnimiXmlPre2025
 * writes it through a standard save dialog. A failed licence check or a missing PdvObr row ends
 * construction with an exception.
 */
using System;
using System.IO;
using System.Linq;
using Dapper;
using Norvovik.Taxis.Obrasci;
using Norvovik.Taxis.Obrasci.Irms;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.Util.Provera;
using Norvovik.Util.Sql;
using Norvovik.View;

namespace Norvovik.Commands
{
    public class PdvPrijavaTaxis: ITaxis 
    {
        /// <summary>
        /// _knj and _nazivFirme feed the default file name, and _nazivFirme is also shown in the
        /// IRMS save form.
        /// </summary>
        private readonly string _knj;
        private readonly string _nazivFirme;
        private string _godina;
        public string Godina 
        {
            get
            {
                return _godina;
            }
            set
            {
                _godina = value;  
            }
        }
        /// <summary>
        /// Set by Import from the PdvObr row and passed to the IRMS save form; the pre-2025 path
        /// never assigns it.
        /// </summary>
        private string _pib;
        public string Pib 
        {
            get
            {
                return _pib;
            }
            set
            {
                _pib = value;  
            }
        }
        private string _mesec;
        public string Mesec 
        {
            get
            {
                return _mesec;
            }
            set  
            {
                _mesec = value;   
            }
        }
        /// <summary>
        /// Captured once in the constructor, and every import method opens its connection with it;
        /// the parameterless constructor never assigns it.
        /// </summary>
        private string _constring;

        /// <summary>
        /// ProveraLicence replaces this with the reason for the first failed rule, and the
        /// constructor throws it.
        /// </summary>
        private string _errorMessage="Greška";

        /// <summary>
        /// Leaves every field unassigned, including the connection string, year and month, and runs
        /// no import or save step.
        /// </summary>
        public PdvPrijavaTaxis()
        {

        }

        public PdvPrijavaTaxis(string knj, string godina, string mesec, string nazivFirme)
        {
            _knj = knj;
            _nazivFirme = nazivFirme;
            Godina = godina;
            // int.Parse throws FormatException for a non-numeric year before the licence check.
            // The parsed value only picks the layout: 2025 takes the new one and 2024 the old one.
            int cGodina = int.Parse(godina);
            Mesec = mesec;

            _constring = NorvovikKonekcija.GetConString();

            if (!ProveraLicence())
            {
                throw new Exception(_errorMessage);
            }
            
            My.ProveriNovuVerzijuUpdateServisAsync("PdvPrijavaTaxis");
            if (cGodina >= 2025)
            {
                if (Import() == false)
                {
                    throw new Exception("Ne postoji obračun za export");
                }

                // SnimiXml's result is not checked, so a cancelled form or a write error that
                // SnimiXml already showed still ends construction normally.
                SnimiXml();
            }
            else
            {
                if (ImportPre2025() == false)
                {
                    throw new Exception("Ne postoji obračun za export");
                }

                // Same as the 2025 branch: a cancelled dialog or a shown write error does not
                // throw from the constructor.
                SnimiXmlPre2025();
            }
        }

        /// <summary>
        /// Returns false and sets _errorMessage for the first failed rule. A trial copy only needs
        /// its trial not to have expired; a non-trial copy must be active or still within its
        /// trial, and must hold both the VelriTec and the Ioppd flags.
        /// </summary>
        private bool ProveraLicence()
        {
            try
            {
                var pv = new ProveriVb();
                if (!pv.Postoji)
                {
                    _errorMessage = "Program VelriTec nije pravilno registrovan i aktiviran, molim Vas registrujte program ";
                    return false;
                }
                if (!pv.Probna)
                {
                    if (!pv.Aktivan && pv.ProbnaIstekla)
                    {
                        _errorMessage = "Program nije aktiviran, molim Vas registrujte program ";
                        return false;
                    }

                    if (!pv.VelriTec)
                    {
                        _errorMessage = "Vaša licenca ne omogućava korišćenje programa VelriTec, molim Vas nabavite licencu za VelriTec ";
                        return false;
                    }

                    if (!pv.Ioppd)
                    {
                        _errorMessage = "Vaša licenca ne omogućava korišćenje slanje PDV obrasca, molim Vas nabavite licencu za PDV obrasce";
                        return false;
                    }
                }
                else
                {
                    if (pv.ProbnaIstekla)
                    {
                        _errorMessage = "Program nije aktiviran, molim Vas registrujte program ";
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised during the licence check becomes a failed check that
                // carries that exception's message.
                _errorMessage = "Greška kod provere licence: " + ex.Message;
                return false;
            }


            return true;
        }



        public PortalVatReturn ObrazacPortalVatReturn { get; set; }
        public PortalVatReturn2025 ObrazacPortalVatReturn2025 { get; set; }
        public PR_PDV_2025 PrPdv2025 { get; set; }
        public string ImeFajla { get; set; }

        /// <summary>
        /// Reads the first PdvObr row for Godina and Mesec into PR_PDV_2025 using the 2025
        /// numbering. That numbering adds Polje10_15, PoljeEl, Polje13_15 and the electronic input
        /// and output columns, and it shifts later numbers, so Polje23 maps to Iznos29 here but to
        /// Iznos25 in the pre-2025 query.
        /// </summary>
        public bool Import()
        {
            PrPdv2025 = null;

            using (var conn = NorvovikKonekcija.GetOpenConnection(_constring))
            {
                // Access needs CLNG and CCur to make Godina, Mesec and the two rates numeric;
                // other providers get the same from multiplying by 1 and from decimal literals.
                var sql = NorvovikKonekcija.ConTip == TipKonekcije.Access
                    ? @"select ID, PIB, CLNG(Godina) as Godina, CLNG(Mesec) as Mjesec, Firma as Naziv, SifraDelatnosti as SifraDjelatnosti, Adresa, Telefon, OvlRadnik as OvlascenoLicePrezimeIme, PIBRadnika as OvlascenoLicePIB, TelRadnika as KontaktTelefon, RegBroj as PdvRegistracioniBroj,  Polje10 as Iznos10, Polje10_15 as Iznos11, Polje10_7 as Iznos12, Polje11 as Iznos13, Polje12 as Iznos14, PoljeEl as Iznos15, Polje13 as Iznos16, Polje13_15 as Iznos17, Polje13_7 as Iznos18, Polje14 as Iznos19, Polje15 as Iznos20, Polje16_I as Iznos21A, Polje16 as Iznos21B, Polje17 as Iznos22, PoljeEl_Izlazni as Iznos23A, PoljeEl_Ulazni as Iznos23B, Polje18 as Iznos24, Polje19 as Iznos25, Polje20 as Iznos26, Polje21 as Iznos27, Polje22 as Iznos28, Polje23 as Iznos29, CCur(21) as ProcenatOpsteStope, CCur(7) as ProcenatPosebneStope from PdvObr Where Godina = @God and Mesec = @Mes "
                    : @"select ID, PIB, Godina * 1 as Godina, Mesec * 1 as Mjesec, Firma as Naziv, SifraDelatnosti as SifraDjelatnosti, Adresa, Telefon, OvlRadnik as OvlascenoLicePrezimeIme, PIBRadnika as OvlascenoLicePIB, TelRadnika as KontaktTelefon, RegBroj as PdvRegistracioniBroj,  Polje10 as Iznos10, Polje10_15 as Iznos11, Polje10_7 as Iznos12, Polje11 as Iznos13, Polje12 as Iznos14, PoljeEl as Iznos15, Polje13 as Iznos16, Polje13_15 as Iznos17, Polje13_7 as Iznos18, Polje14 as Iznos19, Polje15 as Iznos20, Polje16_I as Iznos21A, Polje16 as Iznos21B, Polje17 as Iznos22, PoljeEl_Izlazni as Iznos23A, PoljeEl_Ulazni as Iznos23B, Polje18 as Iznos24, Polje19 as Iznos25, Polje20 as Iznos26, Polje21 as Iznos27, Polje22 as Iznos28, Polje23 as Iznos29, 21.0 as ProcenatOpsteStope, 7.0 as ProcenatPosebneStope from PdvObr Where Godina = @God and Mesec = @Mes ";
                var proba = conn.Query<PR_PDV_2025>(sql, new { God = Godina, Mes = Mesec }).FirstOrDefault();
                if (proba != null)
                {
                    // The Specified flags are set only for positive values, so a zero month or
                    // year stays unmarked.
                    if (proba.Mjesec > 0)
                    {
                        proba.MjesecSpecified = true;
                    }
                    if (proba.Godina > 0)
                    {
                        proba.GodinaSpecified = true;
                    }
                    // ZaokruziIznose runs before the object is stored, so SnimiXml serializes what
                    // it leaves.
                    proba.ZaokruziIznose();
                    PrPdv2025 = proba;
                    // The row's PIB replaces any earlier value, so the save form shows this
                    // return's taxpayer number.
                    _pib = proba.PIB;
                }
            }

            return PrPdv2025 != null;

        }

        /// <summary>
        /// Loads the same 2025 row into PortalVatReturn2025 instead. It replaces each zero rate
        /// with a default (21 general, 7 special, 15 new, 8 flat-rate compensation) and marks all
        /// four rates as specified. The constructor does not call it.
        /// </summary>
        public bool ImportPrPdv()
        {
            ObrazacPortalVatReturn2025 = null;
            using (var conn = NorvovikKonekcija.GetOpenConnection(_constring))
            {
                var sql = NorvovikKonekcija.ConTip == TipKonekcije.Access
                    ? @"select ID, PIB, CLNG(Godina) as Godina, CLNG(Mesec) as Mjesec, Firma as Naziv, SifraDelatnosti as SifraDjelatnosti, Adresa, Telefon, OvlRadnik as OvlascenoLicePrezimeIme, PIBRadnika as OvlascenoLicePIB, TelRadnika as KontaktTelefon, RegBroj as PdvRegistracioniBroj,  Polje10 as Iznos10, Polje10_15 as Iznos11, Polje10_7 as Iznos12, Polje11 as Iznos13, Polje12 as Iznos14, PoljeEl as Iznos15, Polje13 as Iznos16, Polje13_15 as Iznos17, Polje13_7 as Iznos18, Polje14 as Iznos19, Polje15 as Iznos20, Polje16_I as Iznos21A, Polje16 as Iznos21B, Polje17 as Iznos22, PoljeEl_Izlazni as Iznos23A, PoljeEl_Ulazni as Iznos23B, Polje18 as Iznos24, Polje19 as Iznos25, Polje20 as Iznos26, Polje21 as Iznos27, Polje22 as Iznos28, Polje23 as Iznos29, CCur(21) as ProcenatOpsteStope, CCur(7) as ProcenatPosebneStope from PdvObr Where Godina = @God and Mesec = @Mes "
                    : @"select ID, PIB, Godina * 1 as Godina, Mesec * 1 as Mjesec, Firma as Naziv, SifraDelatnosti as SifraDjelatnosti, Adresa, Telefon, OvlRadnik as OvlascenoLicePrezimeIme, PIBRadnika as OvlascenoLicePIB, TelRadnika as KontaktTelefon, RegBroj as PdvRegistracioniBroj,  Polje10 as Iznos10, Polje10_15 as Iznos11, Polje10_7 as Iznos12, Polje11 as Iznos13, Polje12 as Iznos14, PoljeEl as Iznos15, Polje13 as Iznos16, Polje13_15 as Iznos17, Polje13_7 as Iznos18, Polje14 as Iznos19, Polje15 as Iznos20, Polje16_I as Iznos21A, Polje16 as Iznos21B, Polje17 as Iznos22, PoljeEl_Izlazni as Iznos23A, PoljeEl_Ulazni as Iznos23B, Polje18 as Iznos24, Polje19 as Iznos25, Polje20 as Iznos26, Polje21 as Iznos27, Polje22 as Iznos28, Polje23 as Iznos29, 21.0 as ProcenatOpsteStope, 7.0 as ProcenatPosebneStope from PdvObr Where Godina = @God and Mesec = @Mes ";
                var proba = conn.Query<PortalVatReturn2025>(sql, new { God = Godina, Mes = Mesec }).FirstOrDefault();
                if (proba != null)
                {
                    if ( proba.ProcenatOpsteStope == 0)
                    {
                        proba.ProcenatOpsteStope = 21;
                    }
                    proba.ProcenatOpsteStopeSpecified = true;
                    if (proba.ProcenatPosebneStope == 0)
                    {
                        proba.ProcenatPosebneStope = 7;
                    }
                    proba.ProcenatPosebneStopeSpecified = true;
                    if (proba.ProcenatNoveStope == 0)
                    {
                        proba.ProcenatNoveStope = 15;
                    }
                    proba.ProcenatNoveStopeSpecified = true;
                    if (proba.ProcenatPausalneNadoknade == 0)
                    {
                        proba.ProcenatPausalneNadoknade = 8;
                    }
                    proba.ProcenatPausalneNadoknadeSpecified = true;
                    ObrazacPortalVatReturn2025 = proba;
                }
            }

            return ObrazacPortalVatReturn2025 != null;
        }
        public bool ImportPre2025()
        {
            ObrazacPortalVatReturn = null;
            using (var conn = NorvovikKonekcija.GetOpenConnection(_constring))
            {
                var sql = NorvovikKonekcija.ConTip == TipKonekcije.Access
                    ? @"select ID, PIB, CLNG(Godina) as Godina, CLNG(Mesec) as Mjesec, Firma as Naziv, SifraDelatnosti as SifraDjelatnosti, Adresa, Telefon, OvlRadnik as OvlascenoLicePrezimeIme, PIBRadnika as OvlascenoLicePIB, TelRadnika as KontaktTelefon, RegBroj as PdvRegistracioniBroj,  Polje10 as Iznos10, Polje10_7 as Iznos11, Polje11 as Iznos12, Polje12 as Iznos13, Polje13 as Iznos14,  Polje13_7 as Iznos15, Polje14 as Iznos16, Polje15 as Iznos17, Polje16_I as Iznos18A, Polje16 as Iznos18B, Polje17 as Iznos19, Polje18 as Iznos20, Polje19 as Iznos21, Polje20 as Iznos22, Polje21 as Iznos23, Polje22 as Iznos24, Polje23 as Iznos25, CCur(21) as ProcenatOpsteStope, CCur(7) as ProcenatPosebneStope from PdvObr Where Godina = @God and Mesec = @Mes "
                    : @"select ID, PIB, Godina * 1 as Godina, Mesec * 1 as Mjesec, Firma as Naziv, SifraDelatnosti as SifraDjelatnosti, Adresa, Telefon, OvlRadnik as OvlascenoLicePrezimeIme, PIBRadnika as OvlascenoLicePIB, TelRadnika as KontaktTelefon, RegBroj as PdvRegistracioniBroj,  Polje10 as Iznos10, Polje10_7 as Iznos11, Polje11 as Iznos12, Polje12 as Iznos13, Polje13 as Iznos14,  Polje13_7 as Iznos15, Polje14 as Iznos16, Polje15 as Iznos17, Polje16_I as Iznos18A, Polje16 as Iznos18B, Polje17 as Iznos19, Polje18 as Iznos20, Polje19 as Iznos21, Polje20 as Iznos22, Polje21 as Iznos23, Polje22 as Iznos24, Polje23 as Iznos25, 21.0 as ProcenatOpsteStope, 7.0 as ProcenatPosebneStope from PdvObr Where Godina = @God and Mesec = @Mes ";
                // SingleOrDefault throws when more than one PdvObr row matches the year and month,
                // whereas Import simply takes the first.
                var proba = conn.Query<PortalVatReturn>(sql, new { God = Godina, Mes = Mesec }).SingleOrDefault();
                if (proba != null)
                {
                    // The zero fallbacks 21 and 7 match the constants the query itself selects.
                    if (proba.ProcenatOpsteStope == 0)
                    {
                        proba.ProcenatOpsteStope = 21;
                    }
                    if (proba.ProcenatPosebneStope == 0)
                    {
                        proba.ProcenatPosebneStope = 7;
                    }
                    ObrazacPortalVatReturn = proba;
                }
            }

            return ObrazacPortalVatReturn != null;
        }
        /// <summary>
        /// Serializes PrPdv2025, so Import must have succeeded first. The default folder is
        /// Desktop\Obrasci\PdvPrijave, created level by level. Firm Alfa, code 01, year 2025 and
        /// month 3 give Alfa_01_2025_3_PdvPrijava2025irms.xml, unless ImeFajla is set.
        /// </summary>
        public bool SnimiXml()
        {
            try
            {
                string folderName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Obrasci");
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }

                folderName = Path.Combine(folderName, "PdvPrijave");
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }

                var izlaz = NorvovikStr.FileNameClear(_nazivFirme);

                izlaz = izlaz.TrimStart().TrimEnd();
                string fileName = ImeFajla ?? $"{izlaz}_{_knj}_{Godina}_{Mesec}_PdvPrijava2025irms.xml";
                
                // The clipboard option starts from the KopirajPrijaveClipboard setting. The form
                // returns the final path and whether to write the file and copy to the clipboard,
                // and any result other than OK returns false without writing.
                FormSnimiIrmsPrijavu formIrms = new FormSnimiIrmsPrijavu();
                var kopir = Norvovik.Properties.Settings.Default.KopirajPrijaveClipboard;
                
                formIrms.Prikaz(folderName, fileName, TipPoreskePrijave.PdvObrazac,kopir, Mesec.ToString(), Godina.ToString(), _pib, _nazivFirme);
                if (formIrms.DialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    formIrms.Dispose();
                    return false;
                }
                fileName = formIrms.FileName;
                kopir = formIrms.KopirajUClipboard;
                bool snimaj = formIrms.SnimanjeuXml;
                formIrms.Dispose();

                // The StreamWriter is opened only when snimaj is true, so choosing clipboard-only
                // leaves the file at the chosen path untouched.
                using (var writer = snimaj ? new StreamWriter(fileName) : null)
                {
                    // The XML text is made without an XML declaration, and the same text goes to
                    // the file and to the clipboard.
                    var xmlIrms = PrPdv2025.SerializeWithoutDeclaration();
                    if (snimaj)
                    {
                        writer.Write(xmlIrms);
                    }
                    if (kopir)
                    {
                        System.Windows.Forms.Clipboard.SetText(xmlIrms);
                    }

                    writer?.Close();
                    writer?.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors from folder creation, the form, serialization, writing or the clipboard
                // are shown to the user and returned as false instead of thrown.
                MsgBox.Greska("Greška kod snimanja obrazaca u xml: ", ex);
                return false;
            }
        }

        /// <summary>
        /// Counterpart for years before 2025: it needs ImportPre2025 to have filled
        /// ObrazacPortalVatReturn. The default name has no 2025irms suffix, the path comes from a
        /// standard save dialog, and XmlSerializer writes the file with an XML declaration.
        /// </summary>
        public bool SnimiXmlPre2025()
        {
            try
            {
                string folderName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Obrasci");
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }

                folderName = Path.Combine(folderName, "PdvPrijave");
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }

                var izlaz = NorvovikStr.FileNameClear(_nazivFirme);

                izlaz = izlaz.TrimStart().TrimEnd();
                string fileName = ImeFajla ?? $"{izlaz}_{_knj}_{Godina}_{Mesec}_PdvPrijava.xml";

                var dlg = new System.Windows.Forms.SaveFileDialog()
                {
                    Filter = "XML fajl (*.xml)|*.xml|Svi Fajlovi (*.*)|*.* ",
                    FileName = fileName,
                    InitialDirectory = folderName
                };

                // Cancel or an empty file name returns false; StreamWriter below overwrites the
                // chosen file if it already exists.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel ||
                    string.IsNullOrEmpty(dlg.FileName))
                {
                    dlg.Dispose();
                    return false;
                }
                fileName = dlg.FileName;
                dlg.Dispose();
                
                
                // The serializer is built for the runtime type of ObrazacPortalVatReturn, so a
                // null return throws here and ends in the catch below.
                var ser = new System.Xml.Serialization.XmlSerializer(ObrazacPortalVatReturn.GetType());
                
                using (var writer = new StreamWriter(fileName))
                {

                    ser.Serialize(writer, ObrazacPortalVatReturn);
                    writer.Close();
                    writer.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod snimanja obrazaca u xml: ", ex);
                return false;
            }
        }
    }
}
