/*
 * Backs a tag editing pane: it shows the model's tag editors, adds and removes them through
 * commands, and keeps CanAddNewTag current. Model property changes are forwarded through OnChange.
 * The model's TagSet and TagsChanged events both re-announce CanAddNewTag, and TagAdded is raised
 * after each added tag.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
    public class TagPanePresenter : Presenter<TagPaneModel>
    {
        public Action TagAdded;

        public TagPanePresenter(TagPaneModel model) : base(model)
        {
            model.OnPropertyChange += OnChange;
            AddTagCommand = new RelayCommand(OnAddTag);
            // RemoveCommand passes the clicked item as its parameter, which OnRemoveTag casts to a
            // TagEditorModel.
            RemoveTagCommand = new RemoveCommand(OnRemoveTag);
            model.TagSet += TagSet;
            model.TagsChanged += TagChanged;
        }

        /// <summary>
        /// The flag from TagsChanged is ignored; any tag change just re-checks CanAddNewTag.
        /// </summary>
        private void TagChanged(bool b)
        {
            TagSet();
        }

        private void TagSet()
        {
            OnChange("CanAddNewTag");
        }

        private void OnAddTag()
        {
            _model.AddTag();
            // Local copy before the null check, then the event is raised after the model has added
            // the tag and before CanAddNewTag is re-announced.
            var ev = TagAdded;
            if(ev != null)
                ev();
            OnChange("CanAddNewTag");
        }

        private void OnRemoveTag(object parameter)
        {
            // A null parameter is skipped, and a parameter of another type throws
            // InvalidCastException. The cast to object makes the null check a plain reference
            // comparison.
            var tag = (TagEditorModel)parameter;
            if ((object)tag != null)
            {
                _model.RemoveTagEditor(tag);
                OnChange("CanAddNewTag");
            }
        }

        #region Publics

        /// <summary>
        ///     After the user has selected a tag, this occurs when the mouse leave the box.
        ///     It is at this point that the presenter would set the tag as the enums available
        ///     in that tags enumeration change based on the user selection
        /// </summary>
        public void MouseLeft()
        {
            _model.MouseLeft();
        }

        #endregion

        #region Exposed Properties

        public bool Enabled
        {
            get { return _model.Enabled; }

            set
            {
                _model.Enabled = value;
                OnChange("Enabled");
            }
        }

        public ObservableCollection<TagEditorModel> Tags
        {
            get { return _model.Tags; }
        }

        public bool CanAddNewTag
        {
            // True only when every tag has a non-empty name and value. With no tags All returns
            // true, so adding is allowed. Example: one tag named with an empty value gives false.
            get { return Tags.All(m => m.SelectedTag.Name.Length > 0
                    && m.SelectedTag.TagStringValue.Length > 0); }
        }

        public string RemoveText { get { return RS.REMOVE; } }
        public ICommand AddTagCommand { get; private set; }
        public ICommand RemoveTagCommand { get; private set; }

        public string AddTagButtonText {
            get { return _model.AddTagButtonText; }
        }
       
        #endregion

        #region PreferencePagePresenter Implementation

        public override void Initialized()
        {
        }

        #endregion
    }
}
