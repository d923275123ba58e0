/*
 * Keeps certificate records as an indented camelCase JSON array in data/sertifikat.json, and reads
 * or rewrites the whole file on each call. Records are matched by Pib and Stamp: Add updates a
 * matching record or appends a new one, and GetSertifikat returns the first match.
 */
using Fiskalizacija.Models;
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Text.Encodings.Web;

namespace Fiskalizacija.Data
{
    public class CertificateRepository : ICertificateRepository
    {
        private string _fileName = "sertifikat.json";
        /// <summary>
        /// Used for both reading and writing, so property names round-trip in camel case.
        /// </summary>
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            WriteIndented = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        };
        public CertificateRepository()
        {
            _fileName = Path.Combine("data", "sertifikat.json");
        }

        /// <summary>
        /// For a match, it copies Base64, Password, FileName, Thumbprint and ValidTo into the
        /// stored record and then saves the entire list. It returns the argument, not the stored
        /// record.
        /// </summary>
        public async Task<Sertifikat> Add(Sertifikat sertifikat)
        {
            var lista = await GetCertifikates();
            var sert = lista.FirstOrDefault(x => x.Pib == sertifikat.Pib && x.Stamp == sertifikat.Stamp);
            if (sert != null)
            {
                sert.Base64 = sertifikat.Base64;
                sert.Password = sertifikat.Password;
                sert.FileName = sertifikat.FileName;
                sert.Thumbprint = sertifikat.Thumbprint;
                sert.ValidTo = sertifikat.ValidTo;
            }
            else
            {
                lista.Add(sertifikat);
            }
            SaveCertificates(lista);
            return sertifikat;
        }

        /// <summary>
        /// When the file is missing, it writes and returns a list holding one default Sertifikat,
        /// so the first call always creates the file.
        /// </summary>
        public async Task<List<Sertifikat>> GetCertifikates()
        {
            if (!Directory.Exists("data"))
            { Directory.CreateDirectory("data"); }
            if (File.Exists(_fileName))
            {
                using (StreamReader file = File.OpenText(_fileName))
                {
                    return JsonSerializer.Deserialize<List<Sertifikat>>(await file.ReadToEndAsync(), options);
                }
            }
            var sertifikati = new List<Sertifikat> { new Sertifikat() };
            SaveCertificates(sertifikati);
            return sertifikati;
        }

        public void SaveCertificates(List<Sertifikat> sertifikats)
        {
            string json = JsonSerializer.Serialize(sertifikats, options);
            File.WriteAllText(_fileName, json);
        }

        /// <summary>
        /// Vraca sertifikat za trazenog platioca
        /// </summary>
        public async Task<Sertifikat> GetSertifikat(string pib, bool stamp)
        {
            var sertifikats = await GetCertifikates();
            return sertifikats.FirstOrDefault(x => x.Pib == pib && x.Stamp == stamp);
        }
    }
}
