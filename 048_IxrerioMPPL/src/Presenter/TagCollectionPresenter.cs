/*
 * Keeps one TagPresenter per tag of a TagCollectionModel. It saves the model's tags whenever a tag
 * presenter reports a change or the model is about to switch items. Initialized subscribes to the
 * model's events and builds the first set of tag presenters. Each later tag list change rebuilds
 * them and then raises EventTagListChanged for the view.
 */
using System;
using Ixrerio.MP.PL.Model;
using Core.Sys;
using Ixrerio.Busi.PL;
using System.Collections.Generic;

namespace Ixrerio.MP.PL.Presenter
{
    public class TagCollectionPresenter : Presenter<TagCollectionModel>
    {
        public bool IsReadOnly { get { return _model.IsReadOnly; } }
        public bool IsEditable { get { return !_model.IsReadOnly; } }

        public PriceList PriceList {
            get { return _model.PriceList; }
        }

        public IEnumerator<TagPresenter> TagPresenters {
            get { return _tagPresenters.GetEnumerator(); }
        }

        public Action EventTagListChanged;

        public TagCollectionPresenter(TagCollectionModel model) : base(model) { }

        /// <summary>
        /// The finalizer unhooks from the model's events and from every tag presenter.
        /// </summary>
        ~TagCollectionPresenter()
        {
            if (_model != null) {
                _model.EventPreItemChanged -= OnPreItemChange;
                _model.EventTagListChanged -= OnTagListChanged;
            }
            ClearTagPresenters();
        }

        public override void Initialized()
        {
            _model.EventPreItemChanged += OnPreItemChange;
            _model.EventTagListChanged += OnTagListChanged;
            OnTagListChanged();
        }

        public bool AddTag(Core.Data.Tag t)
        {
            return _model.AddTag(t);
        }

        public bool RemoveTag(string tagName, string tagValue)
        {
            if (_model.RemoveTag(tagName, tagValue)) {
                // A removal is saved straight away, while AddTag leaves the new tag unsaved until
                // a later save.
                _model.SaveTags();
                return true;
            }
            return false;
        }

        public void SaveTags()
        {
            _model.SaveTags();
        }

        private void OnPreItemChange()
        {
            // Saving here, before the model replaces its item, writes pending edits to the item
            // being left.
            SaveTags();
        }

        private void OnTagListChanged()
        {
            RefreshTagPresenters();
            if (EventTagListChanged != null) {
                EventTagListChanged();
            }
        }

        private readonly List<TagPresenter> _tagPresenters = new List<TagPresenter>();
        private void ClearTagPresenters()
        {
            foreach (TagPresenter t in _tagPresenters) {
                t.EventTagChanged -= SaveTags;
            }
            _tagPresenters.Clear();
        }

        private void RefreshTagPresenters()
        {
            // Old presenters are unhooked from SaveTags before the list is cleared. A new
            // presenter is then made for each tag, sharing this collection's read-only setting; a
            // null Tags enumerator yields an empty list.
            ClearTagPresenters();
            for(IEnumerator<Core.Data.Tag> i = _model.Tags; i != null && i.MoveNext(); ) {
                Core.Data.Tag t = i.Current;
                TagModel m = new TagModel(t, PriceList, IsReadOnly);
                TagPresenter p = new TagPresenter(m);
                p.EventTagChanged += SaveTags;
                _tagPresenters.Add(p);
            }
        }
    }
}
