/*
 * Declares an ordered list of narrative sections keyed by name, with some sections marked
 * non-deletable. Sections carry an int order that move, delete and gap-removal members change. The
 * Async members report through callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public interface INarrativeSection : IXm8InstanceTable
    {
        bool IsNonDeletable(string name);
        string[] GetNonDeletable();
        bool SectionExists(string name);
        bool AddSection(string name, string instructions);
        bool DeleteSection(string name);
        /// <summary>
        /// The moveSectionsUp flag controls whether later sections shift up after the removal.
        /// </summary>
        bool DeleteSection(string name, bool moveSectionsUp);
        /// <summary>
        /// Returns an int rather than a bool, as do MoveSectionDown and MoveSection.
        /// </summary>
        int MoveSectionUp(string name);
        int MoveSectionDown(string name);
        int MoveSection(string name, string afterName);
        /// <summary>
        /// Takes an order value, beginningWith, as the starting point for closing gaps.
        /// </summary>
        bool RemoveGaps(int beginningWith);
        /// <summary>
        /// Keyed by order rather than by name, so the section name itself can be passed as data.
        /// </summary>
        bool UpdateSection(int order, string section, string instructions);
        List<NarrativeSectionSelectionItem> GetSelectionItems();

		void GetSelectionItemsAsync(Action<ObservableCollection<NarrativeSectionSelectionItem>> onComplete);
		void AddIfNotExistAsync(string name, string instructions, Action<bool, bool> onComplete);
		void UpdateSectionAsync(int order, string section, string instructions, Action<bool> onComplete);
		void IsNonDeletableAsync(string name, Action<bool> onComplete);
		void DeleteSectionsAsync(ObservableCollection<string> names, bool moveSectionsUp, Action<bool> onComplete);
		void MoveSectionDownAsync(string name, Action<int> onComplete);
		void MoveSectionUpAsync(string name, Action<int> onComplete);
		/// <summary>
		/// Each move is an untyped object array, so its layout isn't checked by the compiler.
		/// </summary>
		void MoveSectionsInBulkAsync(List<object[]> moveList, Action onComplete);
    }
}
