/*
 * Models one node of a grouping tree over estimate data, giving the UI a currency subtotal, an
 * item count and a split name path. Counts are computed lazily from the estimate's grouping
 * documents and recomputed whenever the shared EDPL raises filter-change or undo events. Every
 * PropertyChanged notification goes through the optional Dispatcher, so with none assigned nothing
 * is raised.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using Core.Data.Estimation;
using Core.Sys;
using static Ixrerio.MP.EWD.Model.GroupingControlModel;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Presenter;
using static Core.Sys.SysAction;
using static Core.Sys.SysMath;

namespace Ixrerio.MP.EWD.Model
{
	public class GroupingFilterInfo : INotifyPropertyChanged
	{
		private double _total;
		private int? _displayCount;
		private int _realItems;

		/// <summary>
		/// Hooks RecalculateCount to the shared EDPL's events, which keeps the instance attached to
		/// EdPL until CleanupCountEvents runs. The count starts null and is computed on the first
		/// DisplayCount read.
		/// </summary>
		public GroupingFilterInfo([NotNull] string roomType, [NotNull] string roomName, [NotNull] string roomPath,
			IconType type, int id, int parentID, double subtotal, EDPL edpl, bool partofFilterToSelected,
			bool showInCurrRoomFilter)
		{
			SubGroups = new BatchObservableCollection<GroupingFilterInfo>();
			GroupingPath = new ObservableCollection<string> { roomName };
			RoomName = roomName;
			RoomPath = roomPath;
			IsSelected = false;
			IsPartOfRoomFilter = true;
			ShowInCurrentRoomFilter = showInCurrRoomFilter;
			IsPartOfFilterToSelected = partofFilterToSelected;
			IsExpanded = true;

			ID = id;
			ParentID = parentID;
			Subtotal = subtotal;
			EdPL = edpl;

			EdPL.OnFiltersChanged += RecalculateCount;
			EdPL.OnUndo += RecalculateCount;

			// Exactly one of IsDimensioned, IsSketch and IsFolder becomes true; any IconType other
			// than Dim or Sketch yields a folder.
			switch (type)
			{
				case IconType.Dim:
					IsDimensioned = true;
					break;

				case IconType.Sketch:
					IsSketch = true;
					break;

				default:
					IsFolder = true;
					break;
			}
		}

		/// <summary>
		/// Deep-copies SubGroups recursively but shares the same EdPL. The copy neither subscribes
		/// to EdPL events nor takes the Dispatcher, so it raises no notifications until one is
		/// assigned. Its count is computed on the first DisplayCount read.
		/// </summary>
		public GroupingFilterInfo([NotNull] GroupingFilterInfo copy)
		{
			SubGroups = new BatchObservableCollection<GroupingFilterInfo>();
			foreach (GroupingFilterInfo sub in copy.SubGroups)
			{
				SubGroups.Add(new GroupingFilterInfo(sub));
			}

			GroupingPath = new ObservableCollection<string>(copy.GroupingPath);
			RoomName = copy.RoomName;
			RoomPath = copy.RoomPath;
			IsSelected = copy.IsSelected;
			IsPartOfRoomFilter = copy.IsPartOfRoomFilter;
			IsPartOfFilterToSelected = copy.IsPartOfFilterToSelected;
			ShowInCurrentRoomFilter = copy.ShowInCurrentRoomFilter;
			ID = copy.ID;
			ParentID = copy.ParentID;
			IsDimensioned = copy.IsDimensioned;
			IsSketch = copy.IsSketch;
			IsFolder = copy.IsFolder;
			Subtotal = copy.Subtotal;
			IsExpanded = copy.IsExpanded;
			EdPL = copy.EdPL;
		}

		/// <summary>
		/// Clean up the events in the object.  Should be called when we are done and before garbage collecting.
		/// </summary>
		public void CleanupCountEvents()
		{
			EdPL.OnFiltersChanged -= RecalculateCount;
			EdPL.OnUndo -= RecalculateCount;
		}

		[CanBeNull]
		public Dispatcher Dispatcher { get; set; }
		private EDPL EdPL { get; set; }
		private EstData ED
		{
			get
			{
				return EdPL.ED;
			}
		}
		private FilterOptions filterOptions { get { return EdPL.ItemViewFilterOptions; } }
		public int ID { get; set; }
		public int ParentID { get; set; }
		public bool IsFolder { get; set; }
		public bool IsSketch { get; set; }
		public bool IsDimensioned { get; set; }
		[NotNull] public string RoomName { get; set; }
		[NotNull] public string RoomPath { get; set; }
        [NotNull] public string RoomType { get; set; }
		[NotNull] public BatchObservableCollection<GroupingFilterInfo> SubGroups { get; set; }
		[NotNull] public ObservableCollection<string> GroupingPath { get; set; }
		public bool IsTreeView { get; set; }
		public bool IsPartOfRoomFilter { get; set; }
		public bool IsPartOfFilterToSelected { get; set; }
		public bool ShowInCurrentRoomFilter { get; set; }
		public bool IsSelected { get; set; }
		public bool IsExpanded { get; set; }

		public double Subtotal
		{
			get { return _total; }
			set
			{
				_total = value;
				BeginInvokeOnPropertyChanged("DisplaySubtotal");
			}
		}

		[NotNull]
		public string DisplaySubtotal
		{
			get
			{
				// Blank only when the subtotal is zero and the last recount found no items; a zero
				// subtotal with items still shows zero currency.
				if (IsZero(Subtotal) && _realItems == 0)
				{
					return "";
				}

				// Cloning forces two currency digits without altering the culture's own format;
				// under en-US, 1234.5 formats as $1,234.50.
				CultureInfo culture = CultureInfo.CurrentUICulture;
				NumberFormatInfo numberFormat = culture.NumberFormat.Clone() as NumberFormatInfo;
				numberFormat.CurrencyDecimalDigits = 2;
				return string.Format(numberFormat, "{0:C}", Subtotal);
			}
		}

		[NotNull]
		public ObservableCollection<GroupingName> GroupingDescriptions
		{
			get
			{
				var groupingDescriptions = new ObservableCollection<GroupingName>();

				if (IsTreeView)
				{
					groupingDescriptions.Add(new GroupingName { Name = RoomName, FontWeight = "Normal" });
				}
				else
				{
					// "Kitchen - Walls - Paint" yields "Kitchen - " and "Walls - " in normal
					// weight and "Paint" in bold; every segment but the last keeps its separator.
					string[] path = Regex.Split(RoomPath, " - ");
					int paths = path.Length;
					for (int i = 0; i < paths; i++)
					{
						string groupName = path[i];
						string pathName = i < paths - 1 && paths > 1 ? groupName + " - " : groupName;
						groupingDescriptions.Add(new GroupingName { Name = pathName, FontWeight = i == paths - 1 ? "Bold" : "Normal" });
					}
				}

				return groupingDescriptions;
			}
		}

		public class GroupingName
		{
			public string Name { get; set; }
			public string FontWeight { get; set; }
		}

		public void RecalculateCount()
		{
			// Only an ID found among the estimate's group IDs is recounted; otherwise the previous
			// counts stay, but the notifications below still fire.
			List<int> ids = ED.GetGroupIDs(null);

			if (ids.Contains(ID))
			{
				GroupingDoc groupingDoc;
				ED.Get(ID, out groupingDoc);
				ItemDoc itemDoc;
				groupingDoc.Items.GetFirst(out itemDoc);
				int count = 0;
				_realItems = 0;

				while (itemDoc != null)
				{
					// Only Item-type entries count: _realItems totals them, and count keeps those
					// the current filter options accept.
					TransferItemDoc transferItemDoc = ED.GetDisplayLinItemCheckForError(itemDoc);
                    if (transferItemDoc.Type == Jalterel.Core.Project.TransferItemType.Item)
					{
						_realItems++;
						if (filterOptions.ItemFitsFilter(transferItemDoc))
						{
							count++;
						}
					}

					groupingDoc.Items.GetNext(itemDoc, out itemDoc);
				}

				_displayCount = count;
			}

			BeginInvokeOnPropertyChanged("DisplayCount");
			BeginInvokeOnPropertyChanged("HasFilteredItems");
		}

		internal void UpdateCount(int countChange)
		{
			// Adding to a null count leaves it null, so a never-computed count is still computed
			// on the next DisplayCount read.
			_displayCount = _displayCount + countChange;
			_realItems += countChange;
			BeginInvokeOnPropertyChanged("DisplayCount");
		}

		[NotNull]
		public string DisplayCount
		{
			get
			{
				if (_displayCount == null)
				{
					RecalculateCount();
				}

				// With filtering on and items present, e.g. 3 of 5 passing, this gives "3/5 " with
				// a trailing space.
				if (filterOptions.Enabled && _realItems > 0)
				{
					return _displayCount + "/" + _realItems + " ";
				}

				// Otherwise the count shows unless the subtotal is blank and the count is zero; a
				// null count prints as an empty string.
				if ((string.IsNullOrWhiteSpace(DisplaySubtotal) && _displayCount == 0) == false)
				{
					return _displayCount.ToString();
				}
				else
				{
					return string.Empty;
				}
			}
		}

		public bool HasFilteredItems
		{
			get { return filterOptions.Enabled; }
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

		internal void ChangePathAndName([NotNull] string roomPath, [NotNull] string roomName)
		{
			RoomName = roomName;
			RoomPath = roomPath;

			BeginInvokeOnPropertyChanged("GroupingDescriptions");
		}

		private void BeginInvoke(Action action)
		{
			// Without a Dispatcher every notification from this class is dropped, not raised on
			// the calling thread.
			if (Dispatcher == null)
			{
				return;
			}

			// On the dispatcher's thread the handler runs at once; from any other thread it is
			// queued.
			if (Dispatcher.CheckAccess())
			{
				SysAction.RunAction(action);
			}
			else
			{
				Dispatcher.BeginInvoke(action);
			}
		}
		protected void BeginInvokeOnPropertyChanged(string propertyName)
		{
			BeginInvoke(() => OnPropertyChanged(propertyName));
		}
	}
}
