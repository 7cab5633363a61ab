/*
 * Option value types, from String at 0 through Date at 4.
 */
namespace Core.Sys
{
    public enum OptionType
    {
        String,
        Int,
        Double,
        Bool,
        Date,
    }
}
