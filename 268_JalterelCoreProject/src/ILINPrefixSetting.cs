/*
 * Line item description prefixes for each action: replace, remove, R&R, D&R, material only,
 * install only and repair.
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
