using System.Runtime.Serialization;
using FENVIVIA.EAI.WELBELOR.Entity;
using Customer = FENVIVIA.EAI.WELBELOR.Entity.Customer;

namespace FENVIVIA.EAI.WELBELOR.Messaging.CardDetails
{
	/// <summary>
	/// An empty contract that serializes as an element with no children.
	/// </summary>
	[DataContract]
	public class PeriodStmt
	{
	}

}
