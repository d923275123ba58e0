using System;

namespace Norvovik.Izvestaji.Model
{
    /// <summary>
    /// Strucni thin objekat za pamcenje i rekonstrukciju podataka
    /// za eksport u excel iz flexgrida
    /// </summary>
    public class ExportParam
    {
        public String Fajl { get; set; }
        public String Kolone { get; set; }
    }

    /// <summary>
    ///  Glupa klasa za serijalizaciju / deserijalizaciju informacija o koloni
    ///  (potrebno da se izbegnu razlike kada se kreira i razlicit grid)
    /// </summary>
    public class KolonaInfo
    {
        public string Zaglavlje { get; set; }
        public string Format { get; set; }
        public int Sirina { get; set; }
        public bool Suma { get; set; }
        public int Poravnanje { get; set; }
        public DataType Tip { get; set; }
    }

    public class ColInfo
    {
        public string FormatString { get; set; }
        public DataType DataType { get; set; }
        public ColType Type { get; set; }
        public String DataTypeQualifier { get; set; }
    }

    public class CellEx
    {
        public int Index { get; set; }
        public String Text { get; set; }

        public Object Value { get; set; }
    }
}
