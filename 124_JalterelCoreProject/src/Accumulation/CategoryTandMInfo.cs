using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
	/// <summary>
	/// Summary information by category, for time and materials.
	/// </summary>
	public class CategoryTandMInfo
	{
		#region construction

		public CategoryTandMInfo() { }

		public CategoryTandMInfo(string catCode)
		{
			_catCode = catCode;
		}

		#endregion construction

		#region member variables

		private string _catCode = "";

		#endregion member variables

		#region member functions

		/// <summary>
		/// Accumulates the specified actCode and its totals into the appropriate addon type accumulator.
		/// </summary>
		/// <param name="actCode">The act code.</param>
		/// <param name="totals">The totals.</param>
		public void Add(string actCode, RepairedByBreakdown totals, Settings settings, 
			ITransferContainerWithItem trContainer)
		{
			// Every part goes into Both and also into exactly one of OandP or NonOandP, chosen by
			// whether the item takes O and P.
			Both.Add(actCode, totals, settings, trContainer);

			if (trContainer.Item.IsOPable())
				OandP.Add(actCode, totals, settings, trContainer);
			else
				NonOandP.Add(actCode, totals, settings, trContainer);
}

		#endregion member functions

		#region private  members

		private InfoByAddonType _opInfo;
		private InfoByAddonType _nonOPInfo;
		private InfoByAddonType _bothInfo;

		#endregion private.private members

		#region Category code

		/// <summary>
		/// Gets or sets the category code.
		/// </summary>
		/// <value>
		/// The category code.
		/// </value>
		public string CatCode
		{
			get { return _catCode; }
			set { _catCode = value; }
		}
		#endregion Category code


		#region OP only accumulations

		/// <summary>
		/// Gets the O and P info.
		/// </summary>
		/// <value>
		/// The O and P info.
		/// </value>
		public InfoByAddonType OandP
		{
			// Each accumulator is created on first read, so these properties never return null.
			get
			{
				if (_opInfo == null)
					_opInfo = new InfoByAddonType();
				return _opInfo;
			}
		}

		#endregion OP only accumulations

		#region nonOP only accumulations

		/// <summary>
		/// Gets the non O and P info.
		/// </summary>
		/// <value>
		/// The non O and P info.
		/// </value>
		public InfoByAddonType NonOandP
		{
			get
			{
				if (_nonOPInfo == null)
					_nonOPInfo = new InfoByAddonType();
				return _nonOPInfo;
			}
		}

		#endregion nonOP only accumulations

		#region Both only accumulations

		/// <summary>
		/// Gets the both info.
		/// </summary>
		/// <value>
		/// The both info.
		/// </value>
		public InfoByAddonType Both
		{
			get
			{
				if (_bothInfo == null)
					_bothInfo = new InfoByAddonType();
				return _bothInfo;
			}
		}

		#endregion Both only accumulations
	}
}
