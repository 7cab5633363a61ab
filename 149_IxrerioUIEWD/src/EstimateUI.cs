/*
 * Declares shared estimate UI types: a bit-flag enum of estimate change kinds, an interface for
 * inserting search-result items, callback delegates for status, state, title, total, update,
 * access and currency changes, and an enum naming which cell field a modified check concerns.
 */
using System;
using System.Drawing.Printing;
using Core.Data;
using Core.Sys;
using Core.UI;
using Sketch.Interface;

using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.UI.Contact;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.EWD
{
    [Flags]
    public enum EstChangeFlags
    {
        None = 0x0,
        ItemPrices = 0x00001,
        Items = 0x00002,
        PriceList = 0x00004,
        Grouping = 0x00008,
        Images = 0x00010,
        Status = 0x0020,
        Dates = 0x0040,
        GroupingMarks = 0x0080,
        Dimensioning = 0x0100,
        SalvageOption = 0x0200,
        /// <summary>
        /// From here the values are written in decimal, but they keep doubling from 0x0200 (512),
        /// so each flag still holds a single bit and flags can be combined with bitwise OR.
        /// </summary>
        EBRCB = 1024,
        GroupingTotal = 2048,
        Coverages = 4096,
        Depreciation = 8192,
        Totals = 16384,
        XactContentsCache = 32768,
        StatementChange = 65536,
        PredictiveText = 131072,
        /// <summary>
        /// 65535 is 0xFFFF, so All sets every flag from ItemPrices through XactContentsCache
        /// (32768) but not StatementChange (65536) or PredictiveText (131072).
        /// </summary>
        All = 65535,
    }

    public interface ISearchResultInsert
    {
        void InsertItems(Ixrerio.Data.ProjDoc.ItemDoc[] items);
    }

    public delegate bool StatusChangedDelegate(ProjectStatus oldStatus, ProjectStatus newStatus);

    public delegate void StateChangedDelegate(string previousState);

    public delegate void StatusMsgDelegate(string msg);

    public delegate void UpdateModifiedDateDelegate();

    public delegate void UpdateTotalDelegate();

    public delegate void UpdateTitleDelegate();

    public delegate void RepriceStartEvent();


    public delegate AccessType GetAccessDelegate();

    public delegate void SetChangesDelegate(EstChangeFlags changes);

    public delegate void SaveExitDelegate();

    public delegate void ConnectXactNetAdminDelegate();

    public delegate void BeginUpdateDelegate();

    public delegate void EndUpdateDelegate();
    
    public delegate void ChangeCurrencyDelegate(CurrencyDoc currency);

    
    public enum CellModifiedCheckType
    {
        None,
        Description,
        UnitOfMeasure,
        UnitPrice
    }

    
}
