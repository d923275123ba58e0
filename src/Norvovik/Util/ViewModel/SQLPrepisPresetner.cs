/*
 * Lets a user pick a source database (SQL Server through a settings dialog, or an Access file by
 * path) and a target database, load the source's table names, queue tables and copy them one after
 * another. PuniListu fills listaTabelaBaze with every source table and empties zaObradu. Prepis1
 * and PrepisSve move names from that list into zaObradu, and Kopiraj walks zaObradu, handing each
 * table to GenerateSQL.PrepisTabele with both connection strings. Per-table results go to the
 * Rezultat event, or into the Rezultati list when nobody subscribes, and generator progress is
 * relayed through ProgresKopiranja. PuniListu must therefore run before Prepis1, and both
 * connection strings must be set before Kopiraj.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Data.OleDb;

using Norvovik.Util.Sql;

namespace Norvovik.Util.ViewModel
{
    public class SQLPrepisPresetner : INotifyPropertyChanged
    {
        /// <summary>
        /// One table name with an Obrada flag; Kopiraj skips entries whose Obrada is false, and the
        /// one-argument constructor sets it to true.
        /// </summary>
        public class Selekcija
        {
            public Selekcija()
            {
            }

            public Selekcija(string tabela)
            {
                Tabela = tabela;
                Obrada = true;
            }

            public string Tabela { get; set; }
            public bool Obrada { get; set; }
        }

        /// <summary>
        /// Every table of the source database; recreated on each PuniListu call and used by Prepis1
        /// as the list of allowed names.
        /// </summary>
        private List<Selekcija> listaTabelaBaze;
        /// <summary>
        /// Ordered queue of tables to copy; Kopiraj processes it front to back, so its order is the
        /// copy order.
        /// </summary>
        private List<Selekcija> zaObradu;
        /// <summary>
        /// Not created here: it must be assigned through Rezultati before Kopiraj runs without a
        /// Rezultat handler, because OnRezultat then adds to it.
        /// </summary>
        private BindingList<Rezultat> rezultati;
        /// <summary>
        /// Read by Kopiraj only after a table has finished, so setting it to true stops the run
        /// after the current table rather than inside it.
        /// </summary>
        private bool stopiran;
        private string conStrIzBaze;
        private string conStrUBazu;
        private Selekcija selektovan;
        private bool zauzet;

        public List<Selekcija> ListaTabelaBaze
        {
            get { return this.listaTabelaBaze; }
            set { this.listaTabelaBaze = value; }
        }

        public List<Selekcija> ZaObradu
        {
            get { return zaObradu; }
            set { zaObradu = value; }
        }

        public BindingList<Rezultat> Rezultati
        {
            get { return rezultati; }
            set { rezultati = value; }
        }

        public bool Stopiran
        {
            get { return this.stopiran; }
            set
            {
                this.stopiran = value;
                OnPropertyChanged("Stopiran");
            }
        }

        public string ConStrIzBaze
        {
            get { return this.conStrIzBaze; }
            set
            {
                // Notifies only on a real change, so setting the same string again raises no
                // event.
                if (this.conStrIzBaze != value)
                {
                    this.conStrIzBaze = value;
                    OnPropertyChanged("ConStrIzBaze");

                    // When no target is set yet, it is derived from the source settings with the
                    // database name "test". The assignment goes through the setter, so ConStrUBazu
                    // also raises its change event.
                    if (string.IsNullOrEmpty(this.conStrUBazu))
                    {
                        SqlPodesavanja sp = new SqlPodesavanja(this.conStrIzBaze);
                        sp.SqlBaza = "test";
                        ConStrUBazu = sp.GetConnectionString();
                    }
                }
            }
        }

        public string ConStrUBazu
        {
            get { return this.conStrUBazu; }
            set
            {
                if (this.conStrUBazu != value)
                {
                    this.conStrUBazu = value;
                    OnPropertyChanged("ConStrUBazu");
                }
            }
        }

        private Selekcija Selektovan
        {
            get { return selektovan; }
            set { selektovan = value; }
        }

        public bool Zauzet
        {
            get { return zauzet; }
        }

        /// <summary>
        /// Puni listu tabela tekuće baze
        /// </summary>
        public void PuniListu()
        {
            PuniListu(conStrIzBaze);
        }

        /// <summary>
        /// Prikazuje prozor podešavanja konekcije na izvornu bazu
        /// </summary>
        public void GetBazaIz()
        {
            // The dialog starts from the current source string, and the source changes only when
            // Prikaz reports confirmation.
            SqlPodesavanja sp = new SqlPodesavanja(conStrIzBaze);

            if (sp.Prikaz()) ConStrIzBaze = sp.GetConnectionString();
        }

        public void GetBazaIzAccess(string MDBfajl)
        {
            // Builds a Jet OLE DB string for the given file; assigning it through ConStrIzBaze
            // also derives a target when none is set.
            string mdbtext = String.Format(@"PROVIDER=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;Data Source={0}", MDBfajl);
            OleDbConnectionStringBuilder options = new OleDbConnectionStringBuilder(mdbtext);


            ConStrIzBaze = options.ToString();

        }

        /// <summary>
        /// Prikazuje prozor podešavanja konekcije na odredišnu bazu
        /// </summary>
        public void GetBaza()
        {
            SqlPodesavanja sp = new SqlPodesavanja(conStrUBazu);

            if (sp.Prikaz()) ConStrUBazu = sp.GetConnectionString();
        }

        /// <summary>
        /// Returns true only when a SqlConnection opens. Any exception, whether from a malformed
        /// string in the constructor (outer catch) or from Open (inner catch), gives false.
        /// </summary>
        public bool TestBaza(string conStrTest)
        {
            bool ret = false;
            try
            {
                using (SqlConnection testCon = new SqlConnection(conStrTest))
                {
                    try
                    {
                        testCon.Open();
                        ret = true;
                        testCon.Close();
                    }
                    catch (Exception)
                    {
                        ret = false;
                    }
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;

        }

        /// <summary>
        /// Puni listu tabela proizvoljne baze
        /// </summary>
        /// <param name="konekcija">ConnectionString baze čije tabele želimo učitati</param>
        public void PuniListu(string konekcija)
        {
            try
            {
                // Both lists are replaced before reading, so any earlier queue is dropped even
                // when the read fails; on failure the table list ends empty.
                listaTabelaBaze = new List<Selekcija>();
                zaObradu = new List<Selekcija>();
                List<string> listaTabela = NorvovikKonekcija.TabeleBaze(konekcija);
                // A null or empty result leaves listaTabelaBaze empty, so every later Prepis1 call
                // does nothing.
                if (listaTabela != null)
                    if (listaTabela.Count > 0)
                    {
                        foreach (string s in listaTabela)
                        {
                            listaTabelaBaze.Add(new Selekcija(s));
                        }
                    }
            }
            catch (Exception)
            {
                if (listaTabelaBaze != null) listaTabelaBaze.Clear();
            }
        }

        /// <summary>
        /// Dodaje tabelu u zaObradu listu
        /// </summary>
        public void Prepis1(string tabela)
        {
            // Names unknown to the source list are ignored silently; the match ignores case
            // through ToUpper.
            if (!listaTabelaBaze.Exists(delegate(Selekcija o) { return o.Tabela.ToUpper() == tabela.ToUpper(); })) return;

            // A name already queued is skipped, so each table is queued once. The stored name
            // keeps the caller's spelling, e.g. "KalkMp" even if the source lists "KALKMP".
            if (zaObradu.Find(delegate(Selekcija o) { return o.Tabela.ToUpper() == tabela.ToUpper(); }) == null)
            {
                Selekcija item = new Selekcija(tabela);
                zaObradu.Add(item);
                this.selektovan = item;
            }
        }

        /// <summary>
        /// Dodaje tabele u zaObradnu listu na osnovu unapred definisane hijerarhije
        /// </summary>
        public void PrepisSve()
        {
            // These tables are queued first so they are copied before the rest, in this order;
            // names the source lacks are skipped by Prepis1.
            Prepis1("Tarife");
            Prepis1("Objekat");
            Prepis1("Opcije");
            Prepis1("Partneri");
            Prepis1("PartneriTipovi");
            Prepis1("VrstePromena");
            Prepis1("Artikli");
            Prepis1("Autoinc");
            Prepis1("AutoIncrement");
            Prepis1("Brojac");
            Prepis1("Grupe");
            Prepis1("Kategorije");
            Prepis1("KontniPlan");
            Prepis1("Art3x");
            Prepis1("KalkMP0");
            Prepis1("KalkMp");
            Prepis1("NivelMP0");
            Prepis1("NivelMP");
            Prepis1("Izlaz0");
            Prepis1("Izlaz");
            Prepis1("Robno");
            Prepis1("RobnoStavke");
            Prepis1("Racun0");
            Prepis1("Racun");
            Prepis1("Kalk0");
            Prepis1("Kalk");
            Prepis1("Popis0");
            Prepis1("Popis");
            Prepis1("PrometBr");
            Prepis1("Promet");
            Prepis1("tPrometBr");
            Prepis1("tPromet");
            Prepis1("NalogBr");
            Prepis1("Nalog");
            Prepis1("RacunU0");
            Prepis1("RacunU");
            Prepis1("Nivel0");
            Prepis1("Otpis0");
            Prepis1("Blagajne0");
            Prepis1("Ponuda0");
            Prepis1("Porudzba0");
            Prepis1("PorudzbaKupca0");
            Prepis1("TrgKnjiga");
            Prepis1("ura");
            Prepis1("ira");
            Prepis1("KasaFP");
            Prepis1("KasaFPSt");
            Prepis1("KasaA");
            Prepis1("KasaASt");

            // All remaining source tables are then appended in source order; those already queued
            // above are skipped as duplicates.
            foreach (Selekcija sel in listaTabelaBaze)
            {
                Prepis1(sel.Tabela);
            }
        }

        public event ProgresEventHandler ProgresKopiranja;
        public delegate void RezultatKopiranjaEventHendler(object sender, Rezultat rez);
        public event RezultatKopiranjaEventHendler Rezultat;

        /// <summary>
        /// Kopira sve tabele iz zaObradu liste iz konekcije u konekciju
        /// </summary>
        public void Kopiraj()
        {
            // One generator serves the whole run, and its progress events are forwarded through
            // gen_ProgresKopiranja.
            GenerateSQL gen = new GenerateSQL();
            gen.ProgresKopiranja += new ProgresEventHandler(gen_ProgresKopiranja);
            foreach (Selekcija sel in zaObradu)
            {
                if (sel.Obrada)
                {
                    // A "Početak" result with zero counts is sent before each copy, so a listener
                    // can show the table as started; the generator's own result follows it.
                    Rezultat poc = new Rezultat { Redova = 0, Tabela = sel.Tabela, Zavrseno = false, Napomena = "Početak", Duplirao = 0, Kopirano = 0, SaGreskom = 0 };
                    OnRezultat(poc);

                    Rezultat rez = gen.PrepisTabele(sel.Tabela, this.conStrIzBaze, this.conStrUBazu);
                    OnRezultat(rez);

                    if (this.stopiran) break;
                }
            }
            // The final Kraj notice is sent after the loop, whether it ran to the end or stopped
            // through Stopiran.
            if (ProgresKopiranja != null)
            {
                PrenosProgressCancelEventArgs e = new PrenosProgressCancelEventArgs(ProgresAkcija.Kraj);
                e.Poruka = "Završeno kopiranje";
                ProgresKopiranja(this, e);
            }
        }

        /// <summary>
        /// Routes a result to Rezultat subscribers if any exist, otherwise appends it to the
        /// rezultati list, never to both.
        /// </summary>
        void OnRezultat(Rezultat rez)
        {
            if (Rezultat != null)
            {
                Rezultat(this, rez);
            }
            else
            {
                rezultati.Add(rez);

            }
        }



        /// <summary>
        /// Reakcija kada generator pošalje obaveštenje o početku obrade novog n-torca
        /// </summary>
        private void gen_ProgresKopiranja(object sender, PrenosProgressCancelEventArgs e)
        {
            if (ProgresKopiranja != null)
            {
                // A null argument is replaced with a None-action object, so subscribers always
                // receive arguments; the sender becomes this presenter instead of the generator.
                if (e == null) e = new PrenosProgressCancelEventArgs(ProgresAkcija.None);
                ProgresKopiranja(this, e);
            }
        }

        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
