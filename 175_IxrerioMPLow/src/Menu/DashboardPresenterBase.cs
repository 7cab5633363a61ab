using Ixrerio.Busi.Calcs.EstimateDependency;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.StructureBase;
using Core.Sys.Enums;
using Core.Sys.Windows;
using Ixrerio.Interface.ITables.Environment;

namespace Ixrerio.MP.Low.Menu
{
	/// <summary>
	/// Xm8State is static, so one state object is shared by every dashboard presenter.
	/// </summary>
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
