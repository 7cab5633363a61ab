namespace Core.Sys
{
	#region Using Statements:

	using JetBrains.Annotations;

	#endregion Using Statements:

	/// <summary>
	/// Registry interface to support unit tests that NEED to access elements of the windows registry.
	/// </summary>
	/// <remarks>This interface has been constructed to match the Windows RegistryKey functionality.</remarks>
	/// <seealso cref="http://msdn.microsoft.com/en-us/library/microsoft.win32.registry.aspx"/>
	/// <seealso cref="http://msdn.microsoft.com/en-us/library/microsoft.win32.registrykey.aspx"/>
	public interface IRegistry
	{
		/// <summary>
		/// For a <see cref="RegistryRootEnum"/> return its associated <see cref="IRegistryKey"/>.
		/// </summary>
		/// <param name="root">The enumeration for which to return the <see cref="IRegistryKey"/>.</param>
		/// <returns>The <see cref="IRegistryKey"/> associated with <paramref name="root"/>.</returns>
		IRegistryKey EnumToKey(RegistryRootEnum root);
	} // IRegistry

	/// <summary>
	/// Registry key interface to support unit tests that NEED to access elements of the windows registry.
	/// </summary>
	/// <remarks>
	/// <para><img src="RegistryClassDiagram.png" alt="Registry Class Diagram"/></para>
	/// <para>This interface has been constructed to closely match the Windows RegistryKey functionality.</para>
	/// </remarks>
	/// <seealso cref="http://msdn.microsoft.com/en-us/library/microsoft.win32.registry.aspx"/>
	/// <seealso cref="http://msdn.microsoft.com/en-us/library/microsoft.win32.registrykey.aspx"/>
	public interface IRegistryKey
	{
		/// <summary>
		/// Gets the name of this registry key.
		/// </summary>
		/// <value>The name of this registry key.</value>
		string Name { get; }

		/// <summary>
		/// Referenced the registry to retrieve the entries under this registry location
		/// </summary>
		/// <returns></returns>
		string[] GetValueNames();

		/// <summary>
		/// Reference the registry to retrieve the registry entries for this name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		[UsedImplicitly]
		[NotNull]
		object GetValue([NotNull] string name);

		/// <summary>
		/// Set the registry with the name and the value
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		[UsedImplicitly]
		void SetValue([NotNull] string name, [NotNull] object value);

		/// <summary>
		/// Remove this entry from the registry
		/// </summary>
		/// <param name="name"></param>
		void DeleteValue([NotNull] string name);

		/// <summary>
		/// Refernece the registry for all subkeys for this name
		/// </summary>
		/// <returns></returns>
		string[] GetSubKeyNames();

		/// <summary>
		/// Create a new key in the registry from this key space
		/// </summary>
		/// <param name="subkey"></param>
		/// <returns></returns>
		[UsedImplicitly]
		[NotNull]
		IRegistryKey CreateSubKey([NotNull] string subkey);

		/// <summary>
		/// Open this subkey from the registry and decide how it should behave when you want to write to it
		/// </summary>
		/// <param name="subkey"></param>
		/// <param name="writable"></param>
		/// <returns></returns>
		[NotNull]
		IRegistryKey OpenSubKey([NotNull] string subkey, bool writable);

		/// <summary>
		/// Remove this subkey and all of its children from the registry
		/// </summary>
		/// <param name="subkey"></param>
		void DeleteSubKeyTree([NotNull] string subkey);

		/// <summary>
		/// Break the registry connection to the given subkey
		/// </summary>
		void Close();
	} // IRegistryKey
}
