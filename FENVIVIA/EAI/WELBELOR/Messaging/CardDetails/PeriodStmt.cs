/*
 * Declares an empty data contract type for card details messaging.
 */
using System.Runtime.Serialization;
using FENVIVIA.EAI.WELBELOR.Entity;

namespace FENVIVIA.EAI.WELBELOR.Messaging.CardDetails
{
	/// <summary>
	/// With no data members, it serializes as an empty element.
	/// </summary>
	[DataContract]
	public class PeriodStmt
	{
	}

}
