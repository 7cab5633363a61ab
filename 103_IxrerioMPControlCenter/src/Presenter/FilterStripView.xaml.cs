namespace Ixrerio.MP.ControlCenter.Presenter
{
    public enum FilterChipType
    {
        None = 0,
        /// <summary>
        /// Status is an alias of FilterChip, so both equal 1 and compare as the same value.
        /// </summary>
        Status = FilterChip,
        FilterChip = 1,
        SearchChip = 2,
        InlineChip = 10,
        ActionChip = 20,
    }
}
