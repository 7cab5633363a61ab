using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
// ReSharper disable UseNullPropagation

namespace Ixrerio.Interface.ITables
{
	/// <summary>IXRERIO specific ICoreState. IXm8State, Xm8StateBase make up the family that offer all available state data.</summary>
	public class Xm8State : CoreState, IXm8State, IXm8StateAsync
	{
	  #region Constructors...
		/// <summary>Constructor.</summary>
		public Xm8State([NotNull]IXm8Tables xm8Tables)
		:
		base((ICoreTables)null)
		{
			// The base is built with no tables and the Xm8StateBase created here is installed as
			// CoreStateBase, so CoreState and this class work on the same object. This constructor
			// must keep both assignments.
			Xm8StateBase = new Xm8StateBase(xm8Tables);
			// The property setter would also set CoreStateBase. It is set here as well so the base
			// class never sees a stale or null base object.
			CoreStateBase = Xm8StateBase;
		}

		/// <summary>Copy constructor.</summary>
		protected Xm8State([NotNull]Xm8State xm8State)
		{
			// The copy gets its own Xm8StateBase, built by that type's copy constructor, so
			// changes to the copy do not reach the source's base object.
			Xm8StateBase = new Xm8StateBase(xm8State.Xm8StateBase);
			// UserFaked is kept on this class and not on the base object, so the copy constructor
			// has to carry it across itself.
			this.UserFaked = xm8State.UserFaked;
			// The Xm8StateBase setter already assigned CoreStateBase. Assigning it again keeps the
			// two references the same in this constructor too.
			CoreStateBase = Xm8StateBase;
		}
	  #endregion

    /// <summary>Return a copy of this instance. Not publicly visible, so is Xm8State specific.</summary>
    public override IBaseState ConstructICopy()
    {
      // This goes through the protected copy constructor, so callers holding only IBaseState still
      // get an Xm8State with its own separate Xm8StateBase.
      return new Xm8State(this);
    }
      
    #region Public Properties...

    /// <summary>Detail of state at the BaseInstance level.</summary>
    [NotNull]
    protected Xm8StateBase Xm8StateBase
    {
      get { return _xm8StateBase; }
      // The setter is private, so a different base object can be installed only inside this class,
      // as in the constructors and SetUserAndProfile.
      private set 
			{ 
				_xm8StateBase = value;
				// CoreStateBase must always point at the same object as _xm8StateBase. Otherwise
				// CoreState members would read data left over from a user or profile that is no
				// longer active.
				CoreStateBase = value;
			}
    }
    /// <summary>
    /// This field is also written directly, for example by ProfileProjDefaults' setter. Code that
    /// assigns it directly has to update CoreStateBase itself.
    /// </summary>
    [NotNull]
    protected Xm8StateBase _xm8StateBase;

    /// <summary>
    /// Null means the faked state was never set. The copy constructor carries the value across
    /// unchanged.
    /// </summary>
    public bool? UserFaked { get; set; }

	  /// <summary>Incremented every time data in the cache changes, e.g. set properties.</summary>
	  public int Instance { get { return Xm8StateBase.Instance; } }

		///<summary>Sets the instance.</summary>
		public void SetInstance(int instance) { Xm8StateBase.SetInstance(instance);	}
	    
	  /// <summary>Base instance is set when the data of the base instance is written to durable data.</summary>
	  public int BaseInstance { get { return Xm8StateBase.BaseInstance; } }

	  /// <summary>Base instance is set when the data of the base instance is written to durable data.</summary>
		public void SetBaseInstance(int baseInstance) { Xm8StateBase.SetBaseInstance(baseInstance); }

		/// <summary>Ixrerio data tables.</summary>
    public IXm8Tables Xm8Tables { get { return Xm8StateBase.Xm8Tables; } }
    public DeviceSettingsDoc DeviceSettings { get { return Xm8StateBase.DeviceSettings; } }
    public bool SaveDeviceSettingsDoc(out string reason) { return Xm8StateBase.SaveDeviceSettingsDoc(out reason); }

