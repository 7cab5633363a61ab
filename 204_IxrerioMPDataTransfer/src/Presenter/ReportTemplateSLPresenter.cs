/*
 * Fills a smart list with report templates. It defines four columns, then asynchronously fetches
 * template selection items for the company type and adds a row for each item it keeps.
 * WaitingForData is lowered when the fetch finishes. Selection reaches the model through
 * GetSelectedSLRows, which asks the view through GetSelectedSLRowsFromView.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Core.MP.Presenter;
using Core.MP.Model;
using Core.Interface.ITables;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.DataTransfer.Model;

namespace Ixrerio.MP.DataTransfer.Presenter
{
	/// <summary>
	/// Класс для заполнения и настройки соответствующего SmartList'a.
	/// </summary>
	public class ReportTemplateSLPresenter : Presenter<ReportTemplateSLModel>, IDataSelectionProvider
	{
		/// <summary>
		/// Set by the view; while it is unset, GetSelectedSLRows returns an empty list.
		/// </summary>
		public Func<List<SmartListRow>> GetSelectedSLRowsFromView;

		public SmartListPresenter SLPresenter;

		#region свойства
		private bool IncludeSystemReport { get { return _model.IncludeSystemReport; } }
		#endregion

		public ReportTemplateSLPresenter([NotNull] ReportTemplateSLModel model) : base(model)
		{
			SLPresenter = new SmartListPresenter(model) { ShowComboBox = false };
			InitializeSmartList();

			// Subscribe to event
			model.GetSelectedRows += GetSelectedSLRows;

			// Fill the smartlist
			_model.WaitingForData = true;
			// Rows are appended to the existing ListData as items arrive; nothing is cleared
			// first.
			_model.TemplateTbl.GetSelecitonItemsAsync(_model.Xm8State.CompanyType, null, null, returnedItems =>
				{
					//Загружаем перечень с перемычками (слово отчет) из доменного типа TemplateTypeEnum 
					EnumDbUIList<TemplateTypeEnum> enumDbUIList = new TemplateType().TemplateTypeList;

					foreach (ReportTemplateSelectionItem item in returnedItems)
					{
						//к редактируемым шаблонам отчётов DocX добавлены ещё два типа шаблонов DocX и Doc
						//если тип шаблона DocX или Doc - пропускаем добавление в список
						if ((item.Type == TemplateTypeEnum.DocX)||(item.Type == TemplateTypeEnum.Doc))
							continue;

						// Items with Permanent false are added only when IncludeSystemReport is
						// true; permanent items are added whenever their type is neither DocX nor
						// Doc.
						if (IncludeSystemReport || item.Permanent == true)
						{
							string Name = item.Name;
							// The Type column shows the db value that TemplateTypeList maps to the
							// item's enum.
							string Type = enumDbUIList.GetDbValue(item.Type);
							string Desc = item.Desc;
							bool Permanent = item.Permanent;

							ReportTemplateSLRow newRow = new ReportTemplateSLRow(Name, Type, Desc, Permanent);

							SLPresenter.ListData.Add(newRow);
						}
					}
					_model.WaitingForData = false;
				});
		}

		public override void Initialized()
		{
		}


		public void InitializeSmartList()
		{
			//---Формируем колонки для слежения за типами отчетов
			SmartListColumn column1 = new SmartListColumn("Name", "Name", typeof(string), true, false, false, true, true, false);
			SmartListColumn column2 = new SmartListColumn("Type", "Type", typeof(string), true, false, false, true, true, false);
			SmartListColumn column3 = new SmartListColumn("Description", "Description", typeof(string), true, false, false, true, true, false);
			SmartListColumn column5 = new SmartListColumn("Permanent", "Permanent", typeof(string), true, false, false, false, false, true);

			SLPresenter.ColumnsList.Add(column1);
			SLPresenter.ColumnsList.Add(column2);
			SLPresenter.ColumnsList.Add(column3);
			SLPresenter.ColumnsList.Add(column5);
		}

		[NotNull]
		private List<SmartListRow> GetSelectedSLRows()
		{
			Func<List<SmartListRow>> getter = GetSelectedSLRowsFromView;
			if (getter != null)
				return getter();
			else
				return new List<SmartListRow>();
		}

		/// <summary>
		/// Goes through the model's GetSelectedRows, which the constructor wired to
		/// GetSelectedSLRows, and returns an array copy.
		/// </summary>
		public IEnumerable<object> GetSelectedItems()
		{
			var result = new List<object>();

			if (_model.GetSelectedRows != null)
				result.AddRange(_model.GetSelectedRows());

			return result.ToArray();
		}
	}
}
