namespace Norvovik.ViewModel
{
    /// <summary>
    /// The sql odgovor.
    /// </summary>
    public class SqlOdgovor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlOdgovor"/> class.
        /// </summary>
        public SqlOdgovor(string baza)
        {
            // The database name is set only here.
            this.Baza = baza;
        }

        /// <summary>
        /// Gets or sets a value indicating whether is error.
        /// </summary>
        public bool IsError { get; set; }

        /// <summary>
        /// Gets or sets the broj zapisa.
        /// </summary>
        public int BrojZapisa { get; set; }

        /// <summary>
        /// Gets or sets the opis.
        /// </summary>
        public string Opis { get; set; }

        /// <summary>
        /// Gets or sets the baza.
        /// </summary>
        public string Baza { get; set; }
    }
}
