/*
 * Maps one account of the kontni_plan chart of accounts. analitika is a required flag, while konto
 * and naziv may be NULL.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Norvovik.Model.Mastersoft
{
    [Table("kontni_plan")]
    public class KontniPlanTabela
    {
        public int rb { get; set; }
        public string? konto { get; set; }
        public string? naziv { get; set; }
        public bool analitika { get; set; }
        public string? konto_text { get; set; }
        public string? opis_analitike { get; set; }
        public int? grupa { get; set; }
        public int? knjizenje { get; set; }
    }
}
