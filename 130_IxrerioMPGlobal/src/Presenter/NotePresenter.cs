/*
 * Holds a note's text and read-only flag. On first access to RtfPresenter it builds an RTF editor
 * presenter over a new model seeded with the current Text and the shared state.
 */
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI;
using Core.MP.Presenter.UI.Extended;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
    public class NotePresenter
    {
        private readonly IXm8State _xm8State;
        public string Text;
        public bool Saved;

        private readonly bool _readOnly;

        private RtfEditorDialogPresenter _rtfPresenter;
        public RtfEditorDialogPresenter RtfPresenter
        {
            // Text is read only when the presenter is first built. Later changes to Text don't
            // reach an existing presenter unless RtfPresenter is reassigned.
            get { return _rtfPresenter ?? (_rtfPresenter = new RtfEditorDialogPresenter(new RtfEditorDialogModel(_readOnly, _xm8State) { RtfText = Text })); }
            set { _rtfPresenter = value; }
        }

        public NotePresenter(string text, bool readOnly, IXm8State xm8State)
        {
            _xm8State = xm8State;
            Text = text;
            _readOnly = readOnly;
        }
    }
}
