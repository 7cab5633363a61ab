using Core.Sys;

namespace Ixrerio.Data.InspRes {
    public class RC : BaseResourceClass {

        private static readonly ResourceBase _rb = new Core.Sys.ResourceBase("Ixrerio.Data.InspRes", typeof(Ixrerio.Data.InspRes.RC).Assembly);
        [return: NotNull]
        public static new string GetStr([NotNull] string resourceName) {
            return BaseResourceClass.GetStr(_rb, resourceName);
        }
        [return: NotNull]
        public static new string GetCultureStr(string resourceName, [NotNull] string culture) {
            return BaseResourceClass.GetCultureStr(_rb, resourceName, culture);
        }
        [return: NotNull]
        public static string GetStr([NotNull] string resourceName, params object[] args) {
            return BaseResourceClass.GetStr(_rb, resourceName, args);
        }
        public static bool TryGetStr([NotNull] string resourceName, out string resourceString) {
            // GetStr gives "" for a name the strings lack, so an empty text counts as not found.
            resourceString = GetStr(resourceName);
            return resourceString.Length > 0;
        }
        public static string GetConcatString([NotNull] string resourceName, [NotNull] string additionalConCatValue) {
            return GetStr(resourceName + additionalConCatValue);
        }
    }
}
