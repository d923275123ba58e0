using System.Text.Json;

namespace Fiskalizacija.Data.Sql
{
    public static class Konstante
    {
        /// <summary>
        /// Isti JSON oblik kao u JSON repozitorijumima (camelCase).
        /// </summary>
        public static JsonSerializerOptions JsonOptions { get; } = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            PropertyNameCaseInsensitive = true
        };
    }
}
