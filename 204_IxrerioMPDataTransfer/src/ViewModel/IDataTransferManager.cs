/*
 * Declares a single transfer call that takes items, an action, a destination, an address and an
 * override object. Resulting XfrData items go to a completion callback.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
    public interface IDataTransferManager
    {
        void DoTransfer(int instanceToRetrieveFrom, IEnumerable<XfrItem> transferItems, XfrAction action, XfrDestinationType destinationType, string address, object objTblOverride, Action<IEnumerable<XfrData>> onComplete);
    }
}
