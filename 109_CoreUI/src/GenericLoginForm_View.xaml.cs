/*
 * Login window code-behind: a non-generic wrapper closes WindowBase over the login presenter and
 * model, and the view makes its OK button the default.
 */
using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.MP.Presenter;

namespace Core.UI
{
	public class GenericLoginForm_WindowWrapper : WindowBase<GenericLoginForm_Presenter, GenericLoginForm_Model> { }
	
	/// <summary>
	/// Interaction logic for GenericLoginForm_View.xaml
	/// </summary>
	public partial class GenericLoginForm_View : GenericLoginForm_WindowWrapper
	{
		public GenericLoginForm_View()
		{
			this.InitializeComponent();
			this._okBtn.IsDefault = true;
		}
	}
}
