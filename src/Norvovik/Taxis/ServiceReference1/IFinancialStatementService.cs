using System;
using System.ServiceModel;

namespace Norvovik.Taxis.ServiceReference1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.IFinancialStatementService")]
    public interface IFinancialStatementService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFinancialStatementService/SubmittFinancialStatement", ReplyAction="http://tempuri.org/IFinancialStatementService/SubmittFinancialStatementResponse")]
        Norvovik.Taxis.ServiceReference1.Result SubmittFinancialStatement(Norvovik.Taxis.ServiceReference1.FinancialStatement statement);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFinancialStatementService/GetTaxPayer", ReplyAction="http://tempuri.org/IFinancialStatementService/GetTaxPayerResponse")]
        Norvovik.Taxis.ServiceReference1.TaxPayerDetails GetTaxPayer(string tin, System.DateTime date);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFinancialStatementService/TaxPayerValidInPeriod", ReplyAction="http://tempuri.org/IFinancialStatementService/TaxPayerValidInPeriodResponse")]
        bool TaxPayerValidInPeriod(string taxId, System.DateTime validFrom, System.DateTime validTo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFinancialStatementService/PostojiPrethGod", ReplyAction="http://tempuri.org/IFinancialStatementService/PostojiPrethGodResponse")]
        bool PostojiPrethGod(string maticnibroj, int godina, int iskazvrsta);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFinancialStatementService/Version", ReplyAction="http://tempuri.org/IFinancialStatementService/VersionResponse")]
        string Version();
    }
}
