/*
 * Declares reading and saving of NorvovikSetting values by name, singly, as a list or matched by
 * namePattern, and of OpcijeUlazniRacun per sifraKnj. The defaults differ: GetSetting passes
 * providerName null unless one is given, while GetSettings passes "G".
 */
using VelriTec.Models.NorvovikSys;
using System.Collections.Generic;

namespace VelriTec.Repositories.NorvovikSys
{
    /// <summary>
    /// Settings kept in the NorvovikSys database (table NorvovikSettings).
    /// </summary>
    public interface INorvovikSettingRepository
    {
        OpcijeUlazniRacun GetOpcijeUlazniRacun(string sifraKnj);
        NorvovikSetting GetSetting(string name, string providerName = null, string providerKey = null, string defaultValue = null);
        IList<NorvovikSetting> GetSettings(string namePattern, string providerName = "G", string providerKey = null);
        void SaveOpcijeUlazniRacun(OpcijeUlazniRacun opcijeUlazniRacun);
        void SaveSetting(NorvovikSetting setting);
        void SaveSettingList(List<NorvovikSetting> settings);
    }
}
