/*
 * Sends general-ledger entries (PrometBr rows) that have not yet been archived to the archive
 * service, each with its line items, and then stamps them as archived in the local database.
 * GetNalozi first makes sure the Arhiviran column exists. It also clears the stamp on entries
 * whose line items were logged after the last archiving, so edited entries are sent again. With
 * fewer than 200 entries a single batch call is tried first. Otherwise, or if the batch call
 * fails, entries are sent one at a time and duplicate-key errors are ignored. Each database helper
 * opens its own connection.
 */
using AutoMapper;
using ZaltaRio.Client;
using Norvovik.Util;
using Norvovik.Util.Sql;
using VelriTec.Arhiva;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Norvovik.Arhiva 
{
    internal class ArhivaGk 
    {

        private IArhivaServiceClient _client;

        public ArhivaGk()
        {
            // GetRequiredService throws if no client is registered, so construction fails rather
            // than leaving _client null.
            _client = Servisi.ServiceProvider.GetRequiredService<IArhivaServiceClient>();
        }



        public async Task ArhivirajGlavnuKnjigu(NorvovikKorisnikDto pretplata)
        {
            // Without a session the tenant id stays null and TenantId is left unset on every
            // entry.
            String tenentId = null;
            if ( GlobalSettings.Sesija != null)
            {
                tenentId = GlobalSettings.Sesija.Tenant.Id; 
            }

            string sifraFirme = NorvovikSys.KnjStr;

            var firma = pretplata.Firme.FirstOrDefault(x => x.Sifra == sifraFirme );
            
            int godina = NorvovikSys.GodinaInt;


            // The query is materialized so the list can be counted, modified and enumerated again
            // by both send paths.
            List<PrometBrDto> nalozi = GetNalozi().ToList();



            // An empty list returns before the company check, so a missing company only throws
            // when there is something to archive.
            if (!nalozi.Any()) return;

            if (firma == null)
                throw new InvalidOperationException("Firma sa sifrom '" + sifraFirme + "' ne postoji u pretplati.");

            // For example, 150 entries try the batch call first, while 200 or more go straight to
            // the one-by-one loop.
            if (nalozi.Count() < 200)
            {
                // Each entry gets its company code as "pretplata.Sifra-firma.Sifra", plus year,
                // tenant and line items, before sending. If no company in the subscription matches
                // NorvovikSys.KnjStr, an exception naming that code is thrown before this point.
                foreach (var prometBr in nalozi)
                {
                    prometBr.FirmaSifra = pretplata.Sifra + "-" + firma.Sifra;
                    prometBr.NorvovikFirmaId = firma.NorvovikFirmaId;
                    prometBr.Godina = godina;
                    if (!string.IsNullOrEmpty(tenentId))
                    {
                        // Guid.Parse throws FormatException if the session tenant id is not a
                        // GUID.
                        prometBr.TenantId = System.Guid.Parse(tenentId);
                    }

                    var promet = GetStavke(prometBr.Nalog);

                    prometBr.Stavke = promet.ToList();

                }

                // Ako grupni prenos ne uspe, vraca se na stari algoritam gde se stavke prenose pojedinacno
                try
                {
                    await _client.ArhivaAsync(nalozi);
                    // Entries are stamped only after the batch call returns. If the batch call
                    // throws, the loop below sets the same fields again and queries the line items
                    // a second time.
                    MarkAsArhiviran(nalozi);
                    return;
                }
                catch (Exception)
                {
                }
            }

            int brojac = 0;


            foreach (var prometBr in nalozi)
            {
                brojac++;
                prometBr.FirmaSifra = pretplata.Sifra + "-" + firma.Sifra;
                prometBr.NorvovikFirmaId = firma.NorvovikFirmaId;
                prometBr.Godina = godina;
                if (!string.IsNullOrEmpty(tenentId))
                {
                    prometBr.TenantId = System.Guid.Parse(tenentId);
                }

                var promet = GetStavke(prometBr.Nalog);

                prometBr.Stavke = promet.ToList();

                try
                {
                    await _client.CreateAsync(prometBr);
                }
                catch (Exception ex )
                {
                    // A DuplicateKey message means the server already holds the entry, so the loop
                    // moves on. Any other error propagates before MarkAsArhiviran runs, so none of
                    // the entries is stamped.
                    if (!ex.Message.Contains("DuplicateKey"))
                        throw;
                    
                }
            }

            MarkAsArhiviran(nalozi);
        }




        private void MarkAsArhiviran(IEnumerable<PrometBrDto> nalozi)
        {

            using (var conn = NorvovikKonekcija.GetOpenConnection())
            {
                foreach (PrometBrDto nalog in nalozi)
                {
                    // Direct Access connections get the timestamp inlined as a #-delimited date
                    // literal. Other connections receive it as a parameter string in yyyy-MM-dd
                    // HH:mm:ss form.
                    if (NorvovikKonekcija.ConTip == TipKonekcije.AccessDirekto)
                    {
                        var s = DateTime.Now.ToString("# yyyy/MM/dd HH:mm:ss #", CultureInfo.InvariantCulture);
                        conn.Execute("Update PrometBr set Arhiviran = " + s + " where Nalog = @nalog", new { nalog = nalog.Nalog });
                    }
                    else
                        conn.Execute("update PrometBr set Arhiviran = @datum where Nalog = @nalog",
                           new { nalog = nalog.Nalog, datum = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) });
                }
            }
        }


        private IEnumerable<PrometBrDto> GetNalozi()
        {
            using (var conn = NorvovikKonekcija.GetOpenConnection())
            {
                //Prvi put se za svaku firmu update-je de je potrebno pre nego što se poka≥e arhiviranje
                try
                {
                    // This probe query fails when Arhiviran is missing. Either of two provider
                    // messages then adds the column to PrometBr, tPrometBr and Nalog. Any other
                    // exception is ignored.
                    var test = conn.Execute("select Arhiviran from PrometBr");
                }

                catch (Exception ex)
                {
                    if (ex.Message.Contains("Invalid column name 'Arhiviran'.") ||
                        ex.Message.Contains("No value given for one or more required parameters"))
                    {
                        conn.Execute("ALTER TABLE PrometBr ADD Arhiviran datetime null");
                        conn.Execute("ALTER TABLE tPrometBr ADD Arhiviran datetime null");
                        conn.Execute("ALTER TABLE Nalog ADD Arhiviran datetime null");
                    }
                }

                    // An entry archived at 10:00 whose latest line item has a datumdnevnika of
                    // 11:00 gets Arhiviran reset to null, so the query below returns it again.
                    conn.Execute("Update PrometBr set Arhiviran = null where Nalog in " +
"(Select br.nalog From prometbr br inner join promet p on br.nalog = p.nalog " +
" group by br.nalog, br.arhiviran having max(datumdnevnika) > arhiviran)");

                    // DatumNaloga is aliased as Datum for mapping, and entries come back ordered
                    // by date and then by entry number.
                    return conn.Query<PrometBrDto>("select DatumNaloga as Datum, * from PrometBr Where Arhiviran is null Order by DatumNaloga, Nalog");
            }
        }


        private IEnumerable<PrometDto> GetStavke(string nalog)
        {
            using (var conn = NorvovikKonekcija.GetOpenConnection())
            {
                // Left joins keep line items that have no matching account or partner, with null
                // names. Promena is mapped to Vp, and rows are ordered by RedBroj.
                return conn.Query<PrometDto>(@"select p.Promena as Vp, p.*, kp.Opis as KontoNaziv, kd.NazivFirme as PartnerNaziv " +
        "from (Promet p left join KontniPlan kp on p.Konto = kp.Konto) left join Partneri kd on p.Partner = kd.Partner " +
        " Where p.Nalog = @nalog Order by p.RedBroj", new { nalog });
            }
        }

    }
}
