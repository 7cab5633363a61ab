namespace EldeRex.AndroidShared.Interfaces
{
    /// <summary>
    /// A dialog that validates and saves its contents before it closes.
    /// </summary>
    public interface ISavableDialog
    {
        /// <summary>
        /// window manager should give us form validation and save info to busi property layer
        /// </summary>
        bool SaveAndClose();
    }
}
