/*
 * Electrical options page that binds to its presenter. When the presenter reports metric units, it
 * reshapes the XAML layout: spinners switch to millimetres in 50 mm steps, laundry and GFI
 * controls are hidden, groups are moved and resized, and the fan labels get new resource text. In
 * imperial mode only the kitchen fan controls are hidden. GetOpts and SetFields pass through to
 * the presenter, so Initialize must run before either of them.
 */
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.UI;
using Sketch.MP.Settings;
using Sketch.MP.Settings.Model;
using Sketch.MP.Settings.Presenter;
using Sketch.Data.Res;
using System.Windows.Controls;
using System.Windows;
using Sketch.MP;
using Telerik.Windows.Controls;
using Label = Telerik.Windows.Controls.Label;
using Sketch.Interface;
using System;
using Core.Data;
using Sketch.Data;

namespace Sketch.UI.Settings
{
	public partial class SketchElectricalOptsCtrl : SketchOptionsCtrl, IPreferencePageView<SketchElectricalOptsCtrlPresenter, SketchElectricalOptsCtrlModel>
	{
		private SketchElectricalOptsCtrlPresenter _electricalPresenter;

		public SketchElectricalOptsCtrl()
		{
			InitializeComponent();
            // Localized text is applied once at construction, and the metric branch of Initialize
            // later overwrites some label texts with its own resource strings.
            LanguageReplacer.Replace(this);
		}
		public void Initialize(SketchElectricalOptsCtrlPresenter presenter)
		{
			_electricalPresenter = presenter;

			if (_electricalPresenter.IsMetric)
			{
				_outletBaseHtSpn.Unit = SketchDimensionUnit.Millimeters;
				_outletBaseHtSpn.Increment = 50;

				_widthBtwOutletsSpn.Unit = SketchDimensionUnit.Millimeters;
				_widthBtwOutletsSpn.Increment = 50;

				// With the laundry group hidden, the others group is shifted left into the space
				// it frees.
				_laundryGbx.Visibility = Visibility.Hidden;
				_othersGbx.Margin = new Thickness(262, 3, 0, 0);

				_outletKitchenChk.Visibility = Visibility.Hidden;

				_kitchenAdditOutletLbl.Text = RC.GetStr("ADD_OUTLETS");

				_kitchenGfiLbl.Visibility = Visibility.Hidden;
				_kitchenGfiSpn.Visibility = Visibility.Hidden;
				
				_kitchenAdditOutletSpn.Margin = new Thickness(8, 22, 0, 0);
				_kitchenAdditOutletLbl.Margin = new Thickness(52, 22, 0, 0);
				_kitchenFanCbx.Margin = new Thickness(6, 44, 0, 0);
				_kitchenFanCbx.Margin = new Thickness(55, 78, 0, 0);
				_kitchenGbx.Width = 235;
				_kitchenGbx.Height = 105;
				_kitchenFanCbx.Text = RC.GetStr("ADD_EXTRACT_FAN");

				_bathroomGfiSpn.Visibility = Visibility.Hidden;
				_bathroomGfiLbl.Visibility = Visibility.Hidden;
				_bathroomFanCbx.Text = RC.GetStr("ADD_EXTRACT_FAN");
				_bathroomFanChk.Margin = new Thickness(8, 5, 0, 0);
				_bathroomFanCbx.Margin = new Thickness(55, 5, 0, 0);

				_bathroomGbx.Margin = new Thickness(8, 130, 0, 0);
				_bathroomGbx.Height = 82;

				// The asterisk note and the room type group are repositioned and resized to match
				// the rearranged metric groups.
				_asteriskLbl.Margin = new Thickness(5, 411, 0, 0);
				_roomTypeGbx.Width = 525;
				_roomTypeGbx.Height = 317;
			}
			else
			{
				_fanKitchenChk.Visibility = Visibility.Hidden;
				_kitchenFanCbx.Visibility = Visibility.Hidden;
			}

			DataContext = presenter;
		}
		public IElectricalOpts GetOpts()
		{
			return _electricalPresenter.GetOpts();
		}

		public void SetFields(IElectricalOpts opts)
		{
			_electricalPresenter.SetFields(opts);
		}
	}
}
