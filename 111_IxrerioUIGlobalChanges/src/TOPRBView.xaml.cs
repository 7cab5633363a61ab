using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using Core.MP.Presenter.UI;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Proj;

namespace Ixrerio.UI.GlobalChanges
{
    #region Generated class

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class TOPRBView : Core.UI.ControlBase, IViewControl<TOPRBPresenter, TOPRBModel>, System.Windows.Markup.IComponentConnector
    {
        #region Constructors
        public TOPRBView()
        {
            InitializeComponent();
        }
        #endregion

        #region Implementation of IView<TOPRBPresenter>
        public void Initialize(TOPRBPresenter presenter)
        {
            DataContext = presenter;

            presenter.ShowPriceNoteSL += ShowPriceNoteSL;

            var binding = new Binding("NoteSELostFocusCommand") { Source = presenter};
             _noteSE.SetBinding(SmartEditorNew.LostFocusCommandProperty, binding);

        }

        private void ShowPriceNoteSL(PriceNoteListPresenter noteListPresenter)
        {
          PriceNoteSmartListView priceNoteSmartListView = new PriceNoteSmartListView();
          priceNoteSmartListView.SetOwner(this);
          priceNoteSmartListView.ShowDialog(noteListPresenter);
        }

        #endregion

        #region Component Initialization

        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.GlobalChanges;component/toprbview.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this._mainGropBox = ((Telerik.Windows.Controls.GroupBox)(target));
                    return;
                case 2:
                    this._priceRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 3:
                    this._noteRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 4:
                    this._noteSE = ((Core.UI.SmartEditorNew)(target));
                    return;
                case 5:
                    this._priceDoNotChangeRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 6:
                    this._line1 = ((System.Windows.Shapes.Line)(target));
                    return;
                case 7:
                    this._taxRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 8:
                    this._exemptRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 9:
                    this._taxDoNotChangeRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 10:
                    this._line2 = ((System.Windows.Shapes.Line)(target));
                    return;
                case 11:
                    this._opRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 12:
                    this._nonOPRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 13:
                    this._opDoNotChangeRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 14:
                    this._line3 = ((System.Windows.Shapes.Line)(target));
                    return;
                case 15:
                    this._contractorRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 16:
                    this._homeOwnerRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 17:
                    this._repairedByDoNotChangeRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 18:
                    this._line4 = ((System.Windows.Shapes.Line)(target));
                    return;
                case 19:
                    this._setPwiRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 20:
                    this._unsetPwiRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 21:
                    this._pwiDoNotChnageRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                default:
                    this._contentLoaded = true;
                    return;
            }
        }

        #endregion

        #region Fields
        internal Telerik.Windows.Controls.GroupBox _mainGropBox;

        internal System.Windows.Controls.RadioButton _priceRB;

        internal System.Windows.Controls.RadioButton _noteRB;

        internal Core.UI.SmartEditorNew _noteSE;

        internal System.Windows.Controls.RadioButton _priceDoNotChangeRB;

        internal System.Windows.Shapes.Line _line1;

        internal System.Windows.Controls.RadioButton _taxRB;

        internal System.Windows.Controls.RadioButton _exemptRB;

        internal System.Windows.Controls.RadioButton _taxDoNotChangeRB;

        internal System.Windows.Shapes.Line _line2;

        internal System.Windows.Controls.RadioButton _opRB;

        internal System.Windows.Controls.RadioButton _nonOPRB;

        internal System.Windows.Controls.RadioButton _opDoNotChangeRB;

        internal System.Windows.Shapes.Line _line3;

        internal System.Windows.Controls.RadioButton _contractorRB;

        internal System.Windows.Controls.RadioButton _homeOwnerRB;

        internal System.Windows.Controls.RadioButton _repairedByDoNotChangeRB;

        internal System.Windows.Shapes.Line _line4;

        internal System.Windows.Controls.RadioButton _setPwiRB;

        internal System.Windows.Controls.RadioButton _unsetPwiRB;

        internal System.Windows.Controls.RadioButton _pwiDoNotChnageRB;

        private bool _contentLoaded;
        #endregion
    }
    #endregion
}
