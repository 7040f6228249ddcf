/*
 * Carries an outcome as a numeric code together with its source, detail text and a message meant
 * for the user.
 */
using LORVARA.Gateway.SharedLogic.Constants;

namespace LORVARA.Gateway.SharedLogic
{
	public interface IAcknowledge
	{
		#region Properties
		int Code { get; set; }
		string Source { get; set; }
		string Detail { get; set; }
		string UserMsg { get; set; } 
		#endregion
	}
}
