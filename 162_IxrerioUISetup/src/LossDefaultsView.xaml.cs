/*
 * A WPF view for loss defaults. It binds to a LossDefaultsPresenter and hands the type-of-loss and
 * cause-of-loss sub-presenters to the matching child controls. The tab order is fixed in the
 * constructor. Initialize must run before CleanUpControl, because cleanup calls into the stored
 * presenter.
 */
namespace Ixrerio.UI.Setup {
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Shell;

    using Core.Sys;
    using Core.UI;
    using Core.UI.Extended;

    using Ixrerio.MP.Proj.Presenter.Preferences;
    using Ixrerio.MP.Proj.Model.Preferences;
    using Ixrerio.UI.ThirdParty;

    using Core.Data;
    using Ixrerio.UI.CovLoss;
    using Ixrerio.UI.Proj;

/// <summary>
/// Interaction logic for LossDefaultsView.xaml
/// </summary>
public partial class LossDefaultsView : ControlBase, IViewControl<LossDefaultsPresenter, LossDefaultsModel>
{
    LossDefaultsPresenter _presenter = null;

	public LossDefaultsView() {
        InitializeComponent();
        SetupTabNavigation();
	}

	public void Initialize(LossDefaultsPresenter presenter) {
        DataContext = _presenter = presenter;

        // The date picker's Language is set from the current culture's IETF tag so that dates are
        // formatted for that culture.
        _dtDateOfLoss.Language = System.Windows.Markup.XmlLanguage.GetLanguage(Cultures.CurrentInfo.IetfLanguageTag);
        _tolControl.Initialize(presenter.TypeOfLossPresenter);
        _colControl.Initialize(presenter.CauseOfLossPresenter);
        
        // Initialized is called last, after both child controls have received their presenters.
        presenter.Initialized();
	}

    public override void CleanUpControl() {
        _presenter.CleanUpPresenter();
        // After this, _presenter is null, so CleanUpControl needs a new Initialize before it can
        // run again.
        _presenter = null;
    }

    void SetupTabNavigation() {
        var controls = new List<Control>() 
            { 
                _lossDefaultsGB, _lossAddress, _dtDateOfLoss, _dtTimeOfLoss, _tolControl, _colControl
            };

        foreach (Control c in controls)
        {
            // Local mode makes TabIndex values count only among each container's own children, so
            // nested controls keep their own order.
            KeyboardNavigation.SetTabNavigation(c, KeyboardNavigationMode.Local);
            KeyboardNavigation.SetControlTabNavigation(c, KeyboardNavigationMode.Local);
        }

        // These indices give the tab order: address, date, time, type of loss, cause of loss, then
        // catastrophe code.
        _lossAddress.TabIndex = 00;
        _dtDateOfLoss.TabIndex = 01;
        _dtTimeOfLoss.TabIndex = 02;
        _tolControl.TabIndex = 03;
        _colControl.TabIndex = 04;
        _catastropheCodeValTxtBlk.TabIndex = 05;
    }
}
}
