/*
 * Form kinds Dwelling, GeneralProperty and RCBAP, with Unknown as the default.
 */
namespace Jalterel.Core.Project
{
    public enum FormEnum
    {
        Unknown,
        Dwelling,
        GeneralProperty,
        RCBAP,
    }
}
