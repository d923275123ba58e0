/*
 * Builds and fills a yearly PD tax return. The constructor loads a BilansZaglavlje for
 * NorvovikSys.GodinaInt and seeds Prijava from it, using company data as a fallback and letting a
 * ZaglavljeIzvestaja override some fields. ProcitajDefiniciju reads the row layout from an XML
 * definition into PdObrazac, then copies stored PD_OPSTI and PD_PODACI_O_POSLOVANJU_U_GRUPI
 * amounts into those rows and into Prijava. PripremiPd maps each row's amount onto the Prijava
 * property named after its RedniBroj by reflection and derives the group totals; SnimiXml
 * serializes Prijava, and Snimi writes rows and group amounts back through TaxisContext under the
 * same RedniBroj keys that ProcitajDefiniciju reads. PdObrazac stays empty until
 * ProcitajDefiniciju fills it, so PripremiPd and Snimi see only the rows it loaded or a caller
 * added.
 */
namespace Norvovik.ViewModel
{
    using Norvovik.Taxis.DataAccess;
    using Norvovik.Taxis.Model;
    using Norvovik.Taxis.Obrasci;
    using Norvovik.Util;
    using Norvovik.Util.Forme;
    using Norvovik.Util.Model;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Serialization;

    /// <summary>
    /// The pd prijava vm24.
    /// </summary>
    public class PdPrijavaVm24
    {
        /// <summary>
        /// Backing field of PdObrazac; it starts as an empty list in the constructor and grows as
        /// ProcitajDefiniciju appends rows.
        /// </summary>
        private List<StavkaIzvestaja> _pdObrazac;
        /// <summary>
        /// Rebuilt at the start of every PripremiPd call; keys are Prijava property names such as
        /// "Iznos51a", and values are the summed row amounts that map to that name.
        /// </summary>
        private Dictionary<string, decimal> iznosiDictionary;

        /// <summary>
        /// Gets or sets the prijava.
        /// </summary>
        public IPortalCitReturn2025 Prijava { get; set; }

