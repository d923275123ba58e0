namespace VelriTec.Models.Tk
{
    /// <summary>
    /// Row of the company database's Integracija table: the address and login of the store's
    /// server, the keys of the store and the company there, and which books may be sent.
    /// </summary>
    public class Integracija
    {
        public int Id { get; set; }
        public string Url { get; set; }
        public string Korisnik { get; set; }
        public string Lozinka { get; set; }
        public string ProdavnicaRefKey { get; set; }
        public string FirmaRefKey { get; set; }
        public string Pib { get; set; }
        public bool TrgovackaKnjiga { get; set; }
        public bool GlavnaKnjiga { get; set; }
        public bool Aktivna { get; set; }
    }

    /// <summary>
    /// Body of the request that asks the server to post the charges and orders of a company.
    /// </summary>
    public class PibDto
    {
        public string Pib { get; set; }
    }

    /// <summary>
    /// Reply to the posting request: an error text, and the outcome for the general ledger and
    /// the trade book.
    /// </summary>
    public class KnjiziResponse
    {
        public string greska { get; set; }
        public string finansijsko { get; set; }
        public string trgovackaKnjiga { get; set; }
    }
}
