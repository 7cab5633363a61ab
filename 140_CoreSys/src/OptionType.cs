/*
 * Enumerates five value kinds: string, int, double, bool and date.
 */
namespace Core.Sys;

public enum OptionType
{
    String,
    Int,
    Double,
    Bool,
    Date
}
