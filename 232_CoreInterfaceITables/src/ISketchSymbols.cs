/*
 * Declares the contract for a sketch symbol table built on IDalmeNixInstanceWithOverrideTable,
 * with records keyed by SketchSymbolKey. Each synchronous member is paired with an Async twin that
 * reports through onComplete.
 */
using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    [VersionInfo("04.02.00")]
    public interface ISketchSymbols : IDalmeNixInstanceWithOverrideTable
    {
        Boolean Add(SketchSymbolRecord rec);

        void AddAsync(SketchSymbolRecord rec,
            Action<Boolean> onComplete);

        Boolean Get(SketchSymbolKey key,
            out SketchSymbolRecord rec);

        void GetAsync(SketchSymbolKey key,
            Action<Boolean, SketchSymbolRecord> onComplete);

        Boolean Update(SketchSymbolKey key,
            SketchSymbolRecord rec);

        void UpdateAsync(SketchSymbolKey key,
            SketchSymbolRecord rec,
            Action<Boolean> onComplete);

        /// <summary>
        /// Delete takes a list of keys and answers with one Boolean for the whole batch, not one
        /// per key.
        /// </summary>
        Boolean Delete(List<SketchSymbolKey> keys);

        void DeleteAsync(List<SketchSymbolKey> keys,
            Action<Boolean> onComplete);

        List<SketchSymbolSelectionItem> GetSelectionItems(
            InstanceFilterStyleEnum instanceFilterStyle);

        void GetSelectionItemsAsync(
            InstanceFilterStyleEnum instanceFilterStyle,
            Action<List<SketchSymbolSelectionItem>> onComplete);

        /// <summary>
        /// GetBytes returns one list for many keys, and thumbnails is a single flag applied to the
        /// whole batch.
        /// </summary>
        List<SketchSymbolBytes> GetBytes(List<SketchSymbolKey> keys, Boolean thumbnails);

        void GetBytesAsync(List<SketchSymbolKey> keys, Boolean thumbnails,
            Action<List<SketchSymbolBytes>> onComplete);
    }
}
