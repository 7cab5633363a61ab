/*
 * Base for bindable controller objects. It holds the visible, enabled, margin, default, cancel,
 * tag, name and automation-ID values. Only the IsVisible, IsEnabled and Margin setters raise
 * PropertyChanged, so a bound view sees changes to those three.
 */
using System.ComponentModel;
using System.Windows;
using JetBrains.Annotations;

namespace Core.Sys
{
	public class BaseController : INotifyPropertyChanged, IToolBarController
	{
		private bool _isVisilble;
		private bool _isEnabled;
		private Thickness _margin = new Thickness(5);

		/// <summary>
		/// IsVisible and IsEnabled go through their setters, so each new controller starts visible
		/// and enabled.
		/// </summary>
		public BaseController (string name, string automationID)
		{
			IsVisible = true;
			IsEnabled = true;
			Name = name;
			AutomationID = automationID;
		}

		public string AutomationID { get; set; }

		public bool IsVisible
		{
			get { return _isVisilble; }
			set
			{
				_isVisilble = value;
				OnChange("IsVisible");
			}
		}

		public bool IsEnabled
		{
			get { return _isEnabled; }
			set
			{
				_isEnabled = value;
				OnChange("IsEnabled");
			}
		}

		public bool IsDefault { get; set; }
		public bool IsCancel { get; set; }

		public string Name { get; protected set; }

		public Thickness Margin
		{
			get { return _margin; }
			set
			{
				_margin = value;
				OnChange("Margin");
			}
		}

		[CanBeNull]
		public object Tag { get; set; }

		protected void OnChange (string name)
		{
			// Copying the delegate to a local first means a subscriber removed between the null
			// check and the call cannot leave a null delegate being invoked.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(name));
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
