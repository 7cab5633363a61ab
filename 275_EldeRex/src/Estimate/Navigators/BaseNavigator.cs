/*
 * Drives two-pane fragment navigation for an estimate screen: a master pane and a detail (items)
 * pane, each shown in a container whose id a subclass supplies. Each pane keeps its current
 * fragment tag and a stack of earlier tags. A launch method finds a fragment (passed in, found by
 * tag, or built by the factory from stored state), stores the state of the fragment being
 * replaced, may push the old tag, and replaces the container. Per-tag state Bundles live in one
 * shared Bundle, which OnSaveState writes out together with the tags and stacks, and the
 * constructor reads back. Every replacement also saves the estimate and logs it, and subclasses
 * decide how back presses walk the stacks.
 */
using Android.OS;
using Android.Support.V4.App;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.Transfer;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Estimate.Factories;
using EldeRex.Estimate.Interfaces;

namespace EldeRex.Estimate.Navigators
{
    public abstract class BaseNavigator : IEstimateNavigator
    {
        /// <summary>
        /// Keys under which OnSaveState writes the navigation state and the constructor reads it
        /// back. Renaming one makes state saved under the old key unreadable on restore.
        /// </summary>
        private const string ItemsFragmentStackKey = "BaseNavigator.ItemsFragmentStackKey";
        private const string MasterFragmentStackKey = "BaseNavigator.MastaerFragmentStackKey";
        private const string FragmentStateKey = "BaseNavigator.FragmentStateKey";
        private const string FragmentArgumentsKey = "BaseNavigator.FragmentArgumentKey";
        private const string MasterFragmentKey = "BaseNavigator.MasterFragmentKey";
        private const string ItemsFragmentKey = "BaseNavigator.ItemFragmentKey";

        protected abstract int MasterId { get; }
        protected abstract int DetailId { get; }
        public abstract int OverviewId { get; }

        public abstract Fragment CurrentMasterFragment { get; }
        public abstract Fragment CurrentDetailsFragment { get; }
        /// <summary>
        /// Builds a new two-element list on each read. Either element may be null when a subclass
        /// reports no fragment for that pane.
        /// </summary>
        public List<Fragment> CurrentFragments => new List<Fragment> { CurrentMasterFragment, CurrentDetailsFragment };

        /// <summary>
        /// Returns the live master stack, not a copy, so enumeration runs from the most recent tag
        /// to the oldest.
        /// </summary>
        public IEnumerable<string> MasterBackNavigationFragmentTags => _previousMasterFragmentTagStack;

        /// <summary>
        /// Tags of the fragments now shown in each pane. They are null until the first launch, or
        /// when nothing was restored.
        /// </summary>
        protected string _currentMasterFragmentTag;
        protected string _currentItemsFragmentTag;

        /// <summary>
        /// Tags to return to on back. Only LaunchMasterFragment and LaunchItemsFragment push onto
        /// these, and subclasses pop from them.
        /// </summary>
        protected readonly Stack<string> _previousItemsFragmentTagStack;
        protected readonly Stack<string> _previousMasterFragmentTagStack;
        /// <summary>
        /// Holds one child Bundle per fragment tag. It carries arguments into CreateFragment and
        /// state captured by SaveFragment, and OnSaveState saves it as a whole.
        /// </summary>
        private readonly Bundle _fragmentStateData;

        protected IEstimateFragmentFactory _estimateFragmentFactory;
        protected Shared.Logging.IMobileLogger _logger;
        protected readonly FragmentManager _fm;
        protected readonly Shared.Project.IProjectModel _projectModel;

