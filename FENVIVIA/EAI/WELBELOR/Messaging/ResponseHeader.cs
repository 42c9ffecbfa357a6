using System.Runtime.Serialization;
using System.Xml.Serialization;
 

namespace FENVIVIA.EAI.WELBELOR.Messaging
{
	[DataContract]
	public class CustSys
	{
		[DataMember]
		public string CustID{get; set;} 
	}

	[DataContract]
	public class CustEnt
	{
		[DataMember]
		public string EntID{get; set;} 
		[DataMember]
		public string CustNIN{get; set;} 
		/// <summary>
		/// XmlElement only affects XmlSerializer; DataContractSerializer ignores it and uses the
		/// property name.
		/// </summary>
		[DataMember]
		[XmlElement(ElementName = "CustSys")]
		public CustSys CustSys{get; set;}
	}

	/// <summary>
	/// Nesting runs Cust, then CustEnt, then CustSys, with a single entity and system per response
	/// rather than a list.
	/// </summary>
	[DataContract]
	public class Cust
	{
		[DataMember]
		public string GrpID{get; set;} 
		[DataMember]
		[XmlElement(ElementName = "CustEnt")]
		public CustEnt CustEnt{get; set;}
	}

	/// <summary>
	/// Code and Desc are free strings, and nothing here restricts their values.
	/// </summary>
	[DataContract]
	public class Return
	{
		[DataMember]
		public string Code{get; set;} 
		[DataMember]
		public string Desc{get; set;}
	}

	/// <summary>
	/// This is the common eai response header of all services
	/// </summary>
	[DataContract]
	public class ResponseHeader
	{
		/// <summary>
		/// A string constant of value Response
		/// </summary>
		[DataMember]
		public string MsgType{get; set;} 

		/// <summary>
		/// Same as the Request ID
		/// </summary>
		[DataMember]
		public string ReqID{get; set;} 

		/// <summary>
		/// Same as ChSysID
		/// </summary>
		[DataMember]
		public string ChSysID{get; set;} 

		/// <summary>
		/// Same as FuncID
		/// </summary>
		[DataMember]
		public string FuncID{get; set;} 

		/// <summary>
		/// Currently logged in UBOT user.
		/// </summary>
		[DataMember]
		public string UserID{get; set;} 

		/// <summary>
		/// Same as request message
		/// </summary>
		[DataMember]
		public string TxnRef{get; set;} 
		[DataMember]
		public string TxnDate{get; set;} 
		/// <summary>
		/// Null when no customer applies; a null Cust is serialized as nil, not omitted.
		/// </summary>
		[DataMember]
		[XmlElement(ElementName = "Cust")]
		public Cust Cust{get; set;}

		/// <summary>
		/// Transaction status will be success / failure.
		/// </summary>
		[DataMember]
		public string TxnStatus{get; set;} 
		[DataMember]
		public string SessLang{get; set;} 
		/// <summary>
		/// The element name matches the property, so renaming either changes the XmlSerializer
		/// output.
		/// </summary>
		[DataMember]
		[XmlElement(ElementName = "Return")]
		public Return Return{get; set;}
	}

}
