/*
 * Holds the settings shared by file dialog argument types: default extension, path check, filter
 * and title.
 */
namespace Core.Sys
{
    public abstract class BaseFileDialogArgs
    {
        public string DefaultExt { get; set; }

        public bool CheckPathExists { get; set; }

        public string Filter { get; set; }

        public string DialogTitle { get; set; }
    }
}
