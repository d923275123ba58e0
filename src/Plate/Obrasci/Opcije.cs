namespace Plate.Obrasci
{
    /// <summary>
    /// Parametri obrazaca plata: konekcija i broj obracuna iz komandne linije (/IOPPD, /JPR),
    /// konekcija ka bazi plata kako je Obrazac sastavi i kopiranje prijava u Clipboard.
    /// </summary>
    public static class Opcije
    {
        /// <summary>
        /// Konekcija ka bazi plata zadata u komandnoj liniji (deo od PROVIDER=...).
        /// </summary>
        public static string KonekcijaParametar { get; set; }

        /// <summary>
        /// Broj obracuna zadat u komandnoj liniji; 0 znaci poslednji obracun.
        /// </summary>
        public static int BrojObracunaparametar { get; set; }

        public static bool KopirajPrijaveClipboard { get; set; }

        /// <summary>
        /// Konekcija ka bazi plata kojom se citaju obracuni.
        /// </summary>
        public static string Konekcija { get; set; }

        /// <summary>
        /// Baza plata je Access (.mdb).
        /// </summary>
        public static bool Access { get; set; }
    }
}