		/// <summary>Like Xm8Tables, but within the stratified ICoreTables family.</summary>
    public override ITableManagerCollection TableManagerCollection { get { return Xm8StateBase.TableManagerCollection; } }

    /// <summary>Ixrerio translator.</summary>
    public Translator Translator { get { return Xm8StateBase.Translator; } }

	  /// <summary>Defaults applicable to a specific Profile and User.</summary>
	  public ProjDefaultsDoc ProjDefaults
    {
	    get { return Xm8StateBase.ProjDefaults; }
	    set { Xm8StateBase.ProjDefaults = value; }
	  }

    public ProjDefaultsDoc ProfileProjDefaults
    {
      get { return Xm8StateBase.ProfileProjDefaults; }
      // The setter writes through the field while the getter goes through the property. Both reach
      // the same Xm8StateBase object.
      set { _xm8StateBase.ProfileProjDefaults = value; }
    }

		/// <summary>Overrides ProjDefaults.PADefaults if not null.</summary>
		public PriceAdjustmentsDoc PriceAdjustments
		{
			get { return Xm8StateBase.PriceAdjustments; }
			set { Xm8StateBase.PriceAdjustments = value; }
		}

		/// <summary>Overrides ProjDefaults.PermitsFeesDefaults if not null.</summary>
		public PermitsFeesDoc PermitsFeesDefaults
		{
			get { return Xm8StateBase.PermitsFeesDefaults; }
			set { Xm8StateBase.PermitsFeesDefaults = value; }
		}

    /// <summary>User preferences applicable to Profile last time the user worked in that Profile. Not user-level
    /// where how someone works in one Profile is the same as in all Profiles.</summary>
    public LastUsedDoc ProfileLastUsed { get { return Xm8StateBase.ProfileLastUsed; } }

    /// <summary>General user preferences not specific to a Profile/Company.</summary>
    public UserSettingsDoc UserSettings { get { return Xm8StateBase.UserSettings; } }

		/// <summary>Some high level properties of the current XTDocVersion.</summary>
		public XTSettingsDoc XTSettings
	  {
			get { return Xm8StateBase.XTSettings; }
			set { Xm8StateBase.XTSettings = value; }
	  }

		/// <summary>Mostly for filtering the lists in the Project Selection screen.</summary>
		public SketchOptionsDoc SketchOptionsDoc
    {
			get { return Xm8StateBase.SketchOptionsDoc; }
      set { Xm8StateBase.SketchOptionsDoc = value; }
    }

		/// <summary>Properties for the current SketchOptions for the current Profile in the form where GetItem(key),
		/// SetItem(key,val) work.</summary>
		public Dictionary<string, object> SketchOptions
    {
      get { return Xm8StateBase.SketchOptions; }
      set { Xm8StateBase.SketchOptions = value; }
		}

    /// <summary>Some state information about the Estimates/Ins, geared towards lists.</summary>
    public ProjFilterDoc EstimateFilter
    {
      get { return Xm8StateBase.EstimateFilter; }
      set { Xm8StateBase.EstimateFilter = value; }
    }
	    
    /// <summary>Settings associated with interfacing with third-party programs.</summary>
	  public ThirdPartyDoc ThirdParty
    {
      get { return Xm8StateBase.ThirdParty; }
      set { Xm8StateBase.ThirdParty = value; }
    }
		
		/// <summary>A dictionary of target/source mapped fields.</summary>
	  public XCUserDataDoc XCUserData
		{
			get { return Xm8StateBase.XCUserData; }
		}

		/// <summary>Roofing factor overrides configured by the user.</summary>
		public RoofingFactorsDoc RoofingFactors
		{ 
			get { return Xm8StateBase.RoofingFactors; }
		}

	  /// <summary>For current profile 'system settings' are user preferences defaults when creating new Estimates.</summary>
    public SystemSettingsDoc SystemSettings
		{
			get { return Xm8StateBase.SystemSettings; }
			set { Xm8StateBase.SystemSettings = value; }
		}

    /// <summary>System setttings applied to inspections.</summary>
    public InspectionSettingsDoc InspectionSettings
    {
      get { return Xm8StateBase.InspectionSettings; }
			set { Xm8StateBase.InspectionSettings = value; }
    }
	    
