/*
 * Presents a pane that holds a list of tag editors, passing the dialog-showing delegates through
 * to its model and offering a command that adds another editor. The constructor points the model's
 * TagChanged callback at a handler that re-raises CanAddNewTag. Initialized tells the model the
 * presenter is ready and hands it the snackbar callback, and Cleanup clears both callbacks.
 * GetTagCollection gathers the tags of the non-empty editors, and Refresh cascades to every
 * editor.
 */
#region

using RelayCommand = Core.Sys.Windows.RelayCommand;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Core.Sys;
using Core.Sys.Windows;
using Jalterel.Core.Pricelist;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Global.Model;

#endregion

namespace Ixrerio.MP.Global.Presenter
{
    public class TagMaterialPanePresenter : Core.Sys.Windows.Presenter<TagMaterialPaneModel>
    {
        public Action<ContactSmartListPresenter>    ShowContactSmartList
        {
            get { return _model.ShowContactSmartList; }
            set { _model.ShowContactSmartList = value; }
        }

        public Action<TagSmartListPresenter>        ShowTagSmartList
        {
            get { return _model.ShowTagSmartList; }
            set { _model.ShowTagSmartList = value; }
        }

        public ICommand AddTagCommand { get; private set; }
        
        public TagMaterialPanePresenter(TagMaterialPaneModel model) : base(model)
        {
            // Hooked up at construction, so edits the model reports as tag changes re-evaluate
            // whether another tag may be added.
            model.TagChanged = TagChanged;
            AddTagCommand = new RelayCommand(OnAddTag);
        }

        /// <summary>
        /// A new tag is allowed only when no editor is empty; with no editors at all, All returns
        /// true.
        /// </summary>
        public bool CanAddNewTag { get { return Tags.All(p => p.IsNotEmpty); } }

        public override void Initialized()
        {
            _model.PresenterInitialized();
            _model.ShowSnackbar = ShowSnackbar;
        }

        public ObservableCollection<TagMaterialEditorPresenter> Tags
        {
            get { return _model.Tags; }
        }

        public void Cleanup()
        {
            _model.ShowSnackbar = null;
            _model.TagChanged = null;
        }

        public List<Tag> GetTagCollection()
        {
            var output = new List<Tag>();
            // Empty editors are skipped, so the result can be shorter than Tags; editor order is
            // kept.
            foreach (TagMaterialEditorPresenter pres in Tags.Where(pres => pres.IsNotEmpty))
            {
                output.Add(pres.GetTag());
            }
            return output;
        }

        private void OnAddTag()
        {
            _model.AddTag(null);
            // Raised after adding because the new editor joins the set that CanAddNewTag checks.
            OnChange("CanAddNewTag");
        }

        public override void Refresh()
        {
            base.Refresh();
            OnChange(string.Empty);
            // Each editor is refreshed after the pane, so its own bindings are re-raised as well.
            foreach(TagMaterialEditorPresenter pres in Tags)
            {
                pres.Refresh();
            }
        }

        private void TagChanged()
        {
            OnChange("CanAddNewTag");
        }
    }
}
