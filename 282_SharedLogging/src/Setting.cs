/*
 * Names settings and a few actions as analytics strings, building a new instance on each read. The
 * first eleven are public; the last six are internal and visible only inside this assembly.
 */
namespace Shared.Logging
{
    public class Setting : IAnalyticsString
    {
        public string Value { get; }

        private Setting(string setting)
        {
            Value = setting;
        }

        public static Setting Voice
        {
            get { return new Setting("Voice"); }
        }

        /// <summary>
        /// Several values add words the property name lacks, such as "Lucene Upgrade", "Image Date
        /// Stamps" and "Open Help File", so search reports by Value.
        /// </summary>
        public static Setting Lucene
        {
            get { return new Setting("Lucene Upgrade"); }
        }

        public static Setting GpsPricelist
        {
            get { return new Setting("Gps Pricelist"); }
        }

        public static Setting DateStamps
        {
            get { return new Setting("Image Date Stamps"); }
        }

        public static Setting Sketch3D
        {
            get { return new Setting("Sketch 3D"); }
        }

        public static Setting WifiOnly
        {
            get { return new Setting("Wifi Only"); }
        }
        public static Setting PricelistItemCodes
        {
            get { return new Setting("Pricelist Item Codes"); }
        }

        public static Setting CertificatePinning
        {
            get { return new Setting("Certificate Pinning"); }
        }

        public static Setting FingerPrintAuthentication
        {
            get { return new Setting("Finger Print Authentication"); }
        }

        public static Setting QuantityOverPrice
        {
            get { return new Setting("Quantity Over Price"); }
        }

        public static Setting ShowCatSel
        {
            get { return new Setting("Show CatSel"); }
        }

        internal static Setting ChangeLanguage
        {
            get { return new Setting("Change Language"); }
        }

        internal static Setting ChangeRegion
        {
            get { return new Setting("Change Region"); }
        }

        /// <summary>
        /// "Log In" and "Log Out" are written as two words, unlike NavigationPage.Login and
        /// NetworkCall.Login, so their texts do not match across types.
        /// </summary>
        internal static Setting LogIn
        {
            get { return new Setting("Log In"); }
        }

        internal static Setting LogOut
        {
            get { return new Setting("Log Out"); }
        }

        internal static Setting ToggleEasterEgg
        {
            get { return new Setting("Toggle Easter Egg"); }
        }

        internal static Setting OpenHelp
        {
            get { return new Setting("Open Help File"); }
        }
    }
}
