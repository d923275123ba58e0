using System;

namespace Fiskalizacija.Models
{
    /// <summary>
    /// Sertifikat firme za potpis računa: PKCS#12 fajl, Base64 sadržaj ili otisak (Thumbprint) u
    /// CurrentUser\My. Stamp označava pečat (sertifikat firme za fiskalizaciju).
    /// </summary>
    public class Sertifikat
    {
        public string Pib { get; set; }
        public bool Stamp { get; set; }
        public string FileName { get; set; }
        public string Base64 { get; set; }
        public string Password { get; set; }
        public string Thumbprint { get; set; }
        public DateTime? ValidTo { get; set; }
        public string Name { get; set; }

        /// <summary>Tabela Sertifikati u NorvovikSys (SQL Server); Access ima svoju skriptu u repozitorijumu.</summary>
        public static string CreateTableSql()
        {
            return "CREATE TABLE Sertifikati ([Pib] VARCHAR(13) NOT NULL, [Stamp] BIT NOT NULL, [FileName] NVARCHAR(250), [ValidTo] DATETIME, [Base64] NVARCHAR(MAX), [Thumbprint] VARCHAR(40), [Password] NVARCHAR(20) NOT NULL, [Name] NVARCHAR(250), CONSTRAINT PK_Sertifikati PRIMARY KEY (Pib, Stamp))";
        }
    }
}
