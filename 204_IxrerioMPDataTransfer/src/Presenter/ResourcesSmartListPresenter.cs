/*
 * Lists schedulable resources in a smart list. The constructor builds the columns and fetches the
 * resource data. Only after that fetch completes does it fetch the schedulable-day data. Each
 * result is loaded into a new document stored on the model. Once both are loaded,
 * FillResourcesCache rebuilds the rows from the resource document, and WaitingForData stays raised
 * until then.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;

namespace Ixrerio.MP.DataTransfer.Presenter
{
	public class ResourcesSmartListPresenter : Presenter<ResourcesSmartListModel>, IDataSelectionProvider
	{
		#region Свойства

		[NotNull]
		protected IXm8State Xm8State { get { return _model.Xm8State; } }
		[NotNull]
		protected SchedulableResourcesDoc SchedulableResources { get { return _model.SchedulableResources; } set { _model.SchedulableResources = value; } }
		[NotNull]
		protected SchedulableDaysDoc SchedulableDaysDoc { get { return _model.SchedulableDaysDoc; } set { _model.SchedulableDaysDoc = value; } }
		[CanBeNull]
		protected Translator Translator { get { return _model.Translator; } }
		protected bool AllowFilter { get { return _model.AllowFilter; } }

		#endregion

		[NotNull]
		public SmartListPresenter SLPresenter;

		public ResourcesSmartListPresenter([NotNull] ResourcesSmartListModel model) : base(model)
		{
			SLPresenter = new SmartListPresenter(model) { ShowComboBox = false }; 
			CreateSL(AllowFilter);

			_model.WaitingForData = true;

			// A fresh document is assigned before the fetch, so the property is non-null while
			// waiting and also when nothing is retrieved.
			SchedulableResources = new SchedulableResourcesDoc();
			Xm8State.Xm8Tables.Core.InstanceData.GetAsync(InstanceDataType.SchedulableResources, (wasResourcesRetrieved, resourcesBytes) =>
				{
					// When no resource data comes back, the document stays empty and the list gets
					// no rows.
					if (wasResourcesRetrieved)
						SchedulableResources.Load(resourcesBytes, true);

					SchedulableDaysDoc = new SchedulableDaysDoc();

					// The days request is nested so it starts only after resources are loaded, and
					// FillResourcesCache runs after both.
					Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.SchedulableDays, (wasDaysRetrieved, daysBytes) =>
					{
						SchedulableDaysDoc.Load(daysBytes, true);
						FillResourcesCache();
						_model.WaitingForData = false;
					});
				});

		}

		public override void Initialized()
		{
		}


		private void CreateSL(bool allowFilter)
		{
			// Clearing first lets the columns be rebuilt without duplicates; allowFilter applies
			// to every column alike.
			SLPresenter.ColumnsList.Clear();
			SLPresenter.ColumnsList.Add(new SmartListColumn("Tag", RS.TAG, typeof(string), false, false, allowFilter, true, true, true));
			SLPresenter.ColumnsList.Add(new SmartListColumn("Value", RS.VALUE, typeof(string), false, false, allowFilter, true, true, true));
			SLPresenter.ColumnsList.Add(new SmartListColumn("Type", RS.GLOBAL_TYPE, typeof(int), false, false, allowFilter, false, false, true));
			SLPresenter.ColumnsList.Add(new SmartListColumn("Capabilities", RS.CAPABILITIES, typeof(string), true, true, allowFilter, true, true, true));
			SLPresenter.ColumnsList.Add(new SmartListColumn("Email", RS.IXRERIO_EMAIL, typeof(string), true, false, allowFilter, true, true, true));

		}


		/// <summary>
		/// Clears the rows and walks the resource document with GetFirst and GetNext, adding one
		/// ResourcesSLRow per resource; nothing is added when GetFirst finds none.
		/// </summary>
		protected void FillResourcesCache()
		{
			SLPresenter.ListData.Clear();
			SchedulableResourceDoc Resource;
			if (SchedulableResources.GetFirst(out Resource))
			{
				do
				{
					string TagName = Resource.TagInfo.Tag.Name;
					string taskName;
					string taskDesc;

					// More than one capability shows the multiple label; an empty capability list
					// or a null first entry leaves the cell empty.
					if (Resource.Capabilities.Count > 1)
					{
						taskDesc = RS.MULT;
					}
					else if (Resource.Capabilities.Count == 0 || Resource.Capabilities[0] == null)
					{
						taskDesc = string.Empty;
					}
					else
					{
						taskName = Resource.Capabilities[0].Task;
						taskDesc = Translator.SimpleItemDescToDisplay(taskName);
					}
					// Both the tag name and the single capability's task go through Translator to
					// get their display text.
					string tag = Translator.TagTypeDescToDisplay(TagName);
					
					// The value column holds the tag value as text, while the type keeps the raw
					// enum.
					string value = Resource.TagInfo.Tag.GetValue().ToString();
					TagTypeEnum type = Resource.TagInfo.Tag.Type;
					string capabilities = taskDesc;
					string email = Resource.Email;


					ResourcesSLRow newRow = new ResourcesSLRow(tag, value, type, capabilities, email);
					SLPresenter.ListData.Add(newRow);
				} while (SchedulableResources.GetNext(ref Resource));
			}
		}

		public IEnumerable<object> GetSelectedItems()
		{
			List<object> result = new List<object>();

			if (_model.GetSelectedRows != null)
				result.AddRange(_model.GetSelectedRows());

			return result.ToArray();
		}

	}
}
