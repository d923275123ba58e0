/*
 * Certificate data: CertificateDto carries the certificate content as Base64 with its file name
 * and password, while CertificateValidDto reports only whether it is valid, its expiry, Stamp flag
 * and owner, without the content.
 */
using System;
// ReSharper disable once CheckNamespace
#pragma warning disable IDE1006 // Stilski nazivi
namespace ZaltaRio.Client.Apis
#pragma warning restore IDE1006 // Stilski nazivi
{
    public class CertificateDto
    {
        public string Id { get; set; }

        public string Thumbprint { get; set; }

        public string Base64 { get; set; }

        public string FileName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Nullable, so an unknown expiry stays null instead of reading as DateTime.MinValue.
        /// </summary>
        public DateTime? ValidTo { get; set; }

        public bool Stamp { get; set; }

        public string Pib { get; set; }

        public string Name { get; set; }
    }
    public class CertificateValidDto
    {
        public string Id { get; set; }

        public bool Valid { get; set; }

        public DateTime? ValidTo { get; set; }

        public bool Stamp { get; set; }

        public string Pib { get; set; }

        public string Name { get; set; }
    }
}
