#region Usings

using System.Collections.Generic;
using Core.Data;
using Core.MP.Model;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SmartListRows;
using System.Linq;
using Core.Sys;
using Jalterel.Core.Project.ProjDoc;
using Core.Data.Res;
using Ixrerio.Data.Res;

#endregion

namespace Ixrerio.MP.Print.Model
{
	/// <summary>
	/// ViewModel for Attachment Document SmartList
	/// </summary>
	public class AttachmentDocumentsSmartListModel : SmartListModel
	{
		#region Properties

		/// <summary>
		/// Gets the EstData for the current estimate
		/// </summary>
		private EstData EstData { get; set; }

		/// <summary>
		/// Gets whether the listed attachments are XactNet generated
		/// </summary>
		public bool IsXactNetGenerated { get; private set; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Creates a new instance of <see cref="AttachmentDocumentsSmartListModel"/> class
		/// </summary>
		/// <param name="estData"><see cref="EstData"/> instance</param>
		/// <param name="isXactNetGenerated">Bool value to decide whether Xactnet generated or not</param>
		public AttachmentDocumentsSmartListModel(EstData estData, bool isXactNetGenerated)
		{
			EstData = estData;
			IsXactNetGenerated = isXactNetGenerated;
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Loads smart list from Attachment Doc items
		/// </summary>
		/// <param name="items">Items to load</param>
		public void LoadFromSelectionItems(IEnumerable<IAttachmentDoc> items)
		{
			var rows = new List<SmartListRow>();
			var admDoc = EstData.EstimateDoc.Adm;

			// A null item list still clears the grid, because SetListData is called with the empty
			// row list.
			if (items != null)
			{
				//	Populate SmartListModel with attachments
				rows.AddRange(items
					.Where(item => Equals(item.XNetGenerated, IsXactNetGenerated))
					.Select(item => 
					new AttachmentDocumentRow(
						item.ID,
						item.Name,
						admDoc.ConvertDateTimePerZipCode(new XWDateTime(item.DateTime, SaveFormat.DateTime)).DateTime,
						item.Type)));
			}
			//	Update items
			SetListData(rows);
		}
		#endregion Public Methods
	}
}
