namespace FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIATranslatorService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FENVIVIATranslatorService.ITranslatorService")]
    public interface ITranslatorService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITranslatorService/GetData", ReplyAction="http://tempuri.org/ITranslatorService/GetDataResponse")]
        string GetData(int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITranslatorService/GetDataUsingDataContract", ReplyAction="http://tempuri.org/ITranslatorService/GetDataUsingDataContractResponse")]
        FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIATranslatorService.CompositeType GetDataUsingDataContract(FENVIVIA.EAI.WELBELOR.ChannelProxy.FENVIVIATranslatorService.CompositeType composite);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITranslatorService/parseAllIncommingDTOs", ReplyAction="http://tempuri.org/ITranslatorService/parseAllIncommingDTOsResponse")]
        void parseAllIncommingDTOs(System.Collections.Generic.Dictionary<string, string> _dictDTO, ref FENVIVIA.EAI.Translator.DTOs.DTOManager dtoManager, string requestKey, string networkID, string mappedID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITranslatorService/prepareOutgoingXMLMessage", ReplyAction="http://tempuri.org/ITranslatorService/prepareOutgoingXMLMessageResponse")]
        string prepareOutgoingXMLMessage(ref FENVIVIA.EAI.Translator.DTOs.DTOManager dtoManager, string requestKey, string networkID, string messageKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITranslatorService/parseIncommingXMLMessage", ReplyAction="http://tempuri.org/ITranslatorService/parseIncommingXMLMessageResponse")]
        void parseIncommingXMLMessage(ref FENVIVIA.EAI.Translator.DTOs.DTOManager dtoManager, string requestKey, string xmlMessage, string networkID, string messageKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITranslatorService/parseIncommingDBResponse", ReplyAction="http://tempuri.org/ITranslatorService/parseIncommingDBResponseResponse")]
        void parseIncommingDBResponse(ref FENVIVIA.EAI.Translator.DatabaseConfig.DBMOManager dbmoManager, string requestKey, string networkID, string messageKey, FENVIVIA.EAI.DB.DBAdapter.DBParam[] dbParamList, System.Data.DataSet outputDataSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITranslatorService/prepareOutgoingDBRequest", ReplyAction="http://tempuri.org/ITranslatorService/prepareOutgoingDBRequestResponse")]
        void prepareOutgoingDBRequest(ref FENVIVIA.EAI.Translator.DatabaseConfig.DBMOManager dbmoManager, out FENVIVIA.EAI.DB.DBAdapter.DBCommand dbCommand, out FENVIVIA.EAI.DB.DBAdapter.DBParam[] dbParamList, out string connProfile, string requestKey, string networkID, string messageKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITranslatorService/prepareOutgoingNonXMLMessage", ReplyAction="http://tempuri.org/ITranslatorService/prepareOutgoingNonXMLMessageResponse")]
        string prepareOutgoingNonXMLMessage(ref FENVIVIA.EAI.Translator.DelimitedConfig.DMOManager dmoManager, string requestKey, string networkID, string messageKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITranslatorService/parseIncommingNonXMLMessage", ReplyAction="http://tempuri.org/ITranslatorService/parseIncommingNonXMLMessageResponse")]
        void parseIncommingNonXMLMessage(ref FENVIVIA.EAI.Translator.DelimitedConfig.DMOManager dmoManager, string requestKey, string nonXmlMessage, string networkID, string messageKey);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ITranslatorService/TranslateIncommingTCPMessage")]
        void TranslateIncommingTCPMessage(FENVIVIA.EAI.Messaging.InterProcess.InterProcessMessage MsgInDTO);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITranslatorService/getIntElementsForOutNonXMLMsg", ReplyAction="http://tempuri.org/ITranslatorService/getIntElementsForOutNonXMLMsgResponse")]
        ArrayOfXElement getIntElementsForOutNonXMLMsg(ref FENVIVIA.EAI.Translator.DelimitedConfig.DMOManager dmoManager, out string internalDoc, string requestKey, string networkID, string eleToBeCopied);
    }
}
