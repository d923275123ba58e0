/*
 * HTTP client of the archive service (IArhivaServiceClient): JSON bodies through Newtonsoft, one
 * route per operation under the base address, query parameters for the optional values (a null
 * value is left out, so the server uses its own tenant). The base address is the setting
 * "Norvovik.Arhiva.Url" in NorvovikSettings. A failed call throws HttpRequestException with the
 * status ("Status: 404") and the server's reply, so callers can look for a status or "DuplicateKey"
 * in the message.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using VelriTec.Arhiva;
using VelriTec.Repositories.NorvovikSys;

namespace Norvovik.Arhiva
{
    /// <summary>
    /// Every public operation comes as a pair. The overload without a token passes
    /// CancellationToken.None; the other builds the route and hands it to PosaljiAsync, which does
    /// all the HTTP work. Operations that return no result use PosaljiAsync&lt;object&gt; and
    /// discard any reply body.
    /// </summary>
    public class ArhivaServiceClient : IArhivaServiceClient
    {
        /// <summary>
        /// The setting is read once, in the constructor, so a later change to it doesn't affect an
        /// existing instance.
        /// </summary>
        public const string PodesavanjeUrl = "Norvovik.Arhiva.Url";

        /// <summary>
        /// One HttpClient is shared by every instance, so connections are pooled. It has no
        /// BaseAddress, so each request carries the full URL built from _baseUrl.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();
        /// <summary>
        /// Always ends with '/', so routes written without a leading slash can be appended
        /// directly.
        /// </summary>
        private readonly string _baseUrl;

        public ArhivaServiceClient(INorvovikSettingRepository settingRepository)
        {
            _baseUrl = settingRepository.GetSetting(PodesavanjeUrl, "G", null, "https://arhiva.example/").Value;
            // A base ending in "arhiva" becomes "arhiva/", so "api/bill" joins as
            // "arhiva/api/bill". Without the slash the last base segment and the route would run
            // together.
            if (!_baseUrl.EndsWith("/"))
                _baseUrl += "/";
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Bill>> GetBillByPibAsync(string pib, System.Guid? tenantId)
        {
            // With CancellationToken.None, the call ends only on a reply, an error or the
            // HttpClient timeout (100 seconds by default).
            return GetBillByPibAsync(pib, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Bill>> GetBillByPibAsync(string pib, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // pib is escaped into the path, and null becomes "", which gives "api/bill/pib/".
            // tenantId is added only when it has a value.
            return PosaljiAsync<System.Collections.Generic.ICollection<Bill>>(HttpMethod.Get, Url($"api/bill/pib/{Uri.EscapeDataString(pib ?? "")}", ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task CreateBillAsync(Bill body)
        {
            return CreateBillAsync(body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task CreateBillAsync(Bill body, System.Threading.CancellationToken cancellationToken)
        {
            // The Bill goes out as a JSON body; any reply body on success is ignored.
            return PosaljiAsync<object>(HttpMethod.Post, "api/bill", body, cancellationToken);
        }

        public System.Threading.Tasks.Task<Bill> GetBillAsync(string id)
        {
            return GetBillAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<Bill> GetBillAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            // A successful reply with an empty body returns null instead of throwing.
            return PosaljiAsync<Bill>(HttpMethod.Get, $"api/bill/{Uri.EscapeDataString(id ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task UpdateBillAsync(string id, Bill body)
        {
            return UpdateBillAsync(id, body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task UpdateBillAsync(string id, Bill body, System.Threading.CancellationToken cancellationToken)
        {
            // PUT to the bill's route. The id is escaped, so characters like '/' or '?' become %2F
            // and %3F and stay inside one path segment.
            return PosaljiAsync<object>(HttpMethod.Put, $"api/bill/{Uri.EscapeDataString(id ?? "")}", body, cancellationToken);
        }

        public System.Threading.Tasks.Task DeleteBillAsync(string id)
        {
            return DeleteBillAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task DeleteBillAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            // A null id becomes the route "api/bill/" with no id segment.
            return PosaljiAsync<object>(HttpMethod.Delete, $"api/bill/{Uri.EscapeDataString(id ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task<Bill> GetBillByIkofAsync(string pib, string ikof, System.Guid? tenantId)
        {
            return GetBillByIkofAsync(pib, ikof, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<Bill> GetBillByIkofAsync(string pib, string ikof, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // pib and ikof go in the query, not the path, and a null one is left out: with only
            // pib "123" the route is "api/bill/ikof?pib=123".
            return PosaljiAsync<Bill>(HttpMethod.Get, Url("api/bill/ikof", ("pib", pib), ("ikof", ikof), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task<NextBrojResponce> GetNextBrojAsync(string pib, string businessUnitCode, bool cash, string tcrCode, System.Guid? tenantId)
        {
            return GetNextBrojAsync(pib, businessUnitCode, cash, tcrCode, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<NextBrojResponce> GetNextBrojAsync(string pib, string businessUnitCode, bool cash, string tcrCode, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // cash is a plain bool, so it is always in the query, as lowercase "true" or "false".
            // tcrCode and tenantId drop out when null.
            return PosaljiAsync<NextBrojResponce>(HttpMethod.Get, Url("api/bill/next-broj", ("pib", pib), ("businessUnitCode", businessUnitCode), ("cash", cash), ("tcrCode", tcrCode), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task ArhivaListaAsync(System.Collections.Generic.IEnumerable<Bill> body)
        {
            return ArhivaListaAsync(body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task ArhivaListaAsync(System.Collections.Generic.IEnumerable<Bill> body, System.Threading.CancellationToken cancellationToken)
        {
            // The whole sequence is serialized as one JSON array and posted in a single request.
            return PosaljiAsync<object>(HttpMethod.Post, "api/bill/lista", body, cancellationToken);
        }

        public System.Threading.Tasks.Task UploadBillsAsync(FileParameter file)
        {
            return UploadBillsAsync(file, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task UploadBillsAsync(FileParameter file, System.Threading.CancellationToken cancellationToken)
        {
            // The file goes as multipart form data in a part named "file". The caller's stream is
            // disposed together with the request, so it can't be read again after the call.
            return PosaljiAsync<object>(HttpMethod.Post, "api/bill/upload", Fajl(file), cancellationToken);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<EmailLog>> GetEmailBySenderAsync(string fromAddress, System.Guid? tenantId)
        {
            return GetEmailBySenderAsync(fromAddress, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<EmailLog>> GetEmailBySenderAsync(string fromAddress, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // fromAddress goes through the query escaping, so '@' is sent as "%40".
            return PosaljiAsync<System.Collections.Generic.ICollection<EmailLog>>(HttpMethod.Get, Url("api/email/sender", ("fromAddress", fromAddress), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task CreateEmailLogAsync(EmailLog body)
        {
            return CreateEmailLogAsync(body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task CreateEmailLogAsync(EmailLog body, System.Threading.CancellationToken cancellationToken)
        {
            // Posts the EmailLog as JSON; nothing is read back, not even an id.
            return PosaljiAsync<object>(HttpMethod.Post, "api/email-log", body, cancellationToken);
        }

        public System.Threading.Tasks.Task<EmailLog> GetEmailLogAsync(string id)
        {
            return GetEmailLogAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<EmailLog> GetEmailLogAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            // id is one escaped path segment; an empty reply body gives null.
            return PosaljiAsync<EmailLog>(HttpMethod.Get, $"api/email-log/{Uri.EscapeDataString(id ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task UpdateEmailLogAsync(string id, EmailLog body)
        {
            return UpdateEmailLogAsync(id, body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task UpdateEmailLogAsync(string id, EmailLog body, System.Threading.CancellationToken cancellationToken)
        {
            // PUT with the EmailLog as JSON. A non-success status throws HttpRequestException with
            // the reply text.
            return PosaljiAsync<object>(HttpMethod.Put, $"api/email-log/{Uri.EscapeDataString(id ?? "")}", body, cancellationToken);
        }

        public System.Threading.Tasks.Task DeleteEmailLogAsync(string id)
        {
            return DeleteEmailLogAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task DeleteEmailLogAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            // DELETE by escaped id; a null id gives the route "api/email-log/".
            return PosaljiAsync<object>(HttpMethod.Delete, $"api/email-log/{Uri.EscapeDataString(id ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task<EmailLog> GetEmailLogByMessageIdAsync(string messageId)
        {
            return GetEmailLogByMessageIdAsync(messageId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<EmailLog> GetEmailLogByMessageIdAsync(string messageId, System.Threading.CancellationToken cancellationToken)
        {
            // messageId is escaped into the path, so characters such as '<', '>' and '@' stay
            // inside one segment.
            return PosaljiAsync<EmailLog>(HttpMethod.Get, $"api/email-log/message/{Uri.EscapeDataString(messageId ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<EmailLog>> GetEmailLogBySenderAsync(string fromAddress, System.DateTimeOffset? datum, System.Guid? tenantId)
        {
            return GetEmailLogBySenderAsync(fromAddress, datum, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<EmailLog>> GetEmailLogBySenderAsync(string fromAddress, System.DateTimeOffset? datum, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // datum is written in the round-trip "o" format. An offset of +01:00 ends the value
            // with "+01:00", which escaping turns into "%2B01%3A00", so the '+' is not read as a
            // space.
            return PosaljiAsync<System.Collections.Generic.ICollection<EmailLog>>(HttpMethod.Get, Url("api/email-log/sender", ("fromAddress", fromAddress), ("datum", datum), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task<MessageListDto> GetMessagesAsync(string from_email, string to_email, string status, System.DateTimeOffset? startDate, System.DateTimeOffset? endDate, int? limit, System.Guid? tenantId)
        {
            return GetMessagesAsync(from_email, to_email, status, startDate, endDate, limit, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<MessageListDto> GetMessagesAsync(string from_email, string to_email, string status, System.DateTimeOffset? startDate, System.DateTimeOffset? endDate, int? limit, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // Seven query parameters, each left out when null, with limit written as an invariant
            // integer. With all of them null the route is just "api/email/messages".
            return PosaljiAsync<MessageListDto>(HttpMethod.Get, Url("api/email/messages", ("from_email", from_email), ("to_email", to_email), ("status", status), ("startDate", startDate), ("endDate", endDate), ("limit", limit), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<PrometBrDto>> GetAsync(int? mesec, int godina, long firmaId, System.Guid? tenantId)
        {
            return GetAsync(mesec, godina, firmaId, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<PrometBrDto>> GetAsync(int? mesec, int godina, long firmaId, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // mesec may be null and is then omitted. godina and firmaId are value types and are
            // always sent, e.g. "api/nalog?godina=<year>&firmaId=7".
            return PosaljiAsync<System.Collections.Generic.ICollection<PrometBrDto>>(HttpMethod.Get, Url("api/nalog", ("mesec", mesec), ("godina", godina), ("firmaId", firmaId), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task<NalogCreateOutput> CreateAsync(PrometBrDto body)
        {
            return CreateAsync(body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<NalogCreateOutput> CreateAsync(PrometBrDto body, System.Threading.CancellationToken cancellationToken)
        {
            // Returns the server's NalogCreateOutput, or null when the reply body is empty.
            return PosaljiAsync<NalogCreateOutput>(HttpMethod.Post, "api/nalog", body, cancellationToken);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<PrometDto>> GetStavkeAsync(int? mesec, int godina, long firmaId, System.Guid? tenantId)
        {
            return GetStavkeAsync(mesec, godina, firmaId, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<PrometDto>> GetStavkeAsync(int? mesec, int godina, long firmaId, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // Same query rules as GetAsync on a separate route. An empty body gives null, not an
            // empty collection.
            return PosaljiAsync<System.Collections.Generic.ICollection<PrometDto>>(HttpMethod.Get, Url("api/nalog/stavke", ("mesec", mesec), ("godina", godina), ("firmaId", firmaId), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<PrometDto>> GetKarticaAsync(string konto, int godina, long? firmaId, System.Guid? tenantId)
        {
            return GetKarticaAsync(konto, godina, firmaId, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<PrometDto>> GetKarticaAsync(string konto, int godina, long? firmaId, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // Here firmaId is nullable and left out when null, unlike the other nalog queries.
            // konto is escaped into the query.
            return PosaljiAsync<System.Collections.Generic.ICollection<PrometDto>>(HttpMethod.Get, Url("api/nalog/kartica", ("konto", konto), ("godina", godina), ("firmaId", firmaId), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task<PrometBrDto> GetByIdAsync(string id)
        {
            return GetByIdAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<PrometBrDto> GetByIdAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            // An empty or whitespace reply gives null, so callers must handle a missing
            // PrometBrDto.
            return PosaljiAsync<PrometBrDto>(HttpMethod.Get, $"api/nalog/{Uri.EscapeDataString(id ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task UpdateNalogAsync(string id, PrometBrDto body)
        {
            return UpdateNalogAsync(id, body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task UpdateNalogAsync(string id, PrometBrDto body, System.Threading.CancellationToken cancellationToken)
        {
            // The PrometBrDto is sent as JSON; the reply body is ignored.
            return PosaljiAsync<object>(HttpMethod.Put, $"api/nalog/{Uri.EscapeDataString(id ?? "")}", body, cancellationToken);
        }

        public System.Threading.Tasks.Task DeleteNalogAsync(string id)
        {
            return DeleteNalogAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task DeleteNalogAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            // A null id yields "api/nalog/"; the id is escaped as one segment.
            return PosaljiAsync<object>(HttpMethod.Delete, $"api/nalog/{Uri.EscapeDataString(id ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task<PrometBrDto> GetNalogAsync(string nalog, int godina, long firmaId, System.Guid? tenantId)
        {
            return GetNalogAsync(nalog, godina, firmaId, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<PrometBrDto> GetNalogAsync(string nalog, int godina, long firmaId, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // nalog is a query parameter here, not a path segment, so any characters survive after
            // escaping.
            return PosaljiAsync<PrometBrDto>(HttpMethod.Get, Url("api/nalog/broj", ("nalog", nalog), ("godina", godina), ("firmaId", firmaId), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task<NalogCreateOutput> ArhivaAsync(System.Collections.Generic.IEnumerable<PrometBrDto> body)
        {
            return ArhivaAsync(body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<NalogCreateOutput> ArhivaAsync(System.Collections.Generic.IEnumerable<PrometBrDto> body, System.Threading.CancellationToken cancellationToken)
        {
            // Posts the whole sequence as one JSON array and returns the server's
            // NalogCreateOutput, or null for an empty body.
            return PosaljiAsync<NalogCreateOutput>(HttpMethod.Post, "api/nalog/arhiva", body, cancellationToken);
        }

        public System.Threading.Tasks.Task UploadGkAsync(FileParameter file)
        {
            return UploadGkAsync(file, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task UploadGkAsync(FileParameter file, System.Threading.CancellationToken cancellationToken)
        {
            // The same multipart upload as UploadBillsAsync, sent to "api/nalog/upload"; the
            // stream is disposed with the request.
            return PosaljiAsync<object>(HttpMethod.Post, "api/nalog/upload", Fajl(file), cancellationToken);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Invoice>> GetInvoiceByPibAsync(string pib, System.Guid? tenantId)
        {
            return GetInvoiceByPibAsync(pib, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Invoice>> GetInvoiceByPibAsync(string pib, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // pib is escaped into the path; tenantId appears only when it has a value.
            return PosaljiAsync<System.Collections.Generic.ICollection<Invoice>>(HttpMethod.Get, Url($"api/invoice/pib/{Uri.EscapeDataString(pib ?? "")}", ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task CreateInvoiceAsync(Invoice body)
        {
            return CreateInvoiceAsync(body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task CreateInvoiceAsync(Invoice body, System.Threading.CancellationToken cancellationToken)
        {
            // The Invoice goes as a JSON body; a success reply is discarded.
            return PosaljiAsync<object>(HttpMethod.Post, "api/invoice", body, cancellationToken);
        }

        public System.Threading.Tasks.Task<Invoice> GetInvoiceAsync(string id)
        {
            return GetInvoiceAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<Invoice> GetInvoiceAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            // Escaped id in the path; an empty body returns null.
            return PosaljiAsync<Invoice>(HttpMethod.Get, $"api/invoice/{Uri.EscapeDataString(id ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task UpdateInvoiceAsync(string id, Invoice body)
        {
            return UpdateInvoiceAsync(id, body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task UpdateInvoiceAsync(string id, Invoice body, System.Threading.CancellationToken cancellationToken)
        {
            // PUT with the Invoice as JSON to its escaped id route.
            return PosaljiAsync<object>(HttpMethod.Put, $"api/invoice/{Uri.EscapeDataString(id ?? "")}", body, cancellationToken);
        }

        public System.Threading.Tasks.Task DeleteInvoiceAsync(string id)
        {
            return DeleteInvoiceAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task DeleteInvoiceAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            // A null id gives the route "api/invoice/".
            return PosaljiAsync<object>(HttpMethod.Delete, $"api/invoice/{Uri.EscapeDataString(id ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task<Invoice> GetInvoiceByIkofAsync(string pib, string ikof, System.Guid? tenantId)
        {
            return GetInvoiceByIkofAsync(pib, ikof, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<Invoice> GetInvoiceByIkofAsync(string pib, string ikof, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // pib, ikof and tenantId go in the query and each is dropped when null; with all null
            // the route is "api/invoice/ikof".
            return PosaljiAsync<Invoice>(HttpMethod.Get, Url("api/invoice/ikof", ("pib", pib), ("ikof", ikof), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<PdvKnjiga>> GetPdvGodinaAsync(int? mesec, int godina, long firmaId, System.Guid? tenantId)
        {
            return GetPdvGodinaAsync(mesec, godina, firmaId, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<PdvKnjiga>> GetPdvGodinaAsync(int? mesec, int godina, long firmaId, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // mesec is dropped when null; godina and firmaId are always written as invariant
            // digits.
            return PosaljiAsync<System.Collections.Generic.ICollection<PdvKnjiga>>(HttpMethod.Get, Url("api/pdv/godina", ("mesec", mesec), ("godina", godina), ("firmaId", firmaId), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task<NalogCreateOutput> CreatePdvAsync(PdvKnjiga body)
        {
            return CreatePdvAsync(body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<NalogCreateOutput> CreatePdvAsync(PdvKnjiga body, System.Threading.CancellationToken cancellationToken)
        {
            // Returns the NalogCreateOutput from the reply, or null when it is empty.
            return PosaljiAsync<NalogCreateOutput>(HttpMethod.Post, "api/pdv", body, cancellationToken);
        }

        public System.Threading.Tasks.Task<PdvKnjiga> GetPdvByIdAsync(string id)
        {
            return GetPdvByIdAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<PdvKnjiga> GetPdvByIdAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            // Escaped id path; an empty body returns null.
            return PosaljiAsync<PdvKnjiga>(HttpMethod.Get, $"api/pdv/{Uri.EscapeDataString(id ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task UpdatePdvAsync(string id, PdvKnjiga body)
        {
            return UpdatePdvAsync(id, body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task UpdatePdvAsync(string id, PdvKnjiga body, System.Threading.CancellationToken cancellationToken)
        {
            // PUT with the PdvKnjiga as JSON; the reply is ignored.
            return PosaljiAsync<object>(HttpMethod.Put, $"api/pdv/{Uri.EscapeDataString(id ?? "")}", body, cancellationToken);
        }

        public System.Threading.Tasks.Task DeletePdvAsync(string id)
        {
            return DeletePdvAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task DeletePdvAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            // A null id gives the route "api/pdv/".
            return PosaljiAsync<object>(HttpMethod.Delete, $"api/pdv/{Uri.EscapeDataString(id ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task<PdvKnjiga> GetPdvAsync(int? mesec, int godina, long firmaId, System.Guid? tenantId)
        {
            return GetPdvAsync(mesec, godina, firmaId, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<PdvKnjiga> GetPdvAsync(int? mesec, int godina, long firmaId, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // Expects a single PdvKnjiga; an empty body returns null.
            return PosaljiAsync<PdvKnjiga>(HttpMethod.Get, Url("api/pdv", ("mesec", mesec), ("godina", godina), ("firmaId", firmaId), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Ura>> GetKufAsync(int? mesec, int godina, long firmaId, System.Guid? tenantId)
        {
            return GetKufAsync(mesec, godina, firmaId, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Ura>> GetKufAsync(int? mesec, int godina, long firmaId, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // Same query as GetPdvAsync on "api/pdv/kuf", read as a collection of Ura; an empty
            // body gives null.
            return PosaljiAsync<System.Collections.Generic.ICollection<Ura>>(HttpMethod.Get, Url("api/pdv/kuf", ("mesec", mesec), ("godina", godina), ("firmaId", firmaId), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Ira>> GetKifAsync(int? mesec, int godina, long firmaId, System.Guid? tenantId)
        {
            return GetKifAsync(mesec, godina, firmaId, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Ira>> GetKifAsync(int? mesec, int godina, long firmaId, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // Same query on "api/pdv/kif", read as a collection of Ira; an empty body gives null.
            return PosaljiAsync<System.Collections.Generic.ICollection<Ira>>(HttpMethod.Get, Url("api/pdv/kif", ("mesec", mesec), ("godina", godina), ("firmaId", firmaId), ("tenantId", tenantId)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task<NalogCreateOutput> ArhivaPdvAsync(System.Collections.Generic.IEnumerable<PdvKnjiga> body)
        {
            return ArhivaPdvAsync(body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<NalogCreateOutput> ArhivaPdvAsync(System.Collections.Generic.IEnumerable<PdvKnjiga> body, System.Threading.CancellationToken cancellationToken)
        {
            // Posts all items as one JSON array.
            return PosaljiAsync<NalogCreateOutput>(HttpMethod.Post, "api/pdv/arhiva", body, cancellationToken);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<RacunQr>> GetRacunQrByPibAsync(string pib, System.Guid? tenantId, StatusRacunaType? statusRacuna)
        {
            return GetRacunQrByPibAsync(pib, tenantId, statusRacuna, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<System.Collections.Generic.ICollection<RacunQr>> GetRacunQrByPibAsync(string pib, System.Guid? tenantId, StatusRacunaType? statusRacuna, System.Threading.CancellationToken cancellationToken)
        {
            // statusRacuna is an enum and goes through the IFormattable case, so it is sent by its
            // member name, not its number; it is left out when null.
            return PosaljiAsync<System.Collections.Generic.ICollection<RacunQr>>(HttpMethod.Get, Url($"api/racun-qr/pib/{Uri.EscapeDataString(pib ?? "")}", ("tenantId", tenantId), ("statusRacuna", statusRacuna)), null, cancellationToken);
        }

        public System.Threading.Tasks.Task CreateRacunQrAsync(RacunQr body)
        {
            return CreateRacunQrAsync(body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task CreateRacunQrAsync(RacunQr body, System.Threading.CancellationToken cancellationToken)
        {
            // The RacunQr goes as a JSON body; a success reply is discarded.
            return PosaljiAsync<object>(HttpMethod.Post, "api/racun-qr", body, cancellationToken);
        }

        public System.Threading.Tasks.Task<RacunQr> GetRacunQrAsync(string id)
        {
            return GetRacunQrAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<RacunQr> GetRacunQrAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            // Escaped id path; an empty body returns null.
            return PosaljiAsync<RacunQr>(HttpMethod.Get, $"api/racun-qr/{Uri.EscapeDataString(id ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task UpdateRacunQrAsync(string id, RacunQr body)
        {
            return UpdateRacunQrAsync(id, body, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task UpdateRacunQrAsync(string id, RacunQr body, System.Threading.CancellationToken cancellationToken)
        {
            // PUT with the RacunQr as JSON to its escaped id route.
            return PosaljiAsync<object>(HttpMethod.Put, $"api/racun-qr/{Uri.EscapeDataString(id ?? "")}", body, cancellationToken);
        }

        public System.Threading.Tasks.Task DeleteRacunQrAsync(string id)
        {
            return DeleteRacunQrAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task DeleteRacunQrAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            // A null id gives the route "api/racun-qr/".
            return PosaljiAsync<object>(HttpMethod.Delete, $"api/racun-qr/{Uri.EscapeDataString(id ?? "")}", null, cancellationToken);
        }

        public System.Threading.Tasks.Task<RacunQr> GetRacunQrByIkofAsync(string pib, string ikof, System.Guid? tenantId)
        {
            return GetRacunQrByIkofAsync(pib, ikof, tenantId, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<RacunQr> GetRacunQrByIkofAsync(string pib, string ikof, System.Guid? tenantId, System.Threading.CancellationToken cancellationToken)
        {
            // pib, ikof and tenantId go in the query, each left out when null.
            return PosaljiAsync<RacunQr>(HttpMethod.Get, Url("api/racun-qr/ikof", ("pib", pib), ("ikof", ikof), ("tenantId", tenantId)), null, cancellationToken);
        }

        /// <summary>
        /// Builds "path?name=value&amp;..." from the pairs. A null value drops its pair, including
        /// an empty nullable, which boxes to null. With no pairs left, the '?' is left off as well.
        /// </summary>
        private static string Url(string putanja, params (string Naziv, object Vrijednost)[] parametri)
        {
            // Names and values are both escaped, so a value "a b&c" becomes "a%20b%26c" and cannot
            // split the query.
            var upit = parametri
                .Where(p => p.Vrijednost != null)
                .Select(p => Uri.EscapeDataString(p.Naziv) + "=" + Uri.EscapeDataString(UTekst(p.Vrijednost)));
            var q = string.Join("&", upit);
            // For example, Url("api/bill/ikof", ("pib","123"), ("ikof",null)) gives
            // "api/bill/ikof?pib=123".
            return q.Length == 0 ? putanja : putanja + "?" + q;
        }

        /// <summary>
        /// Turns query values into culture-independent text, so the URL doesn't change with the
        /// machine's culture.
        /// </summary>
        private static string UTekst(object vrijednost)
        {
            switch (vrijednost)
            {
                // bool is not IFormattable and its ToString gives "True" or "False", so this case
                // sends lowercase instead.
                case bool b:
                    return b ? "true" : "false";
                // This case must stay before IFormattable. DateTimeOffset is IFormattable too, and
                // with a null format it would use the general format and lose fractional seconds;
                // "o" keeps them and the offset.
                case DateTimeOffset d:
                    return d.ToString("o", CultureInfo.InvariantCulture);
                // Covers int, long, Guid and enums. Numbers come out in invariant digits with no
                // grouping, a Guid in its 36-character hyphenated form, and an enum as its member
                // name.
                case IFormattable f:
                    return f.ToString(null, CultureInfo.InvariantCulture);
                default:
                    // Strings and any other type use their own ToString.
                    return vrijednost.ToString();
            }
        }

        /// <summary>
        /// Wraps one upload as multipart/form-data with a single part named "file".
        /// </summary>
        private static HttpContent Fajl(FileParameter file)
        {
            var sadrzaj = new MultipartFormDataContent();
            var dio = new StreamContent(file.Data);
            // A missing content type falls back to "application/octet-stream". A malformed one
            // makes Parse throw before anything is sent.
            dio.Headers.ContentType = MediaTypeHeaderValue.Parse(string.IsNullOrEmpty(file.ContentType) ? "application/octet-stream" : file.ContentType);
            // A null file name is sent as "file".
            sadrzaj.Add(dio, "file", file.FileName ?? "file");
            return sadrzaj;
        }

        /// <summary>
        /// Shared by every operation: it builds the request, sends it, throws on a failure status
        /// and reads the reply as T.
        /// </summary>
        private async Task<T> PosaljiAsync<T>(HttpMethod metod, string putanja, object tijelo, CancellationToken cancellationToken)
        {
            // The request is disposed after the call, and its content with it, including an
            // upload's stream.
            using (var zahtjev = new HttpRequestMessage(metod, _baseUrl + putanja))
            {
                // Multipart content is passed through as built. Any other non-null body is
                // serialized by Newtonsoft into UTF-8 JSON, and null leaves the request without a
                // body, as for GET and DELETE.
                if (tijelo is HttpContent content)
                    zahtjev.Content = content;
                else if (tijelo != null)
                    zahtjev.Content = new StringContent(JsonConvert.SerializeObject(tijelo), Encoding.UTF8, "application/json");
                // Accept is set on each request rather than on the shared client, so concurrent
                // calls never change shared headers.
                zahtjev.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                // ConfigureAwait(false) keeps continuations off the caller's synchronization
                // context. SendAsync buffers the whole reply by default, so the token also covers
                // downloading the body.
                using (var odgovor = await _httpClient.SendAsync(zahtjev, cancellationToken).ConfigureAwait(false))
                {
                    // The body is read before the status check, so a failure message can include
                    // the server's reply text.
                    var tekst = odgovor.Content == null ? "" : await odgovor.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!odgovor.IsSuccessStatusCode)
                        throw new HttpRequestException($"The HTTP status code of the response was not expected ({(int)odgovor.StatusCode}).\n\nStatus: {(int)odgovor.StatusCode}\nResponse: \n{tekst}");
                    // T = object marks operations with no result. A blank body gives default,
                    // which is null for reference types, so a collection call returns null rather
                    // than an empty list.
                    if (typeof(T) == typeof(object) || string.IsNullOrWhiteSpace(tekst))
                        return default;
                    // Uses Newtonsoft's default settings; a body that is the JSON literal null
                    // also gives null.
                    return JsonConvert.DeserializeObject<T>(tekst);
                }
            }
        }
    }
}
