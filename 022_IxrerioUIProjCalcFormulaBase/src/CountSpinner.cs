using System;
using System.ComponentModel;
using System.Windows.Forms;
using Core.UI;
using Core.Sys;

namespace Ixrerio.UI.ProjCalcFormulaBase
{
/// <summary>
	/// Summary description for CountSpinner.
	/// </summary>
	public class CountSpinner : AsymSpinner2
	{
		bool _zeroAllowed=false;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
			
		public bool ZeroAllowed
		{
			set{ this._zeroAllowed = value; }
			get{ return this._zeroAllowed; }
		}

		public CountSpinner()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Starts at 0, steps by one and accepts at most three typed characters.
			ShowZero = true;
			MaxLength = 3;
			Increment = 1;
			Decrement = 1;
			Value = 0;

			this.Leave += new EventHandler(CountSpinner_Leave);
		}

		public CountSpinner(System.ComponentModel.IContainer container) : this()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Clamps Value into MinValue..MaxValue and returns false when it had to change it. With
		/// range 1..10, 15 becomes 10 and 0 becomes 1. MaxValue is checked first.
		/// </summary>
		bool ValidateCountSpinner()
		{
			double d = Convert.ToDouble(Value);
			if(SysMath.CompareDoubles(d,Convert.ToDouble(MaxValue)) > 0)
			{
				Value = MaxValue;
				return false;
			}
			if(SysMath.CompareDoubles(d,Convert.ToDouble(MinValue)) < 0)
			{
				Value = MinValue;
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// The result is not used, so an out-of-range entry is corrected without notice.
		/// </summary>
		private void CountSpinner_Leave(object sender, EventArgs e)
		{
			ValidateCountSpinner();
		}

	}
}
