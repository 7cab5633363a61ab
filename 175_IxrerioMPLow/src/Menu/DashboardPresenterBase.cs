/*
 * Base for dashboard presenters: a static Xm8State shared by all of them, and a ShowProfileCb flag
 * that raises a change notification on every set.
 */
using Ixrerio.Interface.ITables;
using Core.Sys.Windows;

namespace Ixrerio.MP.Low.Menu
{
	public abstract class DashboardPresenterBase : PresenterBase
	{
		public static IXm8State Xm8State { get; set; }

		private bool _showProfileSelectionCb;

		public bool ShowProfileCb
		{
			get
			{
				return _showProfileSelectionCb;
			}
			set
			{
				_showProfileSelectionCb = value;

				OnChange(() => ShowProfileCb);
			}
		}
	}
}
