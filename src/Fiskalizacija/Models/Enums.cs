/*
 * Plain enums for cash deposit operations, correction kinds, invoice kinds, payment methods and
 * the repository storage choice.
 */
namespace Fiskalizacija.Models
{
    public enum CashDepositFiskOperationType
    {
        INITIAL,
        WITHDRAW,
    }

    public enum CorrectiveInvoiceType
    {
        CORRECTIVE,
        ERROR_CORRECTIVE,
    }

    public enum InvoiceFiskType
    {
        INVOICE,
        CORRECTIVE,
        SUMMARY,
        PERIODICAL,
        ADVANCE,
        CREDIT_NOTE,
    }

    public enum PaymentFiskMethodType
    {
        BANKNOTE,
        CARD,
        BUSINESSCARD,
        SVOUCHER,
        COMPANY,
        ORDER,
        ADVANCE,
        ACCOUNT,
        FACTORING,
        OTHER,
        /// <summary>
        /// OTHERCASH carries no XML name here, while its namesake in PaymentMethodTypeSType is
        /// written as OTHER-CASH.
        /// </summary>
        OTHERCASH,
    }

    public enum RepositoryDatabaseType
    {
        Local,
        SqlServer,
        Sqlite,
    }
}
