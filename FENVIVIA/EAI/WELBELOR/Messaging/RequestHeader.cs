using System.Runtime.Serialization;
namespace FENVIVIA.EAI.WELBELOR.Messaging
{
	/// <summary>
	/// This is the common eai request header of all services
	/// </summary>
	[DataContract]
	public class RequestHeader
	{
		/// <summary>
        /// A string constant of value Request
        /// </summary>
		[DataMember]
		public string MsgType{get; set;}  
        /// <summary>
        /// 10 digit unique request ID generated with 4 System ID, branch code , terminal ID and 4 digit counter from 0001 to 9999
        /// </summary>
		[DataMember]
		public string ReqID{get; set;} 
        /// <summary>
        /// Originating channel system ID
        /// </summary>
		[DataMember]
		public string ChSysID{get; set;} 
        /// <summary>
        /// Each EAI/ESB/service supporting the message set should reserve or add a
        /// special function Id to allow EAI/ESB /endpoint for proprietary administration and management functions.
        /// The content and format of the message should be standardized.
        /// </summary>
		[DataMember]
		public string FuncID{get; set;} 
        /// <summary>
        /// Currently logged in UBOT user.
        /// </summary>
		[DataMember]
		public string UserID{get; set;} 
        /// <summary>
        /// Unique transaction reference number, can be same as request ID.
        /// </summary>
		[DataMember]
		public string TxnRef{get; set;} 
        /// <summary>
        /// Defined for completeness and possible future use.
        /// </summary>
		[DataMember]
		public string CorrTxnRef{get; set;} 
        /// <summary>
        /// YYYYMMDD
        /// </summary>
		[DataMember]
		public string TxnDate{get; set;} 
		/// <summary>
		/// Without a Name on DataMember, each property name is its wire element name, so renaming a
		/// property breaks existing callers.
		/// </summary>
		[DataMember]
		public string CustNIN{get; set;} 
		/// <summary>
		/// These customer identifiers are flat here, but the response nests them under Cust,
		/// CustEnt and CustSys.
		/// </summary>
		[DataMember]
		public string EntID{get; set;} 
		[DataMember]
		public string SysID{get; set;} 
		[DataMember]
		public string CustID{get; set;} 
		/// <summary>
		/// Kept separate from OrigEntID, so both must be set explicitly; neither is derived from
		/// the other.
		/// </summary>
		[DataMember]
		public string ProcessEntID{get; set;} 
		[DataMember]
		public string OrigEntID{get; set;} 
        /// <summary>
        /// Transaction status.
        ///S - Success
        ///F - General ESB failure
        ///I - Validation related failures – like mandatory fields missing
        ///B - Internal ESB failures
        ///U - External system failures.
        /// </summary>
		[DataMember]
		public string TxnStatus{get; set;} 
		/// <summary>
		/// Without Order, DataContractSerializer writes members alphabetically rather than in
		/// declaration order, so moving lines does not change the XML.
		/// </summary>
		[DataMember]
		public string SessLang{get; set;} 
		[DataMember]
		public string VerNo{get; set;}  
		/// <summary>
		/// Left null, this is still written as a nil element, since EmitDefaultValue defaults to
		/// true.
		/// </summary>
		[DataMember]
		public string SessToken{get; set;}  
	}

}
