/*
 * Privilege wraps one permission entry (ID, names, checked and online flags), and PrivilegeGroup
 * holds a named set of them with a tri-state check mark; both support data binding through
 * INotifyPropertyChanged. Every setter stores the value and then raises PropertyChanged with the
 * property name, even when the value is unchanged. No events tie the group's IsChecked to its
 * children, so callers set ChildPrivileges and call UpdateIsChecked after children change to
 * recompute it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Core.Sys;

namespace Ixrerio.MP.Global.Data.SecurityGroups
{
	#region class Privilege

	///<summary>
	///A privilage wrapper class
	///</summary>
	public class Privilege : INotifyPropertyChanged
	{
		private int _id;
		private string _name;
		private string _displayName;
		private bool _isChecked;
		private bool _online;

		public int ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
				OnChange("ID");
			}
		}
		[CanBeNull]
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				OnChange("Name");
			}
		}
		[CanBeNull]
		public string DisplayName
		{
			get
			{
				return _displayName;
			}
			set
			{
				_displayName = value;
				OnChange("DisplayName");
			}
		}
		public bool IsChecked
		{
			get
			{
				return _isChecked;
			}
			set
			{
				_isChecked = value;
				OnChange("IsChecked");
			}
		}
		public bool Online
		{
			get
			{
				return _online;
			}
			set
			{
				_online = value;
				OnChange("Online");
			}
		}


		/// <summary>
		/// Builds the copy through the property setters. The new object has no subscribers yet, so
		/// no notifications fire and its event starts with no handlers.
		/// </summary>
		public Privilege Copy()
		{
			return new Privilege()
			{
				ID = this.ID,
				Name = this.Name,
				DisplayName = this.DisplayName,
				IsChecked = this.IsChecked,
				Online = this.Online
			};

		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		private void OnChange(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}

	#endregion


	public class  PrivilegeGroup : INotifyPropertyChanged
	{

		/// <summary>
		/// Null stands for a partly checked group, as set by UpdateIsChecked.
		/// </summary>
		private bool? _isChecked;
		private string _name;
		private string _displayName;

		public bool? IsChecked
		{
			get
			{
				return _isChecked;
			}
			set
			{
				_isChecked = value;
				OnChange("IsChecked");
			}
		}
		[CanBeNull]
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				OnChange("Name");
			}
		}
		[CanBeNull]
		public string DisplayName
		{
			get
			{
				return _displayName;
			}
			set
			{
				_displayName = value;
				OnChange("DisplayName");
			}
		}

		/// <summary>
		/// Counts the checked children and maps the count to three states. With 5 children, 0
		/// checked gives false, 5 gives true and 2 gives null. A null or empty ChildPrivileges
		/// gives a count of 0 and so false.
		/// </summary>
		public void UpdateIsChecked()
		{
			int checkedCount = 0;

			if (ChildPrivileges != null)
			{
				checkedCount = ChildPrivileges.Count(privilege => privilege.IsChecked);
			}

			bool? isChecked=null;

			if (checkedCount == 0)
			{
				isChecked = false;
			}
			else if (ChildPrivileges != null && checkedCount == ChildPrivileges.Count)
			{
				isChecked = true;
			}

			IsChecked = isChecked;
		}
		[CanBeNull]
		public ObservableCollection<Privilege> ChildPrivileges { get; set; }

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		private void OnChange([NotNull] string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
