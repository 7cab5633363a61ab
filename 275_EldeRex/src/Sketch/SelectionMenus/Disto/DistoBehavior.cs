/*
 * Builds the rows of the Disto device menu and turns row clicks into connection or disconnection
 * requests on the shared EventBus. Rows are rebuilt from the IDistoManager's live state each time
 * GetSelectionItems is called: a header, then one row per available device, flagged by whether it
 * is connected or mid-connection. Clicks never talk to the manager directly; they publish
 * EventMsgDisto requests. Incoming Disto events reach HandleDistoEvents only between
 * ConnectToEventBus and DisconnectToEventBus, and each one refreshes the menu so it shows the new
 * state.
 */
using System.Collections.Generic;
using System.Linq;
using Alrinor.Disto.Devices;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Sketch.DistoUtils;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using RS = Shared.Res.RS;

namespace EldeRex.Sketch.SelectionMenus.Disto
{
    // MVC Implementation of DistoBehavior for DistoUI
    public class DistoBehavior : IDistoBehavior
    {
        IDistoMenu _distoMenu;
        IDistoManager _distoManager;
        List<Device> _devices;

        public bool IsDistoManagerAvailable => _distoManager.IsAvailable;

        public DistoBehavior(IDistoMenu distoMenu, IDistoManager distoManager)
        {
            _distoMenu = distoMenu;
            _distoManager = distoManager;
            _devices = distoManager.AvailableDevices.ToList();
        }

        // Build the Disto source of truth
        public List<ISketchDropDownMenuData> GetSelectionItems()
        {
            List<ISketchDropDownMenuData> disoItems = new List<ISketchDropDownMenuData>();

            // Reads the manager's device list again on every call, so the rows include devices
            // found since construction.
            List<Device> distoList = _distoManager.AvailableDevices.ToList();
            // With no connected device this is null, and a row is marked Selected only when its
            // DeviceID equals this value.
            string connectedDisoID = _distoManager.ConnectedDevice?.DeviceID;
            Device deviceTryingToConnect = _distoManager.DeviceTryingToConnect;

            // With no devices the result is just this one header, which asks the user to turn a
            // device on.
            if (distoList.Any())
            {
                disoItems.Add(new HeaderItemData { Text = RS.DISTO_DEVICES_DETECTED });
            }
            else
            {
                disoItems.Add(new HeaderItemData { Text = RS.DISTO_DEVICES_TURN_ON });
            }

            // Example: devices A and B, with B connected and nothing connecting, yields [DETECTED
            // header, A (Selected false), B (Selected true)], both with IsTryingToConnect false.
            for (int i = 0; i < distoList.Count; i++)
            {
                var item = distoList[i];
                bool pred = (item.DeviceID == connectedDisoID);

                disoItems.Add(new DistoMenuItemData
                {
                    DeviceAddress = item.DeviceID,
                    Selected = pred,
                    IsTryingToConnect = item.DeviceID == deviceTryingToConnect?.DeviceID,
                    Text = item.DeviceName,
                });
            }

            return disoItems;
        }

        // onClick cycle 
        public void OnItemClicked(ISketchDropDownMenuData menuData, int pos)
        {
            // Only device rows react. Tapping the row of the device that is already connected does
            // nothing, and any other device row asks for a connection.
            if (menuData is DistoMenuItemData distoMenuItemData)
            {
                if (distoMenuItemData.DeviceAddress != _distoManager.ConnectedDevice?.DeviceID)
                {
                    ConnectToDevice(distoMenuItemData.DeviceAddress);
                }
            }
        }

        // onClick cycle
        public void OnItemCancelClicked(ISketchDropDownMenuData menuData)
        {
            // Cancel acts only on the row whose device is currently trying to connect; on any
            // other row it is ignored.
            if (menuData is DistoMenuItemData distoMenuItemData)
            {
                if (distoMenuItemData.DeviceAddress == _distoManager.DeviceTryingToConnect?.DeviceID)
                {
                    DisconnectFromDevice(distoMenuItemData.DeviceAddress);
                }
            }
        }

        // Used for collections as the container is destroyed/recreated when navigating away. We can't register in Constructor
        public void ConnectToEventBus()
        {
            // The FoundSubscription check stops repeated calls from subscribing the handler twice,
            // so each event reaches the menu once.
            if (!EventBus.FoundSubscription(HandleDistoEvents))
            {
                EventBus.Subscribe(HandleDistoEvents);
            }
        }

        // Used for collections as the container is destroyed/recreated when navigating away.
        public void DisconnectToEventBus()
        {
            // Checking first makes the call harmless when the handler is not subscribed, for
            // example on a second call.
            if (EventBus.FoundSubscription(HandleDistoEvents))
            {
                EventBus.Deregister(HandleDistoEvents);
            }
        }

        /// <summary>
        /// Messages that are not EventMsgDisto are ignored. On small screens the menu is also told
        /// about connected, disconnected and failed events; every other event type, and every event
        /// on larger screens, only refreshes the list.
        /// </summary>
        void HandleDistoEvents(object eventMsg)
        {
            EventMsgDisto disoMsg = eventMsg as EventMsgDisto;
            if (disoMsg != null)
            {
                if (AndroidShared.Preferences.Instance.SmallScreen)
                {
                    switch (disoMsg.DistoEvent)
                    {
                        case DistoEventType.Connected:
                            _distoMenu.DistoConnected();
                            break;
                        case DistoEventType.Disconnected:
                            _distoMenu.DistoDisconnected();
                            break;
                        case DistoEventType.UnableToConnect:
                            _distoMenu.DistoFailedToConnect();
                            break;
                        default:
                            break;
                    }
                }
                _distoMenu.RefreshList();
            }
        }

        void ConnectToDevice(string address)
        {
            // Looks the address up in the live list. If the device has since disappeared, the
            // request is published with a null device.
            Device device = _distoManager.AvailableDevices.FirstOrDefault(disto => disto.DeviceID == address);
            EventBus.Publish(new EventMsgDisto(DistoEventType.ConnectionRequest, device));
        }

        void DisconnectFromDevice(string address)
        {
            Device device = _distoManager.AvailableDevices.FirstOrDefault(disto => disto.DeviceID == address);
            // Publishes a DisconnectionRequest, which here cancels an attempt still in progress.
            EventBus.Publish(new EventMsgDisto(DistoEventType.DisconnectionRequest, device));
        }
    }
}
