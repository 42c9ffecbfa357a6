namespace FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompositeType")]
    [System.SerializableAttribute()]
    public partial class CompositeType : object {
    }
    
    // The limit a transaction counts against: one key per kind of service code (funds transfer: validate and
    // execute; bill payment: validate and pay).
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="limitServiceKeyIdentifier")]
    public enum limitServiceKeyIdentifier : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FUNDS_TRANSFER = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BILL_PAYMENT = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ILimitManagementServiceChannel : FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService.ILimitManagementService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class LimitManagementServiceClient : System.ServiceModel.ClientBase<FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService.ILimitManagementService>, FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService.ILimitManagementService {
        
        public LimitManagementServiceClient() {
        }
        
        public LimitManagementServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public string GetData(int value) {
            return base.Channel.GetData(value);
        }
        
        public FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService.CompositeType GetDataUsingDataContract(FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService.CompositeType composite) {
            return base.Channel.GetDataUsingDataContract(composite);
        }
        
        public void GetCustomerLimit(ref FENVIVIA.EAI.Entity.Header header, out FENVIVIA.EAI.Entity.Limit.CustomerLimit[] CustomerLimits, FENVIVIA.EAI.Entity.Limit.CustomerLimit customerLimit) {
            base.Channel.GetCustomerLimit(ref header, out CustomerLimits, customerLimit);
        }
        
        public void GetCalculatedCustomerLimit(ref FENVIVIA.EAI.Entity.Header header, out FENVIVIA.EAI.Entity.Limit.CustomerLimit[] CustomerLimits, FENVIVIA.EAI.Entity.Customer CustomerInfo, FENVIVIA.EAI.Entity.Limit.CustomerLimit customerLimit) {
            base.Channel.GetCalculatedCustomerLimit(ref header, out CustomerLimits, CustomerInfo, customerLimit);
        }
        
        public bool VerifyCustomerLimit(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Customer CustomerInfo, string Amount, FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService.limitServiceKeyIdentifier ServiceKeyIdentifier) {
            return base.Channel.VerifyCustomerLimit(ref header, CustomerInfo, Amount, ServiceKeyIdentifier);
        }
        
        public bool UpdateCustomerLimit(ref FENVIVIA.EAI.Entity.Header header, string RelationShipNumber, string Amount, FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService.limitServiceKeyIdentifier ServiceKeyIdentifier) {
            return base.Channel.UpdateCustomerLimit(ref header, RelationShipNumber, Amount, ServiceKeyIdentifier);
        }
        
        public FENVIVIA.EAI.Entity.Limit.CustomerLimitProfile[] GetCustomerLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.CustomerLimitProfile customerLimitProfile) {
            return base.Channel.GetCustomerLimitProfile(ref header, customerLimitProfile);
        }
        
        public bool AddCustomerLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.CustomerLimitProfile customerLimitProfile) {
            return base.Channel.AddCustomerLimitProfile(ref header, customerLimitProfile);
        }
        
        public bool UpdateCustomerLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.CustomerLimitProfile customerLimitProfile) {
            return base.Channel.UpdateCustomerLimitProfile(ref header, customerLimitProfile);
        }
        
        public bool DeleteCustomerLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.CustomerLimitProfile customerLimitProfile) {
            return base.Channel.DeleteCustomerLimitProfile(ref header, customerLimitProfile);
        }
        
        public FENVIVIA.EAI.Entity.Limit.LimitProfile[] GetLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.LimitProfile limitProfile) {
            return base.Channel.GetLimitProfile(ref header, limitProfile);
        }
        
        public bool AddLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.LimitProfile limitProfile) {
            return base.Channel.AddLimitProfile(ref header, limitProfile);
        }
        
        public bool UpdateLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.LimitProfile limitProfile) {
            return base.Channel.UpdateLimitProfile(ref header, limitProfile);
        }
        
        public bool linkCustomerToProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Customer CustomerInfo, string limitProfileID) {
            return base.Channel.linkCustomerToProfile(ref header, CustomerInfo, limitProfileID);
        }
    }
}
