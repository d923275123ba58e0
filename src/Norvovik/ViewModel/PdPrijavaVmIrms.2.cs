using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Norvovik.Taxis.DataAccess;
using Norvovik.Taxis.Model;
using Norvovik.Taxis.Obrasci.Irms;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.Util.Model;

namespace Norvovik.ViewModel
{
    /// <summary>
    /// Instances carry state between calls. ProcitajDefiniciju fills PdObrazac, which PripremiPd
    /// and Snimi then read. The Pd20xx flags are only ever set to true, by PripremiPd or
    /// KreirajDefiniciju, so they stay set for the life of the instance.
    /// </summary>
    public class PdPrijavaVmIrms
    {
        private List<StavkaIzvestaja> _pdObrazac;
        /// <summary>
        /// The return being built: the constructor sets its header fields, ProcitajDefiniciju and
        /// PripremiPd set its line amounts, and SnimiXml serializes it.
        /// </summary>
        public PD Prijava { get; set; }
        /// <summary>
        /// Header for NorvovikSys.GodinaInt. Its Godina decides which layout PripremiPd and
        /// KreirajDefiniciju choose, and ProcitajDefiniciju and PonistiPdStavke pass it to the data
        /// context.
        /// </summary>
        public BilansZaglavlje Zaglavlje { get; set; }
        /// <summary>
        /// Definiše da li se koristi PD prijava za 2025.
        /// </summary>
        public bool Pd2025 { get; internal set; } = true;

        public PdPrijavaVmIrms()
        {
            iznosiDictionary = new Dictionary<string, decimal>();
            PdObrazac = new List<StavkaIzvestaja>();
            if (string.IsNullOrEmpty(NorvovikSys.conString))
            {
                NorvovikSys.GetKnjGodina();
                var constr = NorvovikKonekcija.ConString;
            }

            TaxisContext.Inic(NorvovikSys.conString);
            int zaGodinu = NorvovikSys.GodinaInt;
            Zaglavlje = TaxisContext.BilansZaglavljes.FirstOrDefault(z => z.Godina == zaGodinu);
            // With no header stored for the year, a new one is built for that year and passed to
            // GetBilansZaglavlje, whose result replaces it.
            if (Zaglavlje == null)
            {
                Zaglavlje = new BilansZaglavlje(NorvovikSys.GodinaInt);
                Zaglavlje = TaxisContext.GetBilansZaglavlje(Zaglavlje);
            }

            FirmaPodaci p = NorvovikSys.FirmaP;
            // Each text field falls back to NorvovikSys.FirmaP only when the header value is null,
            // not when it is empty. The period bounds become the yyyy-MM-dd date followed by a
            // literal T00:00:00, while Od and Do keep the DateTime values.
            Prijava = new PD
            {
                PoreskiPeriodOd = Zaglavlje.DatumOd.ToString("yyyy-MM-dd") + "T00:00:00",
                PoreskiPeriodDo = Zaglavlje.DatumDo.ToString("yyyy-MM-dd") + "T00:00:00",
                Adresa = Zaglavlje.Adresa ?? p.Adresa,
                Godina = Zaglavlje.Godina,
                Od = Zaglavlje.DatumOd,
                Do = Zaglavlje.DatumDo,
                PIB = Zaglavlje.MaticniBroj ?? p.Pib,
                Naziv = Zaglavlje.NazivObveznika ?? p.Naziv,
                Telefon = Zaglavlje.Telefon ?? p.Telefon,
                OvlascenoLicePIB = Zaglavlje.OdgovornoLiceJmbg,
                OvlascenoLicePrezimeIme = Zaglavlje.OdgovornoLicePrezimeIme ?? p.Direktor,
                KontaktEmail = Zaglavlje.KontaktEmail ?? p.Email,
                KontaktTelefon = Zaglavlje.KontaktTelefon,
                Rezident = Zaglavlje.Rezident,
                Izmijenjena = Zaglavlje.Izmijenjena
            };

            TaxisContext.Inic(NorvovikKonekcija.ConString);

            var zaglavljeAll = TaxisContext.ZaglavljeIzvestajas;

            if (zaglavljeAll != null)
            {
                // When a report header exists for the same year, its values replace those taken
                // from Zaglavlje above: the signatory (surname, a space, first name), the JMBG and
                // the period dates. The order of assignment decides which source wins.
                var zaglavlje = zaglavljeAll.FirstOrDefault(g => g.Godina == NorvovikSys.GodinaInt);

                if (zaglavlje != null)
                {

                    Prijava.OvlascenoLicePrezimeIme = zaglavlje.OdgovornoLicePrezime + " " + zaglavlje.OdgovornoLiceIme;
                    Prijava.OvlascenoLicePIB = zaglavlje.OdgovornoLiceJmbg;

                    Prijava.Od = zaglavlje.DatumOd;
                    Prijava.Do = zaglavlje.DatumDo;
                    Prijava.Godina = zaglavlje.Godina;
                }
            }
        }