    /// <summary>Really an output for user-level, not what the user sets.</summary>
		public string SeamlessLoginTicket { get; set; }
		#endregion
		#region Save and Clear Methods...

    /// <summary>Asynchronously loads the default estimate values of the selected profile.</summary>
    /// <param name="onComplete">Called when the read is complete. It receives TRUE if success, FALSE otherwise.</param>
		public void GetProfileDefaultsAsync([NotNull] Action<bool, ProjDefaultsDoc> onComplete)
    {
	    Xm8StateBase.GetProfileDefaultsAsync(onComplete);
    }

		/// <summary>See class remarks.</summary>
	  public bool Save(out string reason)
		{
			return Xm8StateBase.Save(out reason);
		}

		/// <summary>See class remarks.</summary>
		public bool Save(bool saveUserProjectDefaults, out string reason)
		{
			return Xm8StateBase.Save(saveUserProjectDefaults, out reason);
		}

		/// <summary>Save the 'last known' values of the default project for the current Profile/User to their respective
		/// private containers. Saving a new instance of data creates a new item. Calls SetInstance() based on if the
		/// save succeeds.</summary>
		public bool SaveProjectDefaultsDoc(out string reason)
		{
			return _xm8StateBase.SaveProjectDefaultsDoc(out reason);
		}

    /// <summary>Async version of SaveProjectDefaultsDoc().</summary>
    /// <param name="onComplete">A callback procedure called when the save has completed.</param>
    public void SaveProjectDefaultsDocAsync(Action<bool> onComplete)
    {
      _xm8StateBase.SaveProjectDefaultsDocAsync(onComplete);
    }

		/// <summary>Save to a private container for the current Profile.</summary>
		public bool SaveProfileProjectDefaultsDoc(out string reason)
		{
			return _xm8StateBase.SaveProfileProjectDefaultsDoc(out reason);
		}

		public bool SavbrimeRelOptionsDoc(out string reason)
	  {
			return _xm8StateBase.SavbrimeRelOptionsDoc(out reason);
		}

		public bool SaveSystemSettingsDoc(out string reason)
		{
			return _xm8StateBase.SaveSystemSettingsDoc(out reason);
		}
		
	  public void Clear(Xm8CacheItem item)
	  {
    	Xm8StateBase.Clear(item);
  	}


		/// <summary>
		/// The three flags choose which data to save (user data, profile data) and whether the
		/// cache is cleared afterwards. SetUserAndProfile uses this form with clearAfterSave false.
		/// </summary>
		protected bool Save(bool userData, bool profileData, bool clearAfterSave, out string reason)
		{
			return Xm8StateBase.Save(userData, profileData, clearAfterSave, out reason);
		}
		#endregion

    /// <summary>See class remarks.</summary>
    public new void ResetAll()
    {
      // The Ixrerio state is reset before CoreState's reset. Because this method hides the base one
      // with new rather than overriding it, a call made through a CoreState reference skips the
      // Ixrerio reset.
      Xm8StateBase.ResetAll();
      base.ResetAll();
    }

    /// <summary>Change to the specified User and Profile. Will save the current user data if needed.</summary>
    public bool SetUserAndProfile(string userCode, string profileCode, out string reason) 
    {
      reason = String.Empty;
      bool va = true;
      string res;
			// A change counts only when a current code already exists. The first assignment from
			// null therefore saves nothing.
			bool userChanging = (userCode != UserCode && UserCode != null);
			bool profileChanging = (profileCode != ProfileCode && ProfileCode != null);
      if (userChanging || profileChanging) 
      { 
				// The outgoing user or profile data is saved without clearing, because the new
				// base object at 274 is copied from this one.
				if (!Xm8StateBase.Save(userChanging, profileChanging, false, out res)) 
				{ 
					va = false; 
					// Each failure adds its own reason on a separate line, so a save failure and a
					// switch failure are both reported.
					reason += res + "\n";
				} 
			}

      // The switch is done on a copy, and the copy is installed at 280 even when the switch fails.
      // The return value is the only sign that the switch failed.
      var newXm8StateBase = new Xm8StateBase(Xm8StateBase);
      if (!newXm8StateBase.SetUserAndProfile(userCode, profileCode, out res))
      {
        va = false;
        reason += res + "\n";
      }
      Xm8StateBase = newXm8StateBase;
      return va;
    }

