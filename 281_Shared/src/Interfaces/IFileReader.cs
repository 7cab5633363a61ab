namespace Shared.Interfaces
{
    /// <summary>
    /// This contract will allow us to support, different file reading strategies.
    /// At this time, we support the following 2 types of input files.
    /// 1. *.txt files
    /// 2. *.cpd files - proprietary format.
    /// This interface can be extended to support different file types.
    /// </summary>
    public interface IFileReader
    {
        /// <summary>
        /// Given the UnassignedLineItemsFileName and the internalStorageFolder name to read from, reads the file.
        /// </summary>
        /// <param name="fileName"> File Name to read from</param>
        /// <param name="fileExtension"> File Extension to read from</param>
        /// <returns>File content as string.</returns>
        string ReadFile(string fileName, string fileExtension);
    }
}
