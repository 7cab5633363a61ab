/*
 * Backs the editing dialog for a PCA model's named, multi-language rich-text entry, with its title
 * and name label chosen by the model's policy string. Before a save it pulls the editor text into
 * the model and rejects an empty name, an empty body or a code already in use. After a save it
 * stores the document and name as the new baseline, and OnHasContentChanged compares against that
 * baseline.
 */
using System;

using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.Proj.Presenter
{
	public class PCADialogPresenter : RtfEditorDialogPresenter
	{
		/// <summary>
		/// "Fraud Language" and "SDCP" each get their own title and label, and any other policy
		/// string falls back to the EBRCB form texts.
		/// </summary>
		public PCADialogPresenter([NotNull] PCAModel model)
			: base(model)
		{
			_pcaModel = model;

			// if fraud policy
			if (_pcaModel.PolicyString == "Fraud Language")
			{
				Title = Ixrerio.Data.Res.RS.FRAUD_LANGUAGE_FORM;
				NameLabel = Ixrerio.Data.Res.RS.PCA_FRAUD_NAME;
			}
			else if (_pcaModel.PolicyString == "SDCP")
			{
				Title = Ixrerio.Data.Res.RS.SDCP_FORM;
				NameLabel = Ixrerio.Data.Res.RS.SDCP_NAME;
			}
			else
			{
				Title = Ixrerio.Data.Res.RS.EBRCB_FORM;
				NameLabel = Ixrerio.Data.Res.RS.PCA_SL_NAME;
			}

			// now show the menu only if not ReadOnly
			ShowLanguageMenu = !ReadOnly;

			// saving callback
			Save += OnSave;

			// This baseline name drives both the rename check in CheckOKToSave and the name
			// comparison in OnHasContentChanged.
			_originalName = _model.NameText;
		}

		protected override bool CheckOKToSave(out string warning)
		{
			_pcaModel.UpdateFromEditor();

			NameText = NameText.Trim();

			if (NameText.Length == 0)
			{
				warning = Ixrerio.Data.Res.RS.PCA_EMPTY;
				return false;
			}
			else if (RtfText.Trim().Length == 0)
			{
				warning = Ixrerio.Data.Res.RS.PCA_AGREE_EMPTY;
				return false;
			}
			else
			{
				// A new entry, or an edited one whose name differs from the saved name, must not
				// reuse an existing code; an edit that keeps its name skips the lookup.
				if (!_pcaModel.IsModify
					|| (NameText != _originalName))
				{
					if (_pcaModel.CodeExists(NameText))
					{
						warning = Ixrerio.Data.Res.RS.PCA_USED;
						return false;
					}
				}
			}

			return base.CheckOKToSave(out warning);
		}

		private void OnSave([NotNull] Action<bool> Callback)
		{
			// Copies the current document into SavedMLDoc, so later edits are compared against
			// what was just saved rather than the opening state.
			_pcaModel.SavedMLDoc = new MultLangTextDoc(_pcaModel.MLDoc);
			_originalName = _model.NameText;

			SysAction.RunAction(Callback, true);
		}

		protected override bool OnHasContentChanged()
		{
			// if changed, we need to be able to save
			_pcaModel.UpdateFromEditor();

			MultLangTextDoc mlDocEditor = _pcaModel.MLDoc;
			MultLangTextDoc mlDocSaved = _pcaModel.SavedMLDoc;

			LangTextDoc copySavedDoc;
			// Walks each culture of the editor document. A culture missing from the saved copy, or
			// one whose text differs, counts as a change. A culture that exists only in the saved
			// copy is not checked.
			if (mlDocEditor != null && mlDocEditor.GetFirst(out copySavedDoc))
			{
				do
				{
					LangTextDoc editorText;
					mlDocSaved.Get(copySavedDoc.Culture, out editorText);
					if (editorText == null
						|| copySavedDoc.Text != editorText.Text)
					{
						return true;
					}
				} while (mlDocEditor.GetNext(ref copySavedDoc));
			}
			
			return NameText != _originalName;
		}

		private PCAModel _pcaModel;
		private string _originalName;
	}
}
