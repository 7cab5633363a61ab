/*
 * Returns the selection handler for a transfer action and destination. Any Send uses the
 * local-table handler, with the destination passed through. Retrieve supports only Folder and
 * Online. Backup always uses the folder handler. Every other combination returns null, so callers
 * must check for it.
 */
using Ixrerio.Busi.DataTransfer;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
	/// <summary>
	/// This factory hands out selection handlers for the transfer action and destination.
	/// </summary>
	internal class SelectionHandlerFactory
	{
		public static ISelectionHandler GetSelectionHandler([NotNull] IXm8State xm8State, XfrDestinationType destinationType, XfrAction action, int instanceToRetrieveFrom, TransferSelectionEnum selectionFilter = TransferSelectionEnum.TransferSelectionAllItems)
		{
			switch (action)
			{
			    case XfrAction.Send:
                    {
                        return new LocalTableSelectionHandler(xm8State, destinationType, selectionFilter, instanceToRetrieveFrom);
                    }
			    case XfrAction.Retrieve:
			        {
			            switch (destinationType)
			            {
			                case XfrDestinationType.Folder:
                                return new FolderSelectionHandler(xm8State, XfrAction.Retrieve, selectionFilter, instanceToRetrieveFrom);
			                case XfrDestinationType.Online:
                                return new OnlineSelectionHandler(xm8State, instanceToRetrieveFrom, selectionFilter);
			            }
			        }

			        // Reached only by a Retrieve to a destination other than Folder or Online. It
			        // leads to the null return.
			        break;
                case XfrAction.Backup:
			        {
                        return new FolderSelectionHandler(xm8State, XfrAction.Backup, selectionFilter, instanceToRetrieveFrom);
			        }
			}

		    // Also reached for any action other than Send, Retrieve or Backup.
		    return null;
		}
	}
}
