/*
 * Represents one bank transfer order whose long texts are stored in pairs of fixed-width fields:
 * payer name in VFirma/VFirma1, description in Opis1/Opis2, payee name in Naz1/Naz2. The unmapped
 * properties NazivPlatioca, OpisPlacanja and NazivPrimaoca join each pair on read. On write they
 * split the text through GetSubstringCelaRec, which breaks at the last space that fits the first
 * field. Attributes give each stored field its width, label and visibility for binding and
 * validation.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
    public class Virman
    {
        /// <summary>
        /// Result of a split: PrviRed fits the first field and DrugiRed holds the rest; the setters
        /// deconstruct it into a tuple.
        /// </summary>
        public record struct SubstringResult(string PrviRed, string DrugiRed);

        /// <summary>
        /// These widths feed the MaxLength attributes, and the 35-character ones are also the split
        /// widths for the paired fields.
        /// </summary>
        public const int SluzbaLength = 5;
        public const int ZrLength = 20;
        public const int Sifra1Length = 3;
        public const int ZiroLength = 20;
        public const int MestoLength = 12;
        public const int ValutaLength = 3;
        public const int VFirmaLength = 35;
        public const int VFirma1Length = 35;
        public const int SedisteLength = 35;

        public const int Opis1Length = 35;
        public const int Opis2Length = 35;
        public const int Naz1Length = 35;
        public const int Naz2Length = 35;
        public const int Mest1Length = 35;
        public const int Sifra21Length = 2;
        public const int Sifra22Length = 20;
        public const int SPoziv1Length = 2;
        public const int SPoziv2Length = 20;
        public const int IkofLength = 32;

        [Key]
        [Browsable(false)]
        public int Id { get; set; }
        
        /// <summary>
        /// Hidden from generated grids; the full constructor fills it from the first three
        /// characters of the payer account.
        /// </summary>
        [DisplayName("Šifra banke")]
        [Browsable(false)]
        [MaxLength(SluzbaLength)]
        public virtual string Sluzba { get; set; }
        
        [Required]
        [Display(Name = "Tekući račun platioca (Zr)")]
        [MaxLength(ZrLength)]
        public virtual string Zr { get; set; }
        
        [Display(Name = "Šifra plaćanja")]
        [MaxLength(Sifra1Length)]
        public virtual string Sifra1 { get; set; }
        
        [DisplayFormat(DataFormatString = "{0:n2}")]
        public virtual decimal Iznos { get; set; }

        [Required]
        [Display(Name = "Žiro račun primaoca")]
        [MaxLength(ZiroLength)]
        public virtual string Ziro { get; set; }

        [MaxLength(MestoLength)]
        public virtual string Mesto { get; set; }

        [Display(Name = "Datum uplate")]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}", ApplyFormatInEditMode = true)]
        public virtual DateTime Dat_Up { get; set; }

        [Display(Name = "Selektovan")]
        public virtual bool Ok { get; set; }

        [Display(Name = "Datum izvršenja")]
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}", ApplyFormatInEditMode = true)]
        public virtual DateTime DatValuta { get; set; }

        [MaxLength(VFirmaLength)]
        [Browsable(false)]
        public virtual string VFirma { get; set; }

        [MaxLength(VFirma1Length)]
        [Browsable(false)]
        public virtual string VFirma1 { get; set; }
        
        /// <summary>
        /// Not a column: reading joins VFirma and VFirma1 with one space, leaving out the second
        /// part when it is blank.
        /// </summary>
        [NotMapped]
        [MaxLength(VFirmaLength * 2)]
        public virtual string NazivPlatioca
        {
            get { return string.IsNullOrWhiteSpace(VFirma1) ? (VFirma?.Trim() ?? "") : $"{VFirma?.Trim()??""} {VFirma1?.Trim()}"; }
            set
            {
                string value1 = value?.Trim()??"";
                // Input is trimmed and null becomes empty; the split happens only when the text
                // differs from the current joined name, so assigning the same name keeps both fields.
                if (value1 != NazivPlatioca)
                {
                    VFirma=GetSubstringCelaRec(value1, VFirmaLength, out var remaining);
                    VFirma1 = remaining;
                }

            }
        }

        [Display(Name = "Sedište platioca")]
        [MaxLength(SedisteLength)]
        [Browsable(false)]
        public virtual string Sediste { get; set; }

        [NotMapped]
        public virtual string OpisPlacanja
        {
            // Joining puts back the single space the split removed, so a split at a space reads
            // back as it was written; after a hard cut the joined text gains a space, e.g.
            // "ABCDEFGHIJ KL".
            get { return string.IsNullOrWhiteSpace(Opis2) ? (Opis1?.Trim() ?? "") : $"{Opis1?.Trim()??""} {Opis2?.Trim()}"; }
            set
            {
                // Null or empty clears both lines; whitespace-only text is not trimmed and goes
                // through the split as it is.
                if (value== null || string.IsNullOrEmpty(value))
                {
                    Opis1=""; Opis2=""; return;
                }
                var (prviRed, drugiRed) = GetSubstringCelaRec(value, Opis1Length);
                Opis1 = prviRed;
                Opis2 = drugiRed;
            }
        }

        [Display(Name = "Opis")]
        [MaxLength(Opis1Length)]
        [Browsable(false)]
        public virtual string Opis1 { get; set; }

        [Display(Name = "Opis 2")]
        [MaxLength(Opis2Length)]
        [Browsable(false)]
        public virtual string Opis2 { get; set; }

        [NotMapped]
        public virtual string NazivPrimaoca
        {
            // Same join and split as OpisPlacanja, applied to Naz1 and Naz2 with the Naz1Length
            // width.
            get { return string.IsNullOrWhiteSpace(Naz2) ? (Naz1?.Trim() ?? "") : $"{Naz1?.Trim()??""} {Naz2?.Trim()}"; }
            set
            {
                if (value == null || string.IsNullOrEmpty(value))
                {
                    Naz1 = ""; Naz2 = ""; return;
                }
                var (prviRed, drugiRed) = GetSubstringCelaRec(value, Naz1Length);
                Naz1 = prviRed;
                Naz2 = drugiRed;
            }
        }
        
        [Browsable(false)]
        [Display(Name = "Naziv primaoca")]
        [MaxLength(Naz1Length)]
        public virtual string Naz1 { get; set; }

        [Browsable(false)]
        [Display(Name = "Naziv primaoca 2")]
        [MaxLength(Naz2Length)]
        public virtual string Naz2 { get; set; }

        [Browsable(false)]
        [Display(Name = "Mesto primaoca")]
        [MaxLength(Mest1Length)]
        public virtual string Mest1 { get; set; }

        [Display(Name = "Model odobrenja")]
        [MaxLength(Sifra21Length)]
        public virtual string Sifra21 { get; set; }

        [Display(Name = "Poziv na broj odobrenja")]
        [MaxLength(Sifra22Length)]
        public virtual string Sifra22 { get; set; }

        [Display(Name = "Model zaduženja")]
        [MaxLength(SPoziv1Length)]
        public virtual string S_Poziv1 { get; set; }

        [Display(Name = "Poziv na broj zaduženja")]
        [MaxLength(SPoziv2Length)]
        public virtual string S_Poziv2 { get; set; }

        [MaxLength(IkofLength)]
        public virtual string Ikof { get; set; }
        

        /// <summary>
        /// Defaults to EUR; the full constructor overwrites it with its valuta argument.
        /// </summary>
        [MaxLength(ValutaLength)]
        public virtual string Valuta { get; set; } = "EUR";
        
        /// <summary>
        /// The required account fields start empty rather than null; all other strings stay null
        /// until set.
        /// </summary>
        public Virman()
        {
            Zr = string.Empty;
            Ziro = string.Empty;
        }

        /// <summary>
        /// Copies every argument into its field without trimming or length checks.
        /// </summary>
        public Virman(int id, string zr, string sifra1, decimal iznos, string ziro,
                      string mesto, DateTime datUp, bool ok, DateTime datValuta,
                      string valuta, string vFirma, string vFirma1, string sediste,
                      string opis1, string opis2, string naz1, string naz2, string mest1,
                      string sifra21, string sifra22, string sPoziv1, string sPoziv2,
                      string ikof)
        {
            Id = id;
            // Throws if zr is null or shorter than three characters.
            Sluzba = zr.Substring(0, 3);
            Zr = zr;
            Sifra1 = sifra1;
            Iznos = iznos;
            Ziro = ziro;
            Mesto = mesto;
            Dat_Up = datUp;
            Ok = ok;
            DatValuta = datValuta;
            Valuta = valuta;
            VFirma = vFirma;
            VFirma1 = vFirma1;
            Sediste = sediste;
            Opis1 = opis1;
            Opis2 = opis2;
            Naz1 = naz1;
            Naz2 = naz2;
            Mest1 = mest1;
            Sifra21 = sifra21;
            Sifra22 = sifra22;
            S_Poziv1 = sPoziv1;
            S_Poziv2 = sPoziv2;
            Ikof = ikof;
        }
        /// <summary>
        /// Splits input into a first part of at most maxLength characters and the remainder.
        /// </summary>
        static SubstringResult GetSubstringCelaRec(string input, int maxLength)
        {
            // Empty input or a non-positive width gives two empty parts.
            if (string.IsNullOrEmpty(input) || maxLength <= 0)
                return new SubstringResult( string.Empty, string.Empty );

            // Text that already fits stays whole in the first part.
            if (input.Length <= maxLength)
                return new SubstringResult( input, string.Empty );

            // Searches backward from index maxLength, so a space right after a full-width first
            // part still counts; e.g. "AAAA BBBB CCCC" with width 10 finds the space at 9 and
            // gives "AAAA BBBB" and "CCCC", dropping the space.
            var lastSpaceIndex =input.LastIndexOf(' ', maxLength);
            // A space at index 0 would leave an empty first part, so only positions above zero
            // count.
            if (lastSpaceIndex > 0)
                return new SubstringResult(input.Substring(0, lastSpaceIndex), input.Substring(lastSpaceIndex+1));

            // With no usable space the word is cut hard at maxLength, e.g. "ABCDEFGHIJKL" with
            // width 10 gives "ABCDEFGHIJ" and "KL"; the remainder is returned whole, however long.
            return new SubstringResult(input.Substring(0, maxLength), input.Substring(maxLength));
        }

        /// <summary>
        /// Form used by the NazivPlatioca setter: returns the first part and passes the rest out
        /// through remaining.
        /// </summary>
        public static string GetSubstringCelaRec(string input, int maxLength, out string remaining)
        {
            var result = GetSubstringCelaRec(input, maxLength);
            remaining = result.DrugiRed;
            return result.PrviRed;
        }
    }

}
