namespace FENVIVIA.EAI.WELBELOR.ChannelProxy.AUBSMSService {
    
    
    // The WELBELOR bus's ASMX web service (DataService.asmx): one operation taking and returning a whole XML message.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="AUBSMSService.DataServiceSoap")]
    public interface DataServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ProcessRequestString", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        string ProcessRequestString(string requestString);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface DataServiceSoapChannel : FENVIVIA.EAI.WELBELOR.ChannelProxy.AUBSMSService.DataServiceSoap, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DataServiceSoapClient : System.ServiceModel.ClientBase<FENVIVIA.EAI.WELBELOR.ChannelProxy.AUBSMSService.DataServiceSoap>, FENVIVIA.EAI.WELBELOR.ChannelProxy.AUBSMSService.DataServiceSoap {
        
        public DataServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public string ProcessRequestString(string requestString) {
            return base.Channel.ProcessRequestString(requestString);
        }
    }
}
