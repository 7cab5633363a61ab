/*
 * Builds the foundation interview page from a shape section and a foundation section, both created
 * in the constructor with the shared XVDataRes and XVWriterRes objects. Load, save, clear,
 * validation and focus are each passed on to the sections. The page uses the id 1 for focus,
 * visited state, CurrentPage and validation. The shape section is hidden whenever the data reports
 * IsCondoBWI.
 */
using System.Windows.Forms;
using XV;

namespace XV.UI.Residential
{
	internal class Foundation : XVWriterChild, XV.UI.IPage
	{
		private readonly XVDataRes _pXVData;
		private readonly XVWriterRes _pXVWrit;
		private readonly FoundationShapeSection _pFoundationShapeSection;
		private readonly FoundationSection _pFoundationSection;
		/// <summary>
		/// Cleared by the first LoadData; nothing else in this class reads it.
		/// </summary>
		private bool _firstTime;

		public Foundation( XVDataRes xvData, XVWriterRes xvWrit )
		{
			this._type = (int)XVWriterRes.ToolBarIDResInt.Foundation;
			this._pXVData = xvData;
			this._pXVWrit = xvWrit;
			this._firstTime = true;

			SetStyle( ControlStyles.DoubleBuffer, true );
			SetStyle( ControlStyles.UserPaint, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );

			this._pFoundationShapeSection = new FoundationShapeSection();
			this._pFoundationShapeSection.Initialize( this._pXVData, this._pXVWrit );
			this._pFoundationSection = new FoundationSection();
			this._pFoundationSection.Initialize( this._pXVData, this._pXVWrit );

			base.Controls.Add( this._pFoundationShapeSection );
			base.Controls.Add( this._pFoundationSection );

			// Puts the shape section before the foundation section in tab order.
			this.SetTabOrders();
		}

		private void SetTabOrders()
		{
			this._pFoundationShapeSection.TabIndex = 0;
			this._pFoundationSection.TabIndex = 1;
		}

		public override void LoadData()
		{
			if (this._firstTime)
			{
				this._firstTime = false;
			}

			this._pXVWrit.PutFocusPageID(1);

			this._pXVData.PutPageVisitedInInterview(1, true);
			this._pFoundationShapeSection.LoadData();
			this._pFoundationSection.LoadData();
			this._pXVData.CurrentPage = 1;

			bool isCondoBWI = this._pXVData.IsCondoBWI;
			// Visibility is recomputed on every load, so the shape section reappears if IsCondoBWI
			// later turns false.
			this._pFoundationShapeSection.Visible = !isCondoBWI;

			return;
		}

		public override void ClearData()
		{
			// Only the foundation section is cleared; the shape section keeps its data.
			this._pFoundationSection.ClearData();
			return;
		}

		public void ReloadQuality()
		{
			this._pFoundationSection.LoadOverallBasementQuality();
			return;
		}

		public override void SetFocus()
		{
			// With no saved focus section, or one whose runtime type matches neither section,
			// focus goes to the shape section. An exact type match calls that section's
			// SetFocusControl instead.
			if (this._pXVWrit.FocusSection == null)
			{
				this._pFoundationShapeSection.SetFocus();
			}
			else
			{
				Control control = this._pXVWrit.FocusSection;
				bool flag = control.GetType() == this._pFoundationShapeSection.GetType();
				if (flag)
				{
					this._pFoundationShapeSection.SetFocusControl();
				}
				else
				{
					bool flag2 = control.GetType() == this._pFoundationSection.GetType();
					if (flag2)
					{
						this._pFoundationSection.SetFocusControl();
					}
					else
					{
						this._pFoundationShapeSection.SetFocus();
					}
				}
			}
		}

		public override void SaveData(bool clearPicklists)
		{
			this._pFoundationShapeSection.SaveData(clearPicklists);
			this._pFoundationSection.SaveData(clearPicklists);
			return;
		}

		public override PageErrorInfo ValidatePage()
		{
			PageErrorInfo pageErrorInfo = null;
			PageErrorInfo pageErrorInfo2 = null;
			PageErrorInfo pageErrorInfo3 = null;
			// Both sections are validated even when the first one reports errors, so a single call
			// gathers all of them.
			pageErrorInfo2 = this._pFoundationShapeSection.ValidatePage(1);
			pageErrorInfo3 = this._pFoundationSection.ValidatePage(1);
			pageErrorInfo = this.AddPageErrorInfo(pageErrorInfo, pageErrorInfo2);
			pageErrorInfo = this.AddPageErrorInfo(pageErrorInfo, pageErrorInfo3);
			return pageErrorInfo;
		}

		private PageErrorInfo AddPageErrorInfo( PageErrorInfo info, PageErrorInfo section )
		{
			// A null section result adds nothing. The first non-null result becomes the head, and
			// later ones are appended to it with AddToList. For example, shape null and foundation
			// F returns F, while two non-null results return the shape info with F added.
			bool flag = section != null;
			if( flag )
			{
				bool flag2 = info == null;
				if( flag2 )
				{
					info = section;
				}
				else
				{
					info.AddToList( section );
				}
			}
			return info;
		}
	}
}
