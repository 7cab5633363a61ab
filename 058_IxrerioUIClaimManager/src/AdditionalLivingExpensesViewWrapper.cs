using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;

using Core.UI;
using Core.MP.Presenter;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.Global;
using Res=Ixrerio.Data.Res;

namespace Ixrerio.UI.ClaimManager
{
	// wrapper class to create Generic base class for
	// AdditionalLivingExpensesView
	public class AdditionalLivingExpensesViewWrapper : ClaimManagerView<AdditionalLivingExpensesPresenter, AdditionalLivingExpensesModel, Ixrerio.Data.ProjDoc.AdminFlag>
	{
	}
}
