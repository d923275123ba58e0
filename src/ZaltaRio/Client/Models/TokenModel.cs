/*
 * JsonPropertyName maps the JSON keys onto these properties; an explicit name also wins over a
 * serializer's naming policy such as CamelCase.
 */
using System.Text.Json.Serialization;

namespace ZaltaRio.Client.Models
{
    /// <summary>
    /// Odgovor /connect/token servera (access_token, refresh_token).
    /// </summary>
    public class TokenModel
    {
        [JsonPropertyName("access_token")]
        public string AccessToken { get; set; }

        [JsonPropertyName("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
