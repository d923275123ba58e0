/*
 * Jedna definicija bilansa (element balance iz NORVOVIK_Bilans2011.xml) i proračun njenih redova.
 * Konstruktor čita grupe i redove (group/rows/row sa atributima aop, di, ob i tekstom text).
 * Compute puni tabelu bilans iz salda konta koja vraća fk_bilansSel: kolona v1 je rezultat formule
 * di, kolona v2 rezultat formule ob. ComputeInit pravi iste redove bez glavne knjige, sa iznosima
 * arhiviranih stavki (bilans_arh_stavka) istog AOP-a. Red bez formule dobija decimal.MinValue
 * (nema iznosa), koji Obrazac posle proračuna pretvara u 0.
 *
 * Formula (di, ob), npr. 01.1_1+01.2_201REA-8908_150-151+01.4 ili 0002.1+0003.1-(42):
 *   formula  = clan { (+|-) clan }          clan = [-] ( '(' formula ')' | operand )
 *   operand  = aop.k                        iznos kolone vk reda sa tim AOP-om (k=1 formula di,
 *                                           k=2 formula ob, k=3 i 4 se ne računaju i daju 0)
 *            | aop.k_konto{_konto}          deo k reda aop: zbir navedenih konta
 *            | konto{_konto}                zbir navedenih konta
 *   konto    = cifre [-cifre] [slova]       saldo (duguje - potražuje) svih konta koja počinju tim
 *                                           ciframa; a-b je opseg (prve cifre konta od a do b);
 *                                           slova iza broja (REA, KORA...) su oznaka stavke.
 *   Crtica iza broja konta je opseg samo kad iza drugog broja ne sledi '_' ni '.', pa je
 *   8908_150-151 opseg 150-151, a 311KORA_88-9_153-155 je (311 i 88) minus (9 i 153-155);
 *   opseg zato stoji na kraju niza konta (5_6_34-39).
 *   Pasiva i prihodi (potražni saldo) pišu se sa minusom: -(30_31).
 */
namespace Norvovik.Bilans {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Xml;

    public class Bilans {

        /// <summary>
        /// Jedan red definicije.
        /// </summary>
        private class Red {
            public string Grupa;
            public string Aop;
            public string Di;
            public string Ob;
            public string Opis;
            public string GrupaRacuna;
            public string Napomena;
            public int Nivo;
        }

        private readonly List<Red> _redovi = new List<Red>();

        /// <summary>
        /// Fajl iz koga je definicija učitana.
        /// </summary>
        public string fajl;

        /// <summary>
        /// Atribut name (npr. BILANS_STANJA).
        /// </summary>
        public string name;

        /// <summary>
        /// Naslov bilansa, atribut title (npr. BILANS USPJEHA).
        /// </summary>
        public string bname;

        /// <summary>
        /// Atribut type.
        /// </summary>
        public string tip;

        public Bilans(string fajl, string name, XmlNode balanceNode) {
            this.fajl = fajl;
            this.name = name;
            this.bname = Atribut(balanceNode, "title") ?? name;
            this.tip = Atribut(balanceNode, "type");
            foreach (XmlNode grupa in balanceNode.SelectNodes("entries/group")) {
                foreach (XmlNode row in grupa.SelectNodes("rows/row")) {
                    XmlNode text = row.SelectSingleNode("text");
                    int nivo;
                    int.TryParse(Atribut(row, "nivo"), out nivo);
                    this._redovi.Add(new Red {
                        Grupa = Atribut(grupa, "name"),
                        Aop = Atribut(row, "aop"),
                        Di = Atribut(row, "di"),
                        Ob = Atribut(row, "ob"),
                        Opis = text != null ? text.InnerText : "",
                        GrupaRacuna = Atribut(row, "grupa"),
                        Napomena = Atribut(row, "napomena"),
                        Nivo = nivo
                    });
                }
            }
        }

        /// <summary>
        /// Računa sve redove iz salda konta u bdata i dodaje ih u ds.bilans; start je redni broj
        /// prvog dodatog reda i posle poziva pokazuje na sledeći.
        /// </summary>
        public void Compute(BilansData bdata, DataSetBilans ds, ref int start, bool zaokruzi) {
            Proracun proracun = new Proracun(this, bdata, zaokruzi);
            ds.bilans.Clear();
            foreach (Red red in this._redovi) {
                DataRow r = this.NoviRed(ds, red, ref start);
                r["v1"] = proracun.Vrednost(red, 1);
                r["v2"] = proracun.Vrednost(red, 2);
                r["v3"] = 0m;
                r["v4"] = 0m;
                ds.bilans.Rows.Add(r);
            }
        }

