/*
 * Describes validation errors as a singly linked chain of nodes. Each node names a page and either
 * a control to focus or a set of ids that locate the field in question, along with the message and
 * display hints such as enabled, indented and line count. New nodes are appended at the end of the
 * chain, which is found by walking from the node the call is made on, so each append walks the
 * whole chain after that node. Disposing a node disposes the controls it holds but not the rest of
 * the chain.
 */
using System;
using System.Windows.Forms;

namespace XV.UI
{
	public class PageErrorInfo : IDisposable
	{
		public PageErrorInfo(int id, Control c, string msg)
		{
			PageID = id;
			FocusControl = c;
			Message = msg;
			Lines = 1;
		}

		public PageErrorInfo(int id, ComboBox comboBoxControl, string comboBoxText, Control c, string msg) {
			PageID = id;
			FocusControl = c;
			ComboBoxControl = comboBoxControl;
			ComboBoxText = comboBoxText;
			Message = msg;
			Lines = 1;
		}

		public PageErrorInfo(int id, Control c, string msg, int lines)
		{
			PageID = id;
			FocusControl = c;
			Message = msg;
			Lines = lines;
		}

		public PageErrorInfo(int id, Control c, string msg, bool enabled, bool indented)
		{
			PageID = id;
			FocusControl = c;
			Message = msg;
			Enabled = enabled;
			Indented = indented;
			Lines = 1;
		}

		public PageErrorInfo(int id, Control c, string msg, bool enabled, bool indented, int lines)
		{
			PageID = id;
			FocusControl = c;
			Message = msg;
			Enabled = enabled;
			Indented = indented;
			Lines = lines;
		}

		/// <summary>
		/// Locates the error by occupancy and control ids instead of by a control, so FocusControl
		/// is null.
		/// </summary>
		public PageErrorInfo(int pageID, int occupancyID, int controlID, string msg)
		{
			PageID = pageID;
			OccupancyID = occupancyID;
			ControlID = controlID;
			FocusControl = null;
			Message = msg;
			Lines = 1;
		}

		public PageErrorInfo(int pageID, int occupancyID, int controlID, string msg, bool enabled, bool indented, int lines)
		{
			PageID = pageID;
			OccupancyID = occupancyID;
			ControlID = controlID;
			FocusControl = null;
			Message = msg;
			Enabled = enabled;
			Indented = indented;
			Lines = lines;
		}

		/// <summary>
		/// Only this constructor sets UseABFocus; Lines keeps its field default of 1.
		/// </summary>
		public PageErrorInfo(int pageID, Control c, string kitchenID, int controlID, int subcontrolID, string msg)
		{
			PageID = pageID;
			FocusControl = c;
			KitchenID = kitchenID;
			ControlID = controlID;
			SubcontrolID = subcontrolID;
			Message = msg;
			UseABFocus = true;
		}

		/// <summary>
		/// Identifies the spot by building id, dimension flag, use id and control id; Lines and
		/// Enabled keep their defaults of 1 and true.
		/// </summary>
		public PageErrorInfo(int pageID, int buildingID, bool buildingDimension, int useID, int controlID, string msg)
		{
			PageID = pageID;
			BuildingID = buildingID;
			BuildingDimension = buildingDimension;
			UseID = useID;
			FocusControl = null;
			ControlID = controlID;
			Message = msg;
		}

        public PageErrorInfo Next
		{
			get{ return _next; }
        }

		/// <summary>
		/// Walks _next from this node, so when called on the head it gives the last node; each call
		/// costs one step per node after this one.
		/// </summary>
		public PageErrorInfo Tail
		{
			get
			{
				PageErrorInfo p = this;
				while(p._next != null)
				{
					p = p._next;
				}
				return p;
			}
		}

		/// <summary>
		/// Returns the new node rather than this one, so a caller can keep appending from it, and
		/// each later append then starts its walk from that node.
		/// </summary>
		public PageErrorInfo AddToList(int id, Control c, string msg)
		{
			PageErrorInfo peiNew = new PageErrorInfo(id, c, msg);
			this.Tail._next = peiNew;
			return peiNew;
		}

		public PageErrorInfo AddToList(int id, ComboBox comboBoxControl, string comboBoxText, Control c, string msg) {
			PageErrorInfo peiNew = new PageErrorInfo(id, comboBoxControl, comboBoxText, c, msg);
			this.Tail._next = peiNew;
			return peiNew;
		}

		public PageErrorInfo AddToList(int id, Control c, string msg, int lines)
		{
			PageErrorInfo peiNew = new PageErrorInfo(id, c, msg, lines);
			this.Tail._next = peiNew;
			return peiNew;
		}

        public PageErrorInfo AddToList(int pageID, int buildingID, bool buildingDimension, int useID, int controlID, string msg)
		{
			PageErrorInfo peiNew = new PageErrorInfo(pageID, buildingID, buildingDimension, useID, controlID, msg);
			this.Tail._next = peiNew;
			return peiNew;
		}

		/// <summary>
		/// Links e after the current tail without clearing e's own _next, so any chain already
		/// hanging from e joins as well.
		/// </summary>
		public void AddToList(PageErrorInfo e)
		{
			this.Tail._next = e;
		}

		#region IDisposable Members

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes the focus and combo box controls this node references and sets them to null;
		/// nodes reached through _next are left alone.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if( disposing ) {
				if( FocusControl != null ) {
					FocusControl.Dispose();
					FocusControl = null;
				}
				if( ComboBoxControl != null ) {
					ComboBoxControl.Dispose();
					ComboBoxControl = null;
				}
			}
		}
		#endregion

		//EXTERNAL INTERFACE
		//*********************************************************************
        public int PageID;
        public Control FocusControl;
        public ComboBox ComboBoxControl;
        public string ComboBoxText;
		public int ControlID;
		public int SubcontrolID;
		public int OccupancyID;
		public string KitchenID;
		public bool UseABFocus;
		public string Message;
		/// <summary>
		/// Defaults used by constructors that do not set these values: enabled, not indented, one
		/// line.
		/// </summary>
		public bool Enabled = true;
		public bool Indented = false;
		public int Lines = 1;
		public int BuildingID;
		public bool BuildingDimension;
		public int UseID;

		//INTERNAL INTERFACE
		//*********************************************************************
		private PageErrorInfo _next;
	}
}
