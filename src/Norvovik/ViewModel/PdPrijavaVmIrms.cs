/*
 * Builds and exports the annual corporate profit tax return from stored data. The constructor
 * loads the year's BilansZaglavlje and fills Prijava's header fields. ProcitajDefiniciju then
 * builds PdObrazac from the XML line definition and overlays the stored amounts. PripremiPd copies
 * those amounts onto Prijava's numbered properties through reflection and derives the PG totals,
 * and SnimiXml serializes Prijava. PrimeniFormulu and PrimeniFormuluZaProcenat evaluate line
 * formulas over a code-to-amount dictionary, including the 9, 12 and 15 percent brackets; Snimi
 * writes lines and PG amounts back through TaxisContext.
 */
namespace Norvovik.ViewModel;

using Norvovik.Taxis.Model;
using JsonFlatFileDataStore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Taxis.DataAccess;
using Taxis.Model;
using Taxis.Obrasci.Irms;
using Util;
using Util.Forme;
using Util.Model;
using FirmaPodaci = Util.FirmaPodaci;

public class PdPrijavaVmIrms {
	/// <summary>
	/// Lines of the form in definition order; ProcitajDefiniciju appends to it, while PripremiPd
	/// and Snimi read it.
	/// </summary>
	private List<StavkaIzvestaja> _pdObrazac;
	/// <summary>
	/// Maps property names such as Iznos48 or Iznos51a to summed amounts; PripremiPd rebuilds it on
	/// every call.
	/// </summary>
	private Dictionary<string, decimal> iznosiDictionary;

	public global::Norvovik.Taxis.Obrasci.Irms.PD  Prijava { get; set; }
	public BilansZaglavlje Zaglavlje { get; set; }

	/// <summary>
	/// Starts true and nothing in this class sets it false, so while that holds, PripremiPd's
	/// Pd2024 || Pd2025 branches are taken for every year.
	/// </summary>
	public bool Pd2025 { get; internal set; } = true;

	
	/// <summary>
	/// Opens the connection for the current bookkeeping year, then finds or creates that year's
	/// header and copies it into Prijava, using company data for each header field that is null. If
	/// ZaglavljeIzvestajas holds an entry for the same year, that entry then replaces the
	/// authorised person and the period.
	/// </summary>
	public PdPrijavaVmIrms()
	{
		iznosiDictionary = new Dictionary<string, decimal>();
		PdObrazac        = new List<StavkaIzvestaja>();

		// Loads the year and connection string when none is set yet, because TaxisContext.Inic
		// below needs it.
		if (string.IsNullOrEmpty(NorvovikSys.conString)) {
			NorvovikSys.GetKnjGodina();
			var sqlCs = NorvovikKonekcija.ConString;
		}

		TaxisContext.Inic(NorvovikSys.conString);

		var zaGodinu = NorvovikSys.GodinaInt;

		// Looks for the header whose year equals NorvovikSys.GodinaInt; when there is none, a new
		// one is built for that year and passed through GetBilansZaglavlje.
		Zaglavlje = TaxisContext.BilansZaglavljes.FirstOrDefault(z => z.Godina == zaGodinu);

		if (Zaglavlje == null) {
			Zaglavlje = new BilansZaglavlje(NorvovikSys.GodinaInt);
			Zaglavlje = TaxisContext.GetBilansZaglavlje(Zaglavlje);
		}


		var firmaPodaci = NorvovikSys.FirmaP;

		Prijava = new global::Norvovik.Taxis.Obrasci.Irms.PD() {
			// The period is written as the date plus a fixed midnight time, e.g.
			// 2024-12-31T00:00:00.
			PoreskiPeriodOd = Zaglavlje.DatumOd.ToString("yyyy-MM-dd") + "T00:00:00",
			PoreskiPeriodDo = Zaglavlje.DatumDo.ToString("yyyy-MM-dd") + "T00:00:00",
			Adresa = Zaglavlje.Adresa?? firmaPodaci.Adresa,
			Godina = Zaglavlje.Godina,
			Od  = Zaglavlje.DatumOd,
			Do = Zaglavlje.DatumDo,
			PIB = Zaglavlje.MaticniBroj ?? firmaPodaci.Pib,
			Naziv = Zaglavlje.NazivObveznika ?? firmaPodaci.Naziv,
			Telefon = Zaglavlje.Telefon ?? firmaPodaci.Telefon,
			OvlascenoLicePIB = Zaglavlje.OdgovornoLiceJmbg,
			OvlascenoLicePrezimeIme = Zaglavlje.OdgovornoLicePrezimeIme ?? firmaPodaci.Direktor,
				KontaktEmail = Zaglavlje.KontaktEmail ?? firmaPodaci.Email,
			KontaktTelefon = Zaglavlje.KontaktTelefon,
				
			Rezident = Zaglavlje.Rezident,
			Izmijenjena = Zaglavlje.Izmijenjena
		};

		
		// Re-initialises the context with the NorvovikKonekcija connection string, so later
		// TaxisContext calls in this class use that connection.
		TaxisContext.Inic(NorvovikKonekcija.ConString);
		var zaglIzvestaj = TaxisContext.ZaglavljeIzvestajas;
		if (zaglIzvestaj is not null) {
			var glavaFond = zaglIzvestaj.FirstOrDefault(g => g.Godina == NorvovikSys.GodinaInt);

			if (glavaFond is not null) {
				// Overrides the values taken from the header; the name becomes the surname, a
				// space, then the first name.
				Prijava.OvlascenoLicePrezimeIme = glavaFond.OdgovornoLicePrezime + " " + glavaFond.OdgovornoLiceIme;
				Prijava.OvlascenoLicePIB        = glavaFond.OdgovornoLiceJmbg;
				Prijava.Od                      = glavaFond.DatumOd;
				Prijava.Do                      = glavaFond.DatumDo;
				Prijava.Godina                  = glavaFond.Godina;
			}
		}
	}

