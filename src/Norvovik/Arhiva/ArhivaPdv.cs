/*
 * Sends the current company's VAT data for the open year to the archive service as one PdvKnjiga
 * per month that has input (Ura) or output (Ira) ledger rows. GetMjeseci lists those months.
 * ArhivirajPdv stamps each month with the subscription and company code, the company id, the year
 * and the tenant. GetStavke then adds the month's ledger rows and its PdvObr return. One or two
 * months go in a single batch call; three or more months, or a failed batch, are sent month by
 * month through CreatePdvAsync.
 */
using ZaltaRio.Client;
using Norvovik.Util;
using Norvovik.Util.Sql;
using VelriTec.Arhiva;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Norvovik.Arhiva
{
    internal class ArhivaPdv
    {
        /// <summary>
        /// Resolved once in the constructor from the shared service provider; GetRequiredService
        /// throws if no IArhivaServiceClient is registered.
        /// </summary>
        private IArhivaServiceClient _client;

        public ArhivaPdv()
        {
            _client = Servisi.ServiceProvider.GetRequiredService<IArhivaServiceClient>();
        }   
        public async Task ArhivirajPdv(NorvovikKorisnikDto pretplata)
        {
            // Stays null when there is no session, and then TenantId is left unset on every month.
            string tenentId = null;
            if (GlobalSettings.Sesija != null)
            {
                tenentId =  GlobalSettings.Sesija.Tenant.Id; 
            }

            string sifraFirme = NorvovikSys.KnjStr;
            // Looks up the current company by code; if the subscription has no matching company,
            // an exception naming that code is thrown before anything is sent.
            var firma = pretplata.Firme.FirstOrDefault(x => x.Sifra == sifraFirme);
            var godina = NorvovikSys.GodinaInt;

            // An empty month list returns before the company check, so a missing company only
            // throws when there is something to send.
            var listNalozi = GetMjeseci();
            if (!listNalozi.Any())
            {
                return ;
            }

            if (firma == null)
                throw new InvalidOperationException("Firma sa sifrom '" + sifraFirme + "' ne postoji u pretplati.");

            // Months 3 and 4 make a list of two and take this batch path; months 1, 2 and 3 skip
            // straight to the per-month loop.
            if (listNalozi.Count() < 3)
            {
                foreach (var knjiga in listNalozi)
                {
                    knjiga.FirmaSifra = pretplata.Sifra + "-" + firma.Sifra;
                    knjiga.NorvovikFirmaId = firma.NorvovikFirmaId;
                    knjiga.Godina = godina;
                    if (!string.IsNullOrEmpty(tenentId))
                    {
                        // Guid.Parse throws FormatException if the session's tenant id is not a
                        // GUID, and that ends the whole run.
                        knjiga.TenantId = Guid.Parse(tenentId);
                    }

                    // GetStavke reads knjiga.Godina for its PdvObr query, so Godina must be
                    // assigned before this call.
                    GetStavke(knjiga, knjiga.Mesec);
                    
                }

                // Any batch failure is swallowed and control falls through to the per-month loop
                // below, which reassigns the same fields and reloads each month's rows before
                // sending them one at a time.
                try
                {
                    await _client.ArhivaPdvAsync(listNalozi);
                    MarkAsArhiviran(listNalozi);
                    return;
                }
                catch (Exception)
                {
                }
            }

            int br = 0;
            foreach (var knjiga in listNalozi)
            {
                br++;
                knjiga.FirmaSifra = pretplata.Sifra + "-" + firma.Sifra;
                knjiga.NorvovikFirmaId = firma.NorvovikFirmaId;
                knjiga.Godina = godina;

                if (!string.IsNullOrEmpty(tenentId))
                {
                    knjiga.TenantId = Guid.Parse(tenentId);
                }

                GetStavke(knjiga, knjiga.Mesec);
                try
                {
                    await _client.CreatePdvAsync(knjiga);
                }
                catch (Exception ex)
                {
                    // An error whose message contains DuplicateKey is treated as an already
                    // archived month and skipped. Any other error goes to telemetry and is
                    // rethrown, so later months are not sent and MarkAsArhiviran is not reached.
                    if (!ex.Message.Contains("DuplicateKey"))
                    {
                        Telemetry.TrackException(ex);
                        throw;
                    }

                    continue;
                }

            }

            MarkAsArhiviran(listNalozi);
        }


        private void MarkAsArhiviran(IEnumerable<PdvKnjiga> nalozi)
        {
        }

        /// <summary>
        /// Probes PrometBr for the Arhiviran column first. When the error text matches either
        /// missing-column message, a nullable datetime Arhiviran column is added to PrometBr,
        /// tPrometBr and Nalog; other probe errors are ignored.
        /// </summary>
        private IEnumerable<PdvKnjiga> GetMjeseci()
        {
            using (var conn = NorvovikKonekcija.GetOpenConnection())
            {
                try
                {
                    conn.Execute("select Arhiviran from PrometBr");
                }
                catch (Exception e)
                {
                    if (e.Message.Contains("Invalid column name 'Arhiviran'.")|| e.Message.Contains("No value given for one or more required parameters"))
                    {
                        conn.Execute("ALTER TABLE PrometBr ADD Arhiviran datetime null");
                        conn.Execute("ALTER TABLE tPrometBr ADD Arhiviran datetime null");
                        conn.Execute("ALTER TABLE Nalog ADD Arhiviran datetime null");
                    }
                }

                // Ledger rows are grouped by month number only, and only Mesec is carried into the
                // new PdvKnjiga objects.
                var mjeseciUra = conn.Query<PdvKnjiga>(
                    "select month(datum) as Mesec, count(*) as Broj from Ura Group by month(Datum)").ToList();
                var mjeseciIra = conn.Query<PdvKnjiga>
                    ("select month(datum) as Mesec, count(*) as Broj from Ira Group by month(Datum)").ToList();
                var mjeseci = new List<PdvKnjiga>();

                foreach (var item in mjeseciUra)
                {
                    var pdv = new PdvKnjiga()
                    {
                        Mesec = item.Mesec,
                    };
                    mjeseci.Add(pdv);
                }

                foreach (var item in mjeseciIra)
                {
                    var pdv = new PdvKnjiga()
                    {
                        Mesec = item.Mesec,
                    };
                    // An Ira month is added only if Ura has not already produced it, so Ura {1,3}
                    // and Ira {3,5} give 1, 3, 5 after the ordering below.
                    if (!mjeseci.Any(x => x.Mesec == item.Mesec))
                    {
                        mjeseci.Add(pdv);
                    }
                }

                return mjeseci.OrderBy(x => x.Mesec).ToList();
            }
        }
        /// <summary>
        /// Loads one month's Ura rows into Kuf and Ira rows into Kif, each ordered by date and then
        /// Record. It also loads the matching PdvObr row into PdvPrijava and stores all of them on
        /// knjiga.
        /// </summary>
        private  PdvKnjiga GetStavke(PdvKnjiga knjiga, int mesec)
        {
            using (var conn = NorvovikKonekcija.GetOpenConnection())
            {
                var kuf = conn.Query<Ura>
                    ("select Record as Id, * from Ura Where Month(datum) = @mesec Order by Datum, Record", new
                    {
                        mesec = mesec,
                    }).ToList();

                var kif = conn.Query<Ira>("select Record as Id, * from Ira Where Month(datum) = @mesec Order by Datum, Record", new
                {
                    mesec = mesec
                }).ToList();

                var sql= "select ID, PIB, Godina * 1 as Godina, Mesec * 1 as Mjesec, Firma as Naziv, SifraDelatnosti as SifraDjelatnosti, Adresa, Telefon, OvlRadnik as OvlascenoLicePrezimeIme, PIBRadnika as OvlascenoLicePIB, TelRadnika as KontaktTelefon, RegBroj as PdvRegistracioniBroj,  Polje10 as Iznos10, Polje10_7 as Iznos11, Polje11 as Iznos12, Polje12 as Iznos13, Polje13 as Iznos14,  Polje13_7 as Iznos15, Polje14 as Iznos16, Polje15 as Iznos17, Polje16_I as Iznos18A, Polje16 as Iznos18B, Polje17 as Iznos19, Polje18 as Iznos20, Polje19 as Iznos21, Polje20 as Iznos22, Polje21 as Iznos23, Polje22 as Iznos24, Polje23 as Iznos25, " +
                    "21.0 as ProcenatOpsteStope, 7.0 as ProcenatPosebneStope from PdvObr Where Godina = @God and Mesec = @Mes ";
                // Access gets CLNG and CCur in place of the multiply-by-1 and decimal literals;
                // both queries map the same columns, with the fixed rates 21 and 7.
                if (NorvovikKonekcija.ConTip == TipKonekcije.Access)
                {
                    sql = "select ID, PIB, CLNG(Godina) as Godina, CLNG(Mesec) as Mjesec, Firma as Naziv, SifraDelatnosti as SifraDjelatnosti, Adresa, Telefon, OvlRadnik as OvlascenoLicePrezimeIme, PIBRadnika as OvlascenoLicePIB, TelRadnika as KontaktTelefon, RegBroj as PdvRegistracioniBroj,  Polje10 as Iznos10, Polje10_7 as Iznos11, Polje11 as Iznos12, Polje12 as Iznos13, Polje13 as Iznos14,  Polje13_7 as Iznos15, Polje14 as Iznos16, Polje15 as Iznos17, Polje16_I as Iznos18A, Polje16 as Iznos18B, Polje17 as Iznos19, Polje18 as Iznos20, Polje19 as Iznos21, Polje20 as Iznos22, Polje21 as Iznos23, Polje22 as Iznos24, Polje23 as Iznos25, " +
                          "CCur(21) as ProcenatOpsteStope, CCur(7) as ProcenatPosebneStope from PdvObr Where Godina = @God and Mesec = @Mes ";
                }

                var prijava = conn.Query<PdvPrijava>(sql, new
                {
                    God = knjiga.Godina,
                    Mes = mesec,
                }).FirstOrDefault();

                // When no PdvObr row exists for the year and month, the PdvPrijava already on
                // knjiga is kept.
                if (prijava != null)
                {
                    knjiga.PdvPrijava = prijava;
                }

                knjiga.Kif = kif.ToList();
                knjiga.Kuf = kuf.ToList();

                return knjiga;
            }
        }

    }
}
