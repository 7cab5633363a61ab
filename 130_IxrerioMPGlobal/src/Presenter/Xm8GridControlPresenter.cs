using System;
using System.Collections.Generic;
using System.Linq;

using Core.Data;
using Core.Sys;
using Ixrerio.Busi;

namespace Ixrerio.MP.Global.Presenter
{
	/// <summary>
	/// Present Model / View for Xm8GridControl
	/// <para>Date of creation: 7 dec 2010</para>
	/// </summary>
	public abstract class Xm8GridControlPresenter<M> : Presenter<M>
		where M : IModel
	{
		#region Fields

		private Xm8GridControlPresenterBrain _brains;

		#endregion

		#region Events

		/// <summary>
		/// Attach/Remove handlers for this event to use it.
		/// </summary>
		/// <remarks>
		/// Event fires when presenter needs view to provide column attributes.
		/// For example, when LoadGridState method was called. 
		/// Or when view wants to save grid state, it sets ColumnAttributes property of args.
		/// </remarks>
		public event Xm8GridControlPresenterBrain.GetColumnAttributesDelegate GetColumnAttributes
		{
			// Subscriptions are forwarded to the brain object, so the brain raises these events
			// and the presenter never does.
			add { _brains.GetColumnAttributes += value; }
			remove { _brains.GetColumnAttributes -= value; }
		}

		/// <summary>
		/// Attach/Remove handlers for this event to use it.
		/// </summary>
		/// <remarks>
		/// Event fires when grid's column attributes needs to be set, for example to restore them.
		/// </remarks>
		public event Xm8GridControlPresenterBrain.SetColumnAttributesDelegate SetColumnAttributes
		{
			add { _brains.SetColumnAttributes += value; }
			remove { _brains.SetColumnAttributes -= value; }
		}

		#endregion

		#region Construction

		protected Xm8GridControlPresenter(M model)
			: base(model)
		{
			// The brain must exist before any subscription, because the event accessors use it
			// straight away.
			_brains = new Xm8GridControlPresenterBrain();
		}

		#endregion

		#region Overriden methods

		public override void Initialized()
		{
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Restores grid state (column attributes) from data stored in viewdoc.
		/// </summary>
		protected virtual void LoadGridState(ViewDoc viewDoc)
		{
			_brains.LoadGridState(viewDoc);
		}

		/// <summary>
		/// Provides data to the viewdoc to save grid state (column attributes).
		/// </summary>
		protected virtual void SaveGridState(ViewDoc viewDoc)
		{
			_brains.SaveGridState(viewDoc);
		}

		#endregion
	}


	/// <summary>
	/// Provides basic functionality for Xm8GridControlPresenter
	/// </summary>
	public class Xm8GridControlPresenterBrain
	{
		#region Members

		/// <summary>
		/// Event handler methods form: List&lt;ColumnAttributes&gt;?()
		/// </summary>
		public delegate IList<ColumnAttributes> GetColumnAttributesDelegate();

		/// <summary>
		/// Event handler methods form: (List&lt;ColumnAttributes&gt;)
		/// </summary>
		public delegate void SetColumnAttributesDelegate(List<ColumnAttributes> columnAttributes);

		#endregion

		#region Events

		/// <summary>
		/// Event fires when presenter needs view to provide column attributes.
		/// For example, when LoadGridState method was called. 
		/// Or when view wants to save grid state, it sets ColumnAttributes property of args.
		/// </summary>
		public event GetColumnAttributesDelegate GetColumnAttributes;

		/// <summary>
		/// Event fires when grid's column attributes needs to be set, for example to restore them.
		/// </summary>
		public event SetColumnAttributesDelegate SetColumnAttributes;

		#endregion

		#region Public properties

		/// <summary>
		/// Indicates whether all the handlers for events exist
		/// </summary>
		public bool IsWired { get { return GetColumnAttributes != null && null != SetColumnAttributes; } }
		
		#endregion

		#region Public methods

		/// <summary>
		/// Restores grid state (column attributes) from data stored in viewdoc.
		/// </summary>
		public virtual void LoadGridState([CanBeNull]ViewDoc viewDoc)
		{
			// The delegate is copied to a local so a handler removed between the null check and
			// the call cannot cause a null invocation.
			var method = SetColumnAttributes;

			// With no document, no stored columns or no listener, nothing is raised, so the grid
			// keeps its current layout.
			if (viewDoc != null
				&& viewDoc.Columns != null
				&& method != null)
			{
				var list = new List<ColumnAttributes>();
				ColumnDoc col;
				// GetFirst and GetNext walk the stored columns. Null entries are skipped, so the
				// list may hold fewer items than the collection.
				if (viewDoc.Columns.GetFirst(out col))
				{
					do
					{
						if (col != null)
						{
							var colAttributes = new ColumnAttributes
							{
								ColumnID = col.ColNum,
								Width = col.Width,
								Visible = !col.Hidden,
								VisibleIndex = col.VisibleIndex,
								IsSorted = col.SortOrder != (int)ColumnsDoc.SortDirectionEnum.None,
								SortAsc = col.SortOrder == (int)ColumnsDoc.SortDirectionEnum.Ascending
							};
							list.Add(colAttributes);
						}
					} while (viewDoc.Columns.GetNext(ref col));
				}

				// The listener is called even when the list is empty, so it sees an empty set of
				// columns rather than no call.
				method(list);
			}
		}

		/// <summary>
		/// Provides data to the viewdoc to save grid state (column attributes).
		/// </summary>
		public virtual void SaveGridState([NotNull]ViewDoc viewDoc)
		{
			var method = GetColumnAttributes;
			IList<ColumnAttributes> columnAttributesList = null;

			if (method != null)
			{
				// When no listener is attached, or the listener returns null, viewDoc.Columns is
				// left unchanged.
				columnAttributesList = method();
			}

			if (columnAttributesList != null)
			{
				var docs = new ColumnsDoc();
				var count = columnAttributesList.Count;

				for (var i = 0; i < count; i++)
				{
					var colAttributes = columnAttributesList[i];
					var col = new ColumnDoc
					{
						ColNum = colAttributes.ColumnID,
						VisibleIndex = colAttributes.VisibleIndex,
						Width = Convert.ToInt32(colAttributes.Width),
						Hidden = !colAttributes.Visible,
						SortOrder = (int)(colAttributes.IsSorted
										? (colAttributes.SortAsc ? ColumnsDoc.SortDirectionEnum.Ascending : ColumnsDoc.SortDirectionEnum.Descending)
										: ColumnsDoc.SortDirectionEnum.None)
					};
					docs.Add(col);
				}
				// The stored columns are replaced as a whole, so any saved column not returned by
				// the listener is dropped.
				viewDoc.Columns = docs;
			}
		}

		#endregion
	}


	/// <summary>
	/// Carries one column's saved layout between the brain and the view. Width is a double here but
	/// is stored as a whole number.
	/// </summary>
	public class ColumnAttributes
	{
		public int ColumnID { get; set; }
		public double Width { get; set; }
		public bool Visible { get; set; }
		public int VisibleIndex { get; set; }
		public bool SortAsc { get; set; }
		public bool IsSorted { get; set; }
	}
}