        /// <summary>
        /// Saves in two batches: first every PdObrazac line, converted by ToBilansStavka and
        /// ordered by RedniBroj as text, then the sixteen PG fields of Prijava as separate rows.
        /// All rows are attached to the first header BilansZaglavljes returns, and nothing is saved
        /// when there is none.
        /// </summary>
        public void Snimi()
        {
            BilansZaglavlje zaglavlje = TaxisContext.BilansZaglavljes.FirstOrDefault();
            if (zaglavlje == null) return;

            List<BilansStavka> stavke = new List<BilansStavka>();
            // brojac only decreases and is shared by both batches, so each row gets a distinct
            // negative Id: with 60 form lines they get -1 to -60 and the first PG row gets -61.
            int brojac = 0;
            foreach (StavkaIzvestaja si in PdObrazac.OrderBy(x => x.RedniBroj).ToList())
            {
                BilansStavka stavka = si.ToBilansStavka();
                stavka.BilansZaglavljeId = zaglavlje.Id;
                stavka.Tip = (int)BilansTipEnum.Pd;
                brojac--;
                stavka.Id = brojac;
                stavke.Add(stavka);
            }

            // Form lines go through InsertPdObrazac; the list is then replaced so that the PG rows
            // go through InsertPdObrazacPg on their own.
            TaxisContext.InsertPdObrazac(stavke);
            stavke = new List<BilansStavka>();

            /// pozicije PG1 = 102

            brojac--;
            // Each PG row keeps its amount in Iznos1 and its field suffix as RedniBroj.
            // ProcitajDefiniciju maps these same RedniBroj strings back onto Prijava, so the
            // strings must match in both places.
            stavke.Add(new BilansStavka()
            { BilansZaglavljeId = zaglavlje.Id, Id = brojac, Iznos1 = Prijava.IznosPG1_1, RedniBroj = "1_1", Tip = (int)BilansTipEnum.PdPg1 });
            brojac--;
            stavke.Add(new BilansStavka()
            { BilansZaglavljeId = zaglavlje.Id, Id = brojac, Iznos1 = Prijava.IznosPG1_2, RedniBroj = "1_2", Tip = (int)BilansTipEnum.PdPg1 });
            brojac--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = zaglavlje.Id,
                Id = brojac,
                Iznos1 = Prijava.IznosPG1_21,
                RedniBroj = "1_21",
                Tip = (int)BilansTipEnum.PdPg1
            });
            brojac--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = zaglavlje.Id,
                Id = brojac,
                Iznos1 = Prijava.IznosPG1_22,
                RedniBroj = "1_22",
                Tip = (int)BilansTipEnum.PdPg1
            });
            brojac--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = zaglavlje.Id,
                Id = brojac,
                Iznos1 = Prijava.IznosPG1_23,
                RedniBroj = "1_23",
                Tip = (int)BilansTipEnum.PdPg1
            });
            brojac--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = zaglavlje.Id,
                Id = brojac,
                Iznos1 = Prijava.IznosPG1_24,
                RedniBroj = "1_24",
                Tip = (int)BilansTipEnum.PdPg1
            });
            brojac--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = zaglavlje.Id,
                Id = brojac,
                Iznos1 = Prijava.IznosPG1_25,
                RedniBroj = "1_25",
                Tip = (int)BilansTipEnum.PdPg1
            });
            brojac--;
            stavke.Add(new BilansStavka()
            { BilansZaglavljeId = zaglavlje.Id, Id = brojac, Iznos1 = Prijava.IznosPG1_3, RedniBroj = "1_3", Tip = (int)BilansTipEnum.PdPg1 });

            /// pozicije PG2 = 102


            brojac--;
            // The PG2 rows are also stored with type PdPg1, the single list ProcitajDefiniciju
            // reads for both groups.
            stavke.Add(new BilansStavka()
            { BilansZaglavljeId = zaglavlje.Id, Id = brojac, Iznos1 = Prijava.IznosPG2_1, RedniBroj = "2_1", Tip = (int)BilansTipEnum.PdPg1 });
            brojac--;
            stavke.Add(new BilansStavka()
            { BilansZaglavljeId = zaglavlje.Id, Id = brojac, Iznos1 = Prijava.IznosPG2_2, RedniBroj = "2_2", Tip = (int)BilansTipEnum.PdPg1 });
            brojac--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = zaglavlje.Id,
                Id = brojac,
                Iznos1 = Prijava.IznosPG2_21,
                RedniBroj = "2_21",
                Tip = (int)BilansTipEnum.PdPg1
            });
            brojac--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = zaglavlje.Id,
                Id = brojac,
                Iznos1 = Prijava.IznosPG2_22,
                RedniBroj = "2_22",
                Tip = (int)BilansTipEnum.PdPg1
            });
            brojac--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = zaglavlje.Id,
                Id = brojac,
                Iznos1 = Prijava.IznosPG2_23,
                RedniBroj = "2_23",
                Tip = (int)BilansTipEnum.PdPg1
            });
            brojac--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = zaglavlje.Id,
                Id = brojac,
                Iznos1 = Prijava.IznosPG2_24,
                RedniBroj = "2_24",
                Tip = (int)BilansTipEnum.PdPg1
            });
            brojac--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = zaglavlje.Id,
                Id = brojac,
                Iznos1 = Prijava.IznosPG2_25,
                RedniBroj = "2_25",
                Tip = (int)BilansTipEnum.PdPg1
            });
            brojac--;
            stavke.Add(new BilansStavka()
            { BilansZaglavljeId = zaglavlje.Id, Id = brojac, Iznos1 = Prijava.IznosPG2_3, RedniBroj = "2_3", Tip = (int)BilansTipEnum.PdPg1 });
            TaxisContext.InsertPdObrazacPg(stavke);
        }

        /// <summary>
        /// Lines shown for the return. ProcitajDefiniciju appends to it, and nothing in this class
        /// clears it.
        /// </summary>
        public List<StavkaIzvestaja> PdObrazac
        {
            get { return _pdObrazac; }
            set { _pdObrazac = value; }
        }

        /// <summary>
        /// Definiše da li se koristi stara PD prijava.
        /// </summary>
        public bool Pd2018 { get; internal set; }

        /// <summary>
        /// Definiše da li se koristi PD prijava za 2023.
        /// </summary>
        public bool Pd2023 { get; internal set; }
        /// <summary>
        /// Definiše da li se koristi PD prijava za 2024.
        /// </summary>
        public bool Pd2024 { get; internal set; }

        public void PonistiPdStavke()
        {
            TaxisContext.PonistiPdStavke(Zaglavlje);
        }

        /// <summary>
        /// Always reads PdDefinicija2025.xml, whatever the year. Each definition becomes a
        /// StavkaIzvestaja appended to PdObrazac; amounts then come from the stored Pd rows of
        /// Zaglavlje, and the PG fields from the stored PdPg1 rows. A second call appends the
        /// definition lines again.
        /// </summary>
        public List<StavkaIzvestaja> ProcitajDefiniciju()
        {
            string fajl = "PdDefinicija2025.xml";

            var pdPrijava = OtvoriXMLDefiniciju(fajl);
            if (pdPrijava == null) return PdObrazac;

            foreach (var item in pdPrijava.Stavke)
            {
                StavkaIzvestaja stavkaBilansa = new StavkaIzvestaja();

                if (item.BOLD != null)
                {
                    stavkaBilansa.BoldProperties = item.BOLD;
                }

                if (item.FORMULA != null)
                {
                    stavkaBilansa.Formula = item.FORMULA;
                }

                if (item.POZICIJA != null)
                    stavkaBilansa.Pozicija = item.POZICIJA;

                if (item.AOP != null)
                    stavkaBilansa.RedniBroj = item.AOP;

                if (item.FORMAT != null)
                    stavkaBilansa.FormatStr = item.FORMAT;

                // A definition without FORMAT gets n0 (grouped whole numbers), and ITALIC defaults
                // to 0 when absent.
                stavkaBilansa.FormatStr = string.IsNullOrEmpty(stavkaBilansa.FormatStr) ? "n0" : stavkaBilansa.FormatStr;
                stavkaBilansa.ItalicProperties = "0";
                if (item.ITALIC != null)
                {
                    stavkaBilansa.ItalicProperties = item.ITALIC;
                }

                PdObrazac.Add(stavkaBilansa);
            }

            var list = TaxisContext.PdList(Zaglavlje, BilansTipEnum.Pd);

            // Stored rows match form lines by RedniBroj text. When several share a number the last
            // one wins, and a line with no stored row keeps a null Iznos1.
            foreach (StavkaIzvestaja item in PdObrazac)
            {
                foreach (var bilansStavka in list.Where(t1 => t1.RedniBroj == item.RedniBroj))
                {
                    item.Iznos1 = bilansStavka.Iznos1;
                    if (item.RedniBroj == "051a") Prijava.Iznos51a = bilansStavka.Iznos1 ?? 0;
                    if (item.RedniBroj == "051b") Prijava.Iznos51b = bilansStavka.Iznos1 ?? 0;
                    if (item.RedniBroj == "051c") Prijava.Iznos51c = bilansStavka.Iznos1 ?? 0;
                }
            }

            Zaglavlje.BilansStavke = list;
            // Each stored PG row goes, by its RedniBroj, to the Prijava field with the same
            // suffix; unknown numbers are ignored and a null amount becomes zero.
            foreach (BilansStavka t in TaxisContext.PdList(Zaglavlje, BilansTipEnum.PdPg1))
            {
                if (t.RedniBroj == "1_1")
                {
                    Prijava.IznosPG1_1 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "1_2")
                {
                    Prijava.IznosPG1_2 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "1_21")
                {
                    Prijava.IznosPG1_21 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "1_22")
                {
                    Prijava.IznosPG1_22 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "1_23")
                {
                    Prijava.IznosPG1_23 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "1_24")
                {
                    Prijava.IznosPG1_24 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "1_25")
                {
                    Prijava.IznosPG1_25 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "1_3")
                {
                    Prijava.IznosPG1_3 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "2_1")
                {
                    Prijava.IznosPG2_1 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "2_2")
                {
                    Prijava.IznosPG2_2 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "2_21")
                {
                    Prijava.IznosPG2_21 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "2_22")
                {
                    Prijava.IznosPG2_22 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "2_23")
                {
                    Prijava.IznosPG2_23 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "2_24")
                {
                    Prijava.IznosPG2_24 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "2_25")
                {
                    Prijava.IznosPG2_25 = t.Iznos1 ?? 0;
                    continue;
                }

                if (t.RedniBroj == "2_3")
                {
                    Prijava.IznosPG2_3 = t.Iznos1 ?? 0;
                    continue;
                }
            }

            return PdObrazac;
        }

        /// <summary>
        /// Copies every numbered line amount into the Prijava property named Iznos plus the line
        /// number without leading zeros, then derives the PG fields. Returns Prijava itself, so
        /// callers and this instance share one object.
        /// </summary>
        public PD PripremiPd()
        {
            bool pdStari = false;
            // The year picks the layout: 2017–2021 sets Pd2018, 2025 and later Pd2025, 2024
            // Pd2024, and 2022–2023 Pd2023. Earlier years set no flag and leave pdStari
            // false.
            if (Zaglavlje.Godina >= 2017 && Zaglavlje.Godina < 2022)
            {
                pdStari = true;
                Pd2018 = true;
            }
            else if (Zaglavlje.Godina >= 2025)
            {
                pdStari = true;
                Pd2025 = true;
            }
            else if (Zaglavlje.Godina >= 2024)
            {
                pdStari = true;
                Pd2024 = true;
            }
            else if (Zaglavlje.Godina >= 2022)
            {
                pdStari = true;
                Pd2023 = true;
            }

            // Rebuilt on every call, so amounts from an earlier call do not carry over.
            iznosiDictionary = new Dictionary<string, decimal>();

            foreach (StavkaIzvestaja si in PdObrazac)
            {
                if (!string.IsNullOrEmpty(si.RedniBroj))
                {
                    if (si.Iznos1.HasValue)
                    {
                        string key = "Iznos" + si.RedniBroj;
                        // A number with a letter suffix loses its leading zeros but keeps the
                        // letter: 051a becomes 51, then Iznos51a, while 010 becomes Iznos10. A
                        // number that is not a whole number in short range makes Convert.ToInt16
                        // throw.
                        if (si.RedniBroj.EndsWith("a")
                            || si.RedniBroj.EndsWith("b")
                            || si.RedniBroj.EndsWith("c"))
                        {
                            string aop = si.RedniBroj.Substring(0, si.RedniBroj.Length - 1);
                            short broj = Convert.ToInt16(aop);
                            string aopStr = broj.ToString("N0");
                            string slovo = si.RedniBroj.Substring(si.RedniBroj.Length - 1, 1);
                            string key2 = aopStr + slovo;
                            key = "Iznos" + key2;
                        }
                        else
                        {
                            short broj = Convert.ToInt16(si.RedniBroj);
                            string aopStr = broj.ToString("N0");
                            key = "Iznos" + aopStr;
                        }

                        // Two lines that map to the same key, such as 10 and 010, are summed after
                        // each is rounded to two decimals.
                        if (iznosiDictionary.ContainsKey(key))
                        {
                            iznosiDictionary[key] += Math.Round(si.Iznos1 ?? 0, 2);
                        }
                        else
                        {
                            iznosiDictionary.Add(key, Math.Round(si.Iznos1 ?? 0, 2));
                        }
                    }
                }
            }

            PD pd = Prijava;
            foreach (KeyValuePair<string, decimal> kvp in iznosiDictionary)
            {
                // Keys with no matching property on PD are skipped without error.
                System.Reflection.PropertyInfo pi = pd.GetType().GetProperty(kvp.Key);
                decimal d = kvp.Value;
                // One key is never copied, so that property keeps its earlier value. It is Iznos62
                // when Pd2023 is set and Pd2018 is not. It is Iznos59 for Pd2018 and for years
                // before 2017, and Iznos54 for the other flagged years.
                string nazivIznosaNeracunati = pdStari ? "Iznos54" : "Iznos59";
                if (Pd2018)
                {
                    nazivIznosaNeracunati = "Iznos59";
                }
                else if (Pd2023)
                {
                    nazivIznosaNeracunati = "Iznos62";
                }
                if (kvp.Key == nazivIznosaNeracunati)
                {
                    decimal vrednost = kvp.Value;
                    continue;
                }

                if (pi != null)
                    pi.SetValue(pd, d, null);
            }

            // PG1_1 and PG2_1 come from amounts already copied above. With Pd2024 or Pd2025 set
            // they are Iznos38 and Iznos44; otherwise Iznos36 and Iznos42 for flagged years, or
            // Iznos31 and Iznos37 before 2017.
            if (Pd2024 || Pd2025)
            {
                pd.IznosPG1_1 = pd.Iznos38;
            }
            else
            {
                pd.IznosPG1_1 = pdStari ?
               pd.Iznos36 : pd.Iznos31;
            }
            if (Pd2024 || Pd2025)
            {
                pd.IznosPG2_1 = pd.Iznos44;
            }
            else
            {
                pd.IznosPG2_1 = pdStari ?
                        pd.Iznos42 : pd.Iznos37;
            }

            // The sub-totals add the five sub-fields as they stand on Prijava; PG1_3 and PG2_3 are
            // not derived here.
            pd.IznosPG1_2 = pd.IznosPG1_21 + pd.IznosPG1_22 + pd.IznosPG1_23 + pd.IznosPG1_24 + pd.IznosPG1_25;
            pd.IznosPG2_2 = pd.IznosPG2_21 + pd.IznosPG2_22 + pd.IznosPG2_23 + pd.IznosPG2_24 + pd.IznosPG2_25;
            return pd;
        }
        /// <summary>
        /// Line amounts keyed by PD property name, rebuilt by PripremiPd; no other method in this
        /// class reads it.
        /// </summary>
        private Dictionary<string, decimal> iznosiDictionary;

        public decimal PrimeniFormuluZaProcenat(Dictionary<string, decimal> iznosi, string formula)
        {
            decimal iznosZaVracanje = 0;
            var splitovano = formula.Split('x');
            // The rate text goes through Convert.ToDecimal, which follows the current culture.
            var procenat = Convert.ToDecimal(splitovano[1]);
            decimal dobit = 0;
            decimal osnovica = 0;
            bool isProfit = false;

            if (formula.StartsWith("048x"))
            {
                // PrimeniFormulu on a bare line number returns that line's amount, so the base is
                // the 048 or 050 amount. isProfit only chooses which prefix the tests below look
                // for; the two branches compute the same way.
                dobit = PrimeniFormulu(iznosi, "048");
            }
            if (formula.StartsWith("050x"))
            {
                dobit = PrimeniFormulu(iznosi, "050");
                isProfit = true;
            }

            // For a base of 2000000, 050x9 gives 100000×9/100 = 9000, 050x12 gives 1400000×12/100
            // = 168000, and 050x15 gives 500000×15/100 = 75000. For a base of 500000, 050x12 gives
            // 400000×12/100 = 48000, and 050x15 falls through to 0.
            if (isProfit)
            {
                if (formula.StartsWith("050x") && dobit > 0 && procenat == 9)
                {

                    osnovica = dobit;
                    if (dobit > 100000)
                    {
                        osnovica = 100000;
                    }
                    iznosZaVracanje = (osnovica * procenat) / 100;
                }
                else if (formula.StartsWith("050x") && dobit > 100000 && procenat == 12)
                {
                    osnovica = dobit;
                    if (dobit > 1500000)
                    {
                        osnovica = 1400000;
                    }
                    else
                    {
                        osnovica = dobit - 100000;
                    }

                    iznosZaVracanje = (osnovica * procenat) / 100;
                }
                else if (formula.StartsWith("050x") && dobit > 1500000 && procenat == 15)
                {
                    osnovica = dobit - 1500000;
                    iznosZaVracanje = (osnovica * procenat) / 100;
                }
                else if (formula.StartsWith("050x") && procenat > 9)
                {
                    // Reached when a rate above 9 has a bracket the base does not reach, or when
                    // the rate is not one of 12 and 15; the result is 0.
                    osnovica = 0;
                    iznosZaVracanje = (osnovica * procenat) / 100;
                }
                else
                {
                    // Reached at 9 percent with a base of zero or less, or with a rate below 9.
                    // The result is the full line amount times the rate, so -20000 at 9 percent
                    // gives -1800.
                    iznosZaVracanje = (iznosi[splitovano[0]] * procenat) / 100;
                }
            }
            else
            {
                if (formula.StartsWith("048x") && dobit > 0 && procenat == 9)
                {
                    osnovica = dobit;
                    if (dobit > 100000)
                    {
                        osnovica = 100000;
                    }
                    iznosZaVracanje = (osnovica * procenat) / 100;
                }
                else if (formula.StartsWith("048x") && dobit > 100000 && procenat == 12)
                {
                    osnovica = dobit;
                    if (dobit > 1500000)
                    {
                        osnovica = 1400000;
                    }
                    else
                    {
                        osnovica = dobit - 100000;
                    }

                    iznosZaVracanje = (osnovica * procenat) / 100;
                }
                else if (formula.StartsWith("048x") && dobit > 1500000 && procenat == 15)
                {
                    osnovica = dobit - 1500000;
                    iznosZaVracanje = (osnovica * procenat) / 100;
                }
                else if (formula.StartsWith("048x") && procenat > 9)
                {
                    osnovica = 0;
                    iznosZaVracanje = (osnovica * procenat) / 100;
                }
                else
                {
                    iznosZaVracanje = (iznosi[splitovano[0]] * procenat) / 100;
                }
            }

            // Rounds half to even at two decimals: 4500.125 becomes 4500.12, and 4500.135 becomes
            // 4500.14.
            iznosZaVracanje = Decimal.Round(iznosZaVracanje, 2, MidpointRounding.ToEven);

            return iznosZaVracanje;
        }

        /// <summary>
        /// Handles three forms: a percentage formula containing x, a threshold formula written
        /// left&gt;limit, and a chain of line numbers joined by + and -. A line number missing from
        /// iznosi throws KeyNotFoundException.
        /// </summary>
        public decimal PrimeniFormulu(Dictionary<string, decimal> iznosi, string formula)
        {
            decimal iznosZaVracanje = 0;

            if (formula.Contains('x'))
            {
                return PrimeniFormuluZaProcenat(iznosi, formula);
            }

            if (formula.Contains('>'))
            {
                var splitovano2 = formula.Split('>');
                decimal vrednostProvere = 0;
                decimal razlikaIznosi = 0;
                // The limit after > is used only when it parses as a decimal; an empty or
                // unparsable limit counts as 0.
                if (!string.IsNullOrEmpty(splitovano2[1]))
                {
                    if (decimal.TryParse(splitovano2[1], out razlikaIznosi))
                    {
                        vrednostProvere = Convert.ToDecimal(splitovano2[1]);
                    }
                }

                string lijevaStrana = splitovano2[0];
                // The left side is evaluated recursively, so it may itself be a sum. Only a result
                // strictly above the limit is returned; anything else gives 0.
                var pred = PrimeniFormulu(iznosi, splitovano2[0]);
                if (pred > vrednostProvere)
                {
                    var uMinus = iznosi["002"];
                    // For a left side starting with 001-003, a positive 002 is subtracted from the
                    // result, floored at 0. With 001 = 500, 003 = 100 and 002 = 150 the result is
                    // 250; with 002 = 450 it is 0.
                    if (lijevaStrana.StartsWith("001-003"))
                    {
                        if (uMinus > 0)
                        {
                            if (uMinus < pred)
                            {
                                pred = -(uMinus - pred); //ako je izgubio treba da se predstavi kao pozitivna vrednost
                            }
                            else
                            {
                                pred = 0;
                            }
                        }
                    }
                    else if (formula.StartsWith("002+003-004-005"))
                    {
                        // A formula starting with 002+003-004-005 gives 0 whenever 002 is zero or
                        // negative, even when its sum passes the limit.
                        if (uMinus <= 0)
                        {
                            pred = 0;
                        }
                    }

                    return pred;
                }
                else
                {
                    return 0;
                }
            }

            // Terms are split on + and then on -: the first part of each term is added and the
            // rest are subtracted, left to right with no brackets. So 001+002-003-004 gives 001 +
            // 002 - 003 - 004.
            foreach (string item in formula.Split('+'))
            {
                var splitovano = item.Split('-');
                if (splitovano.Count() <= 1)
                {
                    iznosZaVracanje += iznosi[item];
                }
                else
                {
                    iznosZaVracanje += iznosi[splitovano[0]];
                    for (int i = 1; i < splitovano.Count(); i++)
                    {
                        iznosZaVracanje -= iznosi[splitovano[i]];
                    }
                }
            }

            return iznosZaVracanje;
        }

        /// <summary>
        /// Writes the line definitions stored in the database to XML in the Formulari folder beside
        /// the assembly. The file name depends on the year: 2025 and later, 2024, 2022–2023 and
        /// 2017–2021 each have their own file, and earlier years get PdDefinicija.xml.
        /// </summary>
        public void KreirajDefiniciju()
        {
            TaxisContext.Inic(NorvovikKonekcija.ConString);
            var pdLista = TaxisContext.PdPrijavaList;
            var pdp = new global::PdPrijava();
            pdp.Stavke = pdLista.ToArray();

            string fajl = "PdDefinicija.xml";
            if (Zaglavlje.Godina >= 2025)
            {
                fajl = "PdDefinicija2025.xml";
                Pd2025 = true;
            }
            else if (Zaglavlje.Godina >= 2024)
            {
                fajl = "PdDefinicija2024.xml";
                Pd2024 = true;
            }
            else if (Zaglavlje.Godina >= 2017 && Zaglavlje.Godina < 2022)
            {
                fajl = "PdDefinicija2017.xml";
            }
            else if (Zaglavlje.Godina >= 2022)
            {
                fajl = "PdDefinicija2022.xml";
            }
            SnimiDefinicijuUXml(pdp, fajl);
        }

        /// <summary>
        /// Вади из фајла списак поља
        /// </summary>
        /// <param name="fajl">Фајл са стављама</param>
        /// <returns>Листа свих ставки које фајл садржи</returns>
        private global::PdPrijava OtvoriXMLDefiniciju(string fajl)
        {
            // The path is the assembly's folder, then Formulari, then the file name. A missing or
            // malformed file shows a message and returns null instead of throwing.
            string fajlAdresa = string.Format("{0}\\{1}\\{2}", Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Formulari", fajl);
            try
            {
                global::PdPrijava l = null;

                // Открива фајл за читање
                using (StreamReader reader = new StreamReader(fajlAdresa))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(global::PdPrijava));
                    l = (global::PdPrijava)ser.Deserialize(reader);
                }

                // Vraca listu
                return l;
            }
            catch (Exception ex)
            {
                MsgBox.Show("Greška kod otvaranja definicije izveštaja" + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Снимање дефиниције XML фајла у главном фолдеру САФ апликације у погон фолдер \Формулари
        /// </summary>
        /// <param name="prijava">АОП образац који треба да се сними</param>
        private static void SnimiDefinicijuUXml(object prijava, string fajl)
        {
            // Одређивање адресе за снимање у фајл
            string fajlAdresa = string.Format("{0}\\{1}\\{2}", Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "\\Formulari\\", fajl);
            // The serializer is built from the runtime type of prijava. Errors are shown through
            // MsgBox.Greska and not rethrown, so the method returns normally either way.
            try
            {
                // Ствара серијалиузирни објекат
                //Serijalizuje objekat u XML
                XmlSerializer serializer = new XmlSerializer(prijava.GetType());
                //Serijalizuje objekat u tekstualni tok
                using (StreamWriter writer = new StreamWriter(fajlAdresa))
                {
                    serializer.Serialize(writer, prijava);
                    writer.Close();
                    writer.Dispose();
                }
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod snimanja obrazaca u xml: ", ex);
            }
        }

        /// <summary>
        /// Снима PD prijavu u XML датотеку
        /// </summary>
        /// <param name="imeFajla">Адреса и име фајла у који се врши снимање</param>
        /// <param name="kopirajUClipboard">Копира XML у клипборд</param>
        /// <param name="snimanjeuXml">Уписује XML у фајл</param>
        /// <returns>True - Успех, false - грешка.</returns>
        public bool SnimiXml(string imeFajla, bool kopirajUClipboard = false, bool snimanjeuXml = true)
        {
            string str=null;
            try
            {
                 // Prijava is serialized once, with an XML declaration, and the same text goes to
                 // the file and, when requested, to the clipboard.
                 str =Prijava.SerializeWithDeclaration();

                // The file at imeFajla is opened, and so created or overwritten, only when
                // snimanjeuXml is true; the text is written only then.
                if (snimanjeuXml)
                using (StreamWriter writer = new StreamWriter(imeFajla))
                {
                    if (snimanjeuXml)
                    {
                        writer.Write(str);
                        writer.Close();
                        writer.Dispose();
                    }
                }

                // Clipboard access through Windows Forms needs an STA thread. Any exception here,
                // as in serializing or writing, is reported and turns into a false return.
                if (kopirajUClipboard)
                {
                    System.Windows.Forms.Clipboard.SetText(str);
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
