using System.Collections.Generic;
using Fiskalizacija.Models;
// ReSharper disable once CheckNamespace
#pragma warning disable IDE1006 // Stilski nazivi
namespace ZaltaRio.Client.Apis
#pragma warning restore IDE1006 // Stilski nazivi
{
    public class TcrConfigurationDto
    {
        /// <summary>
        /// ovo je setting pos prodajnog mesta
        /// </summary>
        public StoreSettingDto StoreSetting { get; set; }

        public IEnumerable<OperaterSyncDto> Operaters { get; set; }

        public CertificateDto Certificate { get; set; }
    }
}
