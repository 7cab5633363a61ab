using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Sys;

namespace XV.UI.ManufacturedHome
{
	/// <summary>
	/// The user-defined features section of a manufactured home.
	/// </summary>
	class UserDefinedFeatureMHSection : UserDefinedFeature
	{
		#region Constants and Fields

		/// <summary>
		/// An integer value reflection the height of an empty control.
		/// </summary>
		private const Int32 EMPTY_HEIGHT = 40;

		/// <summary>
		/// A reference to the <see cref="XVData">FendaNex Valuation data object</see>.
		/// </summary>
		private XV.XVData _pXVData;

		/// <summary>
		/// A reference to the <see cref="XVWriter">FendaNex Valuation writer object</see>.
		/// </summary>
		private XVWriterMH _pXVWrit;

		/// <summary>
		/// An item indicating whether a user defined feature is the first in the list.
		/// </summary>
		private Boolean _firstAddedUserDefinedFeature;

		/// <summary>
		/// Indicator used to determine if the load process is running.
		/// </summary>
		private bool _onLoad;

		#endregion

		#region Constructor(s)

		/// <summary>
		/// Initializes a new instance of the <see cref="T:UserDefinedFeatureMHSection">UserDefinedFeatureMHSection class</see>.
		/// </summary>
		public UserDefinedFeatureMHSection(XVData xvData, XVWriterMH xvWrit)
			: base()
		{
			_pXVWrit = xvWrit;
			_pXVData = xvData;
			_firstAddedUserDefinedFeature = true;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Loads the existing data.
		/// </summary>
		public void LoadData()
		{
			// While this flag is set, change events raised by the load are not reported as user
			// edits.
			_onLoad = true;

			using (new WaitIndicator())
			{
				LoadUserDefinedFeatures();

				_pXVData.PutUserDefinedFeaturesSectionSeen(true);

				if (_pXVWrit.IsReadOnly == true)
				{
					SetEnabled(false);
				}
				else
				{
					SetEnabled(true);
				}

				// Events are wired only after loading, and a second LoadData call adds the handler
				// again.
				WireUpEvents();
			}

			_onLoad = false;
		}

		/// <summary>
		/// Clears the data from the screen.
		/// </summary>
		public void ClearData()
		{
			ClearUserDefinedFeature();
			Height = EMPTY_HEIGHT;
		}

		/// <summary>
		/// Loads the stored user defined features into the list.
		/// </summary>
		private void LoadUserDefinedFeatures()
		{
			// An empty add row is always created first, and stored features follow it.
			AddUserDefinedFeatureItem(new UserDefinedFeatureItem());

			_firstAddedUserDefinedFeature = true;

			Ixrerio.Data.ProjDoc.XVDoc pXVDoc = _pXVData.NewXVDoc;

			Ixrerio.Data.ProjDoc.XVAddFeaturesDoc pXVAddFeaturesDoc = pXVDoc.AddFeatures;
			Ixrerio.Data.ProjDoc.XVAddFeatureDoc pXVAddFeatureDoc = new Ixrerio.Data.ProjDoc.XVAddFeatureDoc();

			if (pXVAddFeaturesDoc.GetFirst(out pXVAddFeatureDoc))
			{
				do
				{
					String strUserDefinedFeature = pXVAddFeatureDoc.Feature;
					String strUserDefinedFeatureQty = pXVAddFeatureDoc.Count.ToString();
					Double dblUserDefinedFeatureAmt = pXVAddFeatureDoc.Amount;

					// Only the first stored feature is passed true; every later one is passed
					// false.
					if (_firstAddedUserDefinedFeature == true)
					{
						AddUserDefinedFeatureItem
							(
								strUserDefinedFeature,
								strUserDefinedFeature,
								strUserDefinedFeatureQty,
								dblUserDefinedFeatureAmt,
								true
							);

						_firstAddedUserDefinedFeature = false;
					}
					else
					{
						AddUserDefinedFeatureItem
							(
								strUserDefinedFeature,
								strUserDefinedFeature,
								strUserDefinedFeatureQty,
								dblUserDefinedFeatureAmt,
								false
							);
					}
				}
				while (pXVAddFeaturesDoc.GetNext(ref pXVAddFeatureDoc));

			}
		}

		/// <summary>
		/// Wire up the control's events
		/// </summary>
		private void WireUpEvents()
		{
			UserDefinedFeatureChanged += _userDefinedFeature_Changed;
		}

		/// <summary>
		/// Set the changed event
		/// </summary>
		private void _userDefinedFeature_Changed(object sender, System.EventArgs e)
		{
			if (_onLoad == false)
			{
				SetChanged();
			}
		}

		/// <summary>
		/// Set the changed event
		/// </summary>
		private void SetChanged()
		{
			_pXVWrit.SetChanged();
		}

		/// <summary>
		/// Method that saves the data to the database.
		/// </summary>
		public void SaveData(bool clearPicklists)
		{
			using (new WaitIndicator())
			{
				SaveUserDefinedFeatures(clearPicklists);
			}
		}

		/// <summary>
		/// Replaces the stored user defined features with the ones in the list.
		/// </summary>
		private void SaveUserDefinedFeatures(Boolean clearUserDefinedFeatures)
		{
			Int32 userDefinedFeatureCount = base.Count;

			Ixrerio.Data.ProjDoc.XVDoc pXVDoc = _pXVData.NewXVDoc;

			Ixrerio.Data.ProjDoc.XVAddFeaturesDoc pXVAddFeaturesDoc = pXVDoc.AddFeatures;

			Int32 maxNumberOfXVAddFeatureDocs = pXVAddFeaturesDoc.Count;

			// Each pass reads and removes index 0, so the stored list is emptied from the front;
			// the count is read once before removal starts.
			for (int i = 0; i < maxNumberOfXVAddFeatureDocs; i++)
			{
				Ixrerio.Data.ProjDoc.XVAddFeatureDoc pXVAddFeatureDoc = new Ixrerio.Data.ProjDoc.XVAddFeatureDoc();

				pXVAddFeaturesDoc.Get(0, ref pXVAddFeatureDoc);

				pXVAddFeaturesDoc.Remove(pXVAddFeatureDoc);
			}

			for (Int32 i = 0; i < userDefinedFeatureCount; i++)
			{
				// get the references to the addFeatures container
				Ixrerio.Data.ProjDoc.XVDoc pXVDoc1 = _pXVData.NewXVDoc;
				Ixrerio.Data.ProjDoc.XVAddFeaturesDoc pXVAddFeaturesDoc1 = pXVDoc1.AddFeatures;

				Ixrerio.Data.ProjDoc.XVAddFeatureDoc pXVAddFeatureDoc = new Ixrerio.Data.ProjDoc.XVAddFeatureDoc();

				String strUserDefinedFeature = "";

				// obtain the text from the current index in the list
				strUserDefinedFeature = GetFeatureText(i);

				// Toss it if it is empty.
				if (strUserDefinedFeature.Length > 0)
				{
					// Write the data
					Int32 userDefinedFeatureQty = GetFeatureCount(i);
					Double dblUserDefinedFeatureAmt = GetFeatureAmount(i);

					pXVAddFeatureDoc.Feature = strUserDefinedFeature;
					pXVAddFeatureDoc.Count = userDefinedFeatureQty;
					pXVAddFeatureDoc.Amount = dblUserDefinedFeatureAmt;

					pXVAddFeaturesDoc1.Add(pXVAddFeatureDoc);
				}
			}

			// The screen is cleared only after the data has been written, and the height goes back
			// to the empty size.
			if (clearUserDefinedFeatures == true)
			{
				base.ClearUserDefinedFeature();
				Height = EMPTY_HEIGHT;
			}
		}

		/// <summary>
		/// Method that validates the page and returns <see cref="PageErrorInfo">PageErrorInfo</see> informaiton.
		/// </summary>
		/// <param name="pageID">The unique identifier identifying the page.</param>
		/// <returns>A <see cref="PageErrorInfo">PageErrorInfo class</see>.</returns>
		public PageErrorInfo ValidatePage(Int32 pageID)
		{
			// Always returns null, so this section never reports page errors.
			return null;
		}
		#endregion
	}
}