        /// <summary>
        /// A null savedState gives empty stacks, an empty state Bundle and null current tags.
        /// Otherwise each piece is read back under the key OnSaveState used, and a new factory is
        /// always created.
        /// </summary>
        public BaseNavigator(FragmentManager fm, Bundle savedState, Shared.Project.IProjectModel projectModel, Shared.Logging.IMobileLogger logger)
        {
            _fm = fm;

            // A missing string yields a fresh stack with capacity 4. OnSaveState skips empty
            // stacks, so the string is also missing when the stack was empty. A saved string is
            // deserialized from JSON, turned into a list and rebuilt into a new Stack.
            var itemize = savedState?.GetString(ItemsFragmentStackKey);
            var previousTags = (itemize != null ?
                Newtonsoft.Json.JsonConvert.DeserializeObject<Stack<string>>(itemize) :
                new Stack<string>(4))
                .ToList();
            _previousItemsFragmentTagStack = previousTags.Any() ?
                new Stack<string>(previousTags) : new Stack<string>(4);

            var masterItemsize = savedState?.GetString(MasterFragmentStackKey);
            var masterPreviousTags = (masterItemsize != null ?
                Newtonsoft.Json.JsonConvert.DeserializeObject<Stack<string>>(masterItemsize) :
                new Stack<string>(4))
                .ToList();
            _previousMasterFragmentTagStack = masterPreviousTags.Any() ?
                new Stack<string>(masterPreviousTags) : new Stack<string>(4);

            // Falls back to an empty Bundle when nothing was saved or the stored value is not a
            // Bundle.
            _fragmentStateData = (savedState?.GetParcelable(FragmentStateKey) as Bundle) ?? new Bundle();

            _currentMasterFragmentTag = savedState?.GetString(MasterFragmentKey);
            _currentItemsFragmentTag = savedState?.GetString(ItemsFragmentKey);

            _estimateFragmentFactory = new EstimateFragmentFactory();

            _logger = logger;
            _projectModel = projectModel;
        }

        /// <summary>
        /// A null bundle gets nothing written. The stacks are written as JSON only when they are
        /// non-empty, so the constructor rebuilds them empty otherwise; the per-tag Bundle is
        /// written whole.
        /// </summary>
        public virtual void OnSaveState(Bundle savedState)
        {
            if (savedState != null)
            {
                savedState.PutString(MasterFragmentKey, _currentMasterFragmentTag);
            }

            if (savedState != null)
            {
                savedState.PutString(ItemsFragmentKey, _currentItemsFragmentTag);
            }

            if (_previousItemsFragmentTagStack.Count > 0 && savedState != null)
            {
                savedState.PutString(ItemsFragmentStackKey, Newtonsoft.Json.JsonConvert.SerializeObject(_previousItemsFragmentTagStack));
            }

            if (_previousMasterFragmentTagStack.Count > 0 && savedState != null)
            {
                savedState.PutString(MasterFragmentStackKey, Newtonsoft.Json.JsonConvert.SerializeObject(_previousMasterFragmentTagStack));
            }

            savedState?.PutParcelable(FragmentStateKey, _fragmentStateData as IParcelable);
        }

        public abstract void LaunchDefaultScreen();

        public abstract void LaunchDefaultDetailsScreen();

        public abstract void LaunchSubFoldersScreen(int groupId, string groupName, int groupDepth);

        /// <summary>
        /// Drops the whole detail back stack and removes the current detail fragment at once, even
        /// if state is lost. Does nothing when the stack is already empty, even if a detail
        /// fragment is showing.
        /// </summary>
        public void ClearOnBack()
        {
            if (!_previousItemsFragmentTagStack.Any())
            {
                return;
            }

            _previousItemsFragmentTagStack.Clear();
            var fragment = CurrentDetailsFragment;
            if (fragment != null)
            {
                _fm.BeginTransaction()
                    .Remove(fragment)
                    .CommitNowAllowingStateLoss();
            }
        }

        /// <summary>
        /// Switches the detail pane without pushing onto the back stack, which is why the back
        /// handlers call it after popping: pushing here would put the popped tag straight back. A
        /// fragment already registered under the tag is reused before a new one is built.
        /// </summary>
        public void ChangeSubScreen(string tag)
        {
            var newSubscreenFragment = _fm.FindFragmentByTag(tag) ?? CreateFragment(tag);

            SaveFragment(_currentItemsFragmentTag);
            _currentItemsFragmentTag = tag;

            ReplaceCurrentFragment(newSubscreenFragment, DetailId, tag);
        }

