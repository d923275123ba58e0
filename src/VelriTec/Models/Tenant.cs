/*
 * A tenant record in the `Tenant` table with a `Guid` key from `Entity<Guid>`. The length limits
 * are 100 for name and server, 20 for place and admin, and 13 for `Pib`.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VelriTec.Domain;

namespace VelriTec.Models
{
    [Table("Tenant")]
    public class Tenant : Entity<Guid>
    {
        [StringLength(100)]
        public string Name { get; set; }

        [StringLength(20)]
        public string Mesto { get; set; }

        [StringLength(13)]
        public string Pib { get; set; }

        [StringLength(100)]
        public string Server { get; set; }

        [StringLength(20)]
        public string Admin { get; set; }
    }
}
