/*
 * Defines the fixed string provider IDs that aerial image records carry in ProviderID and that
 * provider checks compare against.
 */
namespace Jalterel.Core.Project.Extensions.AerialImageDoc {
	public class AerialImageConstants {
		public const string PROVIDER_ID_PICTOMETRY = "1001";
		public const string PROVIDER_ID_BING = "1002";
		public const string PROVIDER_ID_GOOGLE = "1003";
		public const string PROVIDER_ID_BLUESKY = "1004";
		public const string PROVIDER_ID_AERIAL_SKETCH = "1006";
	}
}
