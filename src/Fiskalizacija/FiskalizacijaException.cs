using System;

namespace Fiskalizacija
{
    /// <summary>
    /// Greška fiskalizacije; Code je kod greške servera ili programa (npr. "36" istekao sertifikat,
    /// "-201" nema podešavanja ili sertifikata), null kada kod nije poznat.
    /// </summary>
    public class FiskalizacijaException : Exception
    {
        public FiskalizacijaException(string message, string code) : base(message)
        {
            Code = code;
        }

        public FiskalizacijaException(string message, Exception innerException, string code) : base(message, innerException)
        {
            Code = code;
        }

        public string Code { get; }
    }

    /// <summary>
    /// Račun ne prolazi provjeru prije slanja; polje koje ne valja je u Exception.Data.
    /// </summary>
    public class FiskalizacijaValidtionException : Exception
    {
        public FiskalizacijaValidtionException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Sertifikat se ne može upotrijebiti (npr. istekao, kod "36").
    /// </summary>
    public class SertifikatException : Exception
    {
        public SertifikatException(string message, string code) : base(message)
        {
            Code = code;
        }

        public string Code { get; }
    }
}
