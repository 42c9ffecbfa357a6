namespace FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompositeType")]
    [System.SerializableAttribute()]
    public partial class CompositeType : object {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GenerateOTPRequestDTO")]
    [System.SerializableAttribute()]
    public partial class GenerateOTPRequestDTO : object {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentityNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ModuleKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExpiryTimeSecondsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int digitsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ChallengePhraseField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentityNumber {
            get {
                return this.IdentityNumberField;
            }
            set {
                this.IdentityNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModuleKey {
            get {
                return this.ModuleKeyField;
            }
            set {
                this.ModuleKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExpiryTimeSeconds {
            get {
                return this.ExpiryTimeSecondsField;
            }
            set {
                this.ExpiryTimeSecondsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int digits {
            get {
                return this.digitsField;
            }
            set {
                this.digitsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ChallengePhrase {
            get {
                return this.ChallengePhraseField;
            }
            set {
                this.ChallengePhraseField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GenerateOTPResponseDTO")]
    [System.SerializableAttribute()]
    public partial class GenerateOTPResponseDTO : object {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OTPField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OTP {
            get {
                return this.OTPField;
            }
            set {
                this.OTPField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VerifyOTPRequestDTO")]
    [System.SerializableAttribute()]
    public partial class VerifyOTPRequestDTO : object {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentityNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ModuleKeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentityNumber {
            get {
                return this.IdentityNumberField;
            }
            set {
                this.IdentityNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                this.PasswordField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModuleKey {
            get {
                return this.ModuleKeyField;
            }
            set {
                this.ModuleKeyField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetOTPStatusRequestDTO")]
    [System.SerializableAttribute()]
    public partial class GetOTPStatusRequestDTO : object {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentityNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ModuleKeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentityNumber {
            get {
                return this.IdentityNumberField;
            }
            set {
                this.IdentityNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModuleKey {
            get {
                return this.ModuleKeyField;
            }
            set {
                this.ModuleKeyField = value;
            }
        }
    }
    
    // Also returned to the channels by the ChannelProxy's getOTPStatus and getGenericOTPStatus (XmlSerializer):
    // public read/write properties only.
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetOTPStatusResponseDTO")]
    [System.SerializableAttribute()]
    public partial class GetOTPStatusResponseDTO : object {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OTPStatusCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OTPStatusDescriptionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OTPStatusCode {
            get {
                return this.OTPStatusCodeField;
            }
            set {
                this.OTPStatusCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OTPStatusDescription {
            get {
                return this.OTPStatusDescriptionField;
            }
            set {
                this.OTPStatusDescriptionField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateOTPStatusRequestDTO")]
    [System.SerializableAttribute()]
    public partial class UpdateOTPStatusRequestDTO : object {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentityNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ModuleKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OTPStatusCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentityNumber {
            get {
                return this.IdentityNumberField;
            }
            set {
                this.IdentityNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModuleKey {
            get {
                return this.ModuleKeyField;
            }
            set {
                this.ModuleKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OTPStatusCode {
            get {
                return this.OTPStatusCodeField;
            }
            set {
                this.OTPStatusCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IPasswordManagerServiceChannel : FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.IPasswordManagerService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class PasswordManagerServiceClient : System.ServiceModel.ClientBase<FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.IPasswordManagerService>, FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.IPasswordManagerService {
        
        public PasswordManagerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public string GetData(int value) {
            return base.Channel.GetData(value);
        }
        
        public FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.CompositeType GetDataUsingDataContract(FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.CompositeType composite) {
            return base.Channel.GetDataUsingDataContract(composite);
        }
        
        public void GenerateOTPWithExpiry(ref FENVIVIA.EAI.Entity.Header header, out FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.GenerateOTPResponseDTO OTPResponse, FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.GenerateOTPRequestDTO OTPRequest) {
            base.Channel.GenerateOTPWithExpiry(ref header, out OTPResponse, OTPRequest);
        }
        
        public void ReGenerateOTPWithExpiry(ref FENVIVIA.EAI.Entity.Header header, out FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.GenerateOTPResponseDTO OTPResponse, FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.GenerateOTPRequestDTO OTPRequest) {
            base.Channel.ReGenerateOTPWithExpiry(ref header, out OTPResponse, OTPRequest);
        }
        
        public bool VerifyEncryptedOTPPassword(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.VerifyOTPRequestDTO verifyOTPRequest) {
            return base.Channel.VerifyEncryptedOTPPassword(ref header, verifyOTPRequest);
        }
        
        public void GetOTPStatus(ref FENVIVIA.EAI.Entity.Header header, out FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.GetOTPStatusResponseDTO OTPStatusResponse, FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.GetOTPStatusRequestDTO OTPStatusRequest) {
            base.Channel.GetOTPStatus(ref header, out OTPStatusResponse, OTPStatusRequest);
        }
        
        public void UpdateOTPStatus(ref FENVIVIA.EAI.Entity.Header header, FENVIVIA.EAI.WELBELOR.ChannelProxy.NCROTPManagementService.UpdateOTPStatusRequestDTO OTPStatusRequest) {
            base.Channel.UpdateOTPStatus(ref header, OTPStatusRequest);
        }
    }
}
