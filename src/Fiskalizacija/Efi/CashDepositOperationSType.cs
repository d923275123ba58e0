using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Fiskalizacija.Efi
{
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [XmlType(Namespace = "https://efi.tax.gov.me/fs/schema")]
    public enum CashDepositOperationSType
    {
        INITIAL,

        WITHDRAW,
    }
}
