using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models.NorvovikSys
{
    /// <summary>
    /// Name and value settings row in NorvovikSettings. ProviderName and ProviderKey scope a
    /// setting.
    /// </summary>
    [Table("NorvovikSettings")]
    public class NorvovikSetting
    {
        [Key]
        public int Id { get; set; }

        [MaxLength(128)]
        public string Name { get; set; }

        /// <summary>
        /// Limited to 256 here, while the created table column holds up to 2048 characters.
        /// </summary>
        [MaxLength(256)]
        public string Value { get; set; }

        [MaxLength(64)]
        public string ProviderName { get; set; }

        [MaxLength(64)]
        public string ProviderKey { get; set; }
    }
}
