/*
 * Looks up resource strings, optionally formatted with arguments, by passing one shared resource
 * bundle to the base class helpers.
 */
namespace Ixrerio.Data.XVRes
{
    using Core.Sys;

    public class XVRC : BaseResourceClass
    {
        public const string IXRERIO_ICON = "ico.xm.ico";
        [NotNull]
        public static string GetStr([NotNull] string resourceName) => 
            BaseResourceClass.GetStr(_rb, resourceName);

        [NotNull]
        public static string GetStr([NotNull] string resourceName, params object[] args) => 
            BaseResourceClass.GetStr(_rb, resourceName, args);

        /// <summary>
        /// Built once from this class's assembly and read by both lookup methods.
        /// </summary>
        private static ResourceBase _rb = new ResourceBase("Ixrerio.Data.XVRes", typeof(XVRC).Assembly);
    }
}
