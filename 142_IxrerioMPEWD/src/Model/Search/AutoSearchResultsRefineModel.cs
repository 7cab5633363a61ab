/*
 * Holds the refine panel state for one auto search subgroup together with the search options that
 * produced it. Both link collections start empty. Price links also carry an array of price values.
 * A link that is given a callback wraps it in a command that hands the link itself back when run.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Core.Data;
using Core.Data.Search;
using Core.Sys;
using Ixrerio.Busi.EstimateData;

using Action = System.Action;
namespace Ixrerio.MP.EWD.Model.Search
{
    public class AutoSearchResultsRefineModel : IModel
    {
        [NotNull]
        public SearchOptions SearchOptions { get; private set; }
        [NotNull]
        public SearchResultsSetSubGroup SubGroup { get; private set; }
        [NotNull]
        public ObservableCollection<RefineByPriceLink> RefineByPriceLinks { get; private set; }
        [NotNull]
        public ObservableCollection<RefineByLink> RefineByBrandLinks { get; private set; }
        public bool ResultsVisible { get; set; }
        public bool IsBusy { get; set; }

        public AutoSearchResultsRefineModel([NotNull] SearchOptions searchOptions, [NotNull] SearchResultsSetSubGroup subGroup)
        {
            SearchOptions = searchOptions;
            SubGroup = subGroup;

            // Created once here with private setters, so bindings keep seeing the same collection
            // instances.
            RefineByPriceLinks = new ObservableCollection<RefineByPriceLink>();
            RefineByBrandLinks = new ObservableCollection<RefineByLink>();
        }
    }

    public class RefineByLink
    {
        [CanBeNull]
        public ICommand Command { get; private set; }
        [CanBeNull]
        public string CommandText { get; private set; }

        public RefineByLink([CanBeNull] string commandText, [CanBeNull] Action<RefineByLink> onCommand)
        {
            // With a null callback, Command stays null and the link has text but no command.
            // Otherwise the lambda captures this, so the callback receives the link that was
            // clicked.
            if (onCommand != null)
                Command = new RelayCommand(() => onCommand(this));
            
            CommandText = commandText;
        }
    }

    public class RefineByPriceLink : RefineByLink
    {
        [NotNull]
        public int[] Prices { get; private set; }
        
        public RefineByPriceLink([CanBeNull] string commandText, [NotNull] int[] prices, [CanBeNull] Action<RefineByLink> onCommand)
            : base(commandText, onCommand)
        {
            // The array reference is kept as given, so later changes to that array show through
            // Prices.
            Prices = prices;
        }
    }
}
