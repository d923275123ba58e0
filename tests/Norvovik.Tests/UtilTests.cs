/*
 * Checks the Basic-style string helpers, number parsing and formatting under a non-invariant
 * culture, the next-document-number rule of Promene, and XML round trips through
 * XmlSerializerExtension. Each fact stands alone; the only shared state touched is the thread
 * culture, which the culture test sets and restores.
 */
using System.Globalization;
using System.Threading;
using Norvovik.Util;
using Xunit;

namespace Norvovik.Tests
{
    // Norvovik.Util's Basic-style string helpers and XML serialisation, which the tax returns and reports rest on.
    public class NorvovikStrTests
    {
        [Fact]
        public void Left_Right_Mid_follow_basic_rules()
        {
            // Left past the length returns the whole string and a negative length gives empty; Mid
            // is 1-based, so Mid("abcdef", 2, 3) starts at b, a count past the end stops at the
            // end, and start 0 gives empty.
            Assert.Equal("ab", NorvovikStr.Left("ab", 5));
            Assert.Equal("", NorvovikStr.Left("abc", -1));
            Assert.Equal("ef", NorvovikStr.Right("abcdef", 2));
            Assert.Equal("bcd", NorvovikStr.Mid("abcdef", 2, 3));
            Assert.Equal("cdef", NorvovikStr.Mid("abcdef", 3, 10));
            Assert.Equal("", NorvovikStr.Mid("abc", 0));
        }

        [Fact]
        public void Val_and_FormatZaFP_use_a_dot_whatever_the_culture()
        {
            // The culture is put back in finally so the sr-Latn-ME setting cannot leak into later
            // tests on the same thread; Val of a non-number gives 0 and NaN formats as 0.00.
            var staraKultura = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("sr-Latn-ME");
                Assert.Equal(1.5, NorvovikStr.Val("1.5"));
                Assert.Equal(0, NorvovikStr.Val("x"));
                Assert.Equal("1234.50", NorvovikStr.FormatZaFP(1234.5m));
                Assert.Equal("1,234.50", NorvovikStr.FormatZaFP(1234.5m, "#,##0.00"));
                Assert.Equal("0.00", NorvovikStr.FormatZaFP(double.NaN));
            }
            finally { Thread.CurrentThread.CurrentCulture = staraKultura; }
        }
    }

    // The next document number of a change type, which invoices and calculations are numbered by.
    public class PromeneTests
    {
        [Fact]
        public void Next_document_number_follows_the_highest_and_is_not_padded_when_the_prefix_fills_the_width()
        {
            var promena = new VelriTec.Models.Promene { Prefiks = "R", Duzina = 6 };
            // With width 6 and prefix R, the highest number R00041 yields R00042, zero-padded so
            // prefix and digits fill six characters; at width 3 the result 01-R42 gets no padding,
            // and the second argument appears as its leading 01-.
            Assert.Equal("R00042", promena.DajDokument("R00041"));
            promena.Duzina = 3;
            Assert.Equal("01-R42", promena.DajDokument("01-R0041", "01"));
        }
    }

    public class XmlSerializerExtensionTests
    {
        /// <summary>
        /// Public, with public settable properties and an implicit parameterless constructor, as
        /// XmlSerializer needs to write it and read it back.
        /// </summary>
        public class Stavka { public string Naziv { get; set; } public decimal Iznos { get; set; } }

        [Fact]
        public void Serialises_with_and_without_declaration_and_reads_back()
        {
            var s = new Stavka { Naziv = "Porez", Iznos = 12.34m };
            var bez = XmlSerializerExtension.SerializeWithoutDeclaration(s);
            Assert.DoesNotContain("<?xml", bez);
            var sa = XmlSerializerExtension.SerializeWithDeclaration(s);
            Assert.StartsWith("<?xml", sa);
            var fajl = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(fajl, bez);
            var procitana = XmlSerializerExtension.DeserializeFromFile<Stavka>(fajl);
            Assert.Equal(12.34m, procitana.Iznos);
            Assert.Throws<System.ArgumentNullException>(() => XmlSerializerExtension.SerializeWithoutDeclaration<Stavka>(null));
        }
    }
}
