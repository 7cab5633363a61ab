/*
 * Supplies row objects for payment and history lists. PTPayRow wraps a payment document and
 * derives its coverage ID, coverage names and payment type flags with description once at
 * construction. It forwards the document's CheckNumber and Note change events under its own
 * property names. PTHistRow holds a fixed description and amount. Both row types raise Selected
 * only when the value actually changes.
 */
namespace Ixrerio.Busi.PaymentTracker
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;

	using Core.Data;
	using Core.Sys;
	using Ixrerio.Data.ProjDoc;

	public class PTPayRow : INotifyPropertyChanged
	{
		int _num;
		PTPaymentDoc _ptPay;
		bool _selected;
		int _covID;
		string _shortCov;
		string _longCov;
		string _desc;
		PTPayTypeFlags _payTypeFlags;

		[NotNull] public PTPaymentDoc Payment { get { return _ptPay; } }

		public int Num { get { return _num; } }

		/// <summary>
		/// Only the date part is exposed. Setting it replaces the stored value with a new
		/// XWDateTime in date format.
		/// </summary>
		public DateTime Date { get { return _ptPay.Date.Date; } set { _ptPay.Date = new XWDateTime(value, SaveFormat.Date); } }

		public double Amt { get { return _ptPay.Amount; } }

		[NotNull] public string PayType { get { return _desc; } }

		public PTPayTypeFlags PayTypeFlags { get { return _payTypeFlags; } }

		public PTPaymentType PaymentType { get { return _ptPay.PaymentType; } }

		public int CovID { get { return _covID; } }

		[NotNull] public string ShortCoverage { get { return _shortCov; } }

		[NotNull] public string LongCoverage { get { return _longCov; } }
		[NotNull] public string Check { get { return _ptPay.CheckNumber; } set { _ptPay.CheckNumber = value; } }

		[NotNull] public string Notes { get { return _ptPay.Note; } set { _ptPay.Note = value; } }
		/// <summary>
		/// CRLF is replaced before lone LF so each line break becomes exactly four spaces; in the
		/// reverse order a stray CR would remain.
		/// </summary>
		[NotNull] public string AdjNotes { get { return _ptPay.Note.Replace("\r\n", "    ").Replace("\n", "    "); } }

		public bool Deleted { get { return _ptPay.Voided; } }

		public bool Selected { get { return _selected; } set { if (_selected != value) { _selected = value; OnPropertyChanged("Selected"); } } }

		/// <summary>
		/// Only distributions with a positive amount count, and _covID is the first such coverage
		/// or -1 when there is none. Counting is per distribution, so two positive distributions
		/// give the multiple-coverage short name even if they share a coverage; with none, both
		/// names are empty.
		/// </summary>
		void SetCovInfo([NotNull] PTInfo ptInfo)
		{
			_covID = -1;
			List<string> nameList = new List<string>();
			CoverageIDList idList = new CoverageIDList();
			foreach(PTPaymentDistDoc dist in _ptPay.PTPaymentDists)
			{
				if (dist.Amount > 0)
				{
					idList.Add(dist.CoverageID);
					nameList.Add(ptInfo.EstData.GetCovNameFromID(dist.CoverageID));
					if (_covID == -1)
					{
						_covID = dist.CoverageID;
					}
				}
			}

			_longCov = String.Join("\n", nameList.ToArray());
			if (nameList.Count > 1)
			{
				_shortCov = Ixrerio.Data.MiscStrings.MULTString;
			}
			else
			{
				_shortCov = _longCov;
			}

			// Flags and description come from the coverage IDs of the positive distributions
			// gathered above.
			_payTypeFlags = PTInfo.GetPaymentFlags(ptInfo, idList, _ptPay, out _desc);
		}

		public PTPayRow(int num, [NotNull] PTPaymentDoc ptPay, [NotNull] PTInfo ptInfo)
		{
			_num = num;
			_ptPay = ptPay;
			// Subscribes to the payment document so its edits surface as this row's property
			// changes.
			_ptPay.PropertyChanged += _ptPay_PropertyChanged;
			SetCovInfo(ptInfo);
		}

		/// <summary>
		/// Maps document property names to row property names; other document changes such as Date
		/// or Amount are not forwarded.
		/// </summary>
		void _ptPay_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "CheckNumber":
					OnPropertyChanged("Check");
					break;

				case "Note":
					OnPropertyChanged("Notes");
					break;
			}
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged([NotNull] string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		void Reset()
		{
			_ptPay.PropertyChanged -= _ptPay_PropertyChanged;
		}
	}

	public class PTHistRow : INotifyPropertyChanged
	{
		string _desc;
		double _amt;
		bool _selected;

		[NotNull] public string Desc { get { return _desc; } }
		public double Amt { get { return _amt; } }

		/// <summary>
		/// Currency text with two decimals for positive amounts; zero or negative amounts show as
		/// an empty string.
		/// </summary>
		public string AmtString { get { return Amt > 0 ? Amt.ToString("C2") : ""; } }

		public bool Selected
		{
			get { return _selected; }
			set
			{
				if (_selected != value)
				{
					_selected = value;
					OnPropertyChanged("Selected");
				}
			}
		}

		public PTHistRow([NotNull] String desc, double amt)
		{
			_desc = desc;
			_amt = amt;
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged([NotNull] string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
