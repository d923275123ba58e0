/*
 * Builds and saves a yearly PD return. The constructor loads or creates the BilansZaglavlje for
 * the current year and fills Prijava from it, using company data as a fallback; the report header
 * then overrides the signatory and the period. ProcitajDefiniciju loads the year's row definitions
 * from XML into PdObrazac and overlays amounts stored in the database, including the PG amounts
 * kept directly on Prijava. PripremiPd copies row amounts onto Prijava properties by reflection,
 * Snimi writes the rows and PG amounts back through TaxisContext, and the SnimiXml methods
 * serialize Prijava to a file. PdObrazac starts empty and the Pd2018 and Pd2023 flags start false,
 * so the other methods' results depend on ProcitajDefiniciju having run first.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Norvovik.Taxis.DataAccess;
using Norvovik.Taxis.Model;
using Norvovik.Taxis.Obrasci;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.Util.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml.Serialization;

namespace Norvovik.ViewModel
{
    public class PdPrijavaVm
    {
        /// <summary>
        /// The return being assembled: the constructor sets it, ProcitajDefiniciju adds stored
        /// 049a–c and PG amounts, and PripremiPd adds the amounts derived from the rows.
        /// </summary>
        public IPortalCitReturn2023 Prijava { get; set; }

        private List<StavkaIzvestaja> _pdObrazac;
        /// <summary>
        /// Rebuilt on every PripremiPd call, mapping Prijava property names such as "Iznos36" to
        /// row amounts.
        /// </summary>
        private Dictionary<String, decimal> iznosiDictionary;

        /// <summary>
        /// Header for the current year. Its Godina decides which definition file is used and which
        /// of Pd2018 and Pd2023 gets set.
        /// </summary>
        public BilansZaglavlje Zaglavlje { get; set; }

        public PdPrijavaVm()
        {
            iznosiDictionary = new Dictionary<string, decimal>();
            PdObrazac = new List<StavkaIzvestaja>();
            if (string.IsNullOrEmpty(NorvovikSys.conString))
            {
                var god = NorvovikSys.GetKnjGodina();
                var con = NorvovikKonekcija.ConString;
            }
            TaxisContext.Inic(NorvovikSys.conString);
            var zaGodinu = NorvovikSys.GodinaInt;
            // If no header exists for the year, a new one is created and the object returned by
            // GetBilansZaglavlje is kept as the header.
            Zaglavlje = TaxisContext.BilansZaglavljes.FirstOrDefault(z => z.Godina == zaGodinu);
            if (Zaglavlje==null)
            {
                Zaglavlje = new BilansZaglavlje(NorvovikSys.GodinaInt);
                Zaglavlje = TaxisContext.GetBilansZaglavlje(Zaglavlje);
            }
            FirmaPodaci d = NorvovikSys.FirmaP;
            // Pd2018 is still false here, because only ProcitajDefiniciju and PripremiPd set it.
            // Both branches build the same PortalCitReturn2023 from the header, falling back to
            // FirmaPodaci wherever a header field is null.
            if (Pd2018)
            {
                this.Prijava = new PortalCitReturn2023()
                {
                    Adresa = Zaglavlje.Adresa ?? d.Adresa,
                    Godina = Zaglavlje.Godina,
                    Od = Zaglavlje.DatumOd,
                    Do = Zaglavlje.DatumDo,
                    PIB = Zaglavlje.MaticniBroj ?? d.Pib,
                    Naziv = Zaglavlje.NazivObveznika ?? d.Naziv,
                    Telefon = Zaglavlje.Telefon ?? d.Telefon,
                    OvlascenoLicePIB = Zaglavlje.OdgovornoLiceJmbg,
                    OvlascenoLicePrezimeIme = Zaglavlje.OdgovornoLicePrezimeIme ?? d.Direktor,
                    KontaktEmail = Zaglavlje.KontaktEmail ?? d.Email,
                    KontaktTelefon = Zaglavlje.KontaktTelefon,
                    Rezident = Zaglavlje.Rezident, Izmijenjena = Zaglavlje.Izmijenjena
                };
            }
            else
            {
                this.Prijava = new PortalCitReturn2023()
                {
                    Adresa = Zaglavlje.Adresa ?? d.Adresa,
                    Godina = Zaglavlje.Godina,
                    Od = Zaglavlje.DatumOd,
                    Do = Zaglavlje.DatumDo,
                    PIB = Zaglavlje.MaticniBroj ?? d.Pib,
                    Naziv = Zaglavlje.NazivObveznika ?? d.Naziv,
                    Telefon = Zaglavlje.Telefon ?? d.Telefon,
                    OvlascenoLicePIB = Zaglavlje.OdgovornoLiceJmbg,
                    OvlascenoLicePrezimeIme = Zaglavlje.OdgovornoLicePrezimeIme ?? d.Direktor,
                    KontaktEmail = Zaglavlje.KontaktEmail ?? d.Email,
                    KontaktTelefon = Zaglavlje.KontaktTelefon,
                    Rezident = Zaglavlje.Rezident,
                    Izmijenjena = Zaglavlje.Izmijenjena
                };
            }

            // Re-initializes the context with NorvovikKonekcija.ConString before reading report
            // headers. A matching header for the year overwrites the signatory, the period and the
            // year set above.
            TaxisContext.Inic(NorvovikKonekcija.ConString);           
            var zags = TaxisContext.ZaglavljeIzvestajas;
            if(zags!=null)
            {
                var zag = zags.FirstOrDefault(g => g.Godina == NorvovikSys.GodinaInt);
                if (zag != null)
                {
                    // Stored as surname, a space, then first name; a null part becomes an empty
                    // string, which leaves a stray space.
                    Prijava.OvlascenoLicePrezimeIme = zag.OdgovornoLicePrezime + " " + zag.OdgovornoLiceIme;
                    Prijava.OvlascenoLicePIB = zag.OdgovornoLiceJmbg;
                    Prijava.Od = zag.DatumOd;
                    Prijava.Do = zag.DatumDo;
                    Prijava.Godina = zag.Godina;
                }
            }
        }

        public void Snimi()
        {
            // First throws when BilansZaglavljes is empty. The Id of this first header is stamped
            // on every row saved below.
            var bz = TaxisContext.BilansZaglavljes.First(); 
            var stavke = new List<BilansStavka>();
            int i = 0;
            foreach (var st in PdObrazac)
            {
                var bs = st.ToBilansStavka();
                bs.BilansZaglavljeId = bz.Id;
                bs.Tip = (int)BilansTipEnum.PdObrazac;
                // Ids count down from -1, so each row in both lists gets a distinct negative Id.
                // For example, three PdObrazac rows get -1 to -3, and the PG rows then continue
                // from -4 to -19.
                i = i - 1;
                bs.Id = i;
                stavke.Add(bs);
            }

            TaxisContext.InsertPdObrazac(stavke);

            // Builds the 16 PG rows. Their RedniBroj keys match the ones ProcitajDefiniciju reads
            // back into Prijava.
            stavke = new List<BilansStavka>();

            //OBRAZAC PG
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG1_1, RedniBroj = "1_1", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG1_2, RedniBroj = "1_2", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG1_21, RedniBroj = "1_21", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG1_22, RedniBroj = "1_22", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG1_23, RedniBroj = "1_23", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG1_24, RedniBroj = "1_24", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG1_25, RedniBroj = "1_25", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG1_3, RedniBroj = "1_3", Tip = (int)BilansTipEnum.PdObrazacPg });

            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG2_1, RedniBroj = "2_1", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG2_2, RedniBroj = "2_2", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG2_21, RedniBroj = "2_21", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG2_22, RedniBroj = "2_22", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG2_23, RedniBroj = "2_23", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG2_24, RedniBroj = "2_24", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG2_25, RedniBroj = "2_25", Tip = (int)BilansTipEnum.PdObrazacPg });
            i = i - 1;
            stavke.Add(new BilansStavka { BilansZaglavljeId = bz.Id, Id = i, Iznos1 = Prijava.IznosPG2_3, RedniBroj = "2_3", Tip = (int)BilansTipEnum.PdObrazacPg });
            TaxisContext.InsertPdObrazacPg(stavke);
        }

        public List<StavkaIzvestaja> PdObrazac {
            get 
            { 
                return _pdObrazac; 
            }
            set 
            { 
                _pdObrazac = value; 
            }
        }

        /// <summary>
        /// Set by ProcitajDefiniciju and PripremiPd, and read by PripremiPd to pick the manually
        /// entered amount and by SnimiXml to pick the output path. ProcitajDefiniciju clears Pd2018
        /// for 2022 onward, but nothing shown clears Pd2023.
        /// </summary>
        public bool Pd2018 { get; internal set; } = false;
        public bool Pd2023 { get; internal set; } = false;

        public List<StavkaIzvestaja> ProcitajDefiniciju()
        {
            string fajl = "PdDefinicija.xml";
            // Godina 2017 to 2021 selects PdDefinicija2017.xml and sets Pd2018. Godina 2022 and
            // later selects PdDefinicija2022.xml and sets Pd2023. Earlier years keep
            // PdDefinicija.xml and leave both flags unchanged; for example, 2020 gives
            // PdDefinicija2017.xml.
            if (this.Zaglavlje.Godina >= 2017 && this.Zaglavlje.Godina < 2022)
            {
                fajl = "PdDefinicija2017.xml";
                this.Pd2018 = true;
            }
            else if (this.Zaglavlje.Godina >= 2022)
            {
                fajl = "PdDefinicija2022.xml";
                this.Pd2018 = false;
                Pd2023 = true;
            }
            // On a read error OtvoriXMLDefiniciju shows a message and returns null, and
            // dereferencing sl then throws.
            var sl = OtvoriXMLDefiniciju(fajl);
            List<PD_Stavka> stavke = sl.Stavke.ToList();
            // Rows are appended to PdObrazac, which is not cleared here, so a second call adds a
            // second copy of every row. PripremiPd would then fail on a duplicate dictionary key.
            foreach (var st in stavke)
            {
                var s = new StavkaIzvestaja();
                if (st.BOLD != null) s.BoldProperties = st.BOLD;
                if (st.FORMULA != null) s.Formula = st.FORMULA;
                if (st.POZICIJA != null) s.Pozicija = st.POZICIJA;
                if (st.AOP != null) s.RedniBroj = st.AOP;
                if (st.FORMAT != null) s.FormatStr = st.FORMAT;
                // A missing or empty FORMAT defaults to "n0", and a missing ITALIC defaults to
                // "0".
                s.FormatStr = string.IsNullOrEmpty(s.FormatStr) ? "n0" : s.FormatStr;
                s.ItalicProperties = "0";
                if (st.ITALIC != null) s.ItalicProperties = st.ITALIC;
                PdObrazac.Add(s);
            }

            //citaj bilansstavke iz baze prethodno snimljene
            var bs = TaxisContext.PdList(this.Zaglavlje, BilansTipEnum.PdObrazac);
            foreach (var st in PdObrazac)
            {
                // If several stored rows share a RedniBroj, the last one's Iznos1 wins. Rows 049a,
                // 049b and 049c are also copied onto Prijava, with null stored as 0.
                foreach (var b in bs.Where(t1 => t1.RedniBroj == st.RedniBroj))
                {
                    st.Iznos1 = b.Iznos1;
                    if (st.RedniBroj == "049a") Prijava.Iznos49a = b.Iznos1.GetValueOrDefault();
                    if (st.RedniBroj == "049b") Prijava.Iznos49b = b.Iznos1.GetValueOrDefault();
                    if (st.RedniBroj == "049c") Prijava.Iznos49c = b.Iznos1.GetValueOrDefault();
                }
            }
            this.Zaglavlje.BilansStavke = bs;


            //!!!OBRAZAC PG   popuni sve vrednosti
            bs = TaxisContext.PdList(this.Zaglavlje, BilansTipEnum.PdObrazacPg);
            // Stored PG rows are matched by RedniBroj to the Prijava properties; keys with no
            // match are ignored, and a null amount becomes 0.
            foreach (var st in bs)
            { 
                if (st.RedniBroj == "1_1") Prijava.IznosPG1_1= st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "1_2") Prijava.IznosPG1_2 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "1_21") Prijava.IznosPG1_21 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "1_22") Prijava.IznosPG1_22 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "1_23") Prijava.IznosPG1_23 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "1_24") Prijava.IznosPG1_24 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "1_25") Prijava.IznosPG1_25 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "1_3") Prijava.IznosPG1_3 = st.Iznos1.GetValueOrDefault();

                if (st.RedniBroj == "2_1") Prijava.IznosPG2_1 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "2_2") Prijava.IznosPG2_2 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "2_21") Prijava.IznosPG2_21 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "2_22") Prijava.IznosPG2_22 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "2_23") Prijava.IznosPG2_23 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "2_24") Prijava.IznosPG2_24 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "2_25") Prijava.IznosPG2_25 = st.Iznos1.GetValueOrDefault();
                if (st.RedniBroj == "2_3") Prijava.IznosPG2_3 = st.Iznos1.GetValueOrDefault();

            }
            return PdObrazac;
        }

        public IPortalCitReturn  PripremiPd()
        {
            bool PdStari = false;
            // PdStari is true for every year from 2017 on, and this method also sets Pd2018 or
            // Pd2023, but it never clears either flag.
            if (this.Zaglavlje.Godina >= 2017 && this.Zaglavlje.Godina < 2022)
            {
                PdStari = true;
                Pd2018 = true;
            }
            else if (this.Zaglavlje.Godina >= 2022)
            {
                PdStari = true;
                Pd2023 = true;
            }
            //ideja je da se formiraju iznosi iz forumal za obrasce PD koji su intu obliku kao aop u obrascu
            //a onda se ide na byReflection da se setuju u element koji je prijava u obliku 51. KeyValuePair
            iznosiDictionary = new Dictionary<string, decimal>();
            foreach (var izv in PdObrazac)
            {

                // Only rows with a RedniBroj and a value are mapped. The letter-suffixed 049 rows
                // keep their text key, for example "Iznos049a", because Convert.ToInt16 would
                // throw on them.
                if (!String.IsNullOrEmpty(izv.RedniBroj))
                {
                    if (izv.Iznos1.HasValue)
                    {
                        if (izv.RedniBroj.Equals("049a") || izv.RedniBroj.Equals("049b") || izv.RedniBroj.Equals("049c"))
                        {
                            iznosiDictionary.Add("Iznos" + izv.RedniBroj, izv.Iznos1.GetValueOrDefault());
                        }
                        else
                        {
                            // Leading zeros are dropped so the key matches the property name:
                            // "036" becomes 36, which gives "Iznos36". A duplicate RedniBroj makes
                            // Add throw.
                            iznosiDictionary.Add("Iznos" + Convert.ToInt16(izv.RedniBroj).ToString("N0"), izv.Iznos1.GetValueOrDefault());
                        }
                    }
                }
            }

            IPortalCitReturn prijava;
            prijava = this.Prijava;
            foreach (var i in iznosiDictionary)
            {
                PropertyInfo propertyInfo = prijava.GetType().GetProperty(i.Key);
                decimal required_value = i.Value;

                // The key that is left as entered: Pd2018 gives Iznos59 and Pd2023 gives Iznos62,
                // with Pd2018 checked first. With neither flag set, for years before 2017, the key
                // is Iznos59.
                string naziviznosaNERACUNATI="Iznos59";
                if (PdStari==true)
                {
                    naziviznosaNERACUNATI = "Iznos54";
                }
                if (Pd2018==true)
                {
                    naziviznosaNERACUNATI = "Iznos59";
                } else if (Pd2023 == true)
                {
                    naziviznosaNERACUNATI = "Iznos62";
                }

                if (i.Key == naziviznosaNERACUNATI)
                {
                    // ovaj iznos se ne racuna iz formule nego se unosi
                }
                else if (propertyInfo != null)
                {
                    propertyInfo.SetValue(prijava, required_value);
                }

            }

            // A zero PG1_1 or PG2_1 is filled from Iznos36 and Iznos42 for 2017 onward, or from
            // Iznos31 and Iznos37 for earlier years.
            if (prijava.IznosPG1_1 == 0) prijava.IznosPG1_1 = PdStari ? prijava.Iznos36 : prijava.Iznos31;
            if (prijava.IznosPG2_1 == 0) prijava.IznosPG2_1 = PdStari ? prijava.Iznos42 : prijava.Iznos37;
            // The PG subtotals are always recomputed from their five parts, so any loaded 1_2 or
            // 2_2 value is overwritten.
            prijava.IznosPG1_2 = prijava.IznosPG1_21 + prijava.IznosPG1_22 + prijava.IznosPG1_23 + prijava.IznosPG1_24 + prijava.IznosPG1_25;
            prijava.IznosPG2_2 = prijava.IznosPG2_21 + prijava.IznosPG2_22 + prijava.IznosPG2_23 + prijava.IznosPG2_24 + prijava.IznosPG2_25;
            
            return prijava;
        }

        /// <summary>
        /// The formula has the form "key x percent", for example "010x20", which gives
        /// iznosi["010"] × 20 / 100. Only the text before and after the first 'x' is used.
        /// </summary>
        public decimal PrimeniFormuluZaProcenat(Dictionary<string, decimal> iznosi, string formula)
        {
            decimal iznos = 0;
            var nizdelova = formula.Split('x');
            Decimal procenat = Convert.ToDecimal(nizdelova[1]);

            //1. stopa
            decimal vrednos048 = 0;
            // For "048x" formulas the base is 048, evaluated through PrimeniFormulu, and the tax
            // is split into bands by percent. For example, with 048 = 120,000: 9% is applied to
            // 100,000, giving 9,000; 12% is applied to the 20,000 above 100,000, giving 2,400; and
            // 15% falls to the zero branch because 048 does not exceed 1,500,000.
            if (formula.StartsWith("048x"))
            {
                vrednos048 = PrimeniFormulu(iznosi, "048");
            }
            decimal osnovica = 0;
            if (formula.StartsWith("048x") && vrednos048 > 0 && procenat == 9)
            {
                osnovica = vrednos048;
                if (vrednos048 > 100000) osnovica = 100000;
                iznos = osnovica * procenat / 100;
                //nema Korigovanja Iznos50 ovde.
            }
            else if (formula.StartsWith("048x") && vrednos048 > 100000 && procenat == 12)
            {
                osnovica = vrednos048;
                // At 048 = 2,000,000 the 12% band is capped at 1,400,000, giving 168,000, and the
                // 15% band covers the 500,000 above 1,500,000, giving 75,000.
                if (vrednos048 > 1500000) osnovica = 1400000;
                else osnovica = vrednos048 - 100000;
                iznos = osnovica * procenat / 100;
            }
            else if (formula.StartsWith("048x") && vrednos048 > 1500000 && procenat == 15)
            {
                osnovica = vrednos048 - 1500000;
                iznos = osnovica * procenat / 100;
            }
            //Považna stopa
            else if (formula.StartsWith("048x") && procenat > 9)
            {
                osnovica = 0;
                iznos = osnovica * procenat / 100;
            }
            else
            {
                iznos = iznosi[nizdelova[0]] * procenat / 100;
            }

            // Banker's rounding to cents: 2.345 becomes 2.34, and 2.355 becomes 2.36.
            iznos = Math.Round(iznos, 2, MidpointRounding.ToEven);
            return iznos;
        }

        /// <summary>
        /// Evaluates a formula over the amounts keyed by row number. Any 'x' routes to the percent
        /// form; otherwise '&gt;' is checked, and otherwise a plain sum and difference. Every
        /// operand must be a key in iznosi, or the indexer throws.
        /// </summary>
        public decimal PrimeniFormulu(Dictionary<string, decimal> iznosi, string formula)
        {
            decimal iznos = 0;
            if (formula.Contains("x"))
            {
                return PrimeniFormuluZaProcenat(iznosi, formula);
            }

            else if (formula.Contains(">"))
            {
                string[] dijelovi = formula.Split('>');
                var limit = 0.0m;
                // The part after '>' is the limit; if it is empty or does not parse, the limit is
                // 0.
                if (!String.IsNullOrEmpty(dijelovi[1]))
                {
                    decimal x;
                    if (decimal.TryParse(dijelovi[1], out x))
                    {
                        limit = Convert.ToDecimal(dijelovi[1]);
                    }
                }
                var f = dijelovi[0];
                var rezult = PrimeniFormulu(iznosi, dijelovi[0]);

                // A result at or below the limit returns 0. Above the limit, "002" must be in
                // iznosi even when neither special case applies.
                if (rezult > limit)
                {
                    var ukp002 = iznosi["002"];
                    // For "001-003…", a positive 002 is subtracted from the result, floored at 0.
                    // For example, 001 = 500 and 003 = 100 give 400, so 002 = 150 leaves 250 and
                    // 002 = 500 leaves 0. A 002 of zero or less leaves the result unchanged.
                    if (f.StartsWith("001-003"))
                    {
                        if (ukp002 > 0)
                        {
                            if (ukp002 < rezult)
                            {
                                rezult = -1 * (ukp002 - rezult);             
                            }
                            else rezult = 0;
                        }                        
                    }
                    else if (formula.StartsWith("002+003-004-005"))
                    {
                        if (ukp002 <= 0)
                            rezult = 0;
                    }
                    return rezult;
                }
                else
                {
                    return 0;
                }

            }
            else
            {
                // In "001+002-003-004", each '+' term adds its first key and subtracts any keys
                // after '-', giving 001 + 002 - 003 - 004. No constants are parsed and spaces are
                // not trimmed, and a leading '-' yields an empty key.
                String[] delovi = formula.Split('+');
                foreach (var rbr1 in delovi)
                {
                    char[] c2 = { '-' };
                    string[] podstavke = rbr1.Split(c2);
                    if (podstavke.Count() <= 1)
                    {
                        iznos += iznosi[rbr1];
                    }
                    else
                    {
                        iznos += iznosi[podstavke[0]];
                        for (int i = 1; i < podstavke.Count(); i++)
                        {
                            iznos -= iznosi[podstavke[i]];
                        }
                    }
                }
                return iznos;
            }
        }

        /// <summary>
        /// Writes the rows from PdPrijavaList into the year's definition file, using the same
        /// year-to-file choice as ProcitajDefiniciju but without touching the flags. The file is
        /// overwritten.
        /// </summary>
        public void KreirajDefiniciju()
        {
            TaxisContext.Inic(NorvovikKonekcija.ConString);
            var list = TaxisContext.PdPrijavaList;
            var prijava = new PdPrijava();
            prijava.Stavke = list.ToArray();
            string fajl = "PdDefinicija.xml";
            if (Zaglavlje.Godina >= 2017 && this.Zaglavlje.Godina < 2022)
            {
                fajl = "PdDefinicija2017.xml";
            }else if (Zaglavlje.Godina>=2022)
            {
                fajl = "PdDefinicija2022.xml";
            }

            SnimiDefinicijuUXml(prijava, fajl);
        }
      
        private PdPrijava OtvoriXMLDefiniciju(string fajl)
        {
            // Reads from the Formulari folder next to the executing assembly. Errors are reported
            // in a message box and turned into a null return.
            var xmlPath = string.Format("{0}\\{1}\\{2}", System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Formulari", fajl);
            try
            {
                PdPrijava definicija = null;
                using (StreamReader reader = new StreamReader(xmlPath))
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(PdPrijava));
                    definicija = (PdPrijava)deserializer.Deserialize(reader);
                }
                return definicija;
            }
            catch (Exception ex)
            {
                MsgBox.Show("Greška kod otvaranja definicije izveštaja" + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Serializes using the runtime type of prijava. Errors are shown through MsgBox.Greska and
        /// not passed back, so KreirajDefiniciju gets no failure signal.
        /// </summary>
        private static void SnimiDefinicijuUXml(object prijava, string fajl)
        {
            var xmlPath = string.Format("{0}\\{1}\\{2}", System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "\\Formulari\\", fajl);
            try
            {
                XmlSerializer serializer1 = new XmlSerializer(prijava.GetType());
                using (StreamWriter writer1 = new StreamWriter(xmlPath))
                {
                    serializer1.Serialize(writer1, prijava);
                    writer1.Close();
                    writer1.Dispose();
                }
            }
            catch (Exception ex)
            {

                MsgBox.Greska("Greška kod snimanja obrazaca u xml: ", ex);
            }
        }

        public bool SnimiXml(string imeFajla)
        {
            // With neither flag set, the output goes through the ToPortalCitReturn conversion
            // instead of serializing Prijava directly.
            if (!Pd2018 && !Pd2023)
            {
                return SnimiXmlStari(imeFajla);
            }
            try
            {
                // Uses the runtime type of Prijava, so the XML shape follows the concrete class.
                // It returns false after showing a message if anything fails.
                XmlSerializer serializer1 = new XmlSerializer(Prijava.GetType());
                using (StreamWriter writer1 = new StreamWriter(imeFajla))
                {
                    serializer1.Serialize(writer1, Prijava);
                    writer1.Close();
                    writer1.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {

                MsgBox.Greska("Greška kod snimanja obrazaca u xml: ", ex);
                return false;
            }
        }

        public bool SnimiXmlStari(string imeFajla)
        {
            // The conversion runs before the try, so an exception it throws is not caught here. A
            // null result shows a message and returns false.
            var csStari = Prijava as PortalCitReturn2018;
            var cs = csStari.ToPortalCitReturn();

            try
            {
                if (cs != null)
                {
                    XmlSerializer serializer1 = new XmlSerializer(cs.GetType());
                    using (StreamWriter writer1 = new StreamWriter(imeFajla))
                    {
                        serializer1.Serialize(writer1, cs);
                        writer1.Close();
                        writer1.Dispose();
                    }
                }
                else
                {
                    MsgBox.Greska("Nije moguće snimiti obrazac PD u xml");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {

                MsgBox.Greska("Greška kod snimanja obrazaca u xml: ", ex);
                return false;
            }

        }

        public bool SnimiXml2018(string imeFajla)
        {
            // Same flow as SnimiXmlStari, but the conversion goes through ToPortalCitReturn2018,
            // so the file takes the shape of that method's result.
            var csStari = Prijava as PortalCitReturn2018;
            var cs = csStari.ToPortalCitReturn2018();

            try
            {
                if (cs != null)
                {
                    XmlSerializer serializer1 = new XmlSerializer(cs.GetType());
                    using (StreamWriter writer1 = new StreamWriter(imeFajla))
                    {
                        serializer1.Serialize(writer1, cs);
                        writer1.Close();
                        writer1.Dispose();
                    }
                }
                else
                {
                    MsgBox.Greska("Nije moguće snimiti obrazac PD u xml");
                    return false;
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
