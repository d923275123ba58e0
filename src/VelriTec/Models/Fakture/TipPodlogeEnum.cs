namespace VelriTec.Models.Fakture
{
    public enum TipPodlogeEnum
    {
        Mesecno = 0,
        Godisnje = 1,
        Jednokratno = 2,
        PremaUplati = 3,
        // Drugi nazivi istih vrsta (Tip podloge i TipUgovora se čuvaju kao broj).
        Mjesecno = Mesecno,
        Mjesecna = Mesecno,
        Godisnja = Godisnje,
        Jednokratna = Jednokratno,
        UplataPoslije = PremaUplati,
        Outpayment = PremaUplati,
        // Podrazumijevana (neutralna) podloga je mjesečna.
        Neutralna = Mesecno,
        FAKTURA = Mesecno,
        // Vrste ugovora: samo mjesečni (Maticnoj) se fakturišu svakog mjeseca, ostali jednom.
        Maticnoj = Mesecno,
        RemoteRetail2 = Godisnje,
        RemoteRetail = Jednokratno,
        Profakture = PremaUplati
    }
}