 		/// <summary>Ensures that Profile has been constructed then, for performance, does a selective clear of the cache
    /// saving the currently cached User.</summary>
		public bool ChangeProfile(string profileCode, out string reason)
		{
		  // Reason starts as null, so it stays null when both steps succeed. Appending to null in
		  // C# simply yields the appended text.
		  reason = null;
			bool va = true;
			string res;
      if (!SetUserAndProfile(UserCode, profileCode, out res)) 
      { 
        va = false; 
        reason += res + "\n" ;
      } 
			// Base ChangeProfile sets res afresh; it is read only when that step fails.
			if (!base.ChangeProfile(profileCode, out res))
			{ 
				va = false; 
				reason += res + "\n" ;
			} 
			return va;
		}

    /// <summary>See base.</summary>
    public override void ChangeProfileAsync(string profileCode, Action<string> onComplete)
    {
      string reason;
      ChangeProfile(profileCode, out reason);
      // On success ChangeProfile leaves reason null, so it is replaced by an empty string before
      // being passed to the callback.
      if (onComplete != null) { onComplete(reason ?? String.Empty); }
    }

		/// <summary>ChangeProfile does all of the necessary work.</summary>
		public bool ChangeUser(string userCode, out string reason)
		{
		  reason = null;
			bool va = true;
			string res;
      if (!SetUserAndProfile(userCode, ProfileCode , out res))
      { 
        va = false; 
        reason += res + "\n" ;
      } 
		  // As in ChangeProfile, the Ixrerio base object is switched first and then CoreState's own
		  // user change runs, setting res afresh.
		  if (!base.ChangeUser(userCode, out res))
		  { 
				  va = false; 
				reason += res + "\n" ;
		  } 
		  return va;
		}

		/// <summary>Clears window positions in all user registries.</summary>
		public void ClearWindowPositions()
		{
			Xm8StateBase.ClearWindowPositions();
		}

		/// <summary>Return an Xm8Tables appropriate for the specified profile. If profileCode is the same as Xm8Tables
		/// then Xm8Tables is returned. Otherwise a copy of Xm8Tables is made and given the specified profileCode.</summary>
		public IXm8Tables GetXm8TablesForProfile(string profileCode)
		{
			Debug.Assert(profileCode != null);
			// For the current profile the shared instance is returned. Otherwise a copy is
			// changed, so the live Xm8Tables keeps its profile.
			if (profileCode == Xm8Tables.Profile) { return Xm8Tables; }
			var newXm8Tables = (IXm8Tables)Xm8Tables.ConstructICopy();
			newXm8Tables.SetProfile(profileCode);
			return newXm8Tables;
		}

    /// <summary>Discover the profiles installed on the computer that the current user has the rights to edit reporting for.</summary>
    public List<string> GetInstalledProfilesWithRptEdRights()
    {
      return Xm8StateBase.GetInstalledProfilesWithRptEdRights();
    }

    /// <summary>See IXm8State.DeleteUser() comments.</summary>
    public bool DeleteUser(string userID)
    { 
      return Xm8StateBase.DeleteUser(userID);
    }

    /// <summary>Async version of DeleteUser().</summary>
    /// <param name="codes">A list of code values to be dleted..</param>
    /// <param name="onComplete">Called when thje save has actually been worked through.</param>
		public virtual void DeleteUserAsync([NotNull] ObservableCollection<string> codes, Action<ObservableCollection<string>> onComplete)
    {
      _xm8StateBase.DeleteUserAsync(codes, onComplete);
    }

    /// <summary>See IXm8State.DeleteUserRoles() comments.</summary>
    public bool DeleteUserRoles(string code)
    { 
      return Xm8StateBase.DeleteUserRoles(code);
    }

