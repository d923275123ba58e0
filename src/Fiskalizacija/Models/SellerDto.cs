/*
 * Plain data holder with four string properties and no logic; each stays null until set.
 */
namespace Fiskalizacija.Models
{
    /// <summary>
    /// Prodavac (izdavalac računa).
    /// </summary>
    public class SellerDto
    {
        public string Pib { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Town { get; set; }
    }
}
