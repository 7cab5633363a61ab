#region

using Microsoft.Win32;

#endregion

namespace Core.Sys.Windows.Interface
{
    /// <summary>
    /// The IRegistryInterface interface.
    /// </summary>
    public interface IRegistryInterface
    {
        #region Methods

        /// <summary>
        /// The set base key.
        /// </summary>
        /// <param name="hKey">
        /// The h key.
        /// </param>
        /// <param name="view">
        /// The view.
        /// </param>
        void SetBaseKey(RegistryHive hKey, RegistryView view);

        /// <summary>
        /// Gets the registry value.
        /// </summary>
        /// <param name="path">The registry path.</param>
        /// <param name="name">The name of the specific value.</param>
        /// <returns>The registry string value or null.</returns>
        string GetStringValue(string path, string name);

        #endregion
    }
}