		/// <summary>Async version of DeleteUserRoles().</summary>
		/// <param name="codes">The 'code' values of all items to be deleted.</param>
		/// <param name="onComplete">Called when all CodeRoles have been deleted from the collection.</param>
		public virtual void DeleteUserRolesAsync([NotNull] ObservableCollection<string> codes, Action<ObservableCollection<string>> onComplete)
		{
			_xm8StateBase.DeleteUserRolesAsync(codes, onComplete);
		}
    
    /// <summary>See base.</summary>
    public override void Serialize([NotNull] Dictionary<string, object> properties, SerializeFlags flags)
    {
      Xm8StateBase.Serialize(properties, flags);
    }

    /// <summary>See base.</summary>
    public override void Deserialize([NotNull] Dictionary<string, object> properties, DeserializeFlags flags)
    {
      Xm8StateBase.Deserialize(properties, flags);
    }

		/// <summary>Deletes user clipboard, recent Estimates, and LastUsed data for all Profiles.</summary>
		public bool ClearUserPreferences()
		{
      return _xm8StateBase.ClearUserPreferences();
    }

    /// <summary>Returns a reference to the underlying Xm8Cache that stores the dynamic docs for the current Profile/Company. 
		/// Warning: As with all cache methods, this returns a reference and so to keep cache code simpler the returned object
		/// should not be modified when Open. In this case it both should and must not be modified since to do so would
		/// corrupt the state of the object to its file.</summary>
		public Xm8Cache GetXm8CacheDirect() { return Xm8StateBase.GetXm8CacheDirect(); }

		/// <summary>Forcible sets the underlying Xm8Cache that stores the dynamic docs for the current Profile/Company.</summary>
		public void SetXm8CacheDirect(Xm8Cache xm8Cache) { Xm8StateBase.SetXm8CacheDirect(xm8Cache); }

		/// <summary>Like GetProjectSettingsXactDoc() but returns a fully qualified doc and lets the caller deal with
		/// versioning.</summary>
		public static bool GetProfilbrimeRelOptionsDoc(IXm8State state, out SketchOptionsDoc doc)
		{
			XactDoc xactDoc;
			// This method is static and works only through the state passed in. On failure doc is
			// set to null and false is returned.
			if (Xm8StateBase.GetProfilbrimeRelOptionsXactDoc(state, out xactDoc))
			{
				doc = new SketchOptionsDoc();
				// The new doc takes its data from xactDoc through CloneReferenceFrom, which gives
				// the caller a typed SketchOptionsDoc.
				doc.CloneReferenceFrom(xactDoc);
				return true;
			}
			doc = null;
			return false;
		}
		#region Async methods...

		/// <summary>Async version of GetSketchOptions. This is used when beginning a new Estimate/Inspection to retrieve
    /// the current SketchOptions stored in the Xm8State.</summary>
    public void GetSketchOptionsAsync(Action<Dictionary<string, object>> onComplete)
    {
      _xm8StateBase.GetSketchOptionsAsync(onComplete);
    }

		/// <summary>Async version of MILGetGreatestPriceDate().</summary>
		public virtual void MILGetGreatestPriceDateAsync(Action<XWDateTime> onComplete)
		{
			_xm8StateBase.MILGetGreatestPriceDateAsync(onComplete);
		}

		/// <summary>This is the sync method corresponding to MILGetGreatestPriceDateAsync().</summary>
		public XWDateTime MILGetGreatestPriceDate() { return _xm8StateBase.MILGetGreatestPriceDate(); }

		/// <summary>Resets the greatest price date used for MIL cost mapping.</summary>
		public void ResetGreatestPriceDate()	{ _xm8StateBase.ResetGreatestPriceDate(); }

		/// <summary>This method simply wraps Save(out string reason) and passes the reason to onSaved.</summary>
		public virtual void SaveAsync([NotNull] Action<string> onSaved)
		{
			// SaveAsync runs synchronously: it saves, then calls onSaved on the same thread. Even
			// on success onSaved receives whatever reason Save produced.
			string reason;
			Save(out reason);
			onSaved(reason);
		}
		#endregion
	}
}
