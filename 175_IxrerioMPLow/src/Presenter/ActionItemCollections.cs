/*
 * Holds two action-item lists, one for single and one for multi selection, and exposes whichever
 * one matches IsInMultiSelectionMode as ActiveActionItems.
 */
using System.Collections.ObjectModel;
using Core.Sys.Windows;

namespace Ixrerio.MP.Low.Presenter
{
	public class ActionItemCollections : PresenterBase
	{
		#region Fields
		private bool _isInMultiSelectionMode1;
		private ObservableCollection<ActionItem> _singleSelectionActionItems;
		private ObservableCollection<ActionItem> _multiSelectionActionItems;
		#endregion Fields

		#region Properties
		/// <summary>
		/// Computed on each read; every setter that can change it also raises its change
		/// notification, so bindings read it again.
		/// </summary>
		public ObservableCollection<ActionItem> ActiveActionItems
		{
			get
			{
				return IsInMultiSelectionMode ? MultiSelectionActionItems : SingleSelectionActionItems;
			}
		}
		public ObservableCollection<ActionItem> SingleSelectionActionItems
		{
			get
			{
				// Created empty on first read, so the getter never returns null, even after null
				// has been assigned.
				return _singleSelectionActionItems ?? (_singleSelectionActionItems = new ObservableCollection<ActionItem>());
			}
			set
			{
				_singleSelectionActionItems = value;

				OnChange(() => SingleSelectionActionItems);
				OnChange(() => ActiveActionItems);
			}
		}
		public ObservableCollection<ActionItem> MultiSelectionActionItems
		{
			get
			{
				return _multiSelectionActionItems ?? (_multiSelectionActionItems = new ObservableCollection<ActionItem>());
			}
			set
			{
				_multiSelectionActionItems = value;

				OnChange(() => MultiSelectionActionItems);
				OnChange(() => ActiveActionItems);
			}
		}
		public bool IsInMultiSelectionMode
		{
			get
			{
				return _isInMultiSelectionMode1;
			}
			set
			{
				_isInMultiSelectionMode1 = value;
				OnChange(() => IsInMultiSelectionMode);
				OnChange(() => ActiveActionItems);
			}
		}
		#endregion Properties

		#region  Constructors
		#endregion  Constructors
	}
}
