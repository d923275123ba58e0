using System;

namespace Fiskalizacija.Data.Sql
{
    /// <summary>
    /// Red tabele FiscalLog (Tip 3 = depozit); Id je kolona _id, a zapis je JSON u Data.
    /// </summary>
    public class FiscalLog
    {
        public long Id { get; set; }
        public bool Cash { get; set; }
        public string Tcr { get; set; }
        public string Ikof { get; set; }
        public string Pib { get; set; }
        public string Bu { get; set; }
        public short? Godina { get; set; }
        public DateTime? Datum { get; set; }
        public int? Broj { get; set; }
        public int? Tip { get; set; }
        public string Data { get; set; }
    }
}
