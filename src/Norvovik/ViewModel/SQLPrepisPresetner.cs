/*
 * Copies a chosen set of tables from the database in ConStrIzBaze to the one in ConStrUBazu.
 * PuniListu loads the source table names into ListaTabelaBaze and resets the queue, Prepis1 and
 * PrepisSve add tables to ZaObradu, and Kopiraj hands each queued table to
 * GenerateSQL.PrepisTabele in queue order. Progress events from the generator are raised again
 * from this object. Each table result is raised through the Rezultat event, or added to Rezultati
 * when nobody subscribes. Setting Stopiran ends the run after the current table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using Norvovik.Util; using Norvovik.Util.Sql;
using VelriTec.Interfaces;
using System.Data.Common;




namespace Norvovik.ViewModel
{
    internal class SQLPrepisPresetner
    {
        /// <summary>
        /// One table entry. Obrada decides whether Kopiraj copies the table, and the constructor
        /// that takes a name sets it to true.
        /// </summary>
        public class Selekcija
        {
            public Selekcija() { }
            public Selekcija(string tabela)
            {
                this.Tabela = tabela;
                this.Obrada = true;
            }
            public string Tabela { get; set; }
            public bool Obrada { get; set; }
        }

        public delegate void RezultatKopiranjaEventHendler(Object sender, Rezultat rez);

        private List<Selekcija> listaTabelaBaze;
        public List<Selekcija> ListaTabelaBaze
        {
            get { return listaTabelaBaze; }
            set { listaTabelaBaze = value; }
        }
        private List<Selekcija> zaObradu;
        public List<Selekcija> ZaObradu
        {
            get { return zaObradu; }
            set { zaObradu = value; }
        }
        private BindingList<Rezultat> rezultati;
        public BindingList<Rezultat> Rezultati
        {
            get { return rezultati; }
            set { rezultati = value; }
        }
        private bool stopiran;
        public bool Stopiran
        {
            get { return stopiran; }
            set { stopiran = value; }
        }
        private string conStrIzBaze;
        public string ConStrIzBaze
        {
            get { return conStrIzBaze; }
            set { conStrIzBaze = value; }
        }
        private string conStrUBazu;
        public string ConStrUBazu
        {
            get { return conStrUBazu; }
            set { conStrUBazu = value; }
        }
        private Selekcija selektovan;
        private Selekcija Selektovan
        {
            get { return selektovan; }
            set { selektovan = value; }
        }
        private bool zauzet = false;
        public bool Zauzet
        {
            get
            {
                return zauzet;
            }
        }




        public void PuniListu()
        {
            PuniListu(conStrIzBaze);
        }
        public void PuniListu(string konekcija)
        {
            try
            {
                // Both lists are replaced before the table query runs, so any earlier queue is
                // lost even if the query fails. After an exception both lists are left empty.
                this.listaTabelaBaze = new List<Selekcija>();
                this.zaObradu = new List<Selekcija>();
                List<string> tabele = NorvovikKonekcija.TabeleBaze(konekcija);
                if (tabele != null && tabele.Count > 0)
                {
                    foreach (string item in tabele)
                    {
                        this.listaTabelaBaze.Add(new Selekcija(item));
                    }
                }
            }
            catch (Exception)
            {
                if (listaTabelaBaze != null)
                    listaTabelaBaze.Clear();
            }
        }
        public void Prepis1(string tabela)
        {

            // Names are compared in upper case, so KALK matches a listed Kalk. A name that is not
            // in the source database is ignored, and a name already queued is not added twice, so
            // each table is copied once. The queued entry keeps the casing passed in, not the
            // casing from the database list.
            if (!this.listaTabelaBaze.Exists(o => o.Tabela.ToUpper() == tabela.ToUpper())) return;
            if (this.zaObradu.Find(o => o.Tabela.ToUpper() == tabela.ToUpper()) == null)
            {
                Selekcija o = new Selekcija(tabela);
                this.zaObradu.Add(o);
                this.selektovan = o;
            }
        }
        public void PrepisSve()
        {
            // The order of these calls is the order in which these tables are copied. Names
            // missing from the source database are skipped.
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


            // Every remaining source table is then appended in the order the list holds them, and
            // Prepis1 skips the ones already queued.
            foreach (var item in listaTabelaBaze)
            {
                this.Prepis1(item.Tabela);
            }
        }
        public event ProgresEventHandler ProgresKopiranja;
        public event RezultatKopiranjaEventHendler Rezultat;
        /// <summary>
        /// Runs on the calling thread until every enabled entry is processed.
        /// </summary>
        public void Kopiraj()
        {
            stopiran = false;
            GenerateSQL gen = new GenerateSQL();
            gen.ProgresKopiranja += new ProgresEventHandler(gen_ProgresKopiranja);
            foreach (var item in this.zaObradu)
            {
                if (item.Obrada == false)
                    continue;
                // A starting report with zero counts goes out before each copy and the generator's
                // result after it, so a listener gets two reports per table.
                Rezultat rz = new Rezultat() {
                    Redova = 0, Tabela = item.Tabela, Zavrseno = false, Napomena = "Početak", Duplirao = 0, Kopirano = 0, SaGreskom = 0,
                };
                this.OnRezultat(rz);
                Rezultat rz1 = gen.PrepisTabele(item.Tabela, this.conStrIzBaze, this.conStrUBazu);
                this.OnRezultat(rz1);
                // Stopiran is checked only after a table finishes, so a stop request never
                // interrupts a copy in progress. It only skips the remaining tables.
                if (stopiran)
                    break;
            }
            // The finished notice is raised even when the loop was stopped early.
            if (ProgresKopiranja != null)
            {
                PrenosProgressCancelEventArgs ex = new PrenosProgressCancelEventArgs(ProgresAkcija.Zavrseno);
                ex.Poruka = "Završeno kopiranje";
                ProgresKopiranja(this, ex);
            }
        }
        private void OnRezultat(Rezultat rez)
        {
            // Subscribers take precedence, and results are collected in Rezultati only when the
            // Rezultat event has no handler.
            if (Rezultat != null)
                Rezultat(this,  rez);
            else
                rezultati.Add(rez);
        }
        private void gen_ProgresKopiranja(object sender, PrenosProgressCancelEventArgs e)
        {
            // Generator progress is forwarded with this object as the sender, so listeners need to
            // subscribe only here.
            if (ProgresKopiranja != null)
                ProgresKopiranja(this, e);
        }
    }
}
