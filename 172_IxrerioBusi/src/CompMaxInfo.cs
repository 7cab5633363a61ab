/*
 * Holds one entry's code, amount, percentage, estimated amount and total flag, all set by the
 * constructor; afterwards only Amount and Percentage can be changed.
 */
using Core.Sys;
using Ixrerio.Busi;

namespace Ixrerio.Busi
{
	public class CompMaxInfo
	{
		private string _code;
		private double _amount;
		private double _percentage;
		private double _estAmount;
		private bool _isTotal;

		/// <summary>
		/// Values are stored as given, and no link between amount, percentage and estAmount is
		/// checked or computed here.
		/// </summary>
		public CompMaxInfo(string code, double amount, double percentage, double estAmount, bool isTotal)
		{
			_code = code;
			_amount = amount;
			_percentage = percentage;
			_estAmount = estAmount;
			_isTotal = isTotal;
		}

		public string Code
		{
			get { return _code; }
		}

		public double Amount
		{
			get { return _amount; }
			set { _amount = value; }
		}
		
		public double Percentage
		{
			get { return _percentage; }
			set { _percentage = value; }
		}

		public double EstAmount
		{
			get { return _estAmount; }
		}

		public bool IsTotal
		{
			get { return _isTotal; }
		}
	}
}
