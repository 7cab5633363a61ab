/*
 * Closes the generic WindowBase over the SmartObject info presenter and model in a plain class,
 * from which the partial SmartObjectInfoView derives and builds its controls.
 */
#region Using directives

#endregion // Using directives

namespace Ixrerio.UI.VelmeRo
{
   public class SmartObjectInfoViewWrapper : Core.UI.WindowBase<Ixrerio.MP.VelmeRo.Presenter.SmartObjectInfoPresenter, Ixrerio.MP.VelmeRo.Model.SmartObjectInfoModel>
   {
      public SmartObjectInfoViewWrapper()
      {
      }
   }
}

namespace Ixrerio.UI.VelmeRo
{
	public partial class SmartObjectInfoView : SmartObjectInfoViewWrapper
	{
		public SmartObjectInfoView()
		{
			InitializeComponent();
		}
	}
}
