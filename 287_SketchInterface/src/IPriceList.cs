using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
    /// This interface encapsulates the operations available for retrieval against the price list.
    public interface IPriceList
    {
        /// <summary>
        /// The translator is passed on every call, so results follow its current culture.
        /// </summary>
        SKDDItems GetTranslatedTaggedPLItemList(string tagName, string profileCode, ISketchTranslator translator);
        /// <summary>
        /// The list for the current UI culture, sorted; Ixrerio.Busi.PL's PriceList holds it, the settings
        /// pages (Sketch.MP.Settings, Ixrerio.MP.Proj) call it through this interface.
        /// </summary>
        SKDDItems GetTranslatedTaggedPLItemList(string listName, Core.Interface.ITables.ICoreState coreState);
        SKDDItems GetTaggedPLItemList(string tagName, string profileCode, ISketchTranslator translator);
        SKDDItem GetTaggedPLSingleItem(string tagName, string profileCode, ISketchTranslator translator);
        IPLItem GetPLItem(string itemCode);
        SKDDItem GetDDItem(string algoTag, string persistName, string profileCode, ISketchTranslator translator);
        string GetDefaultPersistName(string listName, string profileCode, ISketchTranslator translator);
        void LoadPLItemsTagsCache();
        /// <summary>
        /// Results come back only through the two out lists.
        /// </summary>
        void CheckSketchItems(out List<string> errors, out List<string> warnings);
        IItemDef2 GetItemDef(string code);
        List<string> GetCompleteItemList();
    }
}
