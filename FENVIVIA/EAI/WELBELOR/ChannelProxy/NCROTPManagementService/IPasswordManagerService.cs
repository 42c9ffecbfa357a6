namespace FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="NCROTPManagementService.IPasswordManagerService")]
    public interface IPasswordManagerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPasswordManagerService/GetData", ReplyAction="http://tempuri.org/IPasswordManagerService/GetDataResponse")]
        string GetData(int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPasswordManagerService/GetDataUsingDataContract", ReplyAction="http://tempuri.org/IPasswordManagerService/GetDataUsingDataContractResponse")]
        FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.CompositeType GetDataUsingDataContract(FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.CompositeType composite);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPasswordManagerService/GenerateOTPWithExpiry", ReplyAction="http://tempuri.org/IPasswordManagerService/GenerateOTPWithExpiryResponse")]
        void GenerateOTPWithExpiry(ref FENVIVIA.EAI.Entity.Header header, out FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.GenerateOTPResponseDTO OTPResponse, FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.GenerateOTPRequestDTO OTPRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPasswordManagerService/ReGenerateOTPWithExpiry", ReplyAction="http://tempuri.org/IPasswordManagerService/ReGenerateOTPWithExpiryResponse")]
        void ReGenerateOTPWithExpiry(ref FENVIVIA.EAI.Entity.Header header, out FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.GenerateOTPResponseDTO OTPResponse, FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.GenerateOTPRequestDTO OTPRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPasswordManagerService/VerifyEncryptedOTPPassword", ReplyAction="http://tempuri.org/IPasswordManagerService/VerifyEncryptedOTPPasswordResponse")]
        bool VerifyEncryptedOTPPassword(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.VerifyOTPRequestDTO verifyOTPRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPasswordManagerService/GetOTPStatus", ReplyAction="http://tempuri.org/IPasswordManagerService/GetOTPStatusResponse")]
        void GetOTPStatus(ref FENVIVIA.EAI.Entity.Header header, out FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.GetOTPStatusResponseDTO OTPStatusResponse, FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.GetOTPStatusRequestDTO OTPStatusRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPasswordManagerService/UpdateOTPStatus", ReplyAction="http://tempuri.org/IPasswordManagerService/UpdateOTPStatusResponse")]
        void UpdateOTPStatus(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.UpdateOTPStatusRequestDTO OTPStatusRequest);
    }
}
