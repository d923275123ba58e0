/*
 * Data shapes for listing sent messages through a SendGrid-style API. MessageList and
 * SendGridMessage receive the deserialised JSON, and their property names match the JSON keys.
 * SendGridQueryFilter turns the chosen filters into a URL-encoded query string plus a row limit.
 * SendGridRezultat carries each call's status and body.
 */
namespace Norvovik.Util.mail
{
    using System;
    using System.Collections.Generic;

    public class MessageList
    {
        public List<SendGridMessage> Messages { get; set; }
    }

    public class SendGridMessage
    {
        public string From_email { get; set; }

        public string Msg_id { get; set; }

        public string Subject { get; set; }

        public string To_email { get; set; }

        public string Status { get; set; }

        public int Opens_count { get; set; }

        public int Clicks_count { get; set; }

        public DateTime Last_event_time { get; set; }
    }

    public class SendGridQueryFilter
    {
       public string From_email { get; set; }

        public string To_email { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Defaults to three days before today, so a new filter always includes a time range unless
        /// StartDate is set to null.
        /// </summary>
        public DateTime? StartDate { get; set; } = DateTime.Today.AddDays(-3);

        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Carried next to the query and not written into ToQuery's output.
        /// </summary>
        public int limit { get; set; } = 20;

        public string ToQuery()
        {
            var query = "";
            if (!String.IsNullOrEmpty(From_email))
            {
                query = $"from_email='{EscapeValue(From_email)}'";
            }

            if (!String.IsNullOrEmpty(To_email))
            {
                if (!String.IsNullOrEmpty(query))
                {
                    query += "%20AND%20";
                }
                query += $"to_email='{EscapeValue(To_email)}'";
            }

            if (!String.IsNullOrEmpty(Status))
            {
                if (!String.IsNullOrEmpty(query))
                {
                    query += "%20AND%20";
                }
                query += $"status='{EscapeValue(Status)}'";
            }
            if (StartDate.HasValue)
            {
                // Fills in EndDate as a side effect, so later calls on the same filter reuse that
                // moment instead of the current time.
                if (!EndDate.HasValue)
                {
                    EndDate = DateTime.Now;
                }

                if (EndDate.HasValue)
                {
                    if (!String.IsNullOrEmpty(query))
                    {
                        query += "%20AND%20";
                    }
                    // The "s" format gives yyyy-MM-ddTHH:mm:ss in UTC; colons are percent-encoded
                    // and ".000Z" appended, giving yyyy-MM-ddTHH%3Amm%3Ass.000Z.
                    string tmp = $@"{StartDate.Value.ToUniversalTime():s}";
                    tmp = tmp.Replace(":", "%3A");
                    tmp += ".000Z";

                    string tmp1 = $@"{EndDate.Value.ToUniversalTime():s}";
                    tmp1 = tmp1.Replace(":", "%3A");
                    tmp1 += ".000Z";

                    // Adds a last_event_time BETWEEN clause with both TIMESTAMP values wrapped in
                    // encoded double quotes (%22).
                    query += @"last_event_time%20BETWEEN%20TIMESTAMP%20%22" + tmp + @"%22%20AND%20TIMESTAMP%20%22"+ tmp1+@"%22";
                }
            }

            return query;
        }

        /// <summary>
        /// Doubles single quotes before percent-encoding, so a quote inside a value stays part of
        /// the quoted literal; e.g. "a b" becomes "a%20b".
        /// </summary>
        private static string EscapeValue(string value)
        {
            return Uri.EscapeDataString(value.Replace("'", "''"));
        }
    }

    public class SendGridQuery
    {
        public string query { get; set; }

        public int limit { get; set; }

    }
    /// <summary>
    /// Returned by Sender calls: Status is compared with "Accepted" after sends and "OK" after
    /// listing, and Body holds the JSON or error text.
    /// </summary>
    public class SendGridRezultat
    {
        public string Headers { get; set; }

        public string Status { get; set; }

        public string Body { get; set; }

        public string MessageId { get; set; }
    }
}
