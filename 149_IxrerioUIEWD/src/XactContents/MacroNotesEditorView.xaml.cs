/*
 * Window for editing macro notes in a rich-text editor, typed to MacroNotesEditorViewModel through
 * WindowBaseVM. On initialize, the editor gets the view model's RTF presenter before base setup
 * runs; after the window closes, the view model frees its memory before base cleanup.
 */
using Core.Sys;
using Core.UI;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.UI.EWD.XactContents
{
    public partial class MacroNotesEditorView : MacroNotesEditorViewWrapper
    {
        public MacroNotesEditorView()
        {
            InitializeComponent();
        }

        public override void OnInitialize(MacroNotesEditorViewModel viewModel)
        {
            _rtfEditor.Initialize(viewModel.RtfEditorPresenter);
            base.OnInitialize(viewModel);
        }

        protected override void OnClosedCleanUp()
        {
            _viewModel.CleanUpMemory();
            base.OnClosedCleanUp();
        }
    }

    public class MacroNotesEditorViewWrapper : 
        WindowBaseVM<ViewModelBaseEventArgs, MacroNotesEditorViewModel>
    {
    }
}
