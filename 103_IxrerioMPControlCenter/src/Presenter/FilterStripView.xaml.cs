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
        // Named by ProjectsPresenter (the search list's section headers), which no version of the enum held; added at
        // the end, no number moved.
        Header = 21,
        // Named by 036 (FilterSearch's homeowner chip and description-search row), which no version of the enum held;
        // added at the end, no number moved.
        HomeOwner = 22,
        DescriptionSearch = 23,
    }
}
