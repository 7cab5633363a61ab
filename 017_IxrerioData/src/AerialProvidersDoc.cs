using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// List of aerial providers
	/// </summary>
	public class AerialProvidersDoc : XactDocContainer<AerialProviderDoc>
	{
		/// <summary>
		/// Element name for this container; readers look up the provider list under this tag, so
		/// renaming it orphans stored data.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PROVIDERS");

		private static readonly XMLTag ATTR_KEY = XMLTagStrings.GetTag("key");

		/// <summary>
		/// Default Ctor
		/// </summary>
		public AerialProvidersDoc() : base(TAG_NAME)
		{
		}
		/// <summary>
		/// Copy Ctor
		/// </summary>
		public AerialProvidersDoc([NotNull] AerialProvidersDoc peer) : base((XactDocContainer<AerialProviderDoc>)peer)
		{
		}
		/// <summary>
		/// Assign Ctor
		/// </summary>
		public AerialProvidersDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Key
		/// </summary>
		public string Key
		{
			get
			{
				// Key is a plain attribute on the container element, not a child provider entry.
				return ReadString(ATTR_KEY);
			}
			set
			{
				Write(ATTR_KEY, value);
			}
		}
	}
}
