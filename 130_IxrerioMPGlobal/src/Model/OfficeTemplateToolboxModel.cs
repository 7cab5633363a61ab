/*
 * Supplies the template toolbox with recent-project estimates and with the alias table's selection
 * items, each delivered through a callback. When there is no state, both methods pass an empty
 * array to onComplete through SysAction.RunAction instead of querying.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
	public class OfficeTemplateToolboxModel : IModel
	{
		#region * Properties *
		
		[CanBeNull]
		internal IXm8State Xm8State { get; private set; }
		
		#endregion
		
		#region * OfficeTemplateToolboxModel *
		
		public OfficeTemplateToolboxModel([NotNull] IXm8State xm8State)
		{
			Xm8State = xm8State;
		}
		
		#endregion
		
		#region * GetProjectDataAsync *
		
		internal void GetProjectDataAsync(Action<IEnumerable<EstimateSelectionItem>> onComplete)
		{
			if (Xm8State == null)
			{
				SysAction.RunAction<IEnumerable<EstimateSelectionItem>>(onComplete, new EstimateSelectionItem[0]);
				return;
			}
			
			// Each recent project becomes an estimate key by profile and name; a null name becomes
			// an empty string.
			var keyList = new ObservableCollection<EstimateKeyItem>(
				from project in Xm8State.LastUsedProjectsDoc.RecentProjects
				select new EstimateKeyItem
				{
					Profile = project.Profile,
					Name = project.Name ?? string.Empty,
				});
			IEstimate estimate = Xm8State.Xm8Tables.Estimate;
			// Runs on the same estimate table before the recent-projects query is started.
			EstimateFilterParams.SetHideValuationsIfNecessary(estimate);
			
			// The user code is passed along with the keys, and onComplete receives the result.
			estimate.GetRecentProjectsSelectionItemsAsync(keyList, Xm8State.UserCode, null, onComplete);
		}
		
		#endregion
		
		internal void GetXpertAliasSelectionItemsAsync(Action<IEnumerable<XpertAliasSelectionItem>> onComplete)
		{
			if (Xm8State == null)
			{
				SysAction.RunAction<IEnumerable<XpertAliasSelectionItem>>(onComplete, new XpertAliasSelectionItem[0]);
			}
			else
			{
				Xm8State.Xm8Tables.Core.XpertAlias.GetSelectionItemsAsync(onComplete);
			}
		}
	}
}
