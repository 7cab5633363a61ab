namespace Core.Sys.Windows.Interface
{
    /// <summary>
    /// The IFileInterface interface.
    /// </summary>
    public interface IFileInterface
    {
        #region Methods

        /// <summary>
        /// Appends text to a file, creating the file when it does not exist.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <param name="contents">The text to append.</param>
        /// <returns>True when the text was written.</returns>
        bool AppendAllText(string path, string contents);

        /// <summary>
        /// Creates (or empties) a file.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <returns>True when the file was created.</returns>
        bool CreateFile(string path);

        /// <summary>
        /// Deletes a file when it exists.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <returns>False when the delete failed.</returns>
        bool SafeDelete(string path);

        #endregion
    }
}