        /// <summary>
        /// Pravi redove bez glavne knjige: iznosi se uzimaju iz arhiviranih stavki u
        /// ds.bilans_arh_stavka (isti AOP), a red bez stavke dobija decimal.MinValue.
        /// </summary>
        public void ComputeInit(BilansData bdata, DataSetBilans ds, ref int start, bool zaokruzi) {
            ds.bilans.Clear();
            DataRow zaglavlje = ds.bilans_arh.Rows.Count > 0 ? ds.bilans_arh.Rows[0] : null;
            foreach (Red red in this._redovi) {
                DataRow r = this.NoviRed(ds, red, ref start);
                DataRow stavka = null;
                foreach (DataRow s in ds.bilans_arh_stavka.Rows) {
                    if (Convert.ToString(s["AOP"]) == red.Aop) {
                        stavka = s;
                        break;
                    }
                }
                for (int k = 1; k <= 4; k++) {
                    decimal v = (k == 4) ? 0m : decimal.MinValue;
                    if (stavka != null && stavka["v" + k] != DBNull.Value) {
                        v = Convert.ToDecimal(stavka["v" + k]);
                        if (zaokruzi) v = Math.Round(v, 0, MidpointRounding.AwayFromZero);
                    }
                    r["v" + k] = v;
                }
                if (zaglavlje != null) {
                    r["d1"] = zaglavlje["datum_od"];
                    r["d2"] = zaglavlje["datum_do"];
                }
                ds.bilans.Rows.Add(r);
            }
        }

        private DataRow NoviRed(DataSetBilans ds, Red red, ref int start) {
            DataRow r = ds.bilans.NewRow();
            r["id"] = start++;
            r["name"] = this.name;
            r["naslov"] = this.bname;
            r["grupa"] = red.Grupa;
            r["aop"] = red.Aop;
            r["opis"] = red.Opis;
            r["grupa_racuna"] = red.GrupaRacuna;
            r["napomena"] = red.Napomena;
            r["nivo"] = red.Nivo;
            r["di"] = red.Di;
            r["ob"] = red.Ob;
            return r;
        }

        private static string Atribut(XmlNode node, string ime) {
            if (node == null || node.Attributes == null || node.Attributes[ime] == null) return null;
            return node.Attributes[ime].Value;
        }

        /// <summary>
        /// Izračunavanje formula jednog proračuna: salda konta iz bdata, već izračunati redovi po
        /// koloni i AOP-u (reference aop.k mogu ići i unapred).
        /// </summary>
        private class Proracun {
            private readonly Bilans _bilans;
            private readonly List<KeyValuePair<string, decimal>> _salda = new List<KeyValuePair<string, decimal>>();
            private readonly bool _zaokruzi;
            private readonly Dictionary<string, decimal> _izracunato = new Dictionary<string, decimal>();
            private readonly HashSet<string> _uToku = new HashSet<string>();
            private string _formula;
            private int _pos;

            public Proracun(Bilans bilans, BilansData bdata, bool zaokruzi) {
                this._bilans = bilans;
                this._zaokruzi = zaokruzi;
                foreach (DataRow r in bdata.bilans.Rows) {
                    if (r["konto"] == DBNull.Value) continue;
                    decimal saldo = r["saldo"] != DBNull.Value
                        ? Convert.ToDecimal(r["saldo"])
                        : Iznos(r["duguje"]) - Iznos(r["potrazuje"]);
                    this._salda.Add(new KeyValuePair<string, decimal>(Convert.ToString(r["konto"]).Trim(), saldo));
                }
            }

            private static decimal Iznos(object o) {
                return o == DBNull.Value ? 0m : Convert.ToDecimal(o);
            }

            /// <summary>
            /// Iznos reda za kolonu k (1 = di, 2 = ob); decimal.MinValue kad red nema formulu.
            /// </summary>
            public decimal Vrednost(Red red, int k) {
                string kljuc = k + "|" + red.Aop;
                decimal v;
                if (this._izracunato.TryGetValue(kljuc, out v)) return v;
                string formula = (k == 1) ? red.Di : red.Ob;
                if (string.IsNullOrWhiteSpace(formula)) {
                    v = decimal.MinValue;
                }
                else {
                    if (!this._uToku.Add(kljuc))
                        throw new Exception(string.Format("Bilans {0}: kružna referenca u redu {1}", this._bilans.bname, red.Aop));
                    string formulaPre = this._formula;
                    int posPre = this._pos;
                    try {
                        this._formula = formula;
                        this._pos = 0;
                        v = this.Formula();
                        this.Razmak();
                        if (this._pos < this._formula.Length) this.Greska();
                    }
                    finally {
                        this._formula = formulaPre;
                        this._pos = posPre;
                        this._uToku.Remove(kljuc);
                    }
                    if (this._zaokruzi) v = Math.Round(v, 0, MidpointRounding.AwayFromZero);
                }
                this._izracunato[kljuc] = v;
                return v;
            }

