/*
 * Two extension methods turn a PortalCitReturn2018 into a new object: one builds a
 * PortalCitReturn, the other a fresh PortalCitReturn2018. Both only read from the source and
 * assign each value once in an object initializer, so the source object is never written to by
 * this code. Neither method depends on the other or on any call order; each call returns a new
 * instance, and calling either one twice on the same source gives two separate objects with equal
 * property values.
 */
namespace Norvovik.Taxis.Obrasci
{
    /// <summary>
    /// Being static and holding no fields, the class keeps no state between calls, so calls on
    /// different sources cannot affect one another; the methods are reached as
    /// obrazac.ToPortalCitReturn() wherever this namespace is in scope.
    /// </summary>
    public static class PortalCitReturn2018Extension
    {
        /// <summary>
        /// Builds a PortalCitReturn from a 2018 return by copying the header, contact,
        /// authorised-person and status fields, the numbered amounts Iznos1 through Iznos54, and
        /// both PG1 and PG2 groups. Called on a null reference, it throws NullReferenceException at
        /// the first property read, before any object is returned. Any property of PortalCitReturn
        /// that the initializer does not name keeps whatever value its constructor leaves.
        /// </summary>
        public static PortalCitReturn ToPortalCitReturn(this PortalCitReturn2018 obrazac)
        {
            // Every value is assigned directly, so a property of reference type ends up shared by
            // source and result, and changing that object through one is seen through the other.
            // BrojDokumentaRbrSpecified travels with BrojDokumentaRbr so that, under the
            // XmlSerializer Specified convention these generated types follow, the document number
            // is written or left out of the XML exactly as it was for the source.
            return new PortalCitReturn()
            {
                Godina = obrazac.Godina,
                Adresa = obrazac.Adresa,
                Naziv = obrazac.Naziv,
                Telefon = obrazac.Telefon,
                Akcija = obrazac.Akcija,
                BrojDokumentaGodina = obrazac.BrojDokumentaGodina,
                BrojDokumentaOrgId = obrazac.BrojDokumentaOrgId,
                BrojDokumentaRbr = obrazac.BrojDokumentaRbr,
                BrojDokumentaRbrSpecified = obrazac.BrojDokumentaRbrSpecified,
                Do = obrazac.Do,
                Od = obrazac.Od,
                Error = obrazac.Error,
                Izmijenjena = obrazac.Izmijenjena,
                KontaktEmail = obrazac.KontaktEmail,
                KontaktTelefon = obrazac.KontaktTelefon,
                Message = obrazac.Message,
                PIB = obrazac.PIB,
                OvlascenoLicePIB = obrazac.OvlascenoLicePIB,
                OvlascenoLicePrezimeIme = obrazac.OvlascenoLicePrezimeIme,
                Rezident = obrazac.Rezident,
                Iznos1 = obrazac.Iznos1,
                Iznos2 = obrazac.Iznos2,
                Iznos3 = obrazac.Iznos3,
                Iznos4 = obrazac.Iznos4,
                Iznos5 = obrazac.Iznos5,
                Iznos6 = obrazac.Iznos6,
                Iznos7 = obrazac.Iznos7,
                Iznos8 = obrazac.Iznos8,
                Iznos9 = obrazac.Iznos9,
                Iznos10 = obrazac.Iznos10,
                Iznos11 = obrazac.Iznos11,
                Iznos12 = obrazac.Iznos12,
                Iznos13 = obrazac.Iznos13,
                Iznos14 = obrazac.Iznos14,
                Iznos15 = obrazac.Iznos15,
                Iznos16 = obrazac.Iznos16,
                Iznos17 = obrazac.Iznos17,
                Iznos18 = obrazac.Iznos18,
                Iznos19 = obrazac.Iznos19,
                Iznos20 = obrazac.Iznos20,
                Iznos21 = obrazac.Iznos21,
                Iznos22 = obrazac.Iznos22,
                Iznos23 = obrazac.Iznos23,
                Iznos24 = obrazac.Iznos24,
                Iznos25 = obrazac.Iznos25,
                Iznos26 = obrazac.Iznos26,
                Iznos27 = obrazac.Iznos27,
                Iznos28 = obrazac.Iznos28,
                Iznos29 = obrazac.Iznos29,
                Iznos30 = obrazac.Iznos30,
                Iznos31 = obrazac.Iznos31,
                Iznos32 = obrazac.Iznos32,
                Iznos33 = obrazac.Iznos33,
                Iznos34 = obrazac.Iznos34,
                Iznos35 = obrazac.Iznos35,
                Iznos36 = obrazac.Iznos36,
                Iznos37 = obrazac.Iznos37,
                Iznos38 = obrazac.Iznos38,
                Iznos39 = obrazac.Iznos39,
                Iznos40 = obrazac.Iznos40,
                Iznos41 = obrazac.Iznos41,
                Iznos42 = obrazac.Iznos42,
                Iznos43 = obrazac.Iznos43,
                Iznos44 = obrazac.Iznos44,
                Iznos45 = obrazac.Iznos45,
                Iznos46 = obrazac.Iznos46,
                Iznos47 = obrazac.Iznos47,
                Iznos48 = obrazac.Iznos48,
                Iznos49 = obrazac.Iznos49,
                Iznos50 = obrazac.Iznos50,
                Iznos51 = obrazac.Iznos51,
                Iznos52 = obrazac.Iznos52,
                Iznos53 = obrazac.Iznos53,
                Iznos54 = obrazac.Iznos54,
                IznosPG1_1 = obrazac.IznosPG1_1,
                IznosPG1_2 = obrazac.IznosPG1_2,
                IznosPG1_3 = obrazac.IznosPG1_3,
                IznosPG1_21 = obrazac.IznosPG1_21,
                IznosPG1_22 = obrazac.IznosPG1_22,
                IznosPG1_23 = obrazac.IznosPG1_23,
                IznosPG1_24 = obrazac.IznosPG1_24,
                IznosPG1_25 = obrazac.IznosPG1_25,
                IznosPG2_1 = obrazac.IznosPG2_1,
                IznosPG2_2 = obrazac.IznosPG2_2,
                IznosPG2_3 = obrazac.IznosPG2_3,
                IznosPG2_21 = obrazac.IznosPG2_21,
                IznosPG2_22 = obrazac.IznosPG2_22,
                IznosPG2_23 = obrazac.IznosPG2_23,
                IznosPG2_24 = obrazac.IznosPG2_24,
                IznosPG2_25 = obrazac.IznosPG2_25,
            };
        }

