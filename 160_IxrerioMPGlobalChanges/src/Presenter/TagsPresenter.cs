/*
 * Drives the add, modify and remove tag panes. The constructor forwards the model's property
 * changes to the view through OnChange and builds one TagPanePresenter per pane model; the view
 * reads these through get-only properties. The Is* flags read and write TagsModel directly.
 */
using Core.Sys;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.Proj.Presenter.Preferences;

namespace Ixrerio.MP.GlobalChanges.Presenter {
    public class TagsPresenter : Presenter<TagsModel> {

        /// <summary>
        /// Assigned only in the constructor; each one wraps the pane model read at that time.
        /// </summary>
        TagPanePresenter _addTagPanePresenter;
        TagPanePresenter _modifyTagPanePresenter;
        TagPanePresenter _removeTagPanePresenter;

        public TagsPresenter(TagsModel model)
            : base(model) {
            _model.OnPropertyChange += OnChange;
            _addTagPanePresenter = new TagPanePresenter(_model.AddTagPaneModel);
            _modifyTagPanePresenter = new TagPanePresenter(_model.ModifyTagPaneModel);
            _removeTagPanePresenter = new TagPanePresenter(_model.RemoveTagPaneModel);
        }

        #region Initializes

        public override void Initialized() {
        }

        #endregion

        public bool IsVisible {
            get { return _model.IsVisible; }
            set { _model.IsVisible = value; }
        }

        /// <summary>
        /// The setters raise no notification themselves; the view learns of a change only if the
        /// model reports it through OnPropertyChange.
        /// </summary>
        public bool IsAddTags {
            get { return _model.IsAddTags; }
            set { _model.IsAddTags = value; }
        }

        public bool IsRemoveTags {
            get { return _model.IsRemoveTags; }
            set { _model.IsRemoveTags = value; }
        }

        public bool IsModifyTags {
            get { return _model.IsModifyTags; }
            set { _model.IsModifyTags = value; }
        }

        public TagPanePresenter AddTagPanePresenter {
            get { return _addTagPanePresenter; }
        }

        public TagPanePresenter ModifyTagPanePresenter {
            get { return _modifyTagPanePresenter; }
        }

        public TagPanePresenter RemoveTagPanePresenter {
            get { return _removeTagPanePresenter; }
        }

    }

}
