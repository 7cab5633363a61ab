/*
 * Wraps an IXm8State for the XactNet communications screens. Most calls are forwarded either to a
 * SmartObjectService, built from the same state in the constructor, or to the state's table
 * objects, and results come back through the caller's onComplete callbacks. Accepting, rejecting,
 * deleting and paging smart objects, inventory and messages go through the service. Ini settings,
 * registration checks and smart-object file existence are read from the tables. The service is
 * also exposed as an ISmartObjectHelper, so other models can share this same instance.
 * AcceptPackOutSmartObject and GetCounts run synchronously and invoke their callback before
 * returning.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.XactNet.Model;
using Ixrerio.Busi;
using Core.Busi;
using Core.Data.XactNet;
using Core.Busi.SmartObjects;
using Core.Interface.ITables;

namespace Ixrerio.MP.XactNet.InterfaceModel
{
    public class XactNetCommunicationsInterfaceModel
    {
        #region Fields (1)

        /// <summary>
        /// Created once in the constructor from the same state and returned by SmartObjectHelper,
        /// so calls made here and through that helper share one service instance.
        /// </summary>
        private SmartObjectService _smartObjectService;

        #endregion Fields

        #region Constructors (1)

        public XactNetCommunicationsInterfaceModel(IXm8State xm8State)
        {
            Xm8State = xm8State;
            _smartObjectService = new SmartObjectService(xm8State);
        }

        #endregion Constructors

        #region Methods (27)

        internal void AcceptSmartObjects(string[] stamps, System.Action<bool, string, Core.Data.XactNet.XactNetErrorTypeEnum, string> onComplete)
        {
            _smartObjectService.AcceptSmartObjectsAsync(stamps, onComplete);
        }
        /// <summary>
        /// The service call here is synchronous, and onComplete runs before this method returns.
        /// Its first argument is true in every case; the second is the service's out text.
        /// </summary>
        internal void AcceptPackOutSmartObject(string stamp, string profileCode, string projCode, System.Action<bool, string> onComplete)
        {
            string result;
            _smartObjectService.AcceptPackOutSmartObject(stamp, profileCode, projCode, out result);
            onComplete(true, result);
        }
        internal void AcceptUpdateSmartObjectsForCompletedProject(string stamp, System.Action<bool, string> onComplete)
        {
            _smartObjectService.AcceptProjectUpdateForCompletedProjectAsync(stamp, onComplete);
        }
        internal void AcceptInventoryItems(int[] ids, System.Action<bool, string> onComplete)
        {
            _smartObjectService.AcceptInventoryItemsAsync(ids, onComplete);
        }
        /// <summary>
        /// Reads the Last Connected key from the XactNet section of xcentral.ini and formats it as
        /// a date with the general short pattern "g". If the read fails, the callback receives an
        /// empty string instead.
        /// </summary>
        internal void GetLastConnectedText(System.Action<string> onComplete)
        {
            Xm8State.CoreTables.IniFile.GetAsync("xcentral.ini", "XactNet", "Last Connected", (success, value) =>
                {
                    Core.Sys.SysAction.RunAction(onComplete, success ? Core.Interface.IDatabase.IDbUtils.ObjectToXDateTime(value).ToString("g") : string.Empty);
                });
        }

        /// <summary>
        /// Returns true only when the lookup reports no hard error and yields a non-empty address.
        /// The address out value is still assigned, and may be empty, when false is returned.
        /// </summary>
        internal bool HasRegistered(out string address)
        {
            bool hardError;
            address = Core.Interface.ITables.IniFileRecord.GetXactNetAddress(Xm8State.CoreTables, out hardError);
            if (hardError || string.IsNullOrEmpty(address))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Unlike HasRegistered, this delegates entirely to XactNetUtils and returns no address.
        /// </summary>
        internal bool IsRegistered()
        {
            return Core.Busi.XactNet.XactNetUtils.IsRegistered(Xm8State);
        }
        internal void SmartObjectHasInfo(string stamp, string extension, System.Action<bool> onComplete)
        {
            Xm8State.CoreTables.SmartObjectFile.ExistsAsync(stamp, extension, onComplete);
        }

        internal void DeleteMessages(Dictionary<string, bool> names, System.Action<System.Collections.ObjectModel.ObservableCollection<string>> onDeleteComplete)
        {
            Xm8State.Xm8Tables.Message.DeleteListAsync(Xm8State.UserCode, names, onDeleteComplete);
        }
        internal void DeleteSmartObject(IEnumerable<string> stamps, System.Action<bool, System.Action<bool, byte[]>> checkSmartObjectInfo, System.Action<IEnumerable<string>, string> onDeleteComplete)
        {
            _smartObjectService.DeleteSmartObjectsAsync(stamps, checkSmartObjectInfo, onDeleteComplete);
        }

        /// <summary>
        /// Loads the INF file stored for the stamp. On success it is wrapped in a read-only,
        /// single-item SmartObjectInfoModel in Info mode; on failure the callback receives false
        /// and null.
        /// </summary>
        internal void GetFileForSmartObjectInfoModel(string stamp, System.Action<bool, SmartObjectInfoModel> onComplete)
        {
            _smartObjectService.GetFileFromSmartObjectFileAsync(stamp, "INF", (success, info) => { Core.Sys.SysAction.RunAction(onComplete, success, success ? GetSmartObjectInfoModel(info, true, OperationMode.Info, true) : null); });
        }

        public void GetPagedMessages(bool currentUserOnly, bool? inbox, MessagePagedQueryParams queryParams, System.Action<IEnumerable<MessageSelectionItem>, MessagePagedQueryParams> onComplete)
        {
            _smartObjectService.GetMessagesAsync(currentUserOnly, inbox, queryParams, onComplete);
        }
        internal void GetPagedSmartObjects(string type, IEnumerable<SmartObjectTypeEnum> filter, bool currentUserOnly, SmartObjectPagedQueryParams queryParams, System.Action<IEnumerable<SmartObjectData>, SmartObjectPagedQueryParams> onComplete)
        {
            _smartObjectService.GetSmartObjectsAsync(type, filter, currentUserOnly, queryParams, onComplete);
        }
        internal void GetPagedInventory(SmartObjectPagedQueryParams queryParams, System.Action<IEnumerable<InventoryRecord>, SmartObjectPagedQueryParams> onComplete)
        {
            _smartObjectService.GetPendingUpdatesAsync(queryParams, onComplete);
        }

        /// <summary>
        /// Builds a new model on every call; nothing is cached.
        /// </summary>
        internal SmartObjectInfoModel GetSmartObjectInfoModel(byte[] info, bool isReadOnly, OperationMode mode, bool singleItem)
        {
            return new SmartObjectInfoModel(Xm8State, info, isReadOnly, mode, singleItem);
        }

        internal bool IsAvailable(AvailableEnum availableEnum)
        {
            return Xm8State.IsAvailable(availableEnum);
        }

        internal string Profile
        {
            get { return Xm8State.Xm8Tables.Profile; }
        }
        internal void RejectSmartObject(string[] stamps, byte[] info, System.Action<bool> onComplete)
        {
            _smartObjectService.RejectSmartObjectAsync(stamps, info, onComplete);
        }

        #endregion Methods

        #region Properties (3)

        internal Core.Data.CompanyTypeEnum CompanyType
        {
            get { return Xm8State.CompanyType; }
        }

        internal string UserCode
        {
            get { return Xm8State.UserCode; }
        }

        internal ISmartObjectHelper SmartObjectHelper
        {
            get
            {
                return this._smartObjectService;
            }
        }

        internal IXm8State Xm8State { get; private set; }
        #endregion Properties

        /// <summary>
        /// Runs synchronously: the service computes the counts and hands them to onComplete before
        /// this method returns.
        /// </summary>
        internal void GetCounts(bool currentUserOnly, string box, Action<Dictionary<string, int>> onComplete)
        {
            onComplete(_smartObjectService.GetCounts(currentUserOnly, box));
        }
    }
}
