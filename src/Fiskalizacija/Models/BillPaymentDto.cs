using Fiskalizacija.Efi;
using System.ComponentModel.DataAnnotations;

namespace Fiskalizacija.Models
{
    /// <summary>
    /// One payment toward a bill, by fiscal payment method.
    /// </summary>
    public class BillPaymentDto
    {
        public string OrderId { get; set; }

        public PaymentFiskMethodType PaymentType { get; set; }

        public decimal Amount { get; set; }

        /// <summary>
        /// Pre existing name and lengt A11F = 128
        /// Required if used transactions payment
        /// </summary>
        [MaxLength(50)]
        public string CompCard { get; set; }
        /// <summary>
        /// IIC of an advance invoice this payment draws on; 32 characters at most.
        /// </summary>
        [MaxLength(32)]
        public string AdvIIC { get; set; }

        /// <summary>
        /// Bank account
        /// </summary>
        [MaxLength(50)]
        public string BankAcc { get; set; }
    }
}