        /// <summary>
        /// Master-pane counterpart of ChangeSubScreen: it stores the outgoing state and replaces
        /// the master container without pushing.
        /// </summary>
        public void ChangeMasterSubScreen(string tag)
        {
            var newSubscreenFragment = _fm.FindFragmentByTag(tag) ?? CreateFragment(tag);

            SaveFragment(_currentMasterFragmentTag);
            _currentMasterFragmentTag = tag;

            ReplaceCurrentFragment(newSubscreenFragment, MasterId, tag);
        }

        public virtual void LaunchPricelistSearch()
        {
            ChangeSubScreen(nameof(Items.Search.PricelistSearchFragment));
        }

        /// <summary>
        /// The arguments are merged into the tag's stored state before CreateFragment reads it, so
        /// the new fragment is built with them. The merge keeps keys from an earlier launch under
        /// the same tag unless they are overwritten.
        /// </summary>
        public virtual void LaunchItemOverviewScreen(bool isAddMode, bool isBulk = false)
        {
            SetFragmentState("com.fendanex.jalterelItemOverviewFragment",
                Items.ItemDetails.ItemOverviewFragment.CreateArguments(isBulk));
            var newFragment = CreateFragment("com.fendanex.jalterelItemOverviewFragment");
            LaunchItemsFragment("com.fendanex.jalterelItemOverviewFragment", newFragment, true);
        }

        public void LaunchPriceEditScreen(string activity)
        {
            SetFragmentState("ItemPriceEditFragmentTag",
                Items.ItemDetails.ItemPriceEditFragment.CreateArguments(activity));
            var newFragment = CreateFragment("ItemPriceEditFragmentTag");
            LaunchItemsFragment("ItemPriceEditFragmentTag", newFragment, true);
        }

        /// <summary>
        /// With addCurrentToStack false, the current detail screen is replaced without being
        /// recorded for back.
        /// </summary>
        public void LaunchRelatedItem(string catSel, string catDocCode, bool addCurrentToStack = true)
        {
            var relatedItemsFragment = Items.RelatedItemsFragment.NewInstance(catSel, catDocCode);
            LaunchItemsFragment(nameof(Items.RelatedItemsFragment), relatedItemsFragment, addCurrentToStack);
        }

        public virtual void LaunchInventoryNote(int refItemID, IEnumerable<int> currentlySelectedGroups)
        {
            Bundle args = new Bundle();
            args.PutInt("InventoryNoteFragment.ItemRefID", refItemID);
            args.PutIntArray("InventoryNoteFragment.SelectedGroups", currentlySelectedGroups.ToArray());
            var inventoryNoteFragment = Items.Inventory.InventoryNoteFragment.NewInstance(args);
            LaunchItemsFragment("EldeRex.Items.Inventory.InventoryNoteFragment", inventoryNoteFragment, true);
        }

        public void LaunchSimilarItems(string searchTerm)
        {
            var similarItemsFragment = Items.SimilarItemsFragment.Create(searchTerm);
            LaunchItemsFragment(nameof(Items.SimilarItemsFragment), similarItemsFragment, true);
        }

        public void LaunchMacroDetails(string macroCode, string macroDesc, bool isUserMacro)
        {
            var details = Items.Macros.MacroDetailFragment.NewInstance(macroCode, macroDesc, isUserMacro);
            LaunchItemsFragment("EldeRex.fragments.MacroDetailFragment", details, true);
        }

        /// <summary>
        /// No fragment is passed, so LaunchItemsFragment reuses one already registered under the
        /// tag, or else builds one from stored state.
        /// </summary>
        public void LaunchFilterContents()
        {
            LaunchItemsFragment("EldeRex.fragments.XactContentsFilterFragment");
        }

        public void LaunchRefSearchResults(string parentTopicCode, string parentTopicDescription)
        {
            var details = Items.ReferenceSearch.RefSearchResultsFragment.Create(parentTopicCode, parentTopicDescription);
            LaunchItemsFragment("EldeRex.fragments.RefSearchResultsFragment", details, true);
        }

