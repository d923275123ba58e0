/*
 * A chart-of-accounts entry and the non-deductible expense percentage attached to an account. The
 * entry looks up its percentage through a repository and falls back to zero when none is stored.
 * The percentage property clamps every assigned value into the 0–100 range.
 */
using VelriTec.Repositories;
using System.ComponentModel.DataAnnotations;

namespace VelriTec.Models
{
    public class KontniPlan
    {
        public KontniPlan()
        {

        }

        public KontniPlan(string konto, string opis, bool analitika,
            bool kupci, bool dobavljaci)
        {
            Konto = konto;
            Opis = opis;
            Analitika = analitika;
            Kupci = kupci;
            Dobavljaci = dobavljaci;
        }

        [Key]
        public string Konto { get; set; }
        public string Opis { get; set; }
        public bool Analitika { get; set; }
        public bool Kupci { get; set; }
        public bool Dobavljaci { get; set; }
        public int KontoId { get; set; }

        /// <summary>
        /// Returns the stored record for this `Konto`. When the repository returns null, it builds
        /// an unsaved record with 0%.
        /// </summary>
        public KontoTroskaNeodbitni KontoTroskaNeodbitni(IKontoTroskaNeodbitniRepository repository)
        {
            return repository.Get(Konto) ?? new KontoTroskaNeodbitni {Konto = Konto, Procenat = decimal.Zero};
        }
    }

    public class KontoTroskaNeodbitni
    {
        private decimal _procenat;

        [Key]
        public string Konto { get; set; }

        /// <summary>
        /// Assigned values are clamped rather than rejected. For example, 150 becomes 100 and −5
        /// becomes 0.
        /// </summary>
        public decimal Procenat
        {
            get => _procenat;
            set
            {
                if (value >= decimal.Zero && value <= 100)
                {
                    _procenat = value;
                }
                else if (value < decimal.Zero)
                {
                    _procenat = decimal.Zero;
                }
                else if (value > 100)
                {
                    _procenat = 100;
                }
            }
        }
    }
}