            private decimal Formula() {
                decimal v = this.Clan();
                while (true) {
                    this.Razmak();
                    if (this.Znak('+')) v += this.Clan();
                    else if (this.Znak('-')) v -= this.Clan();
                    else return v;
                }
            }

            private decimal Clan() {
                this.Razmak();
                if (this.Znak('-')) return -this.Clan();
                if (this.Znak('+')) return this.Clan();
                if (this.Znak('(')) {
                    decimal v = this.Formula();
                    this.Razmak();
                    if (!this.Znak(')')) this.Greska();
                    return v;
                }
                return this.Operand();
            }

            private decimal Operand() {
                int pocetak = this._pos;
                string aop = this.Cifre();
                if (aop.Length == 0) this.Greska();
                decimal v = 0m;
                if (this.Sledi('.') && this._pos + 1 < this._formula.Length && char.IsDigit(this._formula[this._pos + 1])) {
                    this._pos++;
                    int k = int.Parse(this.Cifre(), CultureInfo.InvariantCulture);
                    if (!this.Sledi('_')) return this.Referenca(aop, k);
                }
                else {
                    this._pos = pocetak;
                    v = this.Konto();
                }
                while (this.Znak('_')) v += this.Konto();
                return v;
            }

            /// <summary>
            /// Saldo konta ili opsega konta, sa oznakom iza broja koja se preskače.
            /// </summary>
            private decimal Konto() {
                string od = this.Cifre();
                if (od.Length == 0) this.Greska();
                string @do = od;
                if (this.Sledi('-')) {
                    int j = this._pos + 1;
                    while (j < this._formula.Length && char.IsDigit(this._formula[j])) j++;
                    bool opseg = j > this._pos + 1
                        && (j == this._formula.Length || (this._formula[j] != '_' && this._formula[j] != '.'));
                    if (opseg) {
                        @do = this._formula.Substring(this._pos + 1, j - this._pos - 1);
                        this._pos = j;
                    }
                }
                while (this._pos < this._formula.Length && char.IsLetter(this._formula[this._pos])) this._pos++;

                decimal zbir = 0m;
                long a = long.Parse(od, CultureInfo.InvariantCulture);
                long b = long.Parse(@do, CultureInfo.InvariantCulture);
                foreach (KeyValuePair<string, decimal> s in this._salda) {
                    if (s.Key.Length < od.Length) continue;
                    long p;
                    if (!long.TryParse(s.Key.Substring(0, od.Length), NumberStyles.None, CultureInfo.InvariantCulture, out p)) continue;
                    if (p >= a && p <= b) zbir += s.Value;
                }
                return zbir;
            }

            private decimal Referenca(string aop, int k) {
                if (k > 2) return 0m;
                foreach (Red red in this._bilans._redovi) {
                    if (red.Aop == aop) {
                        decimal v = this.Vrednost(red, k);
                        return v == decimal.MinValue ? 0m : v;
                    }
                }
                throw new Exception(string.Format("Bilans {0}: ne postoji red sa AOP {1} (formula {2})", this._bilans.bname, aop, this._formula));
            }

            private string Cifre() {
                int p = this._pos;
                while (this._pos < this._formula.Length && char.IsDigit(this._formula[this._pos])) this._pos++;
                return this._formula.Substring(p, this._pos - p);
            }

            private void Razmak() {
                while (this._pos < this._formula.Length && char.IsWhiteSpace(this._formula[this._pos])) this._pos++;
            }

            private bool Sledi(char c) {
                return this._pos < this._formula.Length && this._formula[this._pos] == c;
            }

            private bool Znak(char c) {
                if (!this.Sledi(c)) return false;
                this._pos++;
                return true;
            }

            private void Greska() {
                throw new Exception(string.Format("Bilans {0}: neispravna formula '{1}' (pozicija {2})", this._bilans.bname, this._formula, this._pos + 1));
            }
        }
    }
}
