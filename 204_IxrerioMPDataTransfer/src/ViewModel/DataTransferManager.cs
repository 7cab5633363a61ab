/*
 * Routes a transfer request to the engine for its destination, creating each engine on first use
 * and passing this manager to it. Folders support retrieve, send and delete, the network supports
 * only send, and online supports retrieve and send. Any other combination throws
 * InvalidOperationException. GetXfrEngine builds a view-model engine for a source and target state
 * and lets the SetupEngineViewLogic subscriber configure it before returning it. Results come back
 * through the onComplete callback handed to each engine call.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
    public class DataTransferManager : IDataTransferManager
    {
        [NotNull]
        internal IXm8State _xm8State;

        private FolderEngine _folderEngine;
        private OnlineEngine _onlineEngine;
        private XnetEngine _xnetEngine;

        public DataTransferManager(IXm8State xm8State)
        {
            _xm8State = xm8State;
        }

        public event Action<XfrEngineViewModel> SetupEngineViewLogic;

        /// <summary>
        /// A public field, not an event: it holds one assigned handler, which receives the data and
        /// a callback taking a bool.
        /// </summary>
        public Action<XfrData, Action<bool>> ConfirmDelete;

        private FolderEngine FolderEngine
        {
            get
            {
                // Created on first use and reused by every later call. The online and network
                // engines follow the same pattern.
                return _folderEngine ?? (_folderEngine = new FolderEngine(this));
            }
        }

        private OnlineEngine OnlineEngine
        {
            get
            {
                return _onlineEngine ?? (_onlineEngine = new OnlineEngine(this));
            }
        }

        private XnetEngine XnetEngine
        {
            get
            {
                return _xnetEngine ?? (_xnetEngine = new XnetEngine(this));
            }
        }

        [NotNull]
        public XfrEngine GetXfrEngine(IXm8State sourceXm8State, IXm8State targetXm8State, ConflictActions conflictActions)
        {
            var xfrEngineViewModel = new XfrEngineViewModel(sourceXm8State, targetXm8State, conflictActions);
            // Subscribers run before the engine is returned, so the caller receives it already set
            // up. With no subscriber it is returned as built.
            SysAction.RunAction(SetupEngineViewLogic, xfrEngineViewModel);
            return xfrEngineViewModel;
        }

        [CanBeNull]
        public ConflictActionEnum ConflictAction;

        public void DoTransfer(int instanceToRetrieveFrom, IEnumerable<XfrItem> transferItems, XfrAction action, XfrDestinationType destinationType, string address, object objTblOverride, Action<IEnumerable<XfrData>> onComplete)
        {
            switch (destinationType)
            {
                case XfrDestinationType.Folder:
                    switch (action)
                    {
                        case XfrAction.Retrieve:
                            // Only folder retrieve and send receive objTblOverride.
                            FolderEngine.Retrieve(transferItems, address, objTblOverride, onComplete);
                            break;
                        case XfrAction.Send:
                            FolderEngine.Send(transferItems, address, objTblOverride, onComplete);
                            break;
                        case XfrAction.Delete:
                            // Delete takes no table override.
                            FolderEngine.Delete(transferItems, address, onComplete);
                            break;
                        default:
                            throw new InvalidOperationException();
                    }

                    break;
                case XfrDestinationType.Network:
                    if (action == XfrAction.Send)
                    {
                        // A network send uses the address but ignores instanceToRetrieveFrom and
                        // objTblOverride.
                        XnetEngine.Send(transferItems, address, onComplete);
                    }
                    else
                    {
                        throw new InvalidOperationException();
                    }

                    break;
                case XfrDestinationType.Online:
                    switch (action)
                    {
                        case XfrAction.Retrieve:
                            // Online calls use the instance number and ignore the address and the
                            // override.
                            OnlineEngine.Retrieve(instanceToRetrieveFrom, transferItems, onComplete);
                            break;
                        case XfrAction.Send:
                            OnlineEngine.Send(instanceToRetrieveFrom, transferItems, onComplete);
                            break;
                        default:
                            throw new InvalidOperationException();
                    }
                    break;
                default:
                    // An unknown destination type throws before any engine is created.
                    throw new InvalidOperationException();
            }
        }
    }
}
