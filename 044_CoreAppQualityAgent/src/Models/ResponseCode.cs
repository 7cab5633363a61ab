/*
 * Outcome of a validation or upload: it starts as a success with no message, and callers set
 * Success to false and put the reason in Message.
 */
namespace Core.App.QualityAgent.Models
{
	public class ResponseCode
	{
		#region ResponseCode

		public ResponseCode()
		{
			Success = true;
		}

		public bool Success { get; set; }
		public string Message { get; set; }

		#endregion
	}
}
