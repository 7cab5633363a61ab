/*
 * Abstract base for project list models, holding what they share: the list model, paging and sort
 * settings, the current filter, refresh flags and the state they work against.
 * CurrentlySyncingProjects has the dictionary type that ProjectGridRow constructors take.
 */
using System.Collections.Concurrent;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Shared.Interfaces;
using Shared.Models;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Queue;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ControlCenter.Model
{
	public abstract class ProjectsModel
	{
		public BaseProjectListModel ListModel { get; protected set; }
		public int TotalMaxProjects { get; set; }
		public EstimateOrderByEnum OrderBy { get; set; }
		public bool SortAscending { get; set; }
		public int PageSize { get; set; }
		public IXm8State Xm8State { get; }
		/// <summary>
		/// Starts empty rather than null, but it can be replaced through the setter.
		/// </summary>
		public ConcurrentDictionary<string, ProjectGridRow> CurrentlySyncingProjects { get; set; } = new ConcurrentDictionary<string, ProjectGridRow>();
		public virtual ProjFilterDoc CurrentFilter { get; set; }
		public bool IsRefreshing { get; set; }
		public bool FilterLoaded { get; set; }

		protected readonly Xm8StateInstanceHelper StateInstanceHelper;

		protected ProjectsModel([NotNull] IXm8State xm8State)
		{
			Xm8State = xm8State;
			// The helper is built from the same state passed in, so both refer to one instance.
			StateInstanceHelper = new Xm8StateInstanceHelper(xm8State, true);
		}
	}
}
