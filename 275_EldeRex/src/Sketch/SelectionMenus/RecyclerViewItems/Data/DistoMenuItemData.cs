/*
 * Data for one device row in a menu, identified by its device address, with flags for a pending
 * connection, selection and enablement that the row's view reads.
 */
namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data
{
    public class DistoMenuItemData : ISketchDropDownMenuData
    {
        public string DeviceAddress { get; set; }
        public string Text { get; set; }
        public bool IsTryingToConnect { get; set; }
        public bool Selected { get; set; }
        public bool Enabled { get; set; } = true;
    
        public bool AreContentsTheSame(ISketchDropDownMenuData data)
        {
            var item = data as DistoMenuItemData;
            
            return DeviceAddress == item.DeviceAddress
                && Text == item?.Text
                && IsTryingToConnect == item?.IsTryingToConnect
                && Selected == item?.Selected
                && Enabled == item?.Enabled;
        }

        public bool AreSameItem(ISketchDropDownMenuData data)
        {
            // Identity is the address. An argument of another type gives null, which differs from
            // any non-null address.
            return DeviceAddress == (data as DistoMenuItemData)?.DeviceAddress;
        }
    }
}
