/*
 * Code-behind for the WPF window that names a filter. Saving is enabled only while the name box
 * holds text. The window supplies the presenter's OnSave hook with a yes/no question asking
 * whether an existing filter of that name should be replaced.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using MessageBox = Core.UI.MessageBoxNew;

namespace Ixrerio.UI.Print
{
	public class FilterNameViewWrapper : WindowBase<FilterNamePresenter, FilterNameModel> { }

	/// <summary>
	/// Interaction logic for FilterNameView.xaml
	/// </summary>
	public partial class FilterNameView
	{
		public FilterNameView()
		{
			InitializeComponent();
		}

		protected override void OnInitialize([NotNull] FilterNamePresenter presenter)
		{
			_presenter = presenter;
			_presenter.OnSave += OnSave;

			base.OnInitialize(presenter);
		}

		void _tbName_TextChanged(object sender, TextChangedEventArgs e)
		{
			_presenter.SaveEnabled = !String.IsNullOrEmpty(_tbName.Text);
		}

		/// <summary>
		/// Closing unhooks the text handler and clears OnSave so the presenter stops calling back
		/// into a closed window.
		/// </summary>
		protected override void OnClosedCleanUp()
		{
			_tbName.TextChanged -= _tbName_TextChanged;
			_presenter.OnSave = null;

			base.OnClosedCleanUp();
		}

		Result OnSave()
		{
			return MessageBox.YesNoQuestion(this, "The filter '" + _presenter.FilterName + "' already exists.  Do you want to replace it?");
		}
	}
}
