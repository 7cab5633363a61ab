/*
 * A WinForms user control that fills a combo box with one row per non-voided payment from an
 * estimate's payment tracker, then reports which payment the user picked. Init must run before
 * SelectedPayment can return a payment. Init keeps a list of payments in the same order as the
 * combo rows, so the combo's selected index maps straight into that list.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Busi.PaymentTracker;

namespace Ixrerio.UI.Print
{
	/// <summary>
	/// Displays & lets the user select a payment from a list.
	/// </summary>
	public class PaymentList : UserControl
	{
		private EstData _estData;
		/// <summary>
		/// Parallel to the combo rows: entry i is the payment shown in row i, and voided payments
		/// appear in neither.
		/// </summary>
		private List<PTPaymentDoc> _payments = new List<PTPaymentDoc>();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox _grpPayment;
		private SmartComboBox _sCboPayments;

		#region Constructors
		/// <summary>
		/// constructor
		/// </summary>
		public PaymentList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			LanguageReplacer.Replace(this);
		}

		#endregion

		#region Public methods
		/// <summary>
		/// Initialize the user control
		/// </summary>
		/// <param name="estData">estimate data</param>
		public void Init(EstData estData)
		{
			this._estData = estData;

			// Both are cleared together so that calling Init again leaves no stale rows and keeps
			// indexes aligned.
			this._sCboPayments.Clear();
			this._payments.Clear();

			PTPaymentDoc payment;
			PTPaymentsDoc payments = this._estData.PaymentTracker.Payments;
			// GetFirst and GetNext walk the collection until payment comes back null, so an empty
			// collection adds no rows.
			payments.GetFirst(out payment);

			string flags = null;
			while (payment != null)
			{
				if (payment.Voided == false)
				{
					CoverageIDList coveragesForPayment = payment.PTPaymentDists.GetCoverageIDList();
					// Exactly one coverage shows its name, while zero or several coverages show
					// RS.MULT.
					string coverageName = coveragesForPayment.Count == 1 ? this._estData.GetCovNameFromID(coveragesForPayment[0]) : RS.MULT;

					PTInfo.GetPaymentFlags(new PTInfo(estData), coveragesForPayment, payment, out flags);

					this._sCboPayments.AddDataRow(new string[]{flags, payment.Date.ToShortDateString(), payment.Amount.ToString("C"), coverageName, payment.CheckNumber});
					this._payments.Add(payment);
				}

				payments.GetNext(ref payment);
			}

			// select the first row after we have init the control
			// otherwise there is no way of selecting until the user manually selects something
			if (this._sCboPayments.ItemCount > 0)
				this._sCboPayments.SelectedIndex = 0;
		}
		#endregion

		#region Public properties

		public PTPaymentDoc SelectedPayment
		{
			get
			{
				// Returns null before Init, when nothing is selected (index -1), or when the index
				// falls outside the payment list.
				if (this._estData != null && this._sCboPayments.SelectedIndex > -1 && this._sCboPayments.SelectedIndex < this._payments.Count)
					return this._payments[this._sCboPayments.SelectedIndex];
				else
					return null;
			}
		}

		#endregion

		#region Optional code to clean up any resources being used.
		// <summary> 
		// Clean up any resources being used.
		// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._grpPayment = new System.Windows.Forms.GroupBox();
			this._sCboPayments = new Core.UI.SmartComboBox();
			this._grpPayment.SuspendLayout();
			this.SuspendLayout();
			// 
			// _grpPayment
			// 
			this._grpPayment.Controls.Add(this._sCboPayments);
			this._grpPayment.Dock = System.Windows.Forms.DockStyle.Fill;
			this._grpPayment.Location = new System.Drawing.Point(0, 0);
			this._grpPayment.Name = "_grpPayment";
			this._grpPayment.Size = new System.Drawing.Size(548, 150);
			this._grpPayment.TabIndex = 0;
			this._grpPayment.TabStop = false;
			this._grpPayment.Text = "Payment";
			// 
			// _sCboPayments
			// 
			this._sCboPayments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._sCboPayments.ColumnWidths = new int[0];
			this._sCboPayments.DropDownWidth = 536;
			this._sCboPayments.DroppedDown = false;
			this._sCboPayments.Location = new System.Drawing.Point(6, 19);
			this._sCboPayments.Name = "_sCboPayments";
			this._sCboPayments.ReadOnly = false;
			this._sCboPayments.SelectedIndex = -1;
			this._sCboPayments.SelectedItem = null;
			this._sCboPayments.SelectedKey = null;
			this._sCboPayments.SelectedText = "";
			this._sCboPayments.SelectedValue = null;
			this._sCboPayments.Size = new System.Drawing.Size(536, 113);
			this._sCboPayments.TabIndex = 0;
			// 
			// PaymentList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._grpPayment);
			this.Name = "PaymentList";
			this.Size = new System.Drawing.Size(548, 150);
			this._grpPayment.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
