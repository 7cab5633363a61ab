/*
 * Holds the results of one transfer run for display and for saving as a comma-separated log. The
 * constructor turns each non-null XfrData into a result group and sums their transfer times, and
 * the transfer date is fixed at construction. SaveCommand writes the log to a stream the caller
 * supplies, while FileName and InitialDirectory suggest where to save it. The summed time drives
 * both Title and the log header, and OverrideTransferTimeSpan replaces it and raises a change
 * notification for Title.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using Core.Data;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
	public class DataTransferResultsViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		[NotNull] private string _operation;
		private DateTime _transferDate;
		private TimeSpan _transferTimeSpan;

		public DataTransferResultsViewModel([NotNull] System.Collections.Generic.IEnumerable<XfrData> dataItems, [CanBeNull] string operation,
			[NotNull] IXm8State xm8State)
		{
			_operation = operation ?? string.Empty;
			_transferDate = DateTime.Now;
			TransferItems = new ObservableCollection<DataTransferResultsGroup>();

			foreach (var xfrData in dataItems)
			{
				if (xfrData != null)
				{
					TransferItems.Add(new DataTransferResultsGroup(xfrData, xm8State));
					_transferTimeSpan += xfrData.TransferTime;
				}
			}

			SaveCommand = new RelayCommand<Stream>(OnSaveLogClicked);
		}

		private void OnSaveLogClicked(Stream stream)
		{
			// Nothing is written for a null stream.
			if (stream == null)
				return;

			// Builds the whole text in memory, then writes it as UTF-8 in one call and closes the
			// stream; IO errors are swallowed, so a failed save is not reported.
			try
			{
				// Write header
				var writeContents = string.Format("\"{0}\",\"{1}\",\"{2}\"\n\n", _operation, _transferDate, TransferTimeSpanString);
				// The leading empty column lines up with the group name that starts each data row.
				writeContents += string.Format("\"\",\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"", RS.GLOBAL_PROFILE, RS.CODE, RS.DATA_XFR_SL_RENAMED,
					RS.DATA_XFR_FILE_SL_STATUS, RS.DATA_XFR_SL_DETAIL);

				// Write contents of each item
				writeContents = string.Join("\n",
					writeContents,
					string.Join("\n",
						from items in TransferItems where items != null
						from item in items.Results where item != null
							select string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\"", items.Name,
							item.Profile, item.Name, item.Renamed_To, item.Connect_Status, item.Reason)));

				// Save to stream
				var fileContents = Encoding.UTF8.GetBytes(writeContents);
				stream.Write(fileContents, 0, fileContents.Length);
				stream.Close();
			}
			catch (IOException)
			{
			}
		}

		public string FileName
		{
			get
			{
				// Strips invalid path characters and spaces from the resource text, then appends a
				// sortable timestamp of the transfer date.
				return string.Format("{0}_{1}",
					Regex.Replace(RS.DATA_TRANS_DATA_TRANSFER, "[" + Regex.Escape(new string(Path.GetInvalidPathChars()) + " ") + "]", string.Empty),
					SysFormat.DateTimeSortable(_transferDate));
			}
		}

		public string InitialDirectory
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal) ?? Environment.CurrentDirectory, Paths.ProductDirName); }
		}

		public RelayCommand<Stream> SaveCommand { get; private set; }

		public string Title
		{
			get { return RS.DATA_TRANS_TRANSFER_RESULTS(TransferTimeSpanString); }
		}

		public ObservableCollection<DataTransferResultsGroup> TransferItems { get; private set; }

		private string TransferTimeSpanString
		{
			get
			{
				// Chooses the largest nonzero unit but prints the total in that unit: 1 hour 30
				// minutes shows as 1.50 hours.
				if (_transferTimeSpan.Days > 0)
					return string.Format("{0:F2} {1}", _transferTimeSpan.TotalDays, Core.Data.Res.RS.XACTNET_DAYS);
				if (_transferTimeSpan.Hours > 0)
					return string.Format("{0:F2} {1}", _transferTimeSpan.TotalHours, Core.Data.Res.RS.XACTNET_HOURS);
				if (_transferTimeSpan.Minutes > 0)
					return string.Format("{0:F2} {1}", _transferTimeSpan.TotalMinutes, Core.Data.Res.RS.XACTNET_MINUTES);
				return string.Format("{0:F2} {1}", _transferTimeSpan.TotalSeconds, Core.Data.Res.RS.XACTNET_SECONDS);
			}
		}

		public void OverrideTransferTimeSpan(TimeSpan transferTimeSpan)
		{
			_transferTimeSpan = transferTimeSpan;
			OnChange(() => Title);
		}
	}
}
