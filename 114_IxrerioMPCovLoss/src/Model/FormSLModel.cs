/*
 * Drives the form-selection list dialog. The constructor sets up the two columns, preselects the
 * names from the given FormsDoc and starts an asynchronous load of the selection items. Each load
 * lands in SetListDataOnComplete, which turns the items into rows. Delete and add/edit go through
 * the IPolicyForm service, and when one succeeds the data is loaded again. Save copies the
 * selected rows into SelectedForms, and NoneLinkClicked accepts the dialog with an empty selection
 * and raises CloseForm.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.CovLoss.Model
{
	public class FormSLModel : SmartListModel
	{
		#region Fields and Autoprops

		internal virtual event VoidDelegate CloseForm;

		public bool DialogAccepted { get; internal set; }

		public IPolicyForm FormList { get; set; }

		/// <summary>
		/// Only available after the dialog was accepted
		/// </summary>
		public FormsDoc SelectedForms { get; internal set; }

		internal string Title { get; set; }
		#endregion
		#region Constructors

		public FormSLModel(FormsDoc forms, IPolicyForm formList, SLFlags flags)
		{
			FormList = formList;
			Title = RS.FORMS;
			Flags = flags;

			InitSmartlist();
			// Each key is a one-element array holding a form name, which matches FormListRow's
			// single key column, the code.
			SelectedKeys = new List<object[]>();
			// Get the selected keys
			FormDoc doc;
			forms.GetFirst(out doc);
			while (doc != null)
			{
				SelectedKeys.Add(new object[] { doc.Name });
				forms.GetNext(ref doc);
			}

			// The rows arrive later through the callback, so the list is empty until the service
			// answers.
			FormList.GetSelectionItemsAsync(SetListDataOnComplete);
		}

		private void SetListDataOnComplete(ObservableCollection<PolicyFormSelectionItem> items)
		{
			List<SmartListRow> rows=new List<SmartListRow>();
			foreach (PolicyFormSelectionItem item in items)
			{
				rows.Add(new FormListRow(item.Code,item.Edition));
			}
			SetListData(rows);
		}

		#endregion
		#region Public Functions

		private void InitSmartlist()
		{
			ColumnsList.Add(new SmartListColumn(FormListRow.FORM_NO_COL, RS.XC_UI_FORM_SL_FORM_NUMBER, typeof(string))
			{
				Width = 110,
				IsResizable = false
			});
			ColumnsList.Add(new SmartListColumn(FormListRow.EDITION_COL, RS.XC_UI_FORM_SL_EDITION_DATE, typeof(string))
			{
				Width = 110,
				IsResizable = false
			});
			ShowButtonsPanel = true;
			ShowSearchPanel = true;
			ShowGroupPanel = false;
			ShowComboBox = false;
			RemoveButtons(new List<ButtonController>
                {
                    OpenButton,
                    ViewButton
                });
			RemoveOptions(new List<ContextMenuController>
                {
                    CutMni,
                    CopyMni,
                    PasteMni,
                    DuplicateMni
                });
		}

		[CanBeNull]
		public FormListRow GetSelectedRow()
		{
			List<SmartListRow> rows = GetSelectedRows();
			// Returns null unless exactly one row is selected. With two rows selected it returns
			// null, not the first one.
			return rows != null && rows.Count == 1 ? rows[0] as FormListRow : null;
		}

		public void Save()
		{
			// A fresh FormsDoc is built on every call, so an earlier result is replaced and not
			// merged. With no selection it stays empty.
			SelectedForms = new FormsDoc();
			List<SmartListRow> rows = GetSelectedRows();
			if (rows != null)
			{
				foreach (FormListRow row in rows)
					SelectedForms.Add(new FormDoc { Name = row.Code, EditionDate = row.Edition });
			}
		}

		public void DeleteSelectedRows()
		{
			List<SmartListRow> rows = GetSelectedRows();
			if (rows != null)
			{
				var formItems = new ObservableCollection<PolicyFormSelectionItem>();
				foreach (FormListRow row in rows)
				{
					formItems.Add(new PolicyFormSelectionItem{Code = row.Code ,Edition = row.Edition});
				}

				// The selection is cleared and the list loaded again only on success. On failure
				// the list and the keys stay as they were.
				FormList.DeleteAsync(formItems, success =>
				{
					if (success)
					{
						SelectedKeys.Clear();
						FormList.GetSelectionItemsAsync(SetListDataOnComplete);
					}
				});
			}
		}

		/// <summary>
		/// Both values are trimmed, and a blank code or edition ends the call with nothing done. An
		/// empty old number and old date mean a new entry, which goes straight to AddIfNotExist. A
		/// changed pair, for example old "A1"/"01 10" edited to "A2"/"01 10", deletes the old item
		/// first and adds the new one only if the delete succeeds. An unchanged pair does nothing.
		/// </summary>
		public void SaveAddEdit(AddEditFormModel model)
		{
		    string code = model.FormNumber.Trim();
		    string edition = model.MaskedEditionDate.Trim();

		    if (code.Length == 0 || edition.Length == 0) return;

		    if (model.OldFormNumber.Length == 0 && model.OldEditionDate.Length == 0)
		    {
		        AddIfNotExist(code, edition);
		        return;
		    }

		    if (model.OldFormNumber != code || model.OldEditionDate != edition)
		    {
		        // Update this form with a new one.
		        // We need to delete the old form, and insert a new one 
		        var itemToDelete = new PolicyFormSelectionItem()
                {
                    Code = model.OldFormNumber,
                    Edition = model.OldEditionDate
                };
		        var formItems = new ObservableCollection<PolicyFormSelectionItem>
                {
                    itemToDelete
                };
		        FormList.DeleteAsync(formItems, success =>
		        {
		            if (success)
		                AddIfNotExist(code, edition);
		        });
		    }

		}

		#endregion
		#region Private and Internal Functions

		private void Close()
		{
			CleanUp();
			// The delegate is copied to a local before the null check, so the same reference is
			// both tested and invoked.
			VoidDelegate closeForm = CloseForm;
			if (closeForm != null)
			{
				closeForm();
			}
		}

		/// <summary>
		/// Marks the dialog accepted with an empty FormsDoc and no selected keys, then closes it.
		/// </summary>
		internal void NoneLinkClicked()
		{
			DialogAccepted = true;
			SelectedKeys.Clear();
			SelectedForms = new FormsDoc();
			Close();
		}

	    private void AddIfNotExist(string code, string edition)
	    {
	        FormList.AddIfNotExistAsync(code, edition, "", success =>
	        {
	            if (success)
	            {
	                // The selection is replaced with just the added code before the list is
	                // reloaded, so only the new form ends up selected.
	                SelectedKeys = new List<object[]>
	                {
	                    new object[] {code}
	                };
	                FormList.GetSelectionItemsAsync(SetListDataOnComplete);
	            }
	        });
	    }

		#endregion
	}
}
