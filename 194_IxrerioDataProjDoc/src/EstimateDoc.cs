using Core.Interface;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class EstimateDoc : ProjectDoc
	{
		private EstimateUIDoc _UI = null;
		private CustomFormsDoc _customFormsInfo = null;

		public EstimateDoc()
		{

		}

		/// <summary>
		/// Deep copy constructor.
		/// </summary>
		public EstimateDoc([NotNull]EstimateDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Builds the copy without external files first and then takes its content by reference, so
		/// the peer itself is left unchanged.
		/// </summary>
		public EstimateDoc([NotNull]EstimateDoc peer, bool noExtFiles)
		{
			XactDoc copyWithoutExtFiles = XactDoc.CreateCopyWithoutExtFiles(peer);
			base.CloneReferenceFrom(copyWithoutExtFiles);
		}

		public void Assign([NotNull]EstimateDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Drops the cached UI wrapper before the base clears its own children.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._UI = null;
			this._customFormsInfo = null;
			base.DestroySubElements();
		}

		#region SubElements

		public EstimateUIDoc UI
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				if (_UI == null)
					_UI = new EstimateUIDoc(this);
				return _UI;
			}
			set
			{
				this.UI.Assign(value);
			}
		}

		/// <summary>
		/// The estimate's custom forms (CUSTOM_FORMS_INFO: the XML and the JSON forms' text). Written from its
		/// callers (CustomForms.Shared's forms models, the estimate's forms view, the report parser), as UI above.
		/// </summary>
		public CustomFormsDoc CustomFormsInfo
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				if (_customFormsInfo == null)
					_customFormsInfo = new CustomFormsDoc(this);
				return _customFormsInfo;
			}
		}

		#endregion

		/// <summary>
		/// Gets a shallow snapshot copy of this doc.
		/// </summary>
		/// <returns>The new snapshot <c>EstimateDoc</c>.</returns>
		/// <remarks>Use this accessor to get a snapshot copy of the project data for attaching to the estimate.</remarks>
		public EstimateDoc GetSnapshotCopy()
		{
			EstimateDoc snapshotCopy = new EstimateDoc();
			// Copies this document while leaving out the elements named by
			// GetSnapshotExclusionList.
			XactDoc snapshotCopyContents = new XactDoc(this, this.GetSnapshotExclusionList());
			snapshotCopyContents.RemoveAllExternalReferences();
			snapshotCopyContents.RemoveLinksToMissingExternals();	// clear this because
																	// we've thrown away the external references
			snapshotCopyContents.RemoveEmpties();
			snapshotCopy.CloneReferenceFrom(snapshotCopyContents);

			return snapshotCopy;
		}
	}
}
