namespace CustomUI.Res
{
    using System.Reflection;
    using Jalterel.Core.ResourceStrings;

    /// <summary>
    /// The installer's strings, written from its callers as its neighbours' RC classes are (040's): read from this
    /// assembly under CustomUI.Res.ResxFiles. The tree lacks the strings; the resource ships empty.
    /// </summary>
    public class RC : BaseResourceClass
    {
        private static readonly ResourceBase _rb = null;
        static RC()
        {
            RC._rb = new ResourceBase("CustomUI.Res.ResxFiles", typeof(RC).GetTypeInfo().Assembly);
        }

        public static string GetStr(string resourceName) =>
            BaseResourceClass.GetStr(RC._rb, resourceName);
    }
}
