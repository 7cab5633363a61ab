/*
 * Exposes one PROVIDER element's attributes as read-only properties, each read through the
 * inherited ReadString or ReadBool helpers. There are no setters here, so the values come from
 * whatever element the instance wraps or copies. AerialProvidersDoc holds these as its contained
 * items, alongside its own key attribute.
 */
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// Aerial Provider
	/// </summary>
	public class AerialProviderDoc : XactDocContained
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PROVIDER");

		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
		private static readonly XMLTag ATTR_BILLABLE = XMLTagStrings.GetTag("billable");
		private static readonly XMLTag ATTR_ZOOM_LEVELS = XMLTagStrings.GetTag("zoomLevels");
		private static readonly XMLTag ATTR_DEFAULT_ZOOM = XMLTagStrings.GetTag("defaultZoom");

		/// <summary>
		/// Default Ctor
		/// </summary>
		public AerialProviderDoc() : base(TAG_NAME)
		{
		}
		/// <summary>
		/// Copy Ctor
		/// </summary>
		public AerialProviderDoc([NotNull] AerialProviderDoc peer) : base((XactDocContained)peer)
		{
		}

		/// <summary>
		/// ID
		/// </summary>
		public string ID
		{
			get
			{
				return ReadString(ATTR_ID);
			}
		}

		/// <summary>
		/// Name
		/// </summary>
		[NotNull]
		public string Name
		{
			get
			{
				return ReadString(ATTR_NAME);
			}
		}

		/// <summary>
		/// Billable
		/// </summary>
		public bool Billable
		{
			get
			{
				return ReadBool(ATTR_BILLABLE);
			}
		}

		/// <summary>
		/// Zoom levels
		/// </summary>
		[NotNull]
		public string ZoomLevels
		{
			get
			{
				return ReadString(ATTR_ZOOM_LEVELS);
			}
		}

		/// <summary>
		/// Default zoom
		/// </summary>
		[CanBeNull]
		public string DefaultZoom
		{
			get
			{
				// Checks AttributeExists before reading, so callers get null when the attribute is
				// missing and can tell that apart from a present value; the other getters read
				// without this check.
				if (AttributeExists(ATTR_DEFAULT_ZOOM)) return ReadString(ATTR_DEFAULT_ZOOM);
				return null;
			}
		}

	}
}
