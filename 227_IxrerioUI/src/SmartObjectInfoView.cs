/*
 * A window that shows a smart object's information and hands note printing to the print library.
 * When the presenter raises PrintNote, the note text and state are sent straight to
 * PrintLibUI.DirectPrintFromString. The handler is subscribed in OnInitialize before the base
 * call, so _presenter must already be set at that point.
 */
using Ixrerio.Interface.ITables;
using Ixrerio.MP.VelmeRo.Model;
using Ixrerio.MP.VelmeRo.Presenter;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.Data.Res;
using Ixrerio.UI.PrintLib;


namespace Ixrerio.UI
{
    /// <summary>
    /// Interaction logic for SmartObjectInfoView.xaml
    /// </summary>
    public class SmartObjectInfoViewWrapper : Core.UI.WindowBase<SmartObjectInfoPresenter, SmartObjectInfoModel> { }

    public partial class SmartObjectInfoView : SmartObjectInfoViewWrapper
    {
        public SmartObjectInfoView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(SmartObjectInfoPresenter presenter)
        {
            InitEvents();
            base.OnInitialize(presenter);
        }

        private void InitEvents()
        {
            _presenter.PrintNote += PrintNote;
        }

        void PrintNote(IXm8State xm8State, string noteText)
        {
            PrintLibUI.DirectPrintFromString(noteText, xm8State, null);
        }
    }
}
