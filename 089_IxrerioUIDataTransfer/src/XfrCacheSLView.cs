/*
 * A control that shows a cached transfer list through an embedded smart list, with the presenter
 * as its data context.
 */
using Core.Data;
using Core.UI;
using Core.Sys;
using Ixrerio.MP.DataTransfer;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;
using System.Collections.Generic;

namespace Ixrerio.UI.DataTransfer
{
	#region Enums & Structs

	#endregion

	public partial class XfrCacheSLView : ControlBase, IViewControl<XfrCacheSLPresenter, XfrCacheSLModel>
	{
		#region Member Variables

		#endregion

		#region Constructor

		public XfrCacheSLView() : base()
		{
			this.InitializeComponent();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Sets the whole presenter as the data context for bindings, then initializes the embedded
		/// smart list with the presenter's SLPresenter.
		/// </summary>
		public void Initialize(XfrCacheSLPresenter presenter)
		{
			this.DataContext = presenter;
			this._smartList.Initialize(presenter.SLPresenter);
		}

		/// <summary>
		/// Returns the selected rows of the embedded smart list.
		/// </summary>
		public List<SmartListRow> GetSelectedRows()
		{
			return _smartList.GetSelectedRows();
		}

		#endregion

		#region Event Triggered Methods

		#endregion

		#region Private Methods

		#endregion
	}
}
