using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Model
{
	/// <summary>
	/// Earthquake bulletin report fraud event handler.
	/// </summary>
	/// <param name="policyType">The policy type.</param>
	/// <param name="docCode">The document codes.</param>
	/// <param name="pcaType">The PCA type.</param>
	public delegate void EBRCBFraudEventHandler(string policyType, List<string> docCode, PCATypeEnum pcaType);

	/// <summary>
	/// Layout interface.
	/// </summary>
	public interface IXm8Layout
	{
		/// <summary>
		/// Implementers raise this event to ask subscribers to save the current layout. The
		/// interface does not say when it must fire. The hidden flags and the preview-type toggles
		/// are separate members with no stated link to this event, so a change to them is not known
		/// to raise it.
		/// </summary>
		event VoidDelegate SaveLayoutEvent;

		/// <summary>
		/// Gets or sets a value indicating whether this instance is Rennerolysys is hidden.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [lordevex is hidden]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsLordeVexHidden { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this instance is dashboard project preview is hidden.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [dashboard project preview is hidden]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsDashboardProjectPreviewHidden { get; set; }
		/// <summary>
		/// Fires when the Dashboard Project Preview Type has changed.
		/// </summary>
		event Action<ProjectPreviewType> OnDashboardProjectPreviewTypeChanged;
		/// <summary>
		/// Toggles the type of the dashboard project preview.
		/// </summary>
		/// <param name="projectPreviewType">Type of the project preview.</param>
		void ToggleDashboardProjectPreviewType(ProjectPreviewType projectPreviewType);

		/// <summary>
		/// Gets or sets a value indicating whether this instance is project preview is hidden.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [project preview is hidden]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsProjectPreviewHidden { get; set; }
		/// <summary>
		/// Fires when the project preview type has changed.
		/// </summary>
		event Action<ProjectPreviewType> OnProjectPreviewTypeChanged;
		/// <summary>
		/// Toggles the type of the project preview.
		/// </summary>
		/// <param name="projectPreviewType">Type of the project preview.</param>
		void ToggleProjectPreviewType(ProjectPreviewType projectPreviewType);
	}
}
