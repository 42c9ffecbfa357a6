namespace FENVIVIA.EAI.WELBELOR.ChannelProxy.NCRTPINManagement {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="NCRTPINManagement.ITPINManagementService")]
    public interface ITPINManagementService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITPINManagementService/GetData", ReplyAction="http://tempuri.org/ITPINManagementService/GetDataResponse")]
        string GetData(int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITPINManagementService/GetDataUsingDataContract", ReplyAction="http://tempuri.org/ITPINManagementService/GetDataUsingDataContractResponse")]
        ChannelProxy.NCRTPINManagement.CompositeType GetDataUsingDataContract(ChannelProxy.NCRTPINManagement.CompositeType composite);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITPINManagementService/CheckTPINStatus", ReplyAction="http://tempuri.org/ITPINManagementService/CheckTPINStatusResponse")]
        void CheckTPINStatus(ref FENVIVIA.EAI.Entity.Header header, out string tPINStatus, out string tPINStatusCode, string IdentityNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITPINManagementService/GenerateEncryptedTPIN", ReplyAction="http://tempuri.org/ITPINManagementService/GenerateEncryptedTPINResponse")]
        bool GenerateEncryptedTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber, string encryptedPIN, string RelationShipNum);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITPINManagementService/VerifyEncryptedTPIN", ReplyAction="http://tempuri.org/ITPINManagementService/VerifyEncryptedTPINResponse")]
        bool VerifyEncryptedTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber, string encryptedPIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITPINManagementService/ChangeEncryptedTPIN", ReplyAction="http://tempuri.org/ITPINManagementService/ChangeEncryptedTPINResponse")]
        bool ChangeEncryptedTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber, string newEncryptedPIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITPINManagementService/ChangeAndVerifyEncryptedTPIN", ReplyAction="http://tempuri.org/ITPINManagementService/ChangeAndVerifyEncryptedTPINResponse")]
        bool ChangeAndVerifyEncryptedTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber, string encryptedPIN, string newEncryptedPIN);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITPINManagementService/BlockTPIN", ReplyAction="http://tempuri.org/ITPINManagementService/BlockTPINResponse")]
        bool BlockTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITPINManagementService/BlockMigratedTPIN", ReplyAction="http://tempuri.org/ITPINManagementService/BlockMigratedTPINResponse")]
        bool BlockMigratedTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITPINManagementService/ResetTPIN", ReplyAction="http://tempuri.org/ITPINManagementService/ResetTPINResponse")]
        bool ResetTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber);
    }
}
