/*
 * Breadcrumb control whose code-behind builds its XAML, applies LanguageReplacer, and exposes
 * three dependency properties for a parent to set or bind: a compare command, a boolean flag for
 * the compare link, and the refine-search view model.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.UI.EWD.Search
{
	public partial class ContentsSearchBreadCrumbs : UserControl
	{
		/// <summary>
		/// Until a binding or setter supplies a value, the getters return these defaults: a null
		/// command, false for the flag and a null view model.
		/// </summary>
		public static readonly DependencyProperty CompareItemsCommandProperty = DependencyProperty.Register("CompareItemsCommand", typeof(RelayCommand), typeof(ContentsSearchBreadCrumbs), new PropertyMetadata(null));
		public static readonly DependencyProperty ShowCompareFeaturesLinkProperty = DependencyProperty.Register("ShowCompareFeaturesLink", typeof(bool), typeof(ContentsSearchBreadCrumbs), new PropertyMetadata(false));
		public static readonly DependencyProperty RefineSearchViewModelProperty = DependencyProperty.Register("RefineSearchViewModel", typeof(RefineSearchViewModel), typeof(ContentsSearchBreadCrumbs), new PropertyMetadata(null));

		public ContentsSearchBreadCrumbs()
		{
			this.InitializeComponent();

			// This runs after InitializeComponent, so it receives the control with its XAML
			// elements already created.
			LanguageReplacer.Replace(this);
		}

		public RelayCommand CompareItemsCommand
		{
			get { return (RelayCommand)GetValue(CompareItemsCommandProperty); }
			set { this.SetValue(CompareItemsCommandProperty, value); }
		}

		public bool ShowCompareFeaturesLink
		{
			get { return (bool)GetValue(ShowCompareFeaturesLinkProperty); }
			set { this.SetValue(ShowCompareFeaturesLinkProperty, value); }
		}

		public RefineSearchViewModel RefineSearchViewModel
		{
			get { return (RefineSearchViewModel)GetValue(RefineSearchViewModelProperty); }
			set { this.SetValue(RefineSearchViewModelProperty, value); }
		}
	}
}
