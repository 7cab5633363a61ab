using System;
using Core.Sys;
using Core.Sys.MVVM;

namespace Ixrerio.MP.Proj.ViewModel
{
	/// <summary>
	/// One selectable report language; CheckChanged fires only on a real change made through Used.
	/// </summary>
	public class ReportLanguageViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		#region fields
		private readonly string _displayName;
		private readonly string _code;
		private bool _used;

		/// <summary>Action received when the check state of this report is changed.</summary>
		public Action<ReportLanguageViewModel, bool> CheckChanged;
		#endregion
		#region properties
		/// <summary>The name to display. Should be localized.</summary>
		[NotNull]
		public string DisplayName { get { return _displayName; } }
		/// <summary>The unique code that identifies this report.</summary>
		[NotNull]
		public string Code { get { return _code; } }
		/// <summary>True if this report should be printed.</summary>
		public bool Used
		{
			get { return _used; }
			set
			{
				if (value != _used)
				{
					_used = value;
					OnChange(() => Used);
					// Listeners are told only after the value and the binding are updated.
					NotifyCheckChanged(value);
				}
			}
		}
		#endregion

		#region initialization
		public ReportLanguageViewModel([NotNull] string displayName, [NotNull] string code, bool used)
		{
			_displayName = displayName;
			_code = code;
			_used = used;
		}
		#endregion
		#region methods
		private void NotifyCheckChanged(bool value)
		{
			var tmp = CheckChanged;
			if (tmp != null) tmp(this, value);
		}

		/// <summary>
		/// Sets the flag without raising CheckChanged, so programmatic checks do not reach
		/// listeners.
		/// </summary>
		public void Check()
		{
			_used = true;
			OnChange(() => Used);
		}
		#endregion
	}
}
