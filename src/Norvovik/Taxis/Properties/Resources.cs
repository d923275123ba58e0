/*
 * The CREATE scripts for the BilansZaglavlje table that TaxisContext writes to .\sql\ and runs
 * when the table is missing: one for SQL Server, one for Access. The columns are the ones
 * TaxisContext inserts and updates.
 */
namespace Norvovik.Taxis.Properties
{
    /// <summary>
    /// Holds only fixed script text and no state. Both scripts declare the same columns in the same
    /// order, so a column added to one must be added to the other.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// SQL Server script (BilansZaglavljeSql.sql).
        /// </summary>
        internal static string BilansZaglavljeSql
        {
            // The pieces are constant literals joined with +, so each read returns the same script
            // text.
            get
            {
                // identity(1,1) makes the server number Id from 1 in steps of 1, so inserts leave
                // Id out. Each column line ends in CRLF, and the nvarchar lengths cap the stored
                // text.
                return "CREATE TABLE dbo.[BilansZaglavlje] (Id int identity(1,1) NOT NULL, \r\n" +
                       "FirmaId int, \r\nGodina int, \r\nDatumOd datetime, \r\nDatumDo datetime, \r\n" +
                       "NazivObveznika nvarchar(250), \r\nSjedisteObveznika nvarchar(100), \r\nSifraDjelatnosti nvarchar(10), \r\nMaticniBroj nvarchar(20), \r\n" +
                       "LiceKojeSastavljaIskazNaziv nvarchar(100), \r\nLiceKojeSastavljaIskazJmbg nvarchar(20), \r\nLiceKojeSastavljaIskazEmail nvarchar(100), \r\n" +
                       "OdgovornoLiceIme nvarchar(50), \r\nOdgovornoLicePrezime nvarchar(50), \r\nOdgovornoLiceJmbg nvarchar(20), \r\n" +
                       "Konsolidovani bit, \r\nTipPromjene int, \r\nMetodaZaIskazOTokovimaGotovine int, \r\nFinansijskiIzvestajSastavljenNaDan datetime, \r\n" +
                       "Adresa nvarchar(100), \r\nTelefon nvarchar(50), \r\nKontaktTelefon nvarchar(50), \r\nKontaktEmail nvarchar(100), \r\nRezident bit, \r\n" +
                       "CONSTRAINT [PK_BilansZaglavlje] PRIMARY KEY ([Id]))\r\n";
            }
        }

        /// <summary>
        /// Access script (BilansZaglavlje.sql).
        /// </summary>
        internal static string BilansZaglavlje
        {
            // Pairs with BilansZaglavljeSql, with each server type mapped to its Access
            // equivalent.
            get
            {
                // COUNTER is Access's auto-numbered type, standing in for identity(1,1). TEXT(n)
                // matches nvarchar(n), BIT matches bit and INTEGER matches int, so both tables
                // take the same values.
                return "CREATE TABLE [BilansZaglavlje] (Id COUNTER NOT NULL, \r\n" +
                       "FirmaId INTEGER, \r\nGodina INTEGER, \r\nDatumOd DATETIME, \r\nDatumDo DATETIME, \r\n" +
                       "NazivObveznika TEXT(250), \r\nSjedisteObveznika TEXT(100), \r\nSifraDjelatnosti TEXT(10), \r\nMaticniBroj TEXT(20), \r\n" +
                       "LiceKojeSastavljaIskazNaziv TEXT(100), \r\nLiceKojeSastavljaIskazJmbg TEXT(20), \r\nLiceKojeSastavljaIskazEmail TEXT(100), \r\n" +
                       "OdgovornoLiceIme TEXT(50), \r\nOdgovornoLicePrezime TEXT(50), \r\nOdgovornoLiceJmbg TEXT(20), \r\n" +
                       "Konsolidovani BIT, \r\nTipPromjene INTEGER, \r\nMetodaZaIskazOTokovimaGotovine INTEGER, \r\nFinansijskiIzvestajSastavljenNaDan DATETIME, \r\n" +
                       "Adresa TEXT(100), \r\nTelefon TEXT(50), \r\nKontaktTelefon TEXT(50), \r\nKontaktEmail TEXT(100), \r\nRezident BIT, \r\n" +
                       "CONSTRAINT [PK_BilansZaglavlje] PRIMARY KEY ([Id]))\r\n";
            }
        }
    }
}
