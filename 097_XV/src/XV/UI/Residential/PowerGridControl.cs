#region

using System.Windows.Forms;
using Core.UI.Extended;
using Ixrerio.Data;

#endregion

namespace XV.UI.Residential
{
	public class PowerGridControl : BaseGridControl
	{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public PowerGridControl()
		{
			Name = "PowerGridControl";
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the grid data.
		/// </summary>
		public new IPowerGridData Data
		{
			get
			{
				return (IPowerGridData)_data;
			}
		}

		#endregion

		#region Dispose methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// true if managed resources should be disposed; otherwise, false.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Sets the grid's data object.
		/// </summary>
		/// <param name="data">
		/// Data object to be used by the grid.
		/// </param>
		public void SetData(IPowerGridData data)
		{
			if (_data != null)
			{
				// The open editor is closed and the old data's handlers detached before the data
				// is replaced, so the old source no longer drives this grid.
				CloseEditor(Keys.Delete, true);

				Data.StartDataUpdate -= new DataUpdateEventHandler(_startDataUpdate);
				Data.EndDataUpdate -= new DataUpdateEventHandler(_endDataUpdate);

				// The filter and selection state is saved from the old data before it is swapped
				// out.
				SaveFilteredAndSelectedState();
			}

			_data = data;

			base.SetData(data);
		}

		#endregion
	}
}
