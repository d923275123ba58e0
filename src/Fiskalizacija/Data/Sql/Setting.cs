using System;

namespace Fiskalizacija.Data.Sql
{
    /// <summary>
    /// Red tabele Setting: podešavanja po PIB-u i vrsti (3 sertifikat, 4 fiskalna podešavanja) kao JSON u Data.
    /// </summary>
    public class Setting
    {
        public string Id { get; set; }
        public int SettingType { get; set; }
        public string Pib { get; set; }
        public string Data { get; set; }
        public byte[] Logo { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public bool? Deleted { get; set; }
    }
}
