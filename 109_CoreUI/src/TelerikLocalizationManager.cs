/*
 * Supplies the application's own strings to Telerik controls, which ask their localization manager
 * for text by key. Each known key is matched against a fixed list and answered from RS resources,
 * and any other key falls through to the base LocalizationManager lookup. The list covers grid
 * filtering and grouping, the data pager, spell-check and find-replace dialogs, docking panes and
 * common commands.
 */
using Telerik.Windows.Controls;
using Core.Data.Res;

namespace Core.UI
{
	public class TelerikLocalizationManager : LocalizationManager
	{
		/// <summary>
		/// Keys are compared case-sensitively, so "gridviewfilter" misses the "GridViewFilter" case
		/// and reaches the base lookup; a null key matches no case and goes there too.
		/// </summary>
		public override string GetStringOverride(string key)
		{
			// Each RS member is read on every call, so nothing is cached here.
			switch (key)
			{
				case "Categorize":
					return RS.CATEGORIZE;
				case "Alphabetical":
					return RS.ALPHABETICAL;
				case "GridViewAlwaysVisibleNewRow":
					return RS.FILTER_ADD_NEW_ITEM;
				case "GridViewClearFilter":
					return RS.CLEAR_FILTER;
				case "GridViewFilter":
					return RS.FILTER;
				case "GridViewFilterAnd":
					return RS.TAG_FILTER_AND_TEXT;
				case "GridViewFilterContains":
					return RS.FILTER_COMPARISON_CONTAINS;
				case "GridViewFilterDoesNotContain":
					return RS.FILTER_COMPARISON_DOES_NOT_CONTAIN;
				case "GridViewFilterEndsWith":
					return RS.FILTER_COMPARISON_ENDS_WITH;
				case "GridViewFilterIsContainedIn":
					return RS.FILTER_COMPARISON_CONTAINED_IN;
				case "GridViewFilterIsEqualTo":
					return RS.FILTER_COMPARISON_EQUAL_TO;
				case "GridViewFilterIsGreaterThan":
					return RS.FILTER_COMPARISON_IS_GREATER_THAN;
				case "GridViewFilterIsGreaterThanOrEqualTo":
					return RS.FILTER_COMPARISON_IS_GREATER_THAN_EQUAL_TO;
				// Negated comparisons use the _NEGATIVE resources, e.g.
				// "GridViewFilterIsNotEqualTo" returns RS.FILTER_COMPARISON_IS_EQUALS_NEGATIVE.
				case "GridViewFilterIsNotContainedIn":
					return RS.FILTER_COMPARISON_IS_CONTAINED_NEGATIVE;
				case "GridViewFilterIsLessThan":
					return RS.FILTER_COMPARISON_IS_LESS_THAN;
				case "GridViewFilterIsLessThanOrEqualTo":
					return RS.FILTER_COMPARISON_IS_LESS_THAN_EQUAL_TO;
				case "GridViewFilterIsNotEqualTo":
					return RS.FILTER_COMPARISON_IS_EQUALS_NEGATIVE;
				case "GridViewFilterMatchCase":
					return RS.FILTER_COMPARISON_MATCH_CASE;
				case "GridViewFilterOr":
					return RS.TAG_FILTER_OR_TEXT;
				case "GridViewFilterSelectAll":
					return RS.SELECT_ALL;
				case "GridViewFilterShowRowsWithValueThat":
					return RS.FILTER_COMPARISON_HEADER;
				case "GridViewFilterStartsWith":
					return RS.FILTER_COMPARISON_BEGINS_WITH;
				// These keys answer with NULL_VALUE and STRING_EMPTY rather than the IS_NULL or
				// IS_EMPTY texts used further down.
				case "GridViewFilterDistinctValueNull":
					return RS.NULL_VALUE;
				case "GridViewFilterDistinctValueStringEmpty":
					return RS.STRING_EMPTY;
				case "GridViewFilterIsEmpty":
					return RS.IS_EMPTY;
				case "GridViewFilterIsNotEmpty":
					return RS.IS_NOT_EMPTY;
				case "GridViewFilterIsNull":
					return RS.IS_NULL;
				case "GridViewFilterIsNotNull":
					return RS.IS_NOT_NULL;
				case "GridViewGroupPanelText":
					return RS.GROUP_PANEL_TEXT;
				case "GridViewGroupPanelTopText":
					return RS.GROUP_PANEL_TOP_TEXT;
				case "GridViewGroupPanelTopTextGrouped":
					return RS.GROUP_PANEL_TOP_TEXT_GROUPED;
				// Data pager texts come from the PAGED_LIST_ resources.
				case "RadDataPagerEllipsisString":
					return RS.PAGED_LIST_ELIPSIES;
				case "RadDataPagerOf":
					return RS.PAGED_LIST_OF;
				case "RadDataPagerPage":
					return RS.PAGED_LIST_PAGE;
				// This key carries a prefix unlike its neighbours and must match exactly as
				// written to reach PAGER_ITEM_COUNT_LBL.
				case "Ixrerio_RadDataPagerItemCount":
					return RS.PAGER_ITEM_COUNT_LBL;
				case "Documents_SpellCheckingDialog_Header":
					return RS.SPELL_CHECK_CHECKING;
				case "Documents_SpellCheckingDialog_NotInDictionary":
					return RS.SPELL_CHECK_NOT_IN_DICTIONARY;
				case "Documents_SpellCheckingDialog_IgnoreAll":
					return RS.SPELL_CHECK_IGNORE_ALL;
				case "Documents_SpellCheckingDialog_AddToDictionary":
					return RS.SPELL_CHECK_ADD_TO_DICTIONARY;
				case "Documents_SpellCheckingDialog_ChangeTo":
					return RS.SPELL_CHECK_CHANGE_TO;
				case "Documents_SpellCheckingDialog_Change":
					return RS.SPELL_CHECK_CHANGE;
				case "Documents_SpellCheckingDialog_Suggestions":
					return RS.SPELL_CHECK_SUGGESTIONS;
				case "Documents_SpellCheckingDialog_EditCustomDictionary":
					return RS.SPELL_CHECK_EDIT_CUSTOM_DICTIONARY_ELLIPSES;
				// Both completion-message keys fall through to one result,
				// RS.SPELL_CHECK_COMPLETE.
				case "Documents_SpellCheckingDialog_SpellingCheckIsComplete":
				case "SpellChecker_SpellingCheckIsCompleteMessage":
					return RS.SPELL_CHECK_COMPLETE;
				// The message header reuses RS.SPELL_CHECK_CHECKING, the same text as the dialog
				// header, so editing that resource changes both.
				case "SpellChecker_SpellingCheckIsCompleteMessageHeader":
					return RS.SPELL_CHECK_CHECKING;
				case "Documents_EditCustomDictionaryDialog_Header":
					return RS.SPELL_CHECK_EDIT_CUSTOM_DICTIONARY;
				case "Documents_EditCustomDictionaryDialog_Word":
					return RS.SPELL_CHECK_WORD;
				case "Documents_EditCustomDictionaryDialog_Dictionary":
					return RS.SPELL_CHECK_DICTIONARY;
				// Add and Delete reuse the general RS.ADD and RS.DELETE; the plain "Delete" key
				// below returns the same RS.DELETE.
				case "Documents_EditCustomDictionaryDialog_Add":
					return RS.ADD;
				case "Documents_EditCustomDictionaryDialog_Delete":
					return RS.DELETE;
				case "Documents_EditCustomDictionaryDialog_DeleteAll":
					return RS.SPELL_CHECK_DELETE_ALL;
				// Generic keys shared by many controls; Copy and Paste use the _MENU resources.
				case "Ok":
					return RS.OK;
				case "Cancel":
					return RS.CANCEL;
				case "Close":
					return RS.CLOSE;
				case "Hide":
					return RS.HIDE;
				case "Auto_hide":
					return RS.AUTO_HIDE;
				case "Copy":
					return RS.COPY_MENU;
				case "Paste":
					return RS.PASTE_MENU;
				case "Delete":
					return RS.DELETE;
				case "BusyIndicatorLoading":
					return RS.LOADING;
				case "ExpandHierarchyItem":
					return RS.EXPAND_UI;
				case "CollapseHierarchyItem":
					return RS.COLLAPSE_UI;
				case "BeginEdit":
					return RS.BEGIN_EDIT;
				case "BeginInsert":
					return RS.BEGIN_INSERT;
				// Row and cell variants of cancel and commit fall through to one shared resource
				// each.
				case "CancelRowEdit":
				case "CancelCellEdit":
					return RS.CANCEL_EDIT;
				case "CommitEdit":
				case "CommitCellEdit":
					return RS.COMMIT_EDIT;
				case "Floating":
					return RS.UI_PANE_FLOATING;
				case "Dockable":
					return RS.UI_PANE_DOCKABLE;
				case "Tabbed_document":
					return RS.UI_PANE_TABBED_DOC;
				// Replace uses REPLACE_IN_FIND_REPLACE, not a plain replace resource.
				case "Documents_FindReplaceDialog_Header":
					return RS.FIND_REPLACE_TITLE;
				case "Documents_FindReplaceDialog_TextToFind":
					return RS.TEXT_TO_FIND;
				case "Documents_FindReplaceDialog_ReplaceWith":
					return RS.REPLACE_WITH;
				case "Documents_FindReplaceDialog_Replace":
					return RS.REPLACE_IN_FIND_REPLACE;
				case "Documents_FindReplaceDialog_ReplaceAll":
					return RS.REPLACE_ALL;
				case "Documents_FindReplaceDialog_FindNext":
					return RS.FIND_NEXT;
				case "EnterDate":
					return RS.ENTER_DATE;
				case "Error":
					return RS.ERROR;

			}

			// Keys not listed above get the base lookup's text, so adding a case overrides
			// Telerik's text for that key and removing one restores the base result.
			var resourceString = base.GetStringOverride(key);

			return resourceString;
		}
	}
}