        public void LaunchSelectMacro(List<TransferItemDoc> selections, bool addToBackStack = true)
        {
            SetFragmentState("EldeRex.fragments.SelectMacroFragment", 
                Items.Macros.SelectMacroFragment.CreateArguments(selections));
            var newFragment = CreateFragment("EldeRex.fragments.SelectMacroFragment");
            LaunchItemsFragment("EldeRex.fragments.SelectMacroFragment", newFragment, addToBackStack);
        }

        /// <summary>
        /// Sets the detail tag directly instead of using LaunchItemsFragment. The outgoing
        /// fragment's state is not stored and nothing is pushed onto the detail stack.
        /// </summary>
        public void LaunchQuickReferenceScreen()
        {
            var quickReferenceFragment = _fm.FindFragmentByTag("ListViewQuickReferenceFragment") ??
                                         CreateFragment("ListViewQuickReferenceFragment");
            _currentItemsFragmentTag = "ListViewQuickReferenceFragment";
            ReplaceCurrentFragment(quickReferenceFragment, DetailId, "ListViewQuickReferenceFragment");
        }

        public void LaunchSelectMultipleQuickReferenceScreen()
        {
            var fragment = _fm.FindFragmentByTag("ListViewSelectMultipleReferenceFragment") ??
                                         CreateFragment("ListViewSelectMultipleReferenceFragment");
            _currentItemsFragmentTag = "ListViewSelectMultipleReferenceFragment";
            ReplaceCurrentFragment(fragment, DetailId, "ListViewSelectMultipleReferenceFragment");
        }

        /// <summary>
        /// Built without SetFragmentState, so the fragment gets whatever state was last stored
        /// under its tag, or null.
        /// </summary>
        public void LaunchCreateItemVoiceNote()
        {
            var addVoiceFragment = CreateFragment("com.fendanex.jalterel.EditItemDetails.EditItemNotes.AddVoiceNoteFragment");
            LaunchItemsFragment("com.fendanex.jalterel.EditItemDetails.EditItemNotes.AddVoiceNoteFragment", addVoiceFragment);
        }

        public void LaunchItemVoiceNote(TransferItemDoc itemDoc)
        {
            SetFragmentState("com.fendanex.jalterel.EditItemDetails.EditItemNotes.EditVoiceNoteFragment",
                Items.ItemDetails.EditItemNotes.EditItemVoiceNoteFragment.CreateArguments(itemDoc));
            var editVoiceFragment = CreateFragment("com.fendanex.jalterel.EditItemDetails.EditItemNotes.EditVoiceNoteFragment");
            LaunchItemsFragment("com.fendanex.jalterel.EditItemDetails.EditItemNotes.EditVoiceNoteFragment", editVoiceFragment);
        }

        public void LaunchTextNote(TransferItemDoc itemDoc)
        {
            SetFragmentState("com.fendanex.jalterel.EditItemDetails.EditItemNotes.ItemTextNoteFragment", 
                Items.ItemDetails.EditItemNotes.ItemTextNoteFragment.CreateArguments(itemDoc));
            var textNoteFragment = CreateFragment("com.fendanex.jalterel.EditItemDetails.EditItemNotes.ItemTextNoteFragment");
            LaunchItemsFragment("com.fendanex.jalterel.EditItemDetails.EditItemNotes.ItemTextNoteFragment", textNoteFragment);
        }

