/*
 * Holds the positions and sizes of a label's fields, copied from OsSettings when the object is
 * built. RawLabel.PrintEPL reads the BarKod, Naziv and Firma values into its EPL text and bar code
 * lines.
 */
namespace Norvovik.Os.LabelPrint
{
    public  class Etiketa
    {
        /// <summary>
        /// In PrintEPL, x and y fill the position slots and r the rotation slot; nw, w and h follow
        /// the bar code type.
        /// </summary>
        public int BarKod_x;
        public int BarKod_y;
        public int BarKod_r;
        public int BarKod_nw;
        public int BarKod_w;
        public int BarKod_h;
        /// <summary>
        /// For text fields, f fills the font slot, and hm and vm fill the horizontal and vertical
        /// multiplier slots of the EPL A line.
        /// </summary>
        public int Naziv_x;
        public int Naziv_y;
        public int Naziv_r;
        public int Naziv_f;
        public int Naziv_hm;
        public int Naziv_vm;
        public int Lokacija_x;
        public int Lokacija_y;
        public int Lokacija_r;
        public int Lokacija_f;
        public int Lokacija_hm;
        public int Lokacija_vm;
        public int Firma_x;
        public int Firma_y;
        public int Firma_r;
        public int Firma_f;
        public int Firma_hm;
        public int Firma_vm;
        /// <summary>
        /// Each instance reads a fresh OsSettings, so its values reflect the settings at
        /// construction; later changes to the settings do not reach an Etiketa that already exists.
        /// </summary>
        public Etiketa()
        {
            OsSettings settings = new OsSettings();
            Naziv_x = settings.Naziv_x;
            Naziv_y = settings.Naziv_y;
            Naziv_r = settings.Naziv_r;
            Naziv_f = settings.Naziv_f;
            Naziv_hm = settings.Naziv_hm;
            Naziv_vm = settings.Naziv_vm;

            BarKod_x = settings.BarKod_x;
            BarKod_y = settings.BarKod_y;
            BarKod_r = settings.BarKod_r;
            BarKod_nw = settings.BarKod_nw;
            BarKod_w = settings.BarKod_w;
            BarKod_h = settings.BarKod_h;

            Lokacija_x = settings.Lokacija_x;
            Lokacija_y = settings.Lokacija_y;
            Lokacija_r = settings.Lokacija_r;
            Lokacija_f = settings.Lokacija_f;
            Lokacija_hm = settings.Lokacija_hm;
            Lokacija_vm = settings.Lokacija_vm;

            Firma_x = settings.Firma_x;
            Firma_y = settings.Firma_y;
            Firma_r = settings.Firma_r;
            Firma_f = settings.Firma_f;
            Firma_hm = settings.Firma_hm;
            Firma_vm = settings.Firma_vm;
        }

    }
}
