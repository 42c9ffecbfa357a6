namespace FENVIVIA.EAI.WELBELOR.ChannelProxy.NCRTPINManagement {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompositeType")]
    [System.SerializableAttribute()]
    public partial class CompositeType : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ITPINManagementServiceChannel : FENVIVIA.EAI.WELBELOR.ChannelProxy.NCRTPINManagement.ITPINManagementService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TPINManagementServiceClient : System.ServiceModel.ClientBase<FENVIVIA.EAI.WELBELOR.ChannelProxy.NCRTPINManagement.ITPINManagementService>, FENVIVIA.EAI.WELBELOR.ChannelProxy.NCRTPINManagement.ITPINManagementService {
        
        public TPINManagementServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public string GetData(int value) {
            return base.Channel.GetData(value);
        }
        
        public FENVIVIA.EAI.WELBELOR.ChannelProxy.NCRTPINManagement.CompositeType GetDataUsingDataContract(FENVIVIA.EAI.WELBELOR.ChannelProxy.NCRTPINManagement.CompositeType composite) {
            return base.Channel.GetDataUsingDataContract(composite);
        }
        
        public void CheckTPINStatus(ref FENVIVIA.EAI.Entity.Header header, out string tPINStatus, out string tPINStatusCode, string IdentityNumber) {
            base.Channel.CheckTPINStatus(ref header, out tPINStatus, out tPINStatusCode, IdentityNumber);
        }
        
        public bool GenerateEncryptedTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber, string encryptedPIN, string RelationShipNum) {
            return base.Channel.GenerateEncryptedTPIN(ref header, IdentityNumber, encryptedPIN, RelationShipNum);
        }
        
        public bool VerifyEncryptedTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber, string encryptedPIN) {
            return base.Channel.VerifyEncryptedTPIN(ref header, IdentityNumber, encryptedPIN);
        }
        
        public bool ChangeEncryptedTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber, string newEncryptedPIN) {
            return base.Channel.ChangeEncryptedTPIN(ref header, IdentityNumber, newEncryptedPIN);
        }
        
        public bool ChangeAndVerifyEncryptedTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber, string encryptedPIN, string newEncryptedPIN) {
            return base.Channel.ChangeAndVerifyEncryptedTPIN(ref header, IdentityNumber, encryptedPIN, newEncryptedPIN);
        }
        
        public bool BlockTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber) {
            return base.Channel.BlockTPIN(ref header, IdentityNumber);
        }
        
        public bool BlockMigratedTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber) {
            return base.Channel.BlockMigratedTPIN(ref header, IdentityNumber);
        }
        
        public bool ResetTPIN(ref FENVIVIA.EAI.Entity.Header header, string IdentityNumber) {
            return base.Channel.ResetTPIN(ref header, IdentityNumber);
        }
    }
}
