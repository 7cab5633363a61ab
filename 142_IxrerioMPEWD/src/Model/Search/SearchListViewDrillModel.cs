using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.Search
{
	/// <summary>
	/// Drill-down list through the MIL hierarchy: department, group, type and then manufacturers.
	/// </summary>
	public class SearchListViewDrillModel : IModel
	{
		/// <summary>
		/// Holding the collection of items that needs to be shown on the DrillView
		/// </summary>
		public BatchObservableCollection<Link> DrillItems { get; set; }
		/// <summary>
		/// Current Search Type we are using MIL/PL/EDPL based search
		/// </summary>
		public SearchPath CurrentSearchPath { get; set; }
		/// <summary>
		/// The actual department items coming from the server
		/// </summary>
		public ObservableCollection<MILHierarchyRec> DepartmentItems { get; set; }
		public Action<Link> ShowFromListDrill;
		public Action<int> DrillItemsLoaded;
		/// <summary>
		/// Captured in the constructor, so the model must be built on the UI thread for the list to
		/// be changed there.
		/// </summary>
		private Dispatcher _dispatcher; //to check if any accessors are created on the Gui. This will force the MIL Getting to run on the main thread.

		/// <summary>
		/// Constructor
		/// </summary>
		public SearchListViewDrillModel(IXm8State state)
			{
			_dispatcher = GetDispatcher();
			DrillItems = new BatchObservableCollection<Link>();

			// The MIL search is set up with the given state before any Initialize call uses
			// GlobalXCMILSearch.MILSearch.
			GlobalXCMILSearch.Initialize(state);
			}

		/// <summary>
		/// Initialize the Data for the DrillItems
		/// </summary>
		/// <param name="idToRetrieve"></param>
		/// <param name="searchPath"></param>
		public void Initialize(decimal idToRetrieve, SearchPath searchPath)
		{
			CurrentSearchPath = searchPath;
		
            // Cleared before the async fetch, so results from an earlier, slower request can still
            // be appended later.
            DrillItems.Clear();

            // Each level maps to the path of its children: MIL fills departments, Dept fills
            // groups, Group fills types, and Type fills brands. Other paths leave the list empty.
            switch(CurrentSearchPath)
				{
				case (SearchPath.MIL):
					GlobalXCMILSearch.MILSearch.GetItemHierarchyByParentAsync(idToRetrieve, listOFMILHiercItems =>
					                                                                        {
					                                                                        	FillDrillItems(listOFMILHiercItems, SearchPath.Dept);
					                                                                        	// Needed in the Case of a Dept Mode Selection from QED, this is the list of depts if MIL is selected
						                                                                DepartmentItems = new ObservableCollection<MILHierarchyRec>(listOFMILHiercItems);
						
					                                                                });
					break;
				case (SearchPath.Dept):
					GlobalXCMILSearch.MILSearch.GetItemHierarchyByParentAsync(idToRetrieve, listOFMILHiercItems => FillDrillItems(listOFMILHiercItems, SearchPath.Group));
					break;
				case (SearchPath.Group):
					GlobalXCMILSearch.MILSearch.GetItemHierarchyByParentAsync(idToRetrieve, listOFMILHiercItems => FillDrillItems(listOFMILHiercItems, SearchPath.Type));
					break;
				case (SearchPath.Type):
					GlobalXCMILSearch.MILSearch.GetManufacturersAsync(idToRetrieve, "*", listOfManufacturerRec => FillDrillItems(listOfManufacturerRec, SearchPath.Brand));
					break;
				}
			}

		/// <summary>
		/// Drops duplicate ids, keeping the first seen, and sorts before the list is marshalled to
		/// the dispatcher thread.
		/// </summary>
		private void FillDrillItems(IEnumerable<MILManufacturerRec> manufacturerList, SearchPath searchPath)
		{

			var tempLinkItems = new List<Link>();
			var dict = new SysDictionary<decimal>();
			if (manufacturerList != null)
			{
				foreach (var rec in manufacturerList)
				{
					var newID = rec.ID;
					if (dict.Contains(newID)) continue;
					var newLink = new Link { Text = rec.Name, Id = newID, SearchPath = searchPath, OnLinkClick = ShowFromListDrill };
					dict.Add(newID);
					tempLinkItems.Add(newLink);
				}

				tempLinkItems.Sort(new LinkItemComparer());
			}

			// Callbacks may arrive on a worker thread; the bound collection is changed only on the
			// dispatcher thread.
			if (!_dispatcher.CheckAccess())
				_dispatcher.BeginInvoke(new Action(delegate { AddToDrillItems(tempLinkItems); }));
			else
				AddToDrillItems(tempLinkItems);
		}
	
		/// <summary>
		/// Fill the DrillItem Tree with the data
		/// </summary>
		/// <param name="hierarchyList"></param>
		private void FillDrillItems(IEnumerable<MILHierarchyRec> hierarchyList, SearchPath searchPath)
		{
			var tempLinkItems = new List<Link>();
			var dict = new SysDictionary<decimal>();
			if (hierarchyList != null)
			{
				foreach (var rec in hierarchyList)
				{
					var newID = rec.HierarchyID;
					if (dict.Contains(newID)) continue;
					var newLink = new Link { Text = rec.Name, Id = newID, SearchPath = searchPath, OnLinkClick = ShowFromListDrill };
					dict.Add(newID);
					tempLinkItems.Add(newLink);
				}

				tempLinkItems.Sort(new LinkItemComparer());
			}

			if(!_dispatcher.CheckAccess())
				_dispatcher.BeginInvoke(new Action(delegate { AddToDrillItems(tempLinkItems); }));
			else
				AddToDrillItems(tempLinkItems);
		}

		private void AddToDrillItems(List<Link> linkItems)
		{
			if (linkItems != null && linkItems.Count > 0)
			{
				DrillItems.AddRange(linkItems);
			}
			
			// Reports how many links were added; a null or empty list reports 0, and the handler
			// still runs.
			if (DrillItemsLoaded != null) SysAction.RunAction(DrillItemsLoaded, linkItems != null? linkItems.Count : 0);
		}

		private Dispatcher GetDispatcher()
			{
			return Dispatcher.CurrentDispatcher;
			}
		}
}
