/*
 * Turns service contracts into invoices or pro-forma invoices in two passes, then fiscalizes them.
 * ZaFakturisanje filters the contracts, and PripremiAsync gives each one a PrijedlogFakture with a
 * Stanje and a description without writing anything. NapraviAsync then acts only on entries in the
 * Nova or PretvaraProfakturu state, writes through the invoice and contract repositories, and
 * collects FakturaReda rows. FiskalizujAsync takes those rows after
 * RazlogZastoNeMozeFiskalizacijaAsync has returned null. Both passes use the _napravljeno map, so
 * the same instance is used for preview and creation, and a contract made earlier in the session
 * counts as already billed for that month.
 */
using Dapper;
using VelriTec.Models;
using VelriTec.Models.Fakture;
using VelriTec.Repositories;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Fiskalizacija.Efi;
using Fiskalizacija.Services;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Norvovik.Services.Ugovori
{
    /// <summary>
    /// Pravi fakture naplate iz ugovora o povremenim uslugama.
    /// </summary>
    internal sealed class FakturisanjePoUgovorima
    {
        /// <summary>
        /// Both repositories are resolved once, in the constructor, and used by every instance
        /// method.
        /// </summary>
        private readonly IUgovoriRepository _ugovori;
        private readonly IFakturaUslugeRepository _fakture;

        /// <summary>
        /// Ugovori za koje je u ovoj sesiji već napravljena faktura, po ugovoru i mjesecu.
        /// </summary>
        private readonly Dictionary<string, FakturaReda> _napravljeno = new Dictionary<string, FakturaReda>();

        /// <summary>
        /// GetRequiredService throws when a repository is not registered, so the global service
        /// provider must be built before this class is created.
        /// </summary>
        public FakturisanjePoUgovorima()
        {
            _ugovori = Servisi.ServiceProvider.GetRequiredService<IUgovoriRepository>();
            _fakture = Servisi.ServiceProvider.GetRequiredService<VelriTec.Repositories.IFakturaUslugeRepository>();
        }

        /// <summary>
        /// Only a NorvovikSqlException from the structure change is logged and swallowed, so
        /// billing can go on without that column; any other exception reaches the caller.
        /// </summary>
        public static void PripremiBazu()
        {
            try
            {
                FiskalizacijaRacunUsluge.PromeniStrukturu();
            }
            catch (NorvovikSqlException e)
            {
                Serilog.Log.Warning(e, "Kolona CountryCode u tabeli Partneri nije dodata");
            }
        }

        /// <summary>
        /// Ugovori koji ulaze u fakturisanje. Ne ulaze ugovori kupaca koji se vode kao neaktivni i ugovori čija podloga nije aktivna.
        /// </summary>
        public static List<Ugovor> ZaFakturisanje(IEnumerable<Ugovor> ugovori, IEnumerable<FakturaPodloga> podloge, TipPodlogeEnum tip, out int neaktivnihKupaca, out int naNeaktivnimUgovorima)
        {
            // Grouping by Id and keeping the first template stops ToDictionary from throwing when
            // the same template Id appears more than once.
            var poId = podloge.GroupBy(p => p.Id).ToDictionary(g => g.Key, g => g.First());
            var izbor = ugovori.Where(u => u.TipUgovora == tip).ToList();
            // Counts contracts of the requested type whose PraviFakture is false; they are
            // reported and left out.
            neaktivnihKupaca = izbor.Count(u => !u.PraviFakture);
            var aktivni = izbor.Where(u => u.PraviFakture).ToList();
            // A contract with no template Id, or with an Id missing from the templates, is not
            // counted here and stays in the result; PripremiAsync later marks it NemaStavki.
            naNeaktivnimUgovorima = aktivni
                .Count(u => u.FakturaPodlogaId.HasValue && poId.TryGetValue(u.FakturaPodlogaId.Value, out var p) && p.NeAktivna);
            return aktivni
                .Where(u => !(u.FakturaPodlogaId.HasValue && poId.TryGetValue(u.FakturaPodlogaId.Value, out var p) && p.NeAktivna))
                .ToList();
        }

        /// <summary>Što će se napraviti, pa može da se vidi prije nego što se nešto dira.</summary>
        public async Task<List<PrijedlogFakture>> PripremiAsync(IEnumerable<Ugovor> ugovori, IList<FakturaPodloga> podloge, System.DateTime datum)
        {
            // Customers are loaded once per call and looked up by trimmed code, ignoring case.
            var kupci = UcitajKupce();
            var lista = new List<PrijedlogFakture>();

            foreach (var u in ugovori)
            {
                // A null FakturaPodlogaId matches no template, so podloga stays null.
                var podloga = podloge.FirstOrDefault(x => x.Id == u.FakturaPodlogaId);
                // A missing customer leaves kupac null; a null partner code is looked up as an
                // empty string.
                kupci.TryGetValue((u.Partner ?? "").Trim(), out var kupac);

                var p = new PrijedlogFakture
                {
                    Ugovor = u,
                    Podloga = podloga,
                    Kupac = kupac?.Naziv ?? "(šifra " + u.Partner + ")",
                    Pib = string.IsNullOrWhiteSpace(kupac?.Pib) ? "" : kupac.Pib.Trim(),
                    ImaEmail = !string.IsNullOrWhiteSpace(kupac?.Email)
                };
                lista.Add(p);

                if (kupac == null)
                {
                    p.Stanje = StanjeFakture.NemaKupca;
                    p.Opis = "kupac sa šifrom " + u.Partner + " ne postoji u šifarniku partnera";
                    continue;
                }

                // For Profakture and RemoteRetail2 contracts, the partner's existing documents are
                // checked before the template is used.
                if (u.TipUgovora == TipPodlogeEnum.Profakture || u.TipUgovora == TipPodlogeEnum.RemoteRetail2)
                {
                    // A null result from the repository is treated as no documents.
                    var profakture = (await _fakture.GetForPartnerAsync(u.Partner))?.ToList() ?? new List<Racunu0>();
                    if (profakture.Any())
                    {
                        var brojFaktura = profakture.Count;
                        // A pro-forma qualifies when it has the contract's partner and Promena
                        // 224, and either it is the only document returned or its amount equals
                        // the contract's gross price. Example: with three documents and CenaSaPdv
                        // 120, only pro-formas of 120 qualify; with one document, its amount is
                        // ignored.
                        p.Profakture = profakture.Where(pr => pr.Partner == u.Partner && pr.Promena == Konstante.PR_PROFAKTURA && (brojFaktura == 1 || u.CenaSaPdv == pr.Iznos)).ToList();
                        if (p.Profakture.Any())
                        {
                            p.Stanje = StanjeFakture.PretvaraProfakturu;
                            p.Opis = string.Join(", ", p.Profakture.Select(pr => "profaktura " + pr.Dokument + (pr.Datum.HasValue ? $" od {pr.Datum.Value:dd.MM.yyyy}" : ""))) +
                                     (p.Profakture.Count == 1 ? " postaje račun" : " postaju računi");

                            // A total of zero or less is shown as no amount (null) rather than 0.
                            var iznos = p.Profakture.Sum(pr => pr.Iznos ?? 0);
                            p.IznosSaPdv = iznos > 0 ? iznos : (decimal?)null;
                            // The due date is the billing date, because NapraviAsync sets Valuta
                            // to that date when it converts.
                            p.Valuta = datum;
                            continue;
                        }

                        // The partner has documents but none qualify, so nothing is made. A
                        // partner with no documents at all goes on to the template checks below.
                        p.Stanje = StanjeFakture.VecImaRacun;
                        p.Opis = "kupac već ima račun ove godine, a nema odgovarajuće profakture: ne pravi se ništa";
                        continue;
                    }
                }

                // Creation needs a template with at least one item; the description tells a
                // missing template apart from an empty one.
                if (podloga == null || podloga.Stavke == null || podloga.Stavke.Count == 0)
                {
                    p.Stanje = StanjeFakture.NemaStavki;
                    p.Opis = podloga == null ? "ugovor (podloga) ne postoji" : "ugovor nema nijednu stavku";
                    continue;
                }

                // Isti ugovor ne može da se fakturiše dvaput u istom mjesecu.
                if (u.TipUgovora == TipPodlogeEnum.Maticnoj)
                {
                    // Only Maticnoj contracts are checked for a document in the same month; the
                    // other types are switched off through PraviFakture after billing instead.
                    var postojeca = await PostojecaFakturaAsync(u, podloga, datum);
                    if (postojeca != null)
                    {
                        p.Stanje = StanjeFakture.VecFakturisano;
                        p.Fakture.Add(postojeca);
                        p.Opis = "već ima fakturu " + postojeca.Dokument + " iz ovog ugovora za " + Mjesec(datum);
                        continue;
                    }
                }

                p.Stanje = StanjeFakture.Nova;
                // The previewed gross amount is the sum of CenaSaPdv × quantity × (1 −
                // discount/100), rounded to 2 decimals, with null quantity or discount taken as 0.
                // Example: 12.10 × 2 with 10% discount gives 21.78. The empty period only affects
                // #M# text.
                p.IznosSaPdv = Math.Round(Stavke(podloga, u, "").Sum(s => s.CenaSaPdv * s.Kolicina.GetValueOrDefault() * (1 - s.Rabat.GetValueOrDefault() / 100)), 2);
                // The due date adds the clamped payment term from Rok to the billing date.
                p.Valuta = datum.AddDays(Rok(podloga));
                p.Opis = podloga.Promena == Konstante.PR_PROFAKTURA ? "nova profaktura" : "nova faktura";

                // NapraviAsync sets PraviFakture to false after creating for these contract types.
                if (u.TipUgovora != TipPodlogeEnum.Maticnoj)
                    p.Opis += "; kupac se zatim isključuje na ugovoru";

                // Missing PIB or email only sets a warning; the state stays Nova, so the document
                // is still created.
                if (string.IsNullOrEmpty(p.Pib))
                {
                    p.Upozorenje = true;
                    p.Opis += " · nema PIB";
                }

                if (!p.ImaEmail)
                {
                    p.Upozorenje = true;
                    p.Opis += " · nema email";
                }
            }

            return lista;
        }

        /// <summary>Pravi račune i profakture, a od profakture napravljene u ovom poslu račune. Bazom teče jedna transakcija po računu.</summary>
        public async Task<RezultatFakturisanja> NapraviAsync(IEnumerable<PrijedlogFakture> izabrani, System.DateTime datum, string period, string kontoKupca, IProgress<int>? napredak = null)
        {
            // i counts down from 0, so each new header and its items get a temporary negative Id
            // (-1, -2, …) that ties them together within this call.
            var rez = new RezultatFakturisanja();
            var i = 0;
            var obradjeno = 0;

            foreach (var p in izabrani)
            {
                // The value reported is the number of entries finished before this one, starting
                // at 0.
                napredak?.Report(obradjeno++);
                var u = p.Ugovor;

                if (p.Stanje == StanjeFakture.PretvaraProfakturu)
                {
                    var dokumenti = new List<string>();
                    foreach (var pr in p.Profakture)
                    {
                        // Each pro-forma gets the number from the 229 sequence of its own Objekat;
                        // when none is returned, that pro-forma is skipped and stays a pro-forma.
                        var dok = await _fakture.GetMaxDokumentZaPromenu(Konstante.PR_IZLAZNI_RACUN, pr.Objekat);
                        if (dok == null) continue;
                        // The old number and date are saved before being overwritten, so the note
                        // can refer to the pro-forma; a missing date falls back to the billing
                        // date.
                        var brPr = pr.Dokument;
                        var datPr = pr.Datum;
                        pr.Promena = Konstante.PR_IZLAZNI_RACUN;          // Račun umjesto Profakture
                        pr.Dana = 0;
                        pr.Datum = datum;                                 // datum fakturisanja, kao kod nove fakture
                        pr.Valuta = datum;                                // račun više nije vezan za datum profakture
                        pr.Naslov = "Račun";
                        pr.SaPorezom = false;
                        pr.Opis = (string.IsNullOrWhiteSpace(pr.Opis) ? "" : pr.Opis + " ") + $"Po profakturi {brPr} od: {datPr.GetValueOrDefault(datum):dd.MM.yyyy}";
                        pr.Dokument = dok;

                        // The existing document is rewritten in place under its new number and
                        // state, not inserted as a new one.
                        await _fakture.UpdateDokument(pr, false);         // upis pod datumom fakturisanja
                        rez.Pretvoreno++;
                        rez.Dokumenti.Add(dok);
                        dokumenti.Add(dok);
                        p.Fakture.Add(new FakturaReda { Broj = pr.Id, Dokument = dok, Promena = Konstante.PR_IZLAZNI_RACUN, Datum = datum });
                    }

                    // When no pro-forma was converted, the entry keeps its PretvaraProfakturu
                    // state and the contract is not touched, so a later run tries again.
                    if (dokumenti.Any())
                    {
                        // Profaktura se pretvorila u račun, pa idući prolaz ne smije pokušati da napravi novu.
                        u.PraviFakture = false;
                        await _ugovori.UpdateAsync(u.Id, u);
                        p.Stanje = StanjeFakture.Napravljena;
                        p.Opis = (dokumenti.Count == 1 ? "napravljen račun " : "napravljeni računi ") + string.Join(", ", dokumenti);
                    }

                    continue;
                }

                // Every other state is skipped, including NemaKupca, NemaStavki, VecImaRacun,
                // VecFakturisano and entries already Napravljena.
                if (p.Stanje != StanjeFakture.Nova) continue;
                // Nova is only set after PripremiAsync has checked that the template exists, so
                // Podloga is not null here.
                var podloga = p.Podloga!;

                if (u.TipUgovora == TipPodlogeEnum.Maticnoj)
                {
                    // The month check runs again because documents may have been made since the
                    // preview, and _napravljeno catches a second entry for the same contract in
                    // this list.
                    var postojeca = await PostojecaFakturaAsync(u, podloga, datum);
                    if (postojeca != null)
                    {
                        rez.Preskoceno++;
                        p.Stanje = StanjeFakture.VecFakturisano;
                        p.Fakture.Add(postojeca);
                        p.Opis = "već ima fakturu " + postojeca.Dokument + " iz ovog ugovora za " + Mjesec(datum);
                        continue;
                    }
                }

                // The number for this Promena is looked up across all Objekat values (null), and
                // the returned value is used directly as the new number.
                var max = await _fakture.GetMaxDokumentZaPromenu(podloga.Promena, null);
                var redni = max;
                // Pro-forma numbers carry a three-character prefix, so characters 4–7 are taken.
                // Example: "_Pr0013" gives "0013", then 13, and is rebuilt as "_Pr0013" below.
                if (podloga.Promena == Konstante.PR_PROFAKTURA && redni != null && redni.Length >= 7)
                    redni = redni.Substring(3, 4); // prva tri su prefiks

                // A number that cannot be parsed, including null, stops the whole run with break.
                // Documents already made stay, and the rest of the list is not processed.
                if (!int.TryParse(redni, out var redniBroj))
                {
                    rez.Zaustavljeno = $"sljedeći broj dokumenta za ovu vrstu računa bi bio „{max}”, a to nije broj, pa program ne zna kako da nastavi brojanje. Ispravite broj dokumenta posljednjeg računa te vrste tako da bude samo broj (npr. 0012), pa pokrenite pravljenje ponovo.";
                    break;
                }

                // The number is padded to four digits (13 becomes "0013"); numbers above 9999 keep
                // all their digits.
                var dokument = redniBroj.ToString("0000");
                if (podloga.Promena == Konstante.PR_PROFAKTURA) dokument = "_Pr" + dokument;

                i--;
                var rok = Rok(podloga);
                // The header amount is the contract's CenaSaPdv, not the item sum shown in the
                // preview. Opis carries the contract date, or null when the contract has none.
                var fp = new Racunu0
                {
                    Id = i,
                    Naslov = podloga.Promena == Konstante.PR_PROFAKTURA ? "Profaktura" : "Račun",
                    Dokument = dokument,
                    Partner = u.Partner,
                    Konto = kontoKupca,
                    Datum = datum,
                    Valuta = datum.AddDays(rok),
                    Dana = rok,
                    TipkPdv = 1,
                    TipuPdv = 1,
                    SaPorezom = false,
                    BrojCash = 0,
                    BrojNoCash = 0,
                    Iznos = u.CenaSaPdv,
                    Knjizeno = false,
                    Placanje = 1,
                    Promena = podloga.Promena,
                    Objekat = podloga.Objekat,
                    Opis = u.DatumUgovora?.ToString("dd.MM.yyyy"),
                    Protokol = 0,
                    Putnik = "00",
                    TekstPre = string.IsNullOrWhiteSpace(period) ? string.Empty : period
                };

                // Items get the period put into #M#, and FakturaId points them at the header's
                // temporary Id.
                foreach (var s in Stavke(podloga, u, period))
                {
                    s.FakturaId = i;
                    fp.StavkeRac.Add(s);
                }

                // fp.Id is read again after the insert for the row, the cache and the contract
                // link.
                await _fakture.InsertDokument(fp);

                rez.Napravljeno++;
                rez.Dokumenti.Add(fp.Dokument);
                var red = new FakturaReda { Broj = fp.Id, Dokument = fp.Dokument, Promena = podloga.Promena, Datum = datum };
                p.Fakture.Add(red);
                // Storing the row under the contract-and-month key lets PostojecaFakturaAsync find
                // it later in this session without asking the database.
                _napravljeno[Kljuc(u, datum)] = red;

                // A failure to link contract and invoice is only logged; the document stays
                // created and counted.
                try
                {
                    await _ugovori.UpisiFakturuAsync(u.Id, datum.Year, datum.Month, fp.Id);
                }
                catch (Exception e)
                {
                    Serilog.Log.Warning(e, "Veza ugovora {UgovorId} i fakture {Broj} nije upisana", u.Id, fp.Id);
                }

                // These contract types are billed once: PraviFakture is cleared and saved, so
                // later runs leave them out in ZaFakturisanje.
                if (u.TipUgovora == TipPodlogeEnum.RemoteRetail || u.TipUgovora == TipPodlogeEnum.RemoteRetail2 || u.TipUgovora == TipPodlogeEnum.Profakture)
                {
                    u.PraviFakture = false;
                    await _ugovori.UpdateAsync(u.Id, u);
                }

                p.Stanje = StanjeFakture.Napravljena;
                p.Opis = (podloga.Promena == Konstante.PR_PROFAKTURA ? "napravljena profaktura " : "napravljena faktura ") + fp.Dokument;
            }

            return rez;
        }

        /// <summary>
        /// Faktura s istim ugovorom u istom mjesecu.
        /// </summary>
        private async Task<FakturaReda?> PostojecaFakturaAsync(Ugovor u, FakturaPodloga? podloga, System.DateTime datum)
        {
            // The session map is checked first, so documents made by this instance are found
            // before the repository lookup.
            if (_napravljeno.TryGetValue(Kljuc(u, datum), out var nova))
                return nova;

            // The template's item codes are passed to the month lookup; a null template or item
            // list sends an empty list.
            var sifre = podloga?.Stavke?.Select(x => x.Sifra).ToList() ?? new List<int>();
            var id = await _ugovori.FakturaZaMjesecAsync(u, datum.Year, datum.Month, sifre);
            if (id == null) return null;

            // The header is read only to show it. When the row is missing, the number is used as
            // text, Promena becomes 229 and the date becomes the billing date.
            using var conn = NorvovikKonekcija.GetOpenConnection();
            var f = conn.QueryFirstOrDefault<ZaglavljeFakture>(
                @"SELECT Broj, Dokument, Promena, Datum, Jikr FROM RacunU0 WHERE Broj = @p1Broj",
                new { p1Broj = id.Value });

            return new FakturaReda
            {
                Broj = id.Value,
                Dokument = string.IsNullOrWhiteSpace(f?.Dokument) ? id.Value.ToString() : f.Dokument.Trim(),
                Promena = f?.Promena ?? Konstante.PR_IZLAZNI_RACUN,
                Datum = f?.Datum ?? datum,
                Jikr = string.IsNullOrWhiteSpace(f?.Jikr) ? null : f.Jikr
            };
        }

        /// <summary>
        /// null znači da sve stoji, a inače je razlog rečenica za prozor.
        /// </summary>
        public static async Task<string?> RazlogZastoNeMozeFiskalizacijaAsync()
        {
            // The checks run in order and the first failure is returned. The PIB check comes first
            // because the subscription and certificate lookups use it.
            var firma = NorvovikSys.GetFirmaPodaci();
            if (firma == null || string.IsNullOrWhiteSpace(firma.Pib))
                return "firma nema upisan PIB (F12, podaci firme)";
            if (string.IsNullOrWhiteSpace(firma.Mesto))
                return "firma nema upisano mjesto (F12, podaci firme)";
            if (string.IsNullOrWhiteSpace(firma.Adresa))
                return "firma nema upisanu adresu (F12, podaci firme)";

            try
            {
                // An exception from the subscription check is logged and turned into a message, so
                // this method returns instead of throwing.
                if (!await new Norvovik.Fiskal.PretpataManager().ProveriPretplatu(firma.Pib))
                    return "pretplata za fiskalizaciju nije aktivna";
            }
            catch (Exception e)
            {
                Serilog.Log.Warning(e, "Provjera pretplate pred fiskalizaciju iz ugovora nije uspjela");
                return "pretplata za fiskalizaciju nije mogla da se provjeri";
            }

            try
            {
                // A null certificate and a failed lookup give different messages, so the user can
                // tell a missing certificate from a check that could not run.
                var sertifikat = await Servisi.ServiceProvider.GetRequiredService<ISertifikatManager>().GetSertifikat(firma.Pib, false);
                if (sertifikat == null)
                    return "sertifikat za fiskalizaciju nije pronađen; otvorite jednom prozor „Fiskalizacija računa”, da ga program preuzme";
            }
            catch (Exception e)
            {
                Serilog.Log.Warning(e, "Provjera sertifikata pred fiskalizaciju iz ugovora nije uspjela");
                return "sertifikat za fiskalizaciju nije mogao da se provjeri";
            }

            return null;
        }

        /// <summary>Fiskalizuje račune koji još nisu fiskalizovani.</summary>
        public async Task<(int fiskalizovano, int neuspjelo)> FiskalizujAsync(IEnumerable<FakturaReda> fakture, SubseqDelivTypeSType? razlog, IProgress<int>? napredak = null)
        {
            // One fiscalization object serves the whole batch.
            var fiskalizacija = new FiskalizacijaRacunUsluge();
            var fiskalizovano = 0;
            var neuspjelo = 0;
            var obradjeno = 0;

            // Only invoices (JeRacun) without a JIKR are sent. The list is copied first because
            // the loop changes the rows' fields.
            foreach (var faktura in fakture.Where(f => f.JeRacun && !f.Fiskalizovana).ToList())
            {
                napredak?.Report(obradjeno++);
                try
                {
                    FiscalBillOutput? odgovor = null;
                    var pokusaj = 0;
                    // At most 8 attempts. The loop repeats only while ErrorCode is -200, with a
                    // one-second pause after each such answer, so it can wait about 8 seconds. A
                    // null answer or any other code ends it at once.
                    while (pokusaj < 8)
                    {
                        // The month is passed as "MM/yyyy" from the invoice's own date.
                        odgovor = await fiskalizacija.FiskalizujAsync(faktura.Broj, razlog, Mjesec(faktura.Datum));
                        if (odgovor == null || odgovor.ErrorCode != -200) break;
                        await Task.Delay(1000);
                        pokusaj++;
                    }

                    // Success means a JIKR came back; earlier error fields are cleared, so a
                    // repeated run removes old errors from the row.
                    if (odgovor != null && !string.IsNullOrEmpty(odgovor.Jikr))
                    {
                        faktura.Jikr = odgovor.Jikr;
                        faktura.Greska = null;
                        faktura.GreskaDetalji = null;
                        faktura.GreskaIzuzetak = null;
                        fiskalizovano++;
                    }
                    else
                    {
                        var poruka = odgovor?.ErrorMessage;
                        // An offline answer gets a fixed message. Any other failure is shortened
                        // by KratakRazlog, while GreskaDetalji keeps the full text.
                        if (odgovor != null && odgovor.OffLine)
                        {
                            faktura.Greska = "nema veze sa Poreskom; IKOF je upisan, ponovite fiskalizaciju kad veza proradi";
                        }
                        else
                        {
                            faktura.Greska = KratakRazlog(string.IsNullOrWhiteSpace(poruka) ? "Poreska nije vratila JIKR" : poruka!, null);
                        }
                        faktura.GreskaDetalji = string.IsNullOrWhiteSpace(poruka) ? faktura.Greska : poruka;
                        faktura.GreskaIzuzetak = null;
                        neuspjelo++;
                    }
                    odgovor = null;
                }
                catch (Exception e)
                {
                    Serilog.Log.Warning(e, "Fiskalizacija fakture {Broj} iz ugovora nije prošla", faktura.Broj);
                    faktura.Greska = KratakRazlog(e.Message, e);
                    faktura.GreskaDetalji = e.Message;
                    faktura.GreskaIzuzetak = e;
                    neuspjelo++;
                }
            }

            return (fiskalizovano, neuspjelo);
        }

        /// <summary>
        /// Razlog koji čovjek može da pročita.
        /// </summary>
        private static string KratakRazlog(string tekst, Exception? ex)
        {
            try
            {
                // With an exception, the text is translated from the exception under a general
                // heading; otherwise from the text alone.
                var prevod = ex != null
                    ? RjecnikGresaka.Prevedi("Greška kod fiskalizacije", ex)
                    : RjecnikGresaka.Prevedi(tekst, null);

                // A translation is used only when it is recognized and not empty; otherwise, or
                // when translating throws, the raw text is shortened instead.
                if (prevod != null && prevod.Prepoznata && !string.IsNullOrWhiteSpace(prevod.Tekst))
                    return Skrati(prevod.Tekst);
            }
            catch (Exception e)
            {
                Serilog.Log.Warning(e, "Prevod greške fiskalizacije nije uspio");
            }

            return Skrati(tekst);
        }

        /// <summary>Mjesec na računu: „05/2026”.</summary>
        internal static string Mjesec(System.DateTime datum) => $"{datum.Month:00}/{datum.Year}";

        /// <summary>
        /// Keeps only the first non-empty line, capped at 140 characters. A longer line is cut to
        /// 137 characters plus an ellipsis, and null becomes an empty string.
        /// </summary>
        private static string Skrati(string tekst)
        {
            var prvi = (tekst ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? "";
            return prvi.Length <= 140 ? prvi : prvi.Substring(0, 137) + "…";
        }

        /// <summary>
        /// The key joins contract Id, year and month without padding, so month 3 ends in ":3".
        /// </summary>
        private static string Kljuc(Ugovor u, System.DateTime datum) => $"{u.Id}:{datum.Year}:{datum.Month}";

        /// <summary>
        /// A missing term means 10 days; the result is clamped to 0–999 so it fits a short.
        /// Example: -5 gives 0 and 1500 gives 999.
        /// </summary>
        private static short Rok(FakturaPodloga podloga) => (short)Math.Max(0, Math.Min(podloga.RokPlacanja ?? 10, 999));

        /// <summary>
        /// Stavke iz podloge; #M# u nazivu zamjenjuje se periodom. Kad je u podlozi jedna stavka, cijena se uzima iz ugovora.
        /// </summary>
        private static List<Racunu> Stavke(FakturaPodloga podloga, Ugovor u, string period)
        {
            // The contract price replaces the template price only when the template has exactly
            // one item.
            var lista = new List<Racunu>();
            var jedna = podloga.Stavke.Count == 1;

            foreach (var r in podloga.Stavke)
            {
                var s = new Racunu
                {
                    Id = r.RedBroj,
                    RedBroj = r.RedBroj,
                    Sifra = r.Sifra,
                    Artikal = r.Artikal,
                    Kolicina = r.Kolicina,
                    Cena = r.Cena,
                    CenaSaPdv = r.CenaSaPdv,
                    Konto = r.Konto,
                    Rabat = r.Rabat,
                    Tarifa = r.Tarifa,
                    Stopa = r.Stopa,
                    Opis = r.Naziv,
                    Objekat = r.Objekat
                };

                // The contract price is used when it is positive, or when the item's own price is
                // zero. Gross is net × (1 + rate/100), rounded to 4 places, so 100 at 21% gives
                // 121.0000. When the contract price is not positive, the contract's CenaSaPdv is
                // copied as it is.
                if (jedna && (u.Cena > 0m || s.Cena == 0m))
                {
                    s.Cena = u.Cena;
                    s.CenaSaPdv = u.Cena > 0m ? Math.Round(u.Cena * (1 + s.Stopa.GetValueOrDefault(0m) / 100), 4) : u.CenaSaPdv;
                }

                // The #M# marker is replaced by the period, or removed when the period is null.
                if (s.Opis != null && s.Opis.Contains("#M#"))
                    s.Opis = s.Opis.Replace("#M#", period ?? "");

                lista.Add(s);
            }

            return lista;
        }

        /// <summary>
        /// When the first query fails, the query is repeated with a constant email, so every
        /// customer then counts as having an email.
        /// </summary>
        private static Dictionary<string, KupacPodaci> UcitajKupce()
        {
            using var conn = NorvovikKonekcija.GetOpenConnection();
            List<KupacPodaci> lista;
            try
            {
                lista = conn.Query<KupacPodaci>(
                    "select Partner, NazivFirme as Naziv, Pib, eMail as Email from Partneri").ToList();
            }
            catch (Exception)
            {
                lista = conn.Query<KupacPodaci>(
                    "select Partner, NazivFirme as Naziv, Pib, 'x' as Email from Partneri").ToList();
            }
            // Codes are trimmed and compared ignoring case; when a code is duplicated, the first
            // row wins.
            return lista
                .Where(x => !string.IsNullOrWhiteSpace(x.Partner))
                .GroupBy(x => x.Partner.Trim(), StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Dapper maps the header row read in PostojecaFakturaAsync into this class.
        /// </summary>
        private sealed class ZaglavljeFakture
        {
            public int Broj { get; set; }
            public string Dokument { get; set; }
            public int? Promena { get; set; }
            public System.DateTime? Datum { get; set; }
            public string Jikr { get; set; }
        }

        /// <summary>
        /// Holds one row of the partner query that UcitajKupce maps.
        /// </summary>
        private sealed class KupacPodaci
        {
            public string Partner { get; set; }
            public string Naziv { get; set; }
            public string Pib { get; set; }
            public string Email { get; set; }
        }
    }
}
