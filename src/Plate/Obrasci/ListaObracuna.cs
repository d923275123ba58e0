/*
 * Loads rows of a DataTable into a bindable list of records that each carry a number, a year, a
 * month and two dates. NapuniListu walks the rows in order, reads each cell through its text form,
 * and appends one record per row, so every Add raises the list's change notification.
 */
using System;
using System.Data;
using System.ComponentModel;

namespace Plate.Obrasci
{
    [Serializable]
    public class Obracuni
    {
        public Obracuni()
        {

        }

        public Obracuni(int broj, string godina, string mesec, DateTime datum, DateTime datumisplate)
        {
            Broj = broj;
            // The one number passed in fills both Broj and ZaglavljeID.
            ZaglavljeID = broj;
            Godina = godina;
            Mesec = mesec;
            Datum = datum;
            DatumIsplate = datumisplate;
        }
        public int ZaglavljeID { get; set; }
        public int Broj { get; set; }

        public string Godina { get; set; }
        public string Mesec { get; set; }
        public DateTime Datum { get; set; }
        public DateTime DatumIsplate { get; set; }

    }

    public class ObracuniLista : BindingList<Obracuni>
    {
        public ObracuniLista() : base() { }

        public void NapuniListu(DataTable dt)
        {
            foreach (DataRow h in dt.Rows)
            {
                // Both dates come from the DatumPrijema column, and the Mjesec column fills Mesec.
                // Text that does not parse makes int.Parse or DateTime.Parse throw, and rows added
                // before it stay in the list.
                Add(new Obracuni(int.Parse(h["ZaglavljeID"].ToString()), h["Godina"].ToString(), h["Mjesec"].ToString(),
                                DateTime.Parse(h["DatumPrijema"].ToString()), DateTime.Parse(h["DatumPrijema"].ToString())));
            }
        }
    }
}
