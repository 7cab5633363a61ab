/*
 * Drives a comments dialog whose text can fall back to a stored default. The two static factories
 * build the model, either allow or forbid changing the default, and hook an optional close
 * callback. Save, Cancel and the window's own close all pass through CloseWindow, which turns
 * DialogResult into the model's SaveChanges flag.
 */
using System;
using Core.Interface.ITables;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Rpt.Res;
using Core.Sys;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter {


    public class AddCommentsPresenter : PresenterDialog<AddCommentsModel> {

        public AddCommentsPresenter([NotNull] AddCommentsModel model)
            : base(model) {
        }

        public override void Initialized() {
        }

        public override void CloseWindow() {
            // Runs on every close, so a close without Save or Cancel leaves DialogResult null and
            // records SaveChanges as false.
            _model.SaveChanges = DialogResult ?? false;
            base.CloseWindow();
        }

        public Boolean AllowChangesToDefault {
            get { return _model.AllowChangesToDefault; }
        }

        [CanBeNull]
        public String Comments {
            // Only a null Comments falls back to the default; an empty string is shown as empty.
            get { return _model.Comments ?? _model.DefaultComments; }
            set {
                _model.Comments = value;
                OnChange("Comments");
            }
        }

        public Int32 MaxCommentLength {
            get { return _model.MaxCommentLength; }
        }

        [NotNull]
        public String Title {
            // Uses a resource string when the model has no title.
            get { return _model.Title ?? RS.RES_TOK_10824; }
        }

        // Command functions

        public void Cancel() {
            DialogResult = false;
            _model.SaveChanges = false;
            CloseWindow();
        }

        public void Save([CanBeNull] String comments) {
            DialogResult = true;
            _model.SaveChanges = true;
            // A null argument is stored as an empty string, so after saving the getter no longer
            // falls back to the default.
            _model.Comments = comments ?? String.Empty;
            CloseWindow();
        }

        public Boolean SetCommentsAsDefault() {
            if (AllowChangesToDefault) {
                // Copies the text that is currently shown, which is the default itself when no
                // comments were entered. When defaults are locked, nothing changes and the method
                // returns false.
                _model.DefaultComments = Comments;
                return true;
            }
            return false;
        }

        public void Reset() {
            // Goes through the Comments setter so the view is notified.
            Comments = _model.DefaultComments;
        }


        // Utility

        [NotNull]
        public static AddCommentsPresenter CreatePresenterToShowWithDefaults([NotNull] ICoreState state, [CanBeNull] String defaultComments, [CanBeNull] String comments, [CanBeNull] String title, [CanBeNull] Int32? maxLength, [CanBeNull] ClosedAction completedAction) {
            var model = new AddCommentsModel(state) {
                Comments = comments,
                AllowChangesToDefault = true,
                DefaultComments = defaultComments,
                Title = title
            };
            if (maxLength != null) {
                // A null maxLength keeps the model's own limit.
                model.MaxCommentLength = (Int32)maxLength;
            }
            var presenter = new AddCommentsPresenter(model);
            if (completedAction != null) {
                presenter.WindowClosedEvent += completedAction;
            }
            return presenter;
        }

        [NotNull]
        public static AddCommentsPresenter CreatePresenterToShowWithoutDefaults([NotNull] ICoreState state, [CanBeNull] String comments, [CanBeNull] String title, [CanBeNull] Int32? maxLength, [CanBeNull] ClosedAction completedAction) {
            // Unlike the factory above, the default cannot be changed and no default text is set,
            // so Comments shows null when no comments are given.
            var model = new AddCommentsModel(state) {
                Comments = comments,
                AllowChangesToDefault = false,
                Title = title,
            };
            if (maxLength != null) {
                model.MaxCommentLength = (Int32)maxLength;
            }
            var presenter = new AddCommentsPresenter(model);
            if (completedAction != null) {
                presenter.WindowClosedEvent += completedAction;
            }
            return presenter;
        }

        [NotNull]
        public RtfEditorPresenter GetRtfEditorPresenter() {
            return new RtfEditorPresenter(new RtfEditorModel(_model.State));
        }

    }

}
