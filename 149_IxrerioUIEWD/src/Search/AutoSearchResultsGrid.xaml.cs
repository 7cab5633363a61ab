/*
 * Exposes a header string and a collection of search result item view models as dependency
 * properties, so a host can set or bind them. Beyond loading its XAML, the control adds no logic.
 */
using System.Collections.ObjectModel;
using Ixrerio.MP.EWD.ViewModel.Search;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Core.Sys;
using Core.UI;
using Core.UI.WPF;

namespace Ixrerio.UI.EWD.Search
{
    [LanguageReplacerHelper(ShouldBeTranslatedFromParent = true)]
    public partial class AutoSearchResultsGrid : ControlBase
    {
        [NotNull]
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(AutoSearchResultsGrid), null);

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        [NotNull]
        public static readonly DependencyProperty ViewModelCollectionProperty = DependencyProperty.Register("ViewModelCollection", typeof(ObservableCollection<AutoSearchResultsItemViewModel>), typeof(AutoSearchResultsGrid), null);

        public ObservableCollection<AutoSearchResultsItemViewModel> ViewModelCollection
        {
            get { return (ObservableCollection<AutoSearchResultsItemViewModel>)GetValue(ViewModelCollectionProperty); }
            set { SetValue(ViewModelCollectionProperty, value); }
        }

        public AutoSearchResultsGrid()
        {
            InitializeComponent();
        }
    }
}