        /// <summary>
        /// Makes a field-by-field copy of a 2018 return as a new PortalCitReturn2018, so a caller
        /// can reassign the copy's properties without changing the original's. It reads the same
        /// header and PG fields as ToPortalCitReturn, plus the amounts above Iznos54 that appear in
        /// its initializer; a null obrazac throws NullReferenceException in the same way.
        /// </summary>
        public static PortalCitReturn2018 ToPortalCitReturn2018(this PortalCitReturn2018 obrazac)
        {
            // Only properties named here carry over; any other property, including one later added
            // to PortalCitReturn2018, starts at its constructor default in the copy, so a new
            // property has to be added to this initializer to survive the copy. Reassigning a
            // property on the copy leaves obrazac untouched, but mutating a shared reference-typed
            // value changes both.
            return new PortalCitReturn2018()
            {
                Godina = obrazac.Godina,
                Adresa = obrazac.Adresa,
                Naziv = obrazac.Naziv,
                Telefon = obrazac.Telefon,
                Akcija = obrazac.Akcija,
                BrojDokumentaGodina = obrazac.BrojDokumentaGodina,
                BrojDokumentaOrgId = obrazac.BrojDokumentaOrgId,
                BrojDokumentaRbr = obrazac.BrojDokumentaRbr,
                BrojDokumentaRbrSpecified = obrazac.BrojDokumentaRbrSpecified,
                Do = obrazac.Do,
                Od = obrazac.Od,
                Error = obrazac.Error,
                Izmijenjena = obrazac.Izmijenjena,
                KontaktEmail = obrazac.KontaktEmail,
                KontaktTelefon = obrazac.KontaktTelefon,
                Message = obrazac.Message,
                PIB = obrazac.PIB,
                OvlascenoLicePIB = obrazac.OvlascenoLicePIB,
                OvlascenoLicePrezimeIme = obrazac.OvlascenoLicePrezimeIme,
                Rezident = obrazac.Rezident,
                Iznos1 = obrazac.Iznos1,
                Iznos2 = obrazac.Iznos2,
                Iznos3 = obrazac.Iznos3,
                Iznos4 = obrazac.Iznos4,
                Iznos5 = obrazac.Iznos5,
                Iznos6 = obrazac.Iznos6,
                Iznos7 = obrazac.Iznos7,
                Iznos8 = obrazac.Iznos8,
                Iznos9 = obrazac.Iznos9,
                Iznos10 = obrazac.Iznos10,
                Iznos11 = obrazac.Iznos11,
                Iznos12 = obrazac.Iznos12,
                Iznos13 = obrazac.Iznos13,
                Iznos14 = obrazac.Iznos14,
                Iznos15 = obrazac.Iznos15,
                Iznos16 = obrazac.Iznos16,
                Iznos17 = obrazac.Iznos17,
                Iznos18 = obrazac.Iznos18,
                Iznos19 = obrazac.Iznos19,
                Iznos20 = obrazac.Iznos20,
                Iznos21 = obrazac.Iznos21,
                Iznos22 = obrazac.Iznos22,
                Iznos23 = obrazac.Iznos23,
                Iznos24 = obrazac.Iznos24,
                Iznos25 = obrazac.Iznos25,
                Iznos26 = obrazac.Iznos26,
                Iznos27 = obrazac.Iznos27,
                Iznos28 = obrazac.Iznos28,
                Iznos29 = obrazac.Iznos29,
                Iznos30 = obrazac.Iznos30,
                Iznos31 = obrazac.Iznos31,
                Iznos32 = obrazac.Iznos32,
                Iznos33 = obrazac.Iznos33,
                Iznos34 = obrazac.Iznos34,
                Iznos35 = obrazac.Iznos35,
                Iznos36 = obrazac.Iznos36,
                Iznos37 = obrazac.Iznos37,
                Iznos38 = obrazac.Iznos38,
                Iznos39 = obrazac.Iznos39,
                Iznos40 = obrazac.Iznos40,
                Iznos41 = obrazac.Iznos41,
                Iznos42 = obrazac.Iznos42,
                Iznos43 = obrazac.Iznos43,
                Iznos44 = obrazac.Iznos44,
                Iznos45 = obrazac.Iznos45,
                Iznos46 = obrazac.Iznos46,
                Iznos47 = obrazac.Iznos47,
                Iznos48 = obrazac.Iznos48,
                Iznos49 = obrazac.Iznos49,
                Iznos50 = obrazac.Iznos50,
                Iznos51 = obrazac.Iznos51,
                Iznos52 = obrazac.Iznos52,
                Iznos53 = obrazac.Iznos53,
                Iznos54 = obrazac.Iznos54,
                Iznos55 = obrazac.Iznos55,
                Iznos56 = obrazac.Iznos56,
                Iznos57 = obrazac.Iznos57,
                Iznos59 = obrazac.Iznos59,
                IznosPG1_1 = obrazac.IznosPG1_1,
                IznosPG1_2 = obrazac.IznosPG1_2,
                IznosPG1_3 = obrazac.IznosPG1_3,
                IznosPG1_21 = obrazac.IznosPG1_21,
                IznosPG1_22 = obrazac.IznosPG1_22,
                IznosPG1_23 = obrazac.IznosPG1_23,
                IznosPG1_24 = obrazac.IznosPG1_24,
                IznosPG1_25 = obrazac.IznosPG1_25,
                IznosPG2_1 = obrazac.IznosPG2_1,
                IznosPG2_2 = obrazac.IznosPG2_2,
                IznosPG2_3 = obrazac.IznosPG2_3,
                IznosPG2_21 = obrazac.IznosPG2_21,
                IznosPG2_22 = obrazac.IznosPG2_22,
                IznosPG2_23 = obrazac.IznosPG2_23,
                IznosPG2_24 = obrazac.IznosPG2_24,
                IznosPG2_25 = obrazac.IznosPG2_25,
            };
        }
    }
}
