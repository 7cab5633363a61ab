/*
 * Holds one instance's display data; only IsLastInstance and IsSelected can change after
 * construction, and a disabled item never starts selected.
 */
namespace Core.Data
{
    public class InstanceItem
    {
        public int ID { get; }
        public string Name { get; }
        public string Status { get; }
        public bool IsLastInstance { get; set; }
        public bool IsSelected { get; set; }
        public bool IsEnabled { get; }
        public string Message { get;  }

        public InstanceItem(int instanceID, string instanceName, bool isSelected = false, string instanceStatus = "", bool isEnabled = true, string message = "")
        {
            this.ID = instanceID;
            this.Name = instanceName;
            this.Status = instanceStatus;
            // isSelected true with isEnabled false gives false; the public setter can still select
            // the item later.
            this.IsSelected = isSelected && isEnabled;
            this.IsEnabled = isEnabled;
            this.Message = message;
        }
    }
}