        /// <summary>
        /// Gets or sets the zaglavlje.
        /// </summary>
        public BilansZaglavlje Zaglavlje { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdPrijavaVm24"/> class.
        /// </summary>
        public PdPrijavaVm24()
        {
            // Both collections are created before any database access, so PdObrazac is empty but
            // not null until ProcitajDefiniciju runs.
            iznosiDictionary = new Dictionary<string, decimal>();
            PdObrazac = new List<StavkaIzvestaja>();
            // Runs only when no connection string is set yet: NorvovikSys.GetKnjGodina is called,
            // and the getter of NorvovikKonekcija.ConString is evaluated for its effects while its
            // value is discarded.
            if (string.IsNullOrEmpty(NorvovikSys.conString))
            {
                NorvovikSys.GetKnjGodina();
                _ = NorvovikKonekcija.ConString;
            }

            // The header is read through NorvovikSys.conString. Later in this constructor the
            // context is re-initialised with NorvovikKonekcija.ConString, so the two lookups may
            // read different databases.
            TaxisContext.Inic(NorvovikSys.conString);
            var zaGodinu = NorvovikSys.GodinaInt;
            // Looks up the header whose Godina equals the current year. When none exists, a new
            // BilansZaglavlje for that year is passed to GetBilansZaglavlje, and whatever that
            // returns becomes Zaglavlje.
            Zaglavlje = TaxisContext.BilansZaglavljes.FirstOrDefault(z => z.Godina == zaGodinu);
            if (Zaglavlje == null)
            {
                Zaglavlje = new BilansZaglavlje(NorvovikSys.GodinaInt);
                Zaglavlje = TaxisContext.GetBilansZaglavlje(Zaglavlje);
            }

            var firma = NorvovikSys.FirmaP;
            // Header fields win, and the ?? fallbacks to the company record apply only when a
            // header value is null, so an empty string from the header is kept. OvlascenoLicePIB,
            // KontaktTelefon, Rezident and Izmijenjena have no fallback.
            this.Prijava = new PortalCitReturn2025()
            {
                Adresa = this.Zaglavlje.Adresa ?? firma.Adresa,
                Godina = this.Zaglavlje.Godina,
                Od = this.Zaglavlje.DatumOd,
                Do = this.Zaglavlje.DatumDo,
                PIB = this.Zaglavlje.MaticniBroj ?? firma.Pib,
                Naziv = this.Zaglavlje.NazivObveznika ?? firma.Naziv,
                Telefon = this.Zaglavlje.Telefon ?? firma.Telefon,
                OvlascenoLicePIB = this.Zaglavlje.OdgovornoLiceJmbg,
                OvlascenoLicePrezimeIme = this.Zaglavlje.OdgovornoLicePrezimeIme ?? firma.Direktor,
                KontaktEmail = this.Zaglavlje.KontaktEmail ?? firma.Email,
                KontaktTelefon = this.Zaglavlje.KontaktTelefon,
                Rezident = this.Zaglavlje.Rezident,
                Izmijenjena = this.Zaglavlje.Izmijenjena
            };

            // After the context is switched to NorvovikKonekcija.ConString, a ZaglavljeIzvestaja
            // for the same year, when found, overrides the authorised person, the period and the
            // year set above. Without one, the header values stay.
            TaxisContext.Inic(NorvovikKonekcija.ConString);
            var zaglavljeIzv = TaxisContext.ZaglavljeIzvestajas;
            if (zaglavljeIzv != null)
            {
                var zag = zaglavljeIzv.FirstOrDefault(z => z.Godina == NorvovikSys.GodinaInt);
                if (zag != null)
                {
                    // String concatenation treats a null part as empty, so a missing first or last
                    // name leaves a single leading or trailing space.
                    this.Prijava.OvlascenoLicePrezimeIme = zag.OdgovornoLicePrezime + " " + zag.OdgovornoLiceIme;
                    this.Prijava.OvlascenoLicePIB = zag.OdgovornoLiceJmbg;
                    this.Prijava.Od = zag.DatumOd;
                    this.Prijava.Do = zag.DatumDo;
                    this.Prijava.Godina = zag.Godina;
                }
            }
        }

        /// <summary>
        /// The snimi.
        /// </summary>
        public void Snimi()
        {
            // Rows are attached to the first BilansZaglavlje the context returns. If there is
            // none, the method returns before writing anything.
            var z = TaxisContext.BilansZaglavljes.FirstOrDefault();
            if (z == null)
            {
                return;
            }

            var stavke = new List<BilansStavka>();

            // newid counts down from 0 and is decremented before each use, so ids run -1, -2, …
            // through both lists without reset. With three rows in PdObrazac, those rows get -1 to
            // -3 and the first group row gets -4.
            int newid = 0;
            // Rows are written ordered by RedniBroj as strings, so "051" comes before "051a" and
            // "10" sorts before "9".
            var pdstavkelist = this.PdObrazac.OrderBy(x => x.RedniBroj).ToList();
            foreach (var item in pdstavkelist)
            {
                var pdp = item.ToBilansStavka();
                pdp.BilansZaglavljeId = z.Id;
                // Every row from the definition is stored as PD_OPSTI, the type ProcitajDefiniciju
                // later reads back into PdObrazac.
                pdp.Tip = (int)BilansTipEnum.PD_OPSTI;
                newid--;
                pdp.Id = newid;
                stavke.Add(pdp);
            }

            // The general rows are inserted before stavke is replaced, so this call sees only
            // PD_OPSTI rows, and the group amounts go in a separate InsertPdObrazacPg call.
            TaxisContext.InsertPdObrazac(stavke);

            stavke = new List<BilansStavka>();


            // Sixteen group amounts follow, eight per group: 1_1, 1_2, 1_21 to 1_25 and 1_3, then
            // the same for 2_. Each RedniBroj string must match the one ProcitajDefiniciju checks,
            // or the value is saved but never loaded back into Prijava.
            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG1_1,
                RedniBroj = "1_1",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });

            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG1_2,
                RedniBroj = "1_2",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });
            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG1_21,
                RedniBroj = "1_21",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });
            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG1_22,
                RedniBroj = "1_22",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });
            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG1_23,
                RedniBroj = "1_23",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });



            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG1_24,
                RedniBroj = "1_24",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });
            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG1_25,
                RedniBroj = "1_25",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });
            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG1_3,
                RedniBroj = "1_3",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });


            // The second group uses the same layout as the first, with RedniBroj prefixed "2_" and
            // values taken from the IznosPG2_ properties.
            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG2_1,
                RedniBroj = "2_1",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });

            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG2_2,
                RedniBroj = "2_2",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });
            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG2_21,
                RedniBroj = "2_21",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });
            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG2_22,
                RedniBroj = "2_22",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });
            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG2_23,
                RedniBroj = "2_23",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });



            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG2_24,
                RedniBroj = "2_24",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });
            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG2_25,
                RedniBroj = "2_25",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });
            newid--;
            stavke.Add(new BilansStavka()
            {
                BilansZaglavljeId = z.Id,
                Id = newid,
                Iznos1 = Prijava.IznosPG2_3,
                RedniBroj = "2_3",
                Tip = (int)BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI
            });

            // Group rows are saved even when PdObrazac is empty, because only a missing header
            // stops the method.
            TaxisContext.InsertPdObrazacPg(stavke);
        }

        /// <summary>
        /// Gets or sets the pd obrazac.
        /// </summary>
        public List<StavkaIzvestaja> PdObrazac { get => _pdObrazac; set => _pdObrazac = value; }

        /// <summary>
        /// Gets a value indicating whether pd2018.
        /// </summary>
        public bool Pd2018 { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether pd2023.
        /// </summary>
        public bool Pd2023 { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether pd2024.
        /// </summary>
        public bool Pd2024 { get; internal set; }

        /// <summary>
        /// The ponisti pd stavke.
        /// </summary>
        public void PonistiPdStavke()
        {
            // Delegates to TaxisContext with the header the constructor chose for the current
            // year.
            TaxisContext.PonistiPdStavke(this.Zaglavlje);
        }

        /// <summary>
        /// The procitaj definiciju.
        /// </summary>
        public List<StavkaIzvestaja> ProcitajDefiniciju()
        {
            // The 2024 definition file is read whatever Zaglavlje.Godina is; only
            // KreirajDefiniciju picks a file by year.
            var fajl = "PdDefinicija2024.xml";
            var prijava = this.OtvoriXMLDefiniciju(fajl);
            // When the file can't be read, OtvoriXMLDefiniciju has already shown a message.
            // PdObrazac is returned as it is, and no stored amounts are loaded into rows or
            // Prijava.
            if (prijava == null)
            {
                return this.PdObrazac;
            }

            // Each definition entry becomes a new row appended to PdObrazac, so calling this
            // method twice leaves every row in the list twice.
            foreach (var st in prijava.Stavke)
            {
                StavkaIzvestaja s = new StavkaIzvestaja();
                if (st.BOLD != null)
                {
                    s.BoldProperties = st.BOLD;
                }

                if (st.FORMULA != null)
                {
                    s.Formula = st.FORMULA;
                }

                if (st.POZICIJA != null)
                {
                    s.Pozicija = st.POZICIJA;
                }

                if (st.AOP != null)
                {
                    s.RedniBroj = st.AOP;
                }

                if (st.FORMAT != null)
                {
                    s.FormatStr = st.FORMAT;
                }

                // FormatStr falls back to "n0" when FORMAT is missing or empty, and
                // ItalicProperties falls back to "0" when ITALIC is missing.
                s.FormatStr = string.IsNullOrEmpty(s.FormatStr) ? "n0" : s.FormatStr;
                s.ItalicProperties = "0";
                if (st.ITALIC != null)
                {
                    s.ItalicProperties = st.ITALIC;
                }

                this.PdObrazac.Add(s);
            }

            // Stored PD_OPSTI amounts are matched to rows by equal RedniBroj; when several stored
            // items share one, the last one read wins.
            var list = TaxisContext.PdList(Zaglavlje, BilansTipEnum.PD_OPSTI);
            foreach (var item in this.PdObrazac)
            {
                foreach (var po in list.Where(t1 => t1.RedniBroj == item.RedniBroj))
                {
                    item.Iznos1 = po.Iznos1;
                    // Besides filling the row itself, items 051a, 051b and 051c are copied
                    // straight into Prijava, with a null amount becoming 0.
                    if (item.RedniBroj == "051a")
                    {
                        this.Prijava.Iznos51a = po.Iznos1 ?? 0;
                    }

                    if (item.RedniBroj == "051b")
                    {
                        this.Prijava.Iznos51b = po.Iznos1 ?? 0;
                    }

                    if (item.RedniBroj == "051c")
                    {
                        this.Prijava.Iznos51c = po.Iznos1 ?? 0;
                    }
                }
            }

            // The loaded PD_OPSTI items also replace the header's BilansStavke collection.
            this.Zaglavlje.BilansStavke = list;

            // Group amounts go straight into Prijava by RedniBroj. Items with any other RedniBroj
            // are ignored, and a null amount is stored as 0.
            var list2 = TaxisContext.PdList(Zaglavlje, BilansTipEnum.PD_PODACI_O_POSLOVANJU_U_GRUPI);
            foreach (var item in list2)
            {
                if (item.RedniBroj == "1_1")
                {
                    this.Prijava.IznosPG1_1 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "1_2")
                {
                    this.Prijava.IznosPG1_2 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "1_21")
                {
                    this.Prijava.IznosPG1_21 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "1_22")
                {
                    this.Prijava.IznosPG1_22 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "1_23")
                {
                    this.Prijava.IznosPG1_23 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "1_24")
                {
                    this.Prijava.IznosPG1_24 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "1_25")
                {
                    this.Prijava.IznosPG1_25 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "1_3")
                {
                    this.Prijava.IznosPG1_3 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "2_1")
                {
                    this.Prijava.IznosPG2_1 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "2_2")
                {
                    this.Prijava.IznosPG2_2 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "2_21")
                {
                    this.Prijava.IznosPG2_21 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "2_22")
                {
                    this.Prijava.IznosPG2_22 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "2_23")
                {
                    this.Prijava.IznosPG2_23 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "2_24")
                {
                    this.Prijava.IznosPG2_24 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "2_25")
                {
                    this.Prijava.IznosPG2_25 = item.Iznos1 ?? 0;
                    continue;
                }

                if (item.RedniBroj == "2_3")
                {
                    this.Prijava.IznosPG2_3 = item.Iznos1 ?? 0;
                }
            }

            return this.PdObrazac;
        }

        /// <summary>
        /// The pripremi pd.
        /// </summary>
        public IPortalCitReturn2025 PripremiPd()
        {
            // Year bands: 2017–2021 sets Pd2018, 2024 and later sets Pd2024, and 2022–2023 sets
            // Pd2023. All three also set sadaNovaStopa, while years before 2017 leave every flag
            // false. The 2024 test comes before the 2022 one so that later years don't fall into
            // the 2022 band.
            bool sadaNovaStopa = false;
            if (Zaglavlje.Godina >= 2017 && Zaglavlje.Godina < 2022)
            {
                sadaNovaStopa = true;
                Pd2018 = true;
            }
            else if (Zaglavlje.Godina >= 2024)
            {
                sadaNovaStopa = true;
                Pd2024 = true;
            }
            else if (Zaglavlje.Godina >= 2022)
            {
                sadaNovaStopa = true;
                Pd2023 = true;
            }

            // Rows without a RedniBroj or without an amount are skipped; the others are summed
            // into iznosiDictionary under a Prijava property name.
            this.iznosiDictionary = new Dictionary<string, decimal>();
            var prijava = this.Prijava;
            foreach (var stavka in this.PdObrazac)
            {
                if (!string.IsNullOrEmpty(stavka.RedniBroj))
                {
                    if (stavka.Iznos1.HasValue)
                    {
                        var propName = "Iznos" + stavka.RedniBroj;
                        // The number part is parsed as Int16 and printed with N0, which drops
                        // leading zeros: "051a" becomes "Iznos51a" and "036" becomes "Iznos36". A
                        // non-numeric number part makes Convert.ToInt16 throw, and a value over
                        // 999 would get the current culture's group separator.
                        if (stavka.RedniBroj.EndsWith("a") || stavka.RedniBroj.EndsWith("b") || stavka.RedniBroj.EndsWith("c"))
                        {
                            string strBrojJosSaLetter = Convert.ToInt16(stavka.RedniBroj.Substring(0, stavka.RedniBroj.Length - 1)).ToString("N0") + stavka.RedniBroj.Substring(stavka.RedniBroj.Length - 1, 1);
                            propName = "Iznos" + strBrojJosSaLetter;
                        }
                        else
                        {
                            propName = "Iznos" + Convert.ToInt16(stavka.RedniBroj).ToString("N0");
                        }

                        // Two rows that map to the same name, such as "036" and "36", are added
                        // together rather than overwriting one another.
                        if (this.iznosiDictionary.ContainsKey(propName))
                        {
                            this.iznosiDictionary[propName] += stavka.Iznos1 ?? 0;
                        }
                        else
                        {
                            this.iznosiDictionary.Add(propName, stavka.Iznos1 ?? 0);
                        }
                    }
                }
            }

            foreach (KeyValuePair<string, decimal> tmp in this.iznosiDictionary)
            {
                // Each sum is written by reflection to the property of the same name on the
                // runtime type of Prijava; a name with no such property is skipped.
                PropertyInfo propertyInfoObj = prijava.GetType().GetProperty(tmp.Key);
                decimal value = tmp.Value;
                // One amount is held back from the copy: Iznos59 for years before 2022, Iznos62
                // for 2022–2023, and Iznos54 for 2024 on. Whatever Prijava already holds in that
                // property is left unchanged.
                var nazivIznosaNeracunati = sadaNovaStopa ? "Iznos54" : "Iznos59";
                if (Pd2018)
                {
                    nazivIznosaNeracunati = "Iznos59";
                }
                else if (Pd2023)
                {
                    nazivIznosaNeracunati = "Iznos62";
                }

                if (tmp.Key == nazivIznosaNeracunati)
                {
                }
                else if (propertyInfoObj != null)
                {
                    propertyInfoObj.SetValue(prijava, value, null);
                }
            }

            // These values are read after the reflection loop, so they use the amounts just
            // copied. For 2024 on, IznosPG1_1 takes Iznos38; otherwise it takes Iznos36 when
            // sadaNovaStopa holds, else Iznos31.
            if (this.Pd2024)
            {
                prijava.IznosPG1_1 = prijava.Iznos38;
            }
            else prijava.IznosPG1_1 = sadaNovaStopa ? prijava.Iznos36 : prijava.Iznos31;



            // The second group follows the same pattern: Iznos44 for 2024 on, otherwise Iznos42 or
            // Iznos37.
            if (this.Pd2024)
            {
                prijava.IznosPG2_1 = prijava.Iznos44;
            }
            else prijava.IznosPG2_1 = sadaNovaStopa ? prijava.Iznos42 : prijava.Iznos37;
            // Each _2 total is the sum of its five sub-items; with IznosPG1_21 = 10, IznosPG1_22 =
            // 20 and the other three 0, IznosPG1_2 becomes 30. The sub-items come from
            // ProcitajDefiniciju or the caller, not from PdObrazac.
            prijava.IznosPG1_2 = prijava.IznosPG1_21 + prijava.IznosPG1_22 + prijava.IznosPG1_23 + prijava.IznosPG1_24 + prijava.IznosPG1_25;
            prijava.IznosPG2_2 = prijava.IznosPG2_21 + prijava.IznosPG2_22 + prijava.IznosPG2_23 + prijava.IznosPG2_24 + prijava.IznosPG2_25;

            // Returns the same object that Prijava holds, so the changes are also visible through
            // that property.
            return prijava;
        }

        /// <summary>
        /// The primeni formulu za procenat.
        /// </summary>
        /// <param name="iznosi">
        /// The iznosi.
        /// </param>
        /// <param name="formula">
        /// The formula.
        /// </param>
        public decimal PrimeniFormuluZaProcenat(Dictionary<string, decimal> iznosi, string formula)
        {
            decimal vrednost = 0;
            // A formula "048x9" splits into the key "048" and the percent 9. Convert.ToDecimal
            // parses the percent with the current culture and throws when it isn't a number.
            var formule = formula.Split('x');
            var procenat = Convert.ToDecimal(formule[1]);
            decimal osnovica = 0;
            bool poseban = false;
            decimal dobitKoriguj = 0;
            // For keys 048 and 050 the base comes from PrimeniFormulu, which for a single key is
            // simply iznosi[key]; only 050 sets poseban.
            if (formula.StartsWith("048x"))
            {
                dobitKoriguj = this.PrimeniFormulu(iznosi, "048");
            }

            if (formula.StartsWith("050x"))
            {
                dobitKoriguj = this.PrimeniFormulu(iznosi, "050");
                poseban = true;
            }

            // The 050 and 048 branches apply the same bands. With a base of 2,000,000: at 9 the
            // base is capped at 100,000, giving 9,000; at 12 the part from 100,000 to 1,500,000
            // (1,400,000) gives 168,000; at 15 the part above 1,500,000 (500,000) gives 75,000.
            if (poseban)
            {
                if (formula.StartsWith("050x") && dobitKoriguj > 0 && procenat == 9)
                {
                    osnovica = dobitKoriguj;
                    if (dobitKoriguj > 100000)
                    {
                        osnovica = 100000;
                    }

                    vrednost = osnovica * procenat / 100;
                }
                else
                {
                    if (formula.StartsWith("050x") && dobitKoriguj > 100000 && procenat == 12)
                    {
                        osnovica = dobitKoriguj;
                        if (dobitKoriguj > 1500000)
                        {
                            osnovica = 1400000;
                        }
                        else
                        {
                            osnovica = dobitKoriguj - 100000;
                        }

                        vrednost = osnovica * procenat / 100;
                    }
                    else
                    {
                        if (formula.StartsWith("050x") && dobitKoriguj > 1500000 && procenat == 15)
                        {
                            osnovica = dobitKoriguj - 1500000;
                            vrednost = osnovica * procenat / 100;
                        }
                        else if (formula.StartsWith("050x") && procenat > 9)
                        {
                            osnovica = 0;
                            vrednost = osnovica * procenat / 100;
                        }
                        else
                        {
                            // Plain percentage of iznosi["050"], reached when the percent is below
                            // 9, or is 9 with a base of zero or less.
                            vrednost = (iznosi[formule[0]] * procenat) / 100;
                        }
                    }
                }
            }
            else
            {
                if (formula.StartsWith("048x") && dobitKoriguj > 0 && procenat == 9)
                {
                    osnovica = dobitKoriguj;
                    if (dobitKoriguj > 100000)
                    {
                        osnovica = 100000;
                    }

                    vrednost = osnovica * procenat / 100;
                }
                else
                {
                    if (formula.StartsWith("048x") && dobitKoriguj > 100000 && procenat == 12)
                    {
                        osnovica = dobitKoriguj;
                        if (dobitKoriguj > 1500000)
                        {
                            osnovica = 1400000;
                        }
                        else
                        {
                            osnovica = dobitKoriguj - 100000;
                        }

                        vrednost = osnovica * procenat / 100;
                    }
                    else
                    {
                        if (formula.StartsWith("048x") && dobitKoriguj > 1500000 && procenat == 15)
                        {
                            osnovica = dobitKoriguj - 1500000;
                            vrednost = osnovica * procenat / 100;
                        }
                        else if (formula.StartsWith("048x") && procenat > 9)
                        {
                            osnovica = 0;
                            vrednost = osnovica * procenat / 100;
                        }
                        else
                        {
                            // Plain percentage of iznosi[key] for any key other than 048 and 050,
                            // and for 048 under the same conditions as above; a key missing from
                            // iznosi throws KeyNotFoundException.
                            vrednost = (iznosi[formule[0]] * procenat) / 100;
                        }
                    }
                }
            }

            // The result is rounded to two decimals with banker's rounding, so 0.125 becomes 0.12
            // and 0.135 becomes 0.14.
            vrednost = decimal.Round(vrednost, 2, MidpointRounding.ToEven);
            return vrednost;
        }

        /// <summary>
        /// The primeni formulu.
        /// </summary>
        /// <param name="iznosi">
        /// The iznosi.
        /// </param>
        /// <param name="formula">
        /// The formula.
        /// </param>
        public decimal PrimeniFormulu(Dictionary<string, decimal> iznosi, string formula)
        {
            decimal vrednost = 0;
            // The 'x' test runs first, so a formula containing both 'x' and '>' is treated as a
            // percentage formula.
            if (formula.Contains('x'))
            {
                return this.PrimeniFormuluZaProcenat(iznosi, formula);
            }

            // A conditional formula "expr>limit" evaluates the expression recursively and returns
            // its value only when it exceeds the limit, else 0. A missing or non-numeric limit
            // counts as 0.
            if (formula.Contains('>'))
            {
                var uslovneFormule = formula.Split('>');
                var minAOP = default(decimal);
                if (!string.IsNullOrEmpty(uslovneFormule[1]))
                {
                    if (decimal.TryParse(uslovneFormule[1], out decimal dummy))
                    {
                        minAOP = Convert.ToDecimal(uslovneFormule[1]);
                    }
                }

                var textKriterijuma = uslovneFormule[0];
                var ukupno = this.PrimeniFormulu(iznosi, uslovneFormule[0]);
                if (ukupno > minAOP)
                {
                    // Every conditional formula that passes its limit reads iznosi["002"], so that
                    // key must exist even when the expression doesn't use it.
                    var pdv = iznosi["002"];
                    // For expressions starting "001-003" with a positive 002 amount, the result is
                    // reduced by it: a total of 500 with 002 = 200 gives 300, while 002 = 600
                    // gives 0. A formula starting "002+003-004-005" gives 0 when the 002 amount is
                    // zero or negative.
                    if (textKriterijuma.StartsWith("001-003"))
                    {
                        if (pdv > 0)
                        {
                            if (pdv < ukupno)
                            {
                                ukupno = -1 * (pdv - ukupno);
                            }
                            else
                            {
                                ukupno = 0;
                            }
                        }
                    }
                    else if (formula.StartsWith("002+003-004-005") && pdv <= 0)
                    {
                        ukupno = 0;
                    }

                    return ukupno;
                }

                return 0;
            }

            // Terms are split on '+', then each term on '-'; the first part of a term is added and
            // the rest subtracted, so "001+002-003-004" means 001 + 002 − 003 − 004. There are no
            // parentheses or spaces, and every key must be in iznosi.
            foreach (var operand in formula.Split('+'))
            {
                var stavke = operand.Split('-');
                if (stavke.Count() <= 1)
                {
                    vrednost += iznosi[operand];
                }
                else
                {
                    vrednost += iznosi[stavke[0]];
                    for (int i = 1; i < stavke.Count(); i++)
                    {
                        vrednost -= iznosi[stavke[i]];
                    }
                }
            }

            return vrednost;
        }

        /// <summary>
        /// The kreiraj definiciju.
        /// </summary>
        public void KreirajDefiniciju()
        {
            // Reads PdPrijavaList through the NorvovikKonekcija connection and wraps it as the
            // Stavke of a PdPrijava definition.
            TaxisContext.Inic(NorvovikKonekcija.ConString);
            var tmp = TaxisContext.PdPrijavaList;
            var prijava = new PdPrijava();
            prijava.Stavke = tmp.ToArray();

            var fajl = "PdDefinicija.xml";
            // The file is chosen by year: 2024 on gets the 2024 file and sets Pd2024, 2017–2021
            // the 2017 file, 2022–2023 the 2022 file, and earlier years PdDefinicija.xml.
            if (Zaglavlje.Godina >= 2024)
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

            SnimiDefinicijuUXml(prijava, fajl);
        }

        /// <summary>
        /// The otvori xml definiciju.
        /// </summary>
        /// <param name="fajl">
        /// The fajl.
        /// </param>
        private PdPrijava OtvoriXMLDefiniciju(string fajl)
        {
            // The file is looked up in a Formulari folder beside the executing assembly.
            string executablePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string xmlPath = string.Format(@"{0}\{1}\{2}", executablePath, "Formulari", fajl);
            // Any failure, such as a missing file or XML that doesn't match PdPrijava, shows a
            // message and returns null instead of throwing.
            try
            {
                PdPrijava maticniPodaci = null;
                using (StreamReader sr = new StreamReader(xmlPath))
                {
                    XmlSerializer xmlSerializerMaticni = new XmlSerializer(typeof(PdPrijava));
                    maticniPodaci = (PdPrijava)xmlSerializerMaticni.Deserialize(sr);
                }

                return maticniPodaci;
            }
            catch (Exception ex)
            {
                MsgBox.Show("Greška kod otvaranja definicije izveštaja" + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// The snimi definiciju u xml.
        /// </summary>
        /// <param name="prijava">
        /// The prijava.
        /// </param>
        /// <param name="fajl">
        /// The fajl.
        /// </param>
        private static void SnimiDefinicijuUXml(object prijava, string fajl)
        {
            string executablePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var xmlPath = string.Format(@"{0}\{1}\{2}", executablePath, "\\Formulari\\", fajl);
            try
            {
                // Serializes using the runtime type of prijava. Errors are shown through
                // MsgBox.Greska and not rethrown, so the caller can't tell whether the file was
                // written.
                XmlSerializer xmlSerializer = new XmlSerializer(prijava.GetType());

                using (StreamWriter sw = new StreamWriter(xmlPath))
                {
                    xmlSerializer.Serialize(sw, prijava);
                    sw.Close();
                    sw.Dispose();
                }
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod snimanja obrazaca u xml: ", ex);
            }
        }

        /// <summary>
        /// The snimi xml.
        /// </summary>
        /// <param name="imeFajla">
        /// The ime fajla.
        /// </param>
        public bool SnimiXml(string imeFajla)
        {
            // Serializes Prijava by its runtime type to the given path, replacing any existing
            // content. Returns true on success and false after showing the error.
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(this.Prijava.GetType());

                using (StreamWriter sw = new StreamWriter(imeFajla))
                {
                    xmlSerializer.Serialize(sw, this.Prijava);
                    sw.Close();
                    sw.Dispose();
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