        /// <summary>
        /// Picks the passed fragment first, then one registered under the tag, then a new one built
        /// from stored state. The outgoing tag is pushed only when addToBackStack is set, the tag
        /// is not null and it differs from the new tag. Example: current "A", launch "B" gives
        /// stack [A] and current "B"; launching "B" again pushes nothing.
        /// </summary>
        protected void LaunchMasterFragment(string tag, Fragment fragment = null, bool addToBackStack = true)
        {
            var subscreenFragment = fragment ?? _fm.FindFragmentByTag(tag) ?? CreateFragment(tag);

            SaveFragment(_currentMasterFragmentTag);
            if (addToBackStack && tag != _currentMasterFragmentTag && _currentMasterFragmentTag != null)
            {
                _previousMasterFragmentTagStack.Push(_currentMasterFragmentTag);
            }
            _currentMasterFragmentTag = tag;

            ReplaceCurrentFragment(subscreenFragment, MasterId, _currentMasterFragmentTag);
        }

        /// <summary>
        /// Detail-pane counterpart of LaunchMasterFragment with the same lookup and push rules,
        /// using DetailId and the items stack.
        /// </summary>
        protected void LaunchItemsFragment(string tag, Fragment fragment = null, bool addToBackStack = true)
        {
            var subscreenFragment = fragment ?? _fm.FindFragmentByTag(tag) ?? CreateFragment(tag);

            // State is stored before the current tag changes, because SaveFragment looks up the
            // outgoing fragment by that tag.
            SaveFragment(_currentItemsFragmentTag);
            if (addToBackStack && tag != _currentItemsFragmentTag && _currentItemsFragmentTag != null)
            {
                _previousItemsFragmentTagStack.Push(_currentItemsFragmentTag);
            }
            _currentItemsFragmentTag = tag;

            ReplaceCurrentFragment(subscreenFragment, DetailId, _currentItemsFragmentTag);
        }

        /// <summary>
        /// Commit schedules the transaction rather than running it at once. The estimate is then
        /// saved. The explicit cast throws if the project model does not implement IEstimateSaver;
        /// the ?. only skips a null model.
        /// </summary>
        protected virtual void ReplaceCurrentFragment(Fragment fragment, int contentContainerId, string curFragmentTag)
        {
            _fm.BeginTransaction()
                            .SetCustomAnimations(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut)
                            .Replace(contentContainerId, fragment, curFragmentTag)
                            .Commit();

            ((Shared.Project.IEstimateSaver)this._projectModel)?.SaveEstimate();
            this._logger.Log(Shared.Logging.MessageLevel.Info, Shared.Logging.MessageSensitivity.None, "Save estimate after navigation.");
        }

        /// <summary>
        /// Makes sure a state Bundle exists for the tag, then lets the fragment write into that
        /// same Bundle if it is registered and implements IBundleStorage. A fragment without that
        /// interface leaves only an empty entry.
        /// </summary>
        protected void SaveFragment(string fragmentTag)
        {
            var state = GetFragmentState(fragmentTag);
            if (state == null)
            {
                state = new Bundle();
                SetFragmentState(fragmentTag, state);
            }

            var iface = _fm.FindFragmentByTag(fragmentTag) as IBundleStorage;
            iface?.Store(state, fragmentTag);
        }

        protected Bundle GetFragmentState(string fragmentTag)
        {
            return _fragmentStateData.GetBundle(fragmentTag);
        }

        /// <summary>
        /// Merges into an existing Bundle, where keys in newState overwrite and other keys are
        /// kept. Otherwise newState itself becomes the entry, so later changes to that object show
        /// up in the stored state.
        /// </summary>
        protected void SetFragmentState(string fragmentTag, Bundle newState)
        {
            var fragmentState = GetFragmentState(fragmentTag);
            if (fragmentState != null)
            {
                fragmentState.PutAll(newState);
            }
            else
            {
                _fragmentStateData.PutBundle(fragmentTag, newState);
            }
        }

        /// <summary>
        /// Passes the tag's stored Bundle to the factory, or null when none was stored.
        /// </summary>
        protected Fragment CreateFragment(string fragmentTag)
        {
            return _estimateFragmentFactory.CreateFragment(fragmentTag, GetFragmentState(fragmentTag));
        }

        /// <summary>
        /// Each returns true when it handled the press; subclasses define how the stacks are
        /// walked.
        /// </summary>
        public abstract bool OnBackButton();
        public abstract bool OnSecondaryBackButton();
    }
}
