namespace Fiskalizacija.Data.Sql
{
    public static class GlobalSettings
    {
        /// <summary>
        /// Korisnik koji se upisuje kao CreatedBy/UpdatedBy u tabeli Setting.
        /// </summary>
        public static string UserName { get; set; }
    }
}
