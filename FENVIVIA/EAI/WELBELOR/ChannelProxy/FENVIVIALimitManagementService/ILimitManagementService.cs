namespace FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FENVIVIALimitManagementService.ILimitManagementService")]
    public interface ILimitManagementService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/GetData", ReplyAction="http://tempuri.org/ILimitManagementService/GetDataResponse")]
        string GetData(int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/GetDataUsingDataContract", ReplyAction="http://tempuri.org/ILimitManagementService/GetDataUsingDataContractResponse")]
        FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService.CompositeType GetDataUsingDataContract(FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService.CompositeType composite);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/GetCustomerLimit", ReplyAction="http://tempuri.org/ILimitManagementService/GetCustomerLimitResponse")]
        void GetCustomerLimit(ref FENVIVIA.EAI.Entity.Header header, out FENVIVIA.EAI.Entity.Limit.CustomerLimit[] CustomerLimits, FENVIVIA.EAI.Entity.Limit.CustomerLimit customerLimit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/GetCalculatedCustomerLimit", ReplyAction="http://tempuri.org/ILimitManagementService/GetCalculatedCustomerLimitResponse")]
        void GetCalculatedCustomerLimit(ref FENVIVIA.EAI.Entity.Header header, out FENVIVIA.EAI.Entity.Limit.CustomerLimit[] CustomerLimits, FENVIVIA.EAI.Entity.Customer CustomerInfo, FENVIVIA.EAI.Entity.Limit.CustomerLimit customerLimit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/VerifyCustomerLimit", ReplyAction="http://tempuri.org/ILimitManagementService/VerifyCustomerLimitResponse")]
        bool VerifyCustomerLimit(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Customer CustomerInfo, string Amount, FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService.limitServiceKeyIdentifier ServiceKeyIdentifier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/UpdateCustomerLimit", ReplyAction="http://tempuri.org/ILimitManagementService/UpdateCustomerLimitResponse")]
        bool UpdateCustomerLimit(ref FENVIVIA.EAI.Entity.Header header, string RelationShipNumber, string Amount, FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIALimitManagementService.limitServiceKeyIdentifier ServiceKeyIdentifier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/GetCustomerLimitProfile", ReplyAction="http://tempuri.org/ILimitManagementService/GetCustomerLimitProfileResponse")]
        FENVIVIA.EAI.Entity.Limit.CustomerLimitProfile[] GetCustomerLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.CustomerLimitProfile customerLimitProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/AddCustomerLimitProfile", ReplyAction="http://tempuri.org/ILimitManagementService/AddCustomerLimitProfileResponse")]
        bool AddCustomerLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.CustomerLimitProfile customerLimitProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/UpdateCustomerLimitProfile", ReplyAction="http://tempuri.org/ILimitManagementService/UpdateCustomerLimitProfileResponse")]
        bool UpdateCustomerLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.CustomerLimitProfile customerLimitProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/DeleteCustomerLimitProfile", ReplyAction="http://tempuri.org/ILimitManagementService/DeleteCustomerLimitProfileResponse")]
        bool DeleteCustomerLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.CustomerLimitProfile customerLimitProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/GetLimitProfile", ReplyAction="http://tempuri.org/ILimitManagementService/GetLimitProfileResponse")]
        FENVIVIA.EAI.Entity.Limit.LimitProfile[] GetLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.LimitProfile limitProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/AddLimitProfile", ReplyAction="http://tempuri.org/ILimitManagementService/AddLimitProfileResponse")]
        bool AddLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.LimitProfile limitProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/UpdateLimitProfile", ReplyAction="http://tempuri.org/ILimitManagementService/UpdateLimitProfileResponse")]
        bool UpdateLimitProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Limit.LimitProfile limitProfile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILimitManagementService/linkCustomerToProfile", ReplyAction="http://tempuri.org/ILimitManagementService/linkCustomerToProfileResponse")]
        bool linkCustomerToProfile(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.Entity.Customer CustomerInfo, string limitProfileID);
    }
}
