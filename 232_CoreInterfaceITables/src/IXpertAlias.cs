using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Interface to interact with the XpertAlias table.
    /// </summary>
    public interface IXpertAlias : IDalmeNixInstanceTable
    {
        /// <summary>
        /// Get a list of parameters from the xpertAlias selection items
        /// </summary>
        /// <returns>A list of the selection items defined on the xpertAlias table.</returns>
        List<XpertAliasSelectionItem> GetSelectionItems();

        /// <summary>
        /// Add a new XpertAliasRecord.
        /// </summary>
        /// <param name="record">The record to be added to the database.</param>
        /// <returns>boolean indicating whether or not the action was successful.</returns>
        Boolean Add(XpertAliasRecord record);

        /// <summary>
        /// Return the XpertAliasRecord with the given key.
        /// </summary>
        /// <param name="name">The key of the record to be retrieved from the database.</param>
        /// <param name="record">An out parameter containing the requested XpertAliasRecord.</param>
        /// <returns>boolean indicating whether or not the action was successful.</returns>
        Boolean Get(String name, out XpertAliasRecord record);

        /// <summary>
        /// Update the XpertAliasRecord with the provided key.
        /// </summary>
        /// <param name="name">The key of the record to be updated in the database.</param>
        /// <param name="record">The new XpertAliasRecord to be stored in the database.</param>
        /// <returns>boolean indicating whether or not the action was successful.</returns>
        Boolean Update(String name, XpertAliasRecord record);

        /// <summary>
        /// Delete the XpertAliasRecord with the provided key.
        /// </summary>
        /// <param name="name">The key of the record to be deleted in the database.</param>
        /// <returns>boolean indicating whether or not the action was successful.</returns>
        Boolean Delete(String name);

        /// <summary>
        ///     Gets the XpertAliasSelectionItems asynchronously.
        /// </summary>
        /// <param name="OnComplete">The On complete action.</param>
        void GetSelectionItemsAsync(Action<List<XpertAliasSelectionItem>> OnComplete);
    }
}
