/*
 * Holds seven prefix strings, one for each action named in its property, such as replace, remove
 * and repair. It is declared as an interface and implemented by a BaseDoc-derived class that
 * stores them in auto-properties.
 */
namespace Jalterel.Core.Project
{
    public interface ILINPrefixSetting
    {
        string PrefixReplace { get; set; }
        string PrefixRemove { get; set; }
        string PrefixRAndR { get; set; }
        string PrefixDAndR { get; set; }
        string PrefixMaterialOnly { get; set; }
        string PrefixInstallOnly { get; set; }
        string PrefixRepair { get; set; }
    }
}

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Adds no logic; every prefix stays null until it is set.
    /// </summary>
    public class LINPrefixSetting : BaseDoc, ILINPrefixSetting
    {
        public string PrefixReplace { get; set; }
        public string PrefixRemove { get; set; }
        public string PrefixRAndR { get; set; }
        public string PrefixDAndR { get; set; }
        public string PrefixMaterialOnly { get; set; }
        public string PrefixInstallOnly { get; set; }
        public string PrefixRepair { get; set; }
    }
}
