/*
 * Lists four stone types, Diamond = 0 through Sapphire = 3, each tagged with a Description key
 * string.
 */
namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public enum StoneType
    {
        [Model.Jewelry.Description("DIAMOND")]
        Diamond,
        [Model.Jewelry.Description("RUBY")]
        Ruby,
        [Model.Jewelry.Description("EMERALD")]
        Emerald,
        [Model.Jewelry.Description("SAPPHIRE")]
        Sapphire
    }
}
