namespace FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIABeneficiaryManagementService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FENVIVIABeneficiaryManagementService.IBeneficiaryManagementService")]
    public interface IBeneficiaryManagementService {
        
        // bankID: the beneficiaries' bank; "" for any bank.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBeneficiaryManagementService/GetCustomerAccountBeneficiary", ReplyAction="http://tempuri.org/IBeneficiaryManagementService/GetCustomerAccountBeneficiaryResponse")]
        FENVIVIA.EAI.Entity.CustomerAccountBeneficiary[] GetCustomerAccountBeneficiary(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.CustomerAccountBeneficiary beneficiary, string bankID);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IBeneficiaryManagementServiceChannel : FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIABeneficiaryManagementService.IBeneficiaryManagementService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class BeneficiaryManagementServiceClient : System.ServiceModel.ClientBase<FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIABeneficiaryManagementService.IBeneficiaryManagementService>, FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIABeneficiaryManagementService.IBeneficiaryManagementService {
        
        public BeneficiaryManagementServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FENVIVIA.EAI.Entity.CustomerAccountBeneficiary[] GetCustomerAccountBeneficiary(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.CustomerAccountBeneficiary beneficiary, string bankID) {
            return base.Channel.GetCustomerAccountBeneficiary(ref header, beneficiary, bankID);
        }
    }
}
