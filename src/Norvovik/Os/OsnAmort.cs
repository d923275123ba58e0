/*
 * Depreciation of fixed assets (register table Osn) for the year and month set in AmortPeriod, by
 * the proportional method: each month from the month after acquisition (January for assets bought
 * in earlier years) up to the period's month, or the month of disposal, writes off
 * Osnovica * Stopa / 100 / 12, where the rate is 100 / Vek when no rate is given, until the whole
 * base is written off. OsnAmort holds one asset with its monthly rows (LAmort); an asset that
 * cannot be calculated (no purchase value, date or rate, bought after the period or disposed of in an
 * earlier year) has no rows.
 * OsnAmortLista calculates every asset still held at the start of the year and saves the monthly
 * rows of the year in table OsAmort.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using Norvovik.Util;

namespace Norvovik.Os
{
    /// <summary>
    /// Year and month of the calculation; the month is the last one calculated.
    /// </summary>
    public static class AmortPeriod
    {
        public static int Godina { get; set; } = DateTime.Today.Year;
        public static int Mesec { get; set; } = 12;
    }

    /// <summary>
    /// One month of an asset's depreciation.
    /// </summary>
    public class OsnAmortMesec
    {
        public string InvBroj { get; set; }
        public int Mesec { get; set; }
        public decimal Osnovica { get; set; }
        /// <summary>Written off before this month.</summary>
        public decimal AmortPg { get; set; }
        public decimal Amortizacija { get; set; }
        /// <summary>Written off up to and including this month.</summary>
        public decimal AmortUkupno { get; set; }
        public DateTime? DatumDogradnje { get; set; }
        public decimal Dogradnja { get; set; }
        public bool Otudjenje { get; set; }
        public decimal Sadasnja { get; set; }
    }

    public class OsnAmort
    {
        internal const string Upit = "SELECT InvBroj, Naziv, Konto, Objekat, Vek, Stopa, NabavnaVr, OtpisanaVr AS OtpisanaVrPG, DatumNabavke, DatumOtudjenja FROM Osn";

        // Declared in the order of the grid's columns: flexAmort sums columns 6 to 9 and 12 and groups
        // on column 1 (Konto).
        public string Konto { get; set; }
        public string Objekat { get; set; }
        public string InvBroj { get; set; }
        public string Naziv { get; set; }
        public decimal Vek { get; set; }
        public decimal NabavnaVr { get; set; }
        /// <summary>Written off up to the start of the year.</summary>
        public decimal OtpisanaVrPG { get; set; }
        /// <summary>Written off in the year up to the period's month.</summary>
        public decimal Amortizacija { get; set; }
        /// <summary>Written off in the period's month.</summary>
        public decimal AmortizacijaMesec { get; set; }
        public DateTime? DatumNabavke { get; set; }
        public DateTime? DatumOtudjenja { get; set; }
        public decimal SadasnjaVr { get; set; }
        public bool Otudjenje { get; set; }
        public decimal Stopa { get; set; }
        public decimal Osnovica { get; set; }
        public int Meseci { get; set; }
        public List<OsnAmortMesec> LAmort { get; set; }

        public OsnAmort()
        {
        }

        /// <summary>
        /// Reads the asset from the register and calculates it; an unknown number leaves it empty.
        /// </summary>
        public OsnAmort(string invBroj)
        {
            using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
            {
                OsnAmort os = con.Query<OsnAmort>(Upit + " WHERE InvBroj = @invBroj", new { invBroj }).FirstOrDefault();
                if (os == null)
                {
                    InvBroj = invBroj;
                    return;
                }
                InvBroj = os.InvBroj;
                Naziv = os.Naziv;
                Konto = os.Konto;
                Objekat = os.Objekat;
                Vek = os.Vek;
                Stopa = os.Stopa;
                NabavnaVr = os.NabavnaVr;
                OtpisanaVrPG = os.OtpisanaVrPG;
                DatumNabavke = os.DatumNabavke;
                DatumOtudjenja = os.DatumOtudjenja;
            }
            Obracunaj();
        }

        public void Obracunaj()
        {
            int godina = AmortPeriod.Godina;
            int doMeseca = AmortPeriod.Mesec;
            decimal stopa = Stopa > 0 ? Stopa : (Vek > 0 ? 100m / Vek : 0);
            Osnovica = NabavnaVr;
            Otudjenje = DatumOtudjenja != null && DatumOtudjenja.Value.Year <= godina;
            Amortizacija = 0;
            AmortizacijaMesec = 0;
            Meseci = 0;
            SadasnjaVr = NabavnaVr - OtpisanaVrPG;
            if (NabavnaVr <= 0 || stopa <= 0 || DatumNabavke == null || DatumNabavke.Value.Year > godina
                || (DatumNabavke.Value.Year == godina && DatumNabavke.Value.Month > doMeseca)
                || (Otudjenje && DatumOtudjenja.Value.Year < godina))
            {
                LAmort = null;
                return;
            }

            int odMeseca = DatumNabavke.Value.Year == godina ? DatumNabavke.Value.Month + 1 : 1;
            if (Otudjenje && DatumOtudjenja.Value.Year == godina && DatumOtudjenja.Value.Month < doMeseca)
            {
                doMeseca = DatumOtudjenja.Value.Month;
            }
            decimal mesecna = Math.Round(Osnovica * stopa / 100m / 12m, 2);
            decimal ukupno = OtpisanaVrPG;
            LAmort = new List<OsnAmortMesec>();
            for (int mesec = odMeseca; mesec <= doMeseca; mesec++)
            {
                decimal iznos = Math.Min(mesecna, Math.Max(Osnovica - ukupno, 0));
                var red = new OsnAmortMesec
                {
                    InvBroj = InvBroj,
                    Mesec = mesec,
                    Osnovica = Osnovica,
                    AmortPg = ukupno,
                    Amortizacija = iznos,
                    AmortUkupno = ukupno + iznos,
                    Sadasnja = Osnovica - ukupno - iznos,
                    Otudjenje = Otudjenje && DatumOtudjenja.Value.Year == godina && DatumOtudjenja.Value.Month == mesec
                };
                LAmort.Add(red);
                ukupno += iznos;
                Amortizacija += iznos;
                if (iznos > 0)
                {
                    Meseci++;
                }
                if (mesec == AmortPeriod.Mesec)
                {
                    AmortizacijaMesec = iznos;
                }
            }
            SadasnjaVr = Osnovica - ukupno;
        }
    }

    public class OsnAmortLista : List<OsnAmort>
    {
        public event ProgresEventHandler progr;

        private void OnProgr(PrenosProgressCancelEventArgs e)
        {
            progr?.Invoke(this, e);
        }

        /// <summary>
        /// Calculates every asset that was not disposed of before the year, ordered by account and
        /// inventory number.
        /// </summary>
        public void ObracunAm()
        {
            Clear();
            List<OsnAmort> sredstva;
            using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
            {
                sredstva = con.Query<OsnAmort>(OsnAmort.Upit + " WHERE DatumOtudjenja IS NULL OR DatumOtudjenja >= @pocetak ORDER BY Konto, InvBroj",
                    new { pocetak = new DateTime(AmortPeriod.Godina, 1, 1) }).ToList();
            }
            var e = new PrenosProgressCancelEventArgs(ProgresAkcija.Progres) { Max = sredstva.Count };
            foreach (OsnAmort os in sredstva)
            {
                os.Obracunaj();
                Add(os);
                e.Value++;
                if (e.Value % 50 == 0)
                {
                    OnProgr(e);
                }
            }
            OnProgr(new PrenosProgressCancelEventArgs(ProgresAkcija.Zavrsio) { Max = sredstva.Count, Value = sredstva.Count });
        }

        /// <summary>
        /// Replaces the saved rows of the year for the calculated assets with the monthly rows of
        /// this calculation.
        /// </summary>
        public void SnimiObracun()
        {
            int godina = AmortPeriod.Godina;
            using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
            using (IDbTransaction tr = con.BeginTransaction())
            {
                foreach (OsnAmort os in this)
                {
                    con.Execute("DELETE FROM OsAmort WHERE Godina = @godina AND InvBroj = @invBroj", new { godina, invBroj = os.InvBroj }, tr);
                    if (os.LAmort == null)
                    {
                        continue;
                    }
                    con.Execute("INSERT INTO OsAmort (Godina, Mesec, InvBroj, Osnovica, AmortPg, Amortizacija, AmortUkupno, Sadasnja) " +
                                "VALUES (@Godina, @Mesec, @InvBroj, @Osnovica, @AmortPg, @Amortizacija, @AmortUkupno, @Sadasnja)",
                        os.LAmort.Select(m => new { Godina = godina, m.Mesec, m.InvBroj, m.Osnovica, m.AmortPg, m.Amortizacija, m.AmortUkupno, m.Sadasnja }), tr);
                }
                tr.Commit();
            }
        }
    }
}