	/// <summary>
	/// Saves in two batches: first the form lines as PoreskiBilans rows, then the sixteen PG
	/// amounts as Pg rows. Nothing is saved when the store holds no header at all; otherwise the
	/// first stored header is used.
	/// </summary>
	public void Snimi()
	{
		var zag = TaxisContext.BilansZaglavljes.FirstOrDefault();
		if (zag == null) {
			return;
		}

		List<BilansStavka> bilansStavkas = new();
		// Rows get negative ids, -1, -2 and so on, and the counter carries on into the second
		// batch, so no two rows from one call share an id.
		int                idCounter     = 0;

		// Ordered by RedniBroj as strings, so "051a" sorts after "051" and before "052".
		foreach (var stavka in PdObrazac.OrderBy(x => x.RedniBroj).ToList()) {
			var bs = stavka.ToBilansStavka();
			bs.BilansZaglavljeId = zag.Id;
			bs.Tip               = (int)BilansTipEnum.PoreskiBilans;
			idCounter--;
			bs.Id = idCounter;
			bilansStavkas.Add(bs);
		}

		TaxisContext.InsertPdObrazac(bilansStavkas);

		bilansStavkas = new List<BilansStavka>();
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG1_1, RedniBroj       = "1_1",  Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG1_2, RedniBroj       = "1_2",  Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG1_21, RedniBroj      = "1_21", Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG1_22, RedniBroj      = "1_22", Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG1_23, RedniBroj      = "1_23", Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG1_24, RedniBroj      = "1_24", Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG1_25, RedniBroj      = "1_25", Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG1_3, RedniBroj       = "1_3",  Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG2_1, RedniBroj       = "2_1",  Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG2_2, RedniBroj       = "2_2",  Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG2_21, RedniBroj      = "2_21", Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG2_22, RedniBroj      = "2_22", Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG2_23, RedniBroj      = "2_23", Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG2_24, RedniBroj      = "2_24", Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG2_25, RedniBroj      = "2_25", Tip               = (int)BilansTipEnum.Pg});
		idCounter--;
		bilansStavkas.Add(new BilansStavka() {BilansZaglavljeId = zag.Id, Id = idCounter, Iznos1             = Prijava.IznosPG2_3, RedniBroj       = "2_3",  Tip               = (int)BilansTipEnum.Pg});
		TaxisContext.InsertPdObrazacPg(bilansStavkas);
	}

	public List<StavkaIzvestaja> PdObrazac
	{
		get => _pdObrazac;
		set => _pdObrazac = value;
	}

	public bool Pd2018 { get; internal set; }
	public bool Pd2023 { get; internal set; }
	public bool Pd2024 { get; internal set; }

	/// <summary>
	/// Passes the current header to TaxisContext.PonistiPdStavke.
	/// </summary>
	public void PonistiPdStavke()
	{
		TaxisContext.PonistiPdStavke(Zaglavlje);
	}

	/// <summary>
	/// Always reads PdDefinicija2025.xml, whatever the header year. It appends the definition lines
	/// to PdObrazac without clearing it, so a second call adds a second set. Empty formats become
	/// "n0", and italic defaults to "0".
	/// </summary>
	public List<StavkaIzvestaja> ProcitajDefiniciju()
	{
		var imeFajla = "PdDefinicija2025.xml";
		var prijava  = OtvoriXMLDefiniciju(imeFajla);
		if (prijava == null) {
			return PdObrazac;
		}
		
		foreach (var stavkaDef in prijava.Stavke) {
			var novaStavka = new StavkaIzvestaja();
			if (stavkaDef.BOLD != null) {
				novaStavka.BoldProperties = stavkaDef.BOLD;
			}

			if (stavkaDef.FORMULA != null) {
				novaStavka.Formula = stavkaDef.FORMULA;
			}

			if (stavkaDef.POZICIJA != null) {
				novaStavka.Pozicija = stavkaDef.POZICIJA;
			}

			if (stavkaDef.AOP != null) {
				novaStavka.RedniBroj = stavkaDef.AOP;
			}

			if (stavkaDef.FORMAT != null) {
				novaStavka.FormatStr = stavkaDef.FORMAT;
			}
			
			novaStavka.FormatStr = string.IsNullOrEmpty(novaStavka.FormatStr) ? "n0" : novaStavka.FormatStr;
			novaStavka.ItalicProperties = "0";

			if (stavkaDef.ITALIC != null) {
				novaStavka.ItalicProperties = stavkaDef.ITALIC;
			}
			PdObrazac.Add(novaStavka);
		}

		// Overlays the stored PoreskiBilans amounts by RedniBroj. If several stored rows share a
		// number the last one wins, and lines with no stored row keep a null Iznos1.
		var stavkePD = TaxisContext.PdList(Zaglavlje, BilansTipEnum.PoreskiBilans);
		foreach (var ss in PdObrazac) {
			var s = ss;
			var st = stavkePD.Where(t1 => t1.RedniBroj == s.RedniBroj);
			foreach (var bpdStavka in st) {
				ss.Iznos1 = bpdStavka.Iznos1;
				if (ss.RedniBroj == "051a") {
					Prijava.Iznos51a = bpdStavka.Iznos1 ?? 0;
				}
				
				if (ss.RedniBroj == "051b") {
					Prijava.Iznos51b = bpdStavka.Iznos1 ?? 0;
				}

				if (ss.RedniBroj == "051c") {
					Prijava.Iznos51c = bpdStavka.Iznos1 ?? 0;
				}

				
			}
		}

		// Replaces the header's line collection with the rows just read.
		Zaglavlje.BilansStavke = stavkePD;

		// PG amounts are stored apart from the form lines and go straight onto Prijava's IznosPG
		// properties; any code not listed below is ignored.
		var stavkePG = TaxisContext.PdList(Zaglavlje, BilansTipEnum.Pg);

		foreach (var bpdStavka in stavkePG) {
			if (bpdStavka.RedniBroj == "1_1") {
				Prijava.IznosPG1_1 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "1_2") {
				Prijava.IznosPG1_2 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "1_21") {
				Prijava.IznosPG1_21 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "1_22") {
				Prijava.IznosPG1_22 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "1_23") {
				Prijava.IznosPG1_23 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "1_24") {
				Prijava.IznosPG1_24 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "1_25") {
				Prijava.IznosPG1_25 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "1_3") {
				Prijava.IznosPG1_3 = bpdStavka.Iznos1 ?? 0;
			}

			// This is a second chain rather than an else branch, but each code can match at most
			// one case across both chains.
			if (bpdStavka.RedniBroj == "2_1") {
				Prijava.IznosPG2_1 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "2_2") {
				Prijava.IznosPG2_2 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "2_21") {
				Prijava.IznosPG2_21 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "2_22") {
				Prijava.IznosPG2_22 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "2_23") {
				Prijava.IznosPG2_23 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "2_24") {
				Prijava.IznosPG2_24 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "2_25") {
				Prijava.IznosPG2_25 = bpdStavka.Iznos1 ?? 0;
			}
			else if (bpdStavka.RedniBroj == "2_3") {
				Prijava.IznosPG2_3 = bpdStavka.Iznos1 ?? 0;
			}
		}

		return PdObrazac;
	}

	/// <summary>
	/// Copies the form lines onto Prijava's numbered Iznos properties and fills the PG totals, then
	/// returns the same Prijava instance.
	/// </summary>
	public global::Norvovik.Taxis.Obrasci.Irms.PD PripremiPd()
	{
		var pd2017 = false;
		// Year flags: 2017 to 2021 sets Pd2018, 2022 to 2023 sets Pd2023, 2024 sets Pd2024, and
		// 2025 onward sets Pd2025. pd2017 is true from 2017 onward. Nothing here resets a flag, so
		// flags accumulate across calls.
		if (Zaglavlje.Godina >= 2017 && Zaglavlje.Godina < 2022) {
			pd2017 = true;
			Pd2018 = true;
		} else if (Zaglavlje.Godina >= 2025) {
			pd2017 = true;
			Pd2025 = true;
		} else if (Zaglavlje.Godina >= 2024) {
			pd2017 = true;
			Pd2024 = true;
		} else if (Zaglavlje.Godina >= 2022) {
			pd2017 = true;
			Pd2023 = true;
		}
		iznosiDictionary = new Dictionary<string, decimal>();

		// Property names come from RedniBroj without leading zeros: "048" gives Iznos48 and "051a"
		// gives Iznos51a. RedniBroj must be digits, optionally ending in a, b or c, or
		// Convert.ToInt16 throws. Lines with no amount are skipped, and amounts that map to the
		// same name are summed after each is rounded to two decimals.
		foreach (var stavka in PdObrazac) {
			if (!string.IsNullOrEmpty(stavka.RedniBroj)) {
				if (stavka.Iznos1.HasValue) {
					var naziv = "Iznos" + stavka.RedniBroj;
					if (stavka.RedniBroj.EndsWith("a") || stavka.RedniBroj.EndsWith("b") || stavka.RedniBroj.EndsWith("c")) {
					var	prviDeo = Convert.ToInt16(stavka.RedniBroj.Substring(0, stavka.RedniBroj.Length - 1)).ToString("N0");
						naziv = "Iznos" + prviDeo +
						        stavka.RedniBroj.Substring(stavka.RedniBroj.Length - 1, 1);
					}
					else {
						naziv = "Iznos" + Convert.ToInt16(stavka.RedniBroj).ToString("N0");
					}

					if (iznosiDictionary.ContainsKey(naziv)) {
						iznosiDictionary[naziv] = iznosiDictionary[naziv] + Math.Round(stavka.Iznos1 ?? 0, 2);
					}
					else {
						iznosiDictionary.Add(naziv, Math.Round(stavka.Iznos1 ?? 0, 2));
					}
				}
			}
		}

		var ppd2017 = Prijava;
		foreach (var iznos in iznosiDictionary) {
			// Keys with no matching property on Prijava are skipped; a matching property must
			// accept a decimal.
			System.Reflection.PropertyInfo prop = ppd2017.GetType().GetProperty(iznos.Key);
			var                            val  = iznos.Value;
			// One row is held back from the copy. For 2017 onward it is Iznos54 and before 2017 it
			// is Iznos59, but it becomes Iznos59 when Pd2018 is set and Iznos62 when Pd2023 is
			// set.
			var           iznosStringRed54PD2017 = pd2017 ? "Iznos54" : "Iznos59";

			if (Pd2018) {
				iznosStringRed54PD2017 = "Iznos59";
			}
			else if (Pd2023) {
				iznosStringRed54PD2017 = "Iznos62";
			}

			if (iznos.Key == iznosStringRed54PD2017) {
				var vrPromena = iznos.Value;
				continue;
			}
			
			if (prop != null) {
				prop.SetValue(ppd2017, val, null);
			}
		}

		// When Pd2024 or Pd2025 is set, PG1_1 and PG2_1 take Iznos38 and Iznos44. Otherwise they
		// take Iznos36 and Iznos42 from 2017, and Iznos31 and Iznos37 before that.
		if (Pd2024 || Pd2025) {
			ppd2017.IznosPG1_1 = ppd2017.Iznos38;
		}
		else {
			ppd2017.IznosPG1_1 = pd2017 ? ppd2017.Iznos36 : ppd2017.Iznos31;
		}
		
		if (Pd2024 || Pd2025) {
			ppd2017.IznosPG2_1 = ppd2017.Iznos44;	
		}
		else {
			ppd2017.IznosPG2_1 = pd2017 ? ppd2017.Iznos42 : ppd2017.Iznos37;	
		}
		

		// PG1_2 and PG2_2 are the sums of their five sub-items, so the sub-items must already hold
		// their values.
		ppd2017.IznosPG1_2  = ppd2017.IznosPG1_21 + ppd2017.IznosPG1_22 + ppd2017.IznosPG1_23 + ppd2017.IznosPG1_24 + ppd2017.IznosPG1_25;
		ppd2017.IznosPG2_2  = ppd2017.IznosPG2_21 + ppd2017.IznosPG2_22 + ppd2017.IznosPG2_23 + ppd2017.IznosPG2_24 + ppd2017.IznosPG2_25;
		return ppd2017;
	}

	/// <summary>
	/// Evaluates "code x rate" formulas such as "050x12": the 050 or 048 formula result is the
	/// base, and the rate selects one bracket. The brackets are 9 percent on the first 100,000, 12
	/// percent on the part from 100,000 to 1,500,000, and 15 percent above that. A base of
	/// 2,000,000 gives 9,000, 168,000 and 75,000. The result is rounded to two decimals with
	/// banker's rounding.
	/// </summary>
	public decimal PrimeniFormuluZaProcenat(Dictionary<string, decimal> iznosi, string formula)
	{
		decimal ukupno = 0;
		var     delovi = formula.Split('x');
		// The text after the first 'x' must parse as a decimal, or Convert.ToDecimal throws.
		var     procenat = Convert.ToDecimal(delovi[1]);
		decimal osnovicaZaPorez;
		decimal osnovica = 0;

		var imaProcenta = false;
		// Only the prefixes 048 and 050 get a base; the two branches below are identical apart
		// from the prefix they test.
		if (formula.StartsWith("048x")) {
			osnovica = this.PrimeniFormulu(iznosi, "048");
		}
		if (formula.StartsWith("050x")) {
			osnovica = this.PrimeniFormulu(iznosi, "050");
			imaProcenta = true;
		}
		
		// In any other case (rate 9 with a base of zero or below, a rate under 9, or another
		// prefix), the rate is applied straight to iznosi[prefix], which must contain that key.
		if (imaProcenta) {


			// With rate 9, a base of 60,000 is taxed in full, giving 5,400; a base of 250,000 is
			// capped at 100,000, giving 9,000.
			if (formula.StartsWith("050x") && osnovica > 0 && procenat == 9) // Deo do 100.000
			{
				osnovicaZaPorez = osnovica;
				if (osnovica > 100000) {
					osnovicaZaPorez = 100000;
				}

				ukupno = osnovicaZaPorez * procenat / 100;
			}
			else if (formula.StartsWith("050x") && osnovica > 100000 && procenat == 12) // Deo veci od 100.000 a do 1.500.000
			{
				// With rate 12, the slice is the base minus 100,000, capped at 1,400,000: a base
				// of 250,000 gives a slice of 150,000 and 18,000 tax.
				osnovicaZaPorez = osnovica;
				if (osnovica > 1500000) {
					osnovicaZaPorez = 1400000;
				}
				else {
					osnovicaZaPorez = osnovica - 100000;
				}
				ukupno = osnovicaZaPorez * procenat / 100;
			}
			else if (formula.StartsWith("050x") && osnovica > 1500000 && procenat == 15) {
				osnovicaZaPorez = osnovica - 1500000;
				ukupno = osnovicaZaPorez * procenat / 100;
			}
			else if (formula.StartsWith("050x") && procenat > 9) {
				// A higher rate whose bracket the base does not reach, such as 12 on a base of
				// 80,000, yields 0.
				osnovicaZaPorez = 0;
				ukupno = osnovicaZaPorez * procenat / 100;
			}
			else {

				//nepoznata je stopa koja je izradjena po formuli 050x9
				ukupno = iznosi[delovi[0]] * procenat / 100;
			}
		}
		else //dobitak
		{
			// Applies the same brackets to the 048 base.
			if (formula.StartsWith("048x") && osnovica > 0 && procenat == 9) // Deo do 100.000
			{
				osnovicaZaPorez = osnovica;
				if (osnovica > 100000) {
					osnovicaZaPorez = 100000;
				}

				ukupno = osnovicaZaPorez * procenat / 100;

			}
			else if (formula.StartsWith("048x") && osnovica > 100000 && procenat == 12) // Deo veci od 100.000 a do 1.500.000
			{

				osnovicaZaPorez = osnovica;
				if (osnovica > 1500000) {
					osnovicaZaPorez = 1400000;
				}
				else {
					osnovicaZaPorez = osnovica - 100000;
				}

				ukupno = osnovicaZaPorez * procenat / 100;
				
			}
			else if (formula.StartsWith("048x") && osnovica > 1500000 && procenat == 15) {
				
				osnovicaZaPorez = osnovica - 1500000;
				ukupno = osnovicaZaPorez * procenat / 100;
				
			}
			else if (formula.StartsWith("048x") && procenat > 9) {
				
				osnovicaZaPorez = 0;
				ukupno = osnovicaZaPorez * procenat / 100;
				
			}
			else {
				//nepoznata je stopa koja je izradjena po formuli 048x9
				ukupno = iznosi[delovi[0]] * procenat / 100;
			}
		}

		ukupno = decimal.Round(ukupno, 2, MidpointRounding.ToEven);

		return ukupno;

	}

	/// <summary>
	/// Evaluates a line formula over the codes in iznosi. "a+b-c" adds and subtracts codes from
	/// left to right, "expr&gt;limit" returns expr only when it exceeds the limit, and "code x
	/// rate" goes to the bracket calculation. No spaces, parentheses or other operators are
	/// handled, and every code must be a key of iznosi, or a KeyNotFoundException is thrown.
	/// </summary>
	public decimal PrimeniFormulu(Dictionary<string, decimal> iznosi, string formula)
	{
		decimal ukupno = 0;

		if (formula.Contains('x')) {
			return PrimeniFormuluZaProcenat(iznosi, formula);
		}

		if (formula.Contains('>')) {
			var          delovi = formula.Split('>');
			decimal      benchmark = 0;
			// A missing or unparsable limit leaves the benchmark at 0.
			if (!String.IsNullOrEmpty(delovi[1]) && Decimal.TryParse(delovi[1], out benchmark)) {
				benchmark = Convert.ToDecimal(delovi[1]);
			}

			var f = delovi[0];

			var todecimal = PrimeniFormulu(iznosi, delovi[0]);

			// Above the limit, row 002 adjusts the result. For expressions starting with 001-003
			// and a positive 002, the result is reduced by 002 and floored at 0: 500 with 002 at
			// 200 gives 300, and with 002 at 600 gives 0. Formulas starting with 002+003-004-005
			// give 0 when 002 is not positive.
			if (todecimal > benchmark) {
				
				decimal datPorez = iznosi["002"];
				var     d = todecimal;
				if (f.StartsWith("001-003")) {
					if (datPorez > 0) {
						
						if (datPorez < d)
							d = -1 * (datPorez - d);
						else
							d=0;
					}
				} else {
					if (formula.StartsWith("002+003-004-005") && datPorez <= 0) {
						d = 0;
					}
				}

				return  d;
			}
			else {
				return decimal.Zero;
			}

		}
		else {

			// For example, "001-003+005" splits into "001-003" and "005", giving 001 minus 003
			// plus 005: in each '+' term the first code is added and the rest are subtracted.
			var delovi = formula.Split('+');
			foreach (var deo in delovi) {
				var pDelovi = deo.Split('-');
				if (pDelovi.Count() > 1) {
					ukupno += iznosi[pDelovi[0]];
					for (var i = 1; i < pDelovi.Count(); i++) {
						ukupno -= iznosi[pDelovi[i]];
					}
				}
				else {
					ukupno += iznosi[deo];
				}
			}

		}

		return ukupno;
	}


	/// <summary>
	/// Writes the line definitions held in the database to an XML file, chosen by header year:
	/// PdDefinicija2025 from 2025, PdDefinicija2024 for 2024, PdDefinicija2017 for 2017 to 2021,
	/// PdDefinicija2022 for 2022 to 2023, and PdDefinicija.xml before 2017. It also sets Pd2025 or
	/// Pd2024.
	/// </summary>
	public void KreirajDefiniciju()
	{
		TaxisContext.Inic(NorvovikKonekcija.ConString);
		var stavke = TaxisContext.PdPrijavaList;
		var pPd = new global::PdPrijava {
			Stavke = stavke.ToArray()
		};

		var imeFajla = "PdDefinicija.xml";
		if (Zaglavlje.Godina >= 2025)
		{
			imeFajla = "PdDefinicija2025.xml";
			Pd2025 = true;
		}
		else if (Zaglavlje.Godina >= 2024) {
			imeFajla = "PdDefinicija2024.xml";
			Pd2024 = true;
		}
		else if (Zaglavlje.Godina >= 2017 && Zaglavlje.Godina < 2022) {
			imeFajla = "PdDefinicija2017.xml";
		}
		else if (Zaglavlje.Godina >= 2022) {
			imeFajla = "PdDefinicija2022.xml";
		}

		SnimiDefinicijuUXml(pPd, imeFajla);
	}

	/// <summary>
	/// Deserializes a definition from the Formulari folder beside the running assembly; on any
	/// error it shows a message and returns null.
	/// </summary>
	private global::PdPrijava OtvoriXMLDefiniciju(string fajl)
	{

		var importFajl = $@"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\{"Formulari"}\{fajl}";
		try {
			global::PdPrijava prijava = null;
			using (StreamReader sw = new StreamReader(importFajl)) {
				var serializer = new XmlSerializer(typeof(global::PdPrijava));
				prijava = (global::PdPrijava)serializer.Deserialize(sw);
			}

			return prijava;
		}
		catch (Exception x) {
			MsgBox.Show("Greška kod otvaranja definicije izveštaja" + x.Message);
		}

		return null;
	}

	/// <summary>
	/// Serializes the object with XmlSerializer for its runtime type into the Formulari folder,
	/// overwriting any existing file; errors are shown in a message box rather than thrown.
	/// </summary>
	private static void SnimiDefinicijuUXml(object prijava, string fajl)
	{
		var exportFajl = $@"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\{"\\Formulari\\"}\{fajl}";
		try {
			var serializer = new XmlSerializer(prijava.GetType());
			using (StreamWriter sw = new StreamWriter(exportFajl)) {
				serializer.Serialize(sw, prijava);
				sw.Close();
				sw.Dispose();
			}
		}
		catch (Exception x) {
			MsgBox.Greska("Greška kod snimanja obrazaca u xml: ", x);
		}
	}

	/// <summary>
	/// Serializes Prijava with its XML declaration, writes it to imeFajla, and optionally copies it
	/// to the clipboard. The file is opened only when snimanjeuXml is true. If anything throws, it
	/// shows the error and returns false.
	/// </summary>
	public bool SnimiXml(string imeFajla, bool kopirajUClipboard = false, bool snimanjeuXml = true)
	{
		try {

			var xmlString = Prijava.SerializeWithDeclaration();
			if (snimanjeuXml) {
				using (StreamWriter sw = new StreamWriter(imeFajla)) {
					sw.Write(xmlString);
					sw.Close();
					sw.Dispose();
				}
			}

			if (kopirajUClipboard) {
				Clipboard.SetText(xmlString);
			}

			return true;
		}
		catch (Exception x) {
			MsgBox.Greska("Greška kod snimanja obrazaca u xml: ", x);
			return false;
		}
	}
}
