/*
 * Carries one cash deposit operation for a TCR: amount, change time, operation type, seller tax
 * number, Fcdc and an optional cash register id.
 */
using Fiskalizacija.Efi;
using System;

namespace Fiskalizacija.Models
{
    public class CashDepositDto
    {
        public string Id { get; set; }

        public string CashDepositId { get; set; }

        public decimal Amount { get; set; }


        public DateTime ChangeDateTime { get; set; }

        public CashDepositFiskOperationType Operation { get; set; }

        public string Pib { get; set; }

        public string TCRCode { get; set; }

        public string Fcdc { get; set; }

        public Guid? CashRegisterId { get; set; }
    }
}
