/*
 * Gathers one database's fixed set of tables behind interface-typed properties, backed by fields
 * that stay null until a table is first opened through its *Table getter. The copy constructors
 * clone only the tables already opened in the source and point each clone back at the new manager.
 * Profile, Instance and BaseInstance changes reach every opened table through SetupTables and
 * Setup, and last-set sentinels skip the work when a value repeats. UpdateLayout climbs a chain of
 * steps from the stored layout version up to CurrentLayoutVersion and then records the result
 * through CoreTables. A PCA table checked for modify rights, possibly from a second connection,
 * can stand in for the normal PCA table in InitTableArray.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Sys;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
	/// <summary>
	/// The manager holds one lazily created field per table type and delegates shared state
	/// (profile code, instance, base instance, ini file) to a CoreTables object.
	/// </summary>
	[ Serializable ]
	public class Xm8Tables : TableManager, IXm8Tables
	{
		#region Construction / Destruction
		/// <summary>
		/// Creates no tables: every table field stays null until its *Table getter runs. The core
		/// tables are stored as given, with no null check, and CoreTables, Core and
		/// TableManagerArray all read that field.
		/// </summary>
		public Xm8Tables( CoreTables coreTables )				: base( "Jalterel" )							{ _coreTables= coreTables; }
		/// <summary>
		/// Passing null for the core tables makes the three-argument constructor copy the source's
		/// core tables rather than share them.
		/// </summary>
		public Xm8Tables( [NotNull] Xm8Tables xm8Tables )		: this( xm8Tables, null )						{ }
		#endregion
		#region Public
		/// <summary>
		/// The base copy runs first. A given coreTables object is shared with the caller, while a
		/// null one is replaced by a copy of the source's core tables.
		/// </summary>
		public Xm8Tables( [NotNull] Xm8Tables xm8Tables, [CanBeNull] CoreTables coreTables )			: base( xm8Tables )
		{
			_coreTables= coreTables ?? new CoreTables( xm8Tables._coreTables );
			
			// Only tables the source has already opened are cloned. Unopened ones stay null here
			// and are later created against this copy's own database by their getters. _pcaModify
			// and the _lastSetup* sentinels are not copied, so the copy starts with no modify PCA,
			// and its first SetProfile with a new code runs SetupTables.
			if( null != xm8Tables._archivedEstimate	) SetArchivedEstimate(	xm8Tables );
			if( null != xm8Tables._archivedPriceList) SetArchivedPriceList(	xm8Tables );
			if( null != xm8Tables._company	) SetCompany(	xm8Tables );
			if( null != xm8Tables._companyHeader	) SetCompanyHeader(	xm8Tables );
			if( null != xm8Tables._contact	) SetContact(	xm8Tables );
			if( null != xm8Tables._estimate	) SetEstimate(	xm8Tables );
			if( null != xm8Tables._graphics	) SetGraphics(	xm8Tables );
			if( null != xm8Tables._groupCode	) SetGroupCode(	xm8Tables );
			if( null != xm8Tables._inventoryItem	) SetInventoryItem(	xm8Tables );
			if( null != xm8Tables._macro	) SetMacro(	xm8Tables );
			if( null != xm8Tables._manufacturer	) SetManufacturer(	xm8Tables );
			if( null != xm8Tables._message	) SetMessage(	xm8Tables );
			if( null != xm8Tables._messageTemplate	) SetMessageTemplate(	xm8Tables );
			if( null != xm8Tables._modelOpeningStatement	) SetModelOpeningStatement(	xm8Tables );
			if( null != xm8Tables._narrativeSection	) SetNarrativeSection(	xm8Tables );
			if( null != xm8Tables._netAddressGroup	) SetNetAddressGroup(	xm8Tables );
			if( null != xm8Tables._pca	) SetPCA(	xm8Tables );
			if( null != xm8Tables._policyForm	) SetPolicyForm(	xm8Tables );
			if( null != xm8Tables._priceList	) SetPriceList(	xm8Tables );
			if( null != xm8Tables._priceListFilter	) SetPriceListFilter(	xm8Tables );
			if( null != xm8Tables._process	) SetProcess(	xm8Tables );
			if( null != xm8Tables._processActivity	) SetProcessActivity(	xm8Tables );
			if( null != xm8Tables._globalProfileData	) SetGlobalProfileData(	xm8Tables );
			if( null != xm8Tables._profileData	) SetProfileData(	xm8Tables );
			if( null != xm8Tables._region	) SetRegion(	xm8Tables );
			if( null != xm8Tables._reminder	) SetReminder(	xm8Tables );
			if( null != xm8Tables._sysSettings	) SetSysSettings(	xm8Tables );
			if( null != xm8Tables._sketchTemplate	) SetSketchTemplate(	xm8Tables );
			if( null != xm8Tables._sketchTextures	) SetSketchTextures(	xm8Tables );
			if( null != xm8Tables._userProfileData	) SetUserProfileData(	xm8Tables );
			if( null != xm8Tables._customForm	) SetCustomForm(	xm8Tables );
		}
		#endregion
		#region Private
		/// <summary>
		/// Each Set* clones the source's table through the table's copy constructor and sets
		/// Xm8Tables to this, so the clone refers to the new manager and not the source. The caller
		/// must already have checked that the source field is non-null.
		/// </summary>
		private void SetArchivedEstimate( [NotNull] Xm8Tables xm8tm)	{ _archivedEstimate= new ArchivedEstimate(	xm8tm._archivedEstimate		){ Xm8Tables= this };	}
		private void SetArchivedPriceList( [NotNull] Xm8Tables xm8tm){ _archivedPriceList= new ArchivedPriceList(	xm8tm._archivedPriceList	){ Xm8Tables= this };	}
		private void SetCompany( [NotNull] Xm8Tables xm8tm)			{ _company= new Company(	xm8tm._company		){ Xm8Tables= this };	}
		private void SetCompanyHeader( [NotNull] Xm8Tables xm8tm)	{ _companyHeader= new CompanyHeader(	xm8tm._companyHeader		){ Xm8Tables= this };	}
		private void SetContact( [NotNull] Xm8Tables xm8tm)			{ _contact= new Contact(	xm8tm._contact		){ Xm8Tables= this };	}
		private void SetEstimate( [NotNull] Xm8Tables xm8tm)		{ _estimate= new Estimate(	xm8tm._estimate		){ Xm8Tables= this };	}
		private void SetGraphics( [NotNull] Xm8Tables xm8tm)		{ _graphics= new Graphics(	xm8tm._graphics		){ Xm8Tables= this };	}
		private void SetGroupCode( [NotNull] Xm8Tables xm8tm)		{ _groupCode= new GroupCode(	xm8tm._groupCode		){ Xm8Tables= this };	}
		private void SetInventoryItem( [NotNull] Xm8Tables xm8tm)	{ _inventoryItem= new InventoryItem(	xm8tm._inventoryItem		){ Xm8Tables= this };	}
		private void SetMacro( [NotNull] Xm8Tables xm8tm)			{ _macro= new Macro(	xm8tm._macro		){ Xm8Tables= this };	}
		private void SetManufacturer( [NotNull] Xm8Tables xm8tm)	{ _manufacturer= new Manufacturer(	xm8tm._manufacturer		){ Xm8Tables= this };	}
		private void SetMessage( [NotNull] Xm8Tables xm8tm)			{ _message= new Message(	xm8tm._message		){ Xm8Tables= this };	}
		private void SetMessageTemplate( [NotNull] Xm8Tables xm8tm)	{ _messageTemplate= new MessageTemplate(	xm8tm._messageTemplate		){ Xm8Tables= this };	}
		private void SetModelOpeningStatement( [NotNull] Xm8Tables xm8tm)	{ _modelOpeningStatement= new ModelOpeningStatement(	xm8tm._modelOpeningStatement		){ Xm8Tables= this };	}
		private void SetNarrativeSection( [NotNull] Xm8Tables xm8tm)	{ _narrativeSection= new NarrativeSection(	xm8tm._narrativeSection		){ Xm8Tables= this };	}
		private void SetNetAddressGroup( [NotNull] Xm8Tables xm8tm)	{ _netAddressGroup= new NetAddressGroup(	xm8tm._netAddressGroup		){ Xm8Tables= this };	}
		private void SetPCA( [NotNull] Xm8Tables xm8tm)				{ _pca= new PCA(	xm8tm._pca		){ Xm8Tables= this };	}
		private void SetPolicyForm( [NotNull] Xm8Tables xm8tm)		{ _policyForm= new PolicyForm(	xm8tm._policyForm		){ Xm8Tables= this };	}
		private void SetPriceList( [NotNull] Xm8Tables xm8tm)		{ _priceList= new PriceList(	xm8tm._priceList		){ Xm8Tables= this };	}
		private void SetPriceListFilter( [NotNull] Xm8Tables xm8tm)	{ _priceListFilter= new PriceListFilter(	xm8tm._priceListFilter		){ Xm8Tables= this };	}
		private void SetProcess( [NotNull] Xm8Tables xm8tm)			{ _process= new Process(	xm8tm._process		){ Xm8Tables= this };	}
		private void SetProcessActivity( [NotNull] Xm8Tables xm8tm)	{ _processActivity= new ProcessActivity(	xm8tm._processActivity		){ Xm8Tables= this };	}
		private void SetGlobalProfileData( [NotNull] Xm8Tables xm8tm)	{ _globalProfileData= new GlobalProfileData(	xm8tm._globalProfileData		){ Xm8Tables= this };	}
		private void SetProfileData( [NotNull] Xm8Tables xm8tm)		{ _profileData= new ProfileData(	xm8tm._profileData		){ Xm8Tables= this };	}
		private void SetRegion( [NotNull] Xm8Tables xm8tm)			{ _region= new Region(	xm8tm._region		){ Xm8Tables= this };	}
		private void SetReminder( [NotNull] Xm8Tables xm8tm)		{ _reminder= new Reminder(	xm8tm._reminder		){ Xm8Tables= this };	}
		private void SetSysSettings( [NotNull] Xm8Tables xm8tm)		{ _sysSettings= new SysSettings(	xm8tm._sysSettings		){ Xm8Tables= this };	}
		private void SetSketchTemplate( [NotNull] Xm8Tables xm8tm)	{ _sketchTemplate= new SketchTemplate(	xm8tm._sketchTemplate		){ Xm8Tables= this };	}
		private void SetSketchTextures( [NotNull] Xm8Tables xm8tm)	{ _sketchTextures= new SketchTextures(	xm8tm._sketchTextures		){ Xm8Tables= this };	}
		private void SetUserProfileData( [NotNull] Xm8Tables xm8tm)	{ _userProfileData= new UserProfileData(	xm8tm._userProfileData		){ Xm8Tables= this };	}
		private void SetCustomForm( [NotNull] Xm8Tables xm8tm)		{ _customForm= new CustomForm(	xm8tm._customForm		){ Xm8Tables= this };	}
		#endregion
		
		#region IXm8Tables implementation
		/// <summary>
		/// Copies the core tables as well, through the two-argument constructor with null.
		/// </summary>
		public IXm8Tables ConstructICopy()												{ return new Xm8Tables( this ); }
		/// <summary>
		/// The "as" cast turns any ICoreTables that is not a CoreTables into null, so in that case
		/// the constructor falls back to copying this manager's core tables instead of using the
		/// argument.
		/// </summary>
		public IXm8Tables ConstructICopy( ICoreTables coreTables )						{ return new Xm8Tables( this, coreTables as CoreTables ); }
		/// <summary>
		/// Always writes the code, but re-applies it to the tables only when it differs from the
		/// last one set up. For example, SetProfile("A") twice runs SetupTables once, and the
		/// second call only rewrites the code.
		/// </summary>
		public void SetProfile( string profileCode )
		{
			// Must come before SetupTables, because Setup reads Profile, which returns
			// CoreTables.ProfileCode.
			CoreTables.ProfileCode= profileCode;

			if( _lastSetupProfile != profileCode )
			{
				SetupTables();
				_lastSetupProfile= profileCode;
			}
		}
		/// <summary>
		/// Reading each interface property runs its *Table getter, so this call opens every table
		/// that was still null. The PCA entry is always this manager's own PCA table, never
		/// _pcaModify.
		/// </summary>
		public ITable[] GetAllTables()
		{
			var arr=  new ITable[]
			{
				ArchivedEstimate
				,ArchivedPriceList
				,Company
				,CompanyHeader
				,Contact
				,Estimate
				,GlobalProfileData
				,Graphics
				,GroupCode
				,InventoryItem
				,Macro
				,Manufacturer
				,Message
				,MessageTemplate
				,ModelOpeningStatement
				,NarrativeSection
				,NetAddressGroup
				,PCA
				,PolicyForm
				,PriceList
				,PriceListFilter
				,Process
				,ProcessActivity
				,ProfileData
				,Region
				,Reminder
				,SketchTemplate
				,SketchTextures
				,SysSettings
				,UserProfileData
				,CustomFormTable
			};

			return arr;
		}
		/// <summary>
		/// Static and opens no tables: each layout comes from a table type's static GetLayout. The
		/// names are namespace-qualified because, inside this class, the bare names resolve to the
		/// interface-typed properties of the same name.
		/// </summary>
		public static TableLayout[] GetAllTableLayouts()
		{
			var arr=  new TableLayout[]
			{
				Ixrerio.Db.Tables.ArchivedEstimate.GetLayout()
				,Ixrerio.Db.Tables.ArchivedPriceList.GetLayout()
				,Ixrerio.Db.Tables.Company.GetLayout()
				,Ixrerio.Db.Tables.CompanyHeader.GetLayout()
				,Ixrerio.Db.Tables.Contact.GetLayout()
				,Ixrerio.Db.Tables.Estimate.GetLayout()
				,Ixrerio.Db.Tables.Graphics.GetLayout()
				,Ixrerio.Db.Tables.GroupCode.GetLayout()
				,Ixrerio.Db.Tables.InventoryItem.GetLayout()
				,Ixrerio.Db.Tables.Macro.GetLayout()
				,Ixrerio.Db.Tables.Manufacturer.GetLayout()
				,Ixrerio.Db.Tables.Message.GetLayout()
				,Ixrerio.Db.Tables.MessageTemplate.GetLayout()
				,Ixrerio.Db.Tables.ModelOpeningStatement.GetLayout()
				,Ixrerio.Db.Tables.NarrativeSection.GetLayout()
				,Ixrerio.Db.Tables.NetAddressGroup.GetLayout()
				,Ixrerio.Db.Tables.PCA.GetLayout()
				,Ixrerio.Db.Tables.PolicyForm.GetLayout()
				,Ixrerio.Db.Tables.PriceList.GetLayout()
				,Ixrerio.Db.Tables.PriceListFilter.GetLayout()
				,Ixrerio.Db.Tables.Process.GetLayout()
				,Ixrerio.Db.Tables.ProcessActivity.GetLayout()
				,Ixrerio.Db.Tables.ProfileData.GetLayout()
				,Ixrerio.Db.Tables.Region.GetLayout()
				,Ixrerio.Db.Tables.Reminder.GetLayout()
				,Ixrerio.Db.Tables.SketchTemplate.GetLayout()
				,Ixrerio.Db.Tables.SketchTextures.GetLayout()
				,Ixrerio.Db.Tables.SysSettings.GetLayout()
				,Ixrerio.Db.Tables.UserProfileData.GetLayout()
				,Ixrerio.Db.Tables.CustomForm.GetLayout()
			};

			return arr;
		}
		/// <summary>
		/// The core's records are deleted first, then each table's. A failing table does not stop
		/// the loop; it only turns the result false. For example, if the core returns true and one
		/// table returns false, every remaining table is still processed and the method returns
		/// false.
		/// </summary>
		public bool DeleteInstanceRecords( int instance )
		{
			bool o= Core.DeleteInstanceRecords( instance );

			// Passing false walks every table getter, so tables not yet opened are created here.
			// When _pcaModify is set, it is visited in place of this manager's PCA table.
			foreach( Table t in InitTableArray( null, false ) )
			{
				// Taken as InstanceTable, which holds DeleteInstanceRecords (this IInstanceTable lacks it).
				var rec= t as InstanceTable;

				if( null != rec )
				{
					// Tables that do not derive from InstanceTable are skipped and have no effect
					// on the result.
					if( !rec.DeleteInstanceRecords( instance ) )
						o= false;
				}
			}

			return o;
		}
		/// <summary>
		/// Same pattern as DeleteInstanceRecords: core first, then every table that is a
		/// ProfileTable. Any failure makes the result false without stopping the loop.
		/// </summary>
		public bool CopyProfile( int fromInstance, int toInstance, string fromProfile, string toProfile )
		{
			bool o= Core.CopyProfile( fromInstance, toInstance, fromProfile, toProfile );

			foreach( Core.Db.Database.Table t in InitTableArray( null, false ) )
			{
				var rec= t as ProfileTable;

				if( null != rec )
				{
					if( !rec.CopyProfile( fromInstance, toInstance, fromProfile, toProfile ) )
						o= false;
				}
			}

			return o;
		}
		// IXm8Tables names the profile's custom form templates table (CustomForm, written from its callers).
		ICustomForms IXm8Tables.CustomForms												{ get { return CustomFormTable; } }
		/// <summary>
		/// Explicit interface member that forwards to the base TableManager copy.
		/// </summary>
		bool IXm8Tables.CopyInstance( int fromInstance, int toInstance )				{ return base.CopyInstance( fromInstance, toInstance ); }
		#endregion
		#region Miscellaneous
		/// <summary>
		/// The four type tests are independent, so a table whose type passes more than one receives
		/// each matching value. A table that matches none is left unchanged. Values are read live
		/// from Profile, Instance and BaseInstance, which all come from the core tables.
		/// </summary>
		public void Setup( [NotNull] Table table )
		{
			var t1= table as ProfileTable;

			if( null != t1 )
				t1.Profile= Profile;

			var t2= table as BaseInstanceProfileTable;

			if( null != t2 )
				t2.Profile= Profile;

			var t3= table as InstanceTable;

			if( null != t3 )
				t3.Instance= Instance;

			var t4= table as BaseInstanceTable;

			if( null != t4 )
				t4.BaseInstance= BaseInstance;
		}
        /// <summary>
        /// Sentinels meaning nothing has been set up yet. Setting a profile, instance or base
        /// instance to any other value runs SetupTables once and records that value here.
        /// </summary>
        private string _lastSetupProfile = "-1";
        private int _lastSetupBaseInstance =-1;
        private int _lastSetupInstance = -1;
		/// <summary>
		/// Touches only opened tables, so it never creates one.
		/// </summary>
		private void SetupTables()
		{
			foreach( var t in InitTableArray( null, true ) )
			{
				// Guards against null entries in the list before Setup casts the table.
				if( null != t )
					Setup( t );
			}

			// While _pcaModify is set, InitTableArray yields it instead of _pca, so the normal PCA
			// table is set up explicitly here. The modify table is also handled explicitly,
			// because it is skipped from the list when _pca itself is still null.
			if( null != _pca )
				Setup( _pca );

            if (null != _pcaModify)
                Setup(_pcaModify);
		}
		#endregion

		#region TableManager Members
		/// <summary>
		/// The copy gets its own copy of the core tables, as with ConstructICopy().
		/// </summary>
		public override TableManager ConstructCopy() { return new Xm8Tables( this ); }
		/// <summary>
		/// A null subset becomes a null list and is handed on to AddTable. With onlyOpenedTables
		/// true, a table is added only if its field is non-null. With false, every *Table getter
		/// runs and opens any missing table. The order of the list is fixed by the order of these
		/// lines.
		/// </summary>
		protected override List<Table> InitTableArray( string[] subset, bool onlyOpenedTables )
		{
			var subsetList= ( null == subset ) ? null : new List<string>( subset );
			var tableList= new List<Table>();

			if( !onlyOpenedTables || null != _archivedEstimate ) AddTable( tableList, ArchivedEstimateTable,	subsetList );
			if( !onlyOpenedTables || null != _archivedPriceList ) AddTable( tableList, ArchivedPriceListTable,	subsetList );
			if( !onlyOpenedTables || null != _company ) AddTable( tableList, CompanyTable,	subsetList );
			if( !onlyOpenedTables || null != _companyHeader ) AddTable( tableList, CompanyHeaderTable,	subsetList );
			if( !onlyOpenedTables || null != _contact ) AddTable( tableList, ContactTable,	subsetList );
			if( !onlyOpenedTables || null != _estimate ) AddTable( tableList, EstimateTable,	subsetList );
			if( !onlyOpenedTables || null != _graphics ) AddTable( tableList, GraphicsTable,	subsetList );
			if( !onlyOpenedTables || null != _groupCode ) AddTable( tableList, GroupCodeTable,	subsetList );
			if( !onlyOpenedTables || null != _inventoryItem ) AddTable( tableList, InventoryItemTable,	subsetList );
			if( !onlyOpenedTables || null != _macro ) AddTable( tableList, MacroTable,	subsetList );
			if( !onlyOpenedTables || null != _manufacturer ) AddTable( tableList, ManufacturerTable,	subsetList );
			if( !onlyOpenedTables || null != _message ) AddTable( tableList, MessageTable,	subsetList );
			if( !onlyOpenedTables || null != _messageTemplate ) AddTable( tableList, MessageTemplateTable,	subsetList );
			if( !onlyOpenedTables || null != _modelOpeningStatement ) AddTable( tableList, ModelOpeningStatementTable,	subsetList );
			if( !onlyOpenedTables || null != _narrativeSection ) AddTable( tableList, NarrativeSectionTable,	subsetList );
			if( !onlyOpenedTables || null != _netAddressGroup ) AddTable( tableList, NetAddressGroupTable,	subsetList );
			// The slot is gated on _pca but filled with _pcaModify when one is set. For example,
			// after SetPCAModifyCredentials succeeds, callers iterating this list reach the other
			// connection's PCA table instead of this manager's.
			if( !onlyOpenedTables || null != _pca )
			{
                if (null != _pcaModify)
                    AddTable(tableList, _pcaModify, subsetList);//attempt modify
                else
    				AddTable( tableList, PCATable,	subsetList );
			}
			if( !onlyOpenedTables || null != _policyForm ) AddTable( tableList, PolicyFormTable,	subsetList );
			if( !onlyOpenedTables || null != _priceList ) AddTable( tableList, PriceListTable,	subsetList );
			if( !onlyOpenedTables || null != _priceListFilter ) AddTable( tableList, PriceListFilterTable,	subsetList );
			if( !onlyOpenedTables || null != _process ) AddTable( tableList, ProcessTable,	subsetList );
			if( !onlyOpenedTables || null != _processActivity ) AddTable( tableList, ProcessActivityTable,	subsetList );
			if( !onlyOpenedTables || null != _globalProfileData ) AddTable( tableList, GlobalProfileDataTable,	subsetList );
			if( !onlyOpenedTables || null != _profileData ) AddTable( tableList, ProfileDataTable,	subsetList );
			if( !onlyOpenedTables || null != _region ) AddTable( tableList, RegionTable,	subsetList );
			if( !onlyOpenedTables || null != _reminder ) AddTable( tableList, ReminderTable,	subsetList );
			
			if( !onlyOpenedTables || null != _sketchTemplate ) AddTable( tableList, SketchTemplateTable,	subsetList );
			if( !onlyOpenedTables || null != _sketchTextures ) AddTable( tableList, SketchTexturesTable,	subsetList );
			if( !onlyOpenedTables || null != _sysSettings ) AddTable( tableList, SysSettingsTable,	subsetList );
			if( !onlyOpenedTables || null != _userProfileData ) AddTable( tableList, UserProfileDataTable,	subsetList );
			if( !onlyOpenedTables || null != _customForm ) AddTable( tableList, CustomFormTable,	subsetList );
			
			return tableList;
		}
		/// <summary>
		/// Built from the static layouts, so no table is opened. The list order differs from
		/// InitTableArray at NetAddressGroup.
		/// </summary>
		public virtual string[] AllTableNames()
		{
			var list= new List<string>
			{
				Ixrerio.Db.Tables.ArchivedEstimate.GetLayout().TableName
				,Ixrerio.Db.Tables.ArchivedPriceList.GetLayout().TableName
				,Ixrerio.Db.Tables.Company.GetLayout().TableName
				,Ixrerio.Db.Tables.CompanyHeader.GetLayout().TableName
				,Ixrerio.Db.Tables.Contact.GetLayout().TableName
				,Ixrerio.Db.Tables.Estimate.GetLayout().TableName
				,Ixrerio.Db.Tables.Graphics.GetLayout().TableName
				,Ixrerio.Db.Tables.GroupCode.GetLayout().TableName
				,Ixrerio.Db.Tables.InventoryItem.GetLayout().TableName
				,Ixrerio.Db.Tables.NetAddressGroup.GetLayout().TableName
				,Ixrerio.Db.Tables.Macro.GetLayout().TableName
				,Ixrerio.Db.Tables.Manufacturer.GetLayout().TableName
				,Ixrerio.Db.Tables.Message.GetLayout().TableName
				,Ixrerio.Db.Tables.MessageTemplate.GetLayout().TableName
				,Ixrerio.Db.Tables.ModelOpeningStatement.GetLayout().TableName
				,Ixrerio.Db.Tables.NarrativeSection.GetLayout().TableName
				,Ixrerio.Db.Tables.PCA.GetLayout().TableName
				,Ixrerio.Db.Tables.PolicyForm.GetLayout().TableName
				,Ixrerio.Db.Tables.PriceList.GetLayout().TableName
				,Ixrerio.Db.Tables.PriceListFilter.GetLayout().TableName
				,Ixrerio.Db.Tables.Process.GetLayout().TableName
				,Ixrerio.Db.Tables.ProcessActivity.GetLayout().TableName
				,Ixrerio.Db.Tables.ProfileData.GetLayout().TableName
				,Ixrerio.Db.Tables.Region.GetLayout().TableName
				,Ixrerio.Db.Tables.Reminder.GetLayout().TableName
				,Ixrerio.Db.Tables.SketchTemplate.GetLayout().TableName
				,Ixrerio.Db.Tables.SketchTextures.GetLayout().TableName
				,Ixrerio.Db.Tables.SysSettings.GetLayout().TableName
				,Ixrerio.Db.Tables.UserProfileData.GetLayout().TableName
				,Ixrerio.Db.Tables.CustomForm.GetLayout().TableName
			};
			
			return list.ToArray();
		}
		/// <summary>
		/// _updateProfileTables decides for profile tables first. With No, profile tables are
		/// refused and others go on to the base check. With Yes, profile tables are accepted
		/// without the base check. With Only, profile tables are accepted and all others refused,
		/// and the base is never consulted. Any other value falls through to the base.
		/// </summary>
		protected override bool CanUpdateTable( Table table )
		{
			var isProfileTable= table is ProfileTable;
			
			switch( _updateProfileTables )
			{
			case UpdateProfileTables.No:
				if( isProfileTable )
					return false;
				break;
			
			case UpdateProfileTables.Yes:
				if( isProfileTable )
					return true;
				break;
			
			case UpdateProfileTables.Only:
				return isProfileTable;
			}
			
			// Reached for non-profile tables under No and Yes, and for every table under any other
			// setting.
			if( !base.CanUpdateTable( table ) )
				return false;
			
			return true;
		}
		/// <summary>
		/// Target of UpdateLayout: the step chain ends by turning 30 into 31, so raising this
		/// number requires a matching new step.
		/// </summary>
		public virtual int CurrentLayoutVersion { get { return 31; } }
		/// <summary>
		/// layoutVersion is advanced in place by each completed step, so on a false return the
		/// caller sees the version reached. The result is true only when the chain ends exactly at
		/// CurrentLayoutVersion.
		/// </summary>
		public virtual bool UpdateLayout( ref int layoutVersion, bool updateLayout, bool updateData, out string reason )
		{
			int coreLayoutVersion;

			// layoutVersion is passed by ref and can be changed here. coreLayoutVersion is kept
			// and handed back to UpdateSFLayoutVersion at the end.
			CoreTables.CheckSFLayoutVersion(
				ref layoutVersion
				,updateLayout
				,updateData
				,Name
				,Database.Server.Driver
				,Core.IniFile
				,out coreLayoutVersion
			);

            //disable layout update on remote server:
            if (layoutVersion < CurrentLayoutVersion && this.Database.Server.IsRemote)
            {
                // Returns before any step runs, so layoutVersion stays at the value read above.
                reason = RS.REMOTE_SERVER_LAYOUT_UPDATE_NOT_ALLOWED;
                return false;
            }

			// Versions below 20 jump to 20 unless the stored version value equals the literal
			// shown. In that case no step matches, and the method ends false because the version
			// cannot reach 31.
			if( 20 > layoutVersion )
			{
				if( "28.300" != VersionData.CurrentVersionStoredValue )
					layoutVersion= 20;
			}

			//Layout 20 - change Jalterel layout ver. for AddInstance()
			if( 20 == layoutVersion )
			{
				// A failing step returns at once with layoutVersion still at that step's number
				// and reason set by the table, so a later call resumes from there.
				if( !PriceListFilterTable.UpdateLayout( layoutVersion, updateLayout, updateData, out reason ) )
					return false;

				// The steps are separate ifs, not else-ifs, so each increment lets the next step
				// match in the same call. For example, a stored 27 runs steps 27, 28, 29 and 30
				// and ends at 31.
				++layoutVersion;
			}

			//Layout 21 - New Table - GlobalProfileData & ProfileData
			if( 21 == layoutVersion )
			{
				if( !GlobalProfileDataTable.UpdateLayout( layoutVersion, updateLayout, updateData, out reason ) )
					return false;

				if( !ProfileDataTable.UpdateLayout( layoutVersion, updateLayout, updateData, out reason ) )
					return false;

				++layoutVersion;
			}

			//Layout 22 - [21] contained only partial new layout, and wasn't released
			if( 22 == layoutVersion )
			{
				if( !UserProfileDataTable.UpdateLayout( layoutVersion, updateLayout, updateData, out reason ) )
					return false;

				if( !NetAddressGroupTable.UpdateLayout( layoutVersion, updateLayout, updateData, out reason ) )
					return false;

				if( !MessageTable.UpdateLayout( layoutVersion, updateLayout, updateData, out reason ) )
					return false;

				++layoutVersion;
			}

			//Layout 23: Real new table - ProfileData - was not being created
			if( 23 == layoutVersion )
			{
				if( !PriceListFilterTable.UpdateLayout( layoutVersion, updateLayout, updateData, out reason ) )
					return false;

				++layoutVersion;
			}
			
			//Layout 25: Add SyncExcludeRaw, RefreshInstanceRecords
			if( 24 == layoutVersion )
			{
				if( !EstimateTable.UpdateLayout( layoutVersion, updateLayout, updateData, out reason ) )
					return false;

				++layoutVersion;
			}

			//Layout 26: *see step 25
			if( 25 == layoutVersion )
			{
				// With updateData false the mobile update is skipped, but the version still
				// advances.
				if( updateData )
					if( !DoMobileInstanceUpdate( out reason ) )
						return false;

				++layoutVersion;
			}

			//Layout 27: Pricing update in WrkUp was not updating the ItemLines
			if( 26 == layoutVersion )
			{
				if( !EstimateTable.UpdateLayout( layoutVersion, updateLayout, updateData, out reason ) )
					return false;

				++layoutVersion;
			}

			//Layout 28: #1, PCA now create txn using the ItemLines, Need to recalc these columns again
			if( 27 == layoutVersion )
			{
				if( !PriceListTable.UpdateLayout( layoutVersion, updateLayout, updateData, out reason ) )
					return false;
				
				++layoutVersion;
			}
			
			//Layout 29: #2, Unable to create levels past 7
			if( 28 == layoutVersion )
			{
				if( !EstimateTable.UpdateLayout( layoutVersion, updateLayout, updateData, out reason ) )
					return false;
				
				++layoutVersion;
			}

			//Layout 30
			if( 29 == layoutVersion )
			{
				// Version 29 has no table work and only advances to 30.
				++layoutVersion;
			}

			//Layout 31: Added HashedPassword, FullUserName to ProfileTable
			if( 30 == layoutVersion )
			{
				if( !ProfileDataTable.UpdateLayout( layoutVersion, updateLayout, updateData, out reason ) )
					return false;

				++layoutVersion;
			}

			// Records the reached version through the core tables. Its reason is the one returned
			// when every step passed or none ran.
			if( !CoreTables.UpdateSFLayoutVersion(
				layoutVersion
				,updateLayout
				,updateData
				,Name
				,Database.Server.Driver
				,Core.IniFile
				,coreLayoutVersion
				,out reason				
				)
			)
				return false;

			// For example, a stored 31 runs no steps and returns true, provided recording
			// succeeded.
			return layoutVersion == CurrentLayoutVersion;
		}
		/// <summary>
		/// Always succeeds with a null reason.
		/// </summary>
		private bool DoMobileInstanceUpdate( out string reason )
		{
			reason= null;
			return true;
		}
		#endregion
		
		#region Database
		/// <summary>
		/// Set only in the constructors. It is shared with the caller when a CoreTables object was
		/// passed to a constructor.
		/// </summary>
		private readonly CoreTables							_coreTables;
		public CoreTables									CoreTables							{ get { return _coreTables; } }
		/// <summary>
		/// Lists the core's managers first and this manager last. A null core array yields just
		/// this manager.
		/// </summary>
		public override TableManager[]						TableManagerArray
		{
			get
			{
				List<TableManager> list= new List<TableManager>();
				
				TableManager[] core= _coreTables.TableManagerArray;
				
				if( null != core )
					list.AddRange( core );
					
				list.Add( this );
				return list.ToArray();
			}
		}
		// local cache:
		private static MacroCache			_macroCache;
		/// <summary>
		/// Per-instance cache, used only in Online builds.
		/// </summary>
		private MacroCache					_macroCache1;
		/// <summary>
		/// Online builds give each manager its own cache, while other builds share one static cache
		/// across every Xm8Tables in the process. Either cache is created on first read.
		/// </summary>
		internal MacroCache					MacroCache
		{
			get
			{
				if( BuildOnlineEnum.Online == BuildType.Online )
				{
					if( null == _macroCache1 )
						_macroCache1= new MacroCache();

					return _macroCache1;
				}
				
				if( null == _macroCache )
					_macroCache= new MacroCache();

				return _macroCache;
			}
		}
		private static IdentityProfileDataCache	_profileDataCache;
		/// <summary>
		/// Per-instance counterpart used only in Online builds.
		/// </summary>
		private IdentityProfileDataCache	_profileDataCache1;
		/// <summary>
		/// Same Online-versus-static choice as MacroCache, created on first read.
		/// </summary>
		internal IdentityProfileDataCache	ProfileDataCache
		{
			get
			{
				if( BuildOnlineEnum.Online == BuildType.Online )
				{
					if( null == _profileDataCache1 )
						_profileDataCache1= new IdentityProfileDataCache();

					return _profileDataCache1;
				}
				
				if( null == _profileDataCache )
					_profileDataCache= new IdentityProfileDataCache();

				return _profileDataCache;
			}
		}
		private static IdentityGlobalProfileDataCache _globalProfileDataCache;
		/// <summary>
		/// Per-instance counterpart used only in Online builds.
		/// </summary>
		private IdentityGlobalProfileDataCache _globalProfileDataCache1;
		/// <summary>
		/// Same Online-versus-static choice as MacroCache, created on first read.
		/// </summary>
		internal IdentityGlobalProfileDataCache GlobalProfileDataCache
		{
			get
			{
				if( BuildOnlineEnum.Online == BuildType.Online )
				{
					if( null == _globalProfileDataCache1 )
						_globalProfileDataCache1= new IdentityGlobalProfileDataCache();

					return _globalProfileDataCache1;
				}
				
				if( null == _globalProfileDataCache )
					_globalProfileDataCache= new IdentityGlobalProfileDataCache();

				return _globalProfileDataCache;
			}
		}
		#endregion
		
		#region Tables
		/// <summary>
		/// A null field means the table is not opened. The copy constructor,
		/// InitTableArray(onlyOpenedTables) and SetupTables all rely on that.
		/// </summary>
		private ArchivedEstimate			_archivedEstimate;
		private ArchivedPriceList			_archivedPriceList;
		private Company						_company;
		private CompanyHeader				_companyHeader;
		private Contact						_contact;
		private Estimate					_estimate;
		private Graphics					_graphics;
		private GroupCode					_groupCode;
		private InventoryItem				_inventoryItem;
		private Macro						_macro;
		private Manufacturer				_manufacturer;
		private Message						_message;
		private MessageTemplate				_messageTemplate;
		private ModelOpeningStatement		_modelOpeningStatement;
		private NarrativeSection			_narrativeSection;
		private NetAddressGroup				_netAddressGroup;
		private PCA							_pca;
		private PolicyForm					_policyForm;
		private PriceList					_priceList;
		private PriceListFilter				_priceListFilter;
		private Process						_process;
		private ProcessActivity				_processActivity;
		private GlobalProfileData			_globalProfileData;
		private ProfileData					_profileData;
		private Region						_region;
		private Reminder					_reminder;
		private SysSettings					_sysSettings;
		private SketchTemplate				_sketchTemplate;
		private SketchTextures				_sketchTextures;
		private UserProfileData				_userProfileData;
		private CustomForm					_customForm;
		
		/// <summary>
		/// Each getter creates its table once, bound to the database current at that moment, with
		/// this as owner. Later reads return the same object.
		/// </summary>
		[ NotNull ] public ArchivedEstimate					ArchivedEstimateTable						{ get { if( null == _archivedEstimate ) _archivedEstimate= new ArchivedEstimate( _database, null, this ); return _archivedEstimate; } }
		[ NotNull ] public ArchivedPriceList				ArchivedPriceListTable						{ get { if( null == _archivedPriceList ) _archivedPriceList= new ArchivedPriceList( _database, null, this ); return _archivedPriceList; } }
		[ NotNull ] public Company							CompanyTable								{ get { if( null == _company ) _company= new Company( _database, null, this ); return _company; } }
		[ NotNull ] public CompanyHeader					CompanyHeaderTable							{ get { if( null == _companyHeader ) _companyHeader= new CompanyHeader( _database, null, this ); return _companyHeader; } }
		[ NotNull ] public Contact							ContactTable								{ get { if( null == _contact ) _contact= new Contact( _database, null, this ); return _contact; } }
		[ NotNull ] public Estimate							EstimateTable								{ get { if( null == _estimate ) _estimate= new Estimate( _database, null, this ); return _estimate; } }
		[ NotNull ] public Graphics							GraphicsTable								{ get { if( null == _graphics ) _graphics= new Graphics( _database, null, this ); return _graphics; } }
		[ NotNull ] public GroupCode						GroupCodeTable								{ get { if( null == _groupCode ) _groupCode= new GroupCode( _database, null, this ); return _groupCode; } }
		[ NotNull ] public InventoryItem					InventoryItemTable							{ get { if( null == _inventoryItem ) _inventoryItem= new InventoryItem( _database, null, this ); return _inventoryItem; } }
		[ NotNull ] public Macro							MacroTable									{ get { if( null == _macro ) _macro= new Macro( _database, null, this ); return _macro; } }
		[ NotNull ] public Manufacturer						ManufacturerTable							{ get { if( null == _manufacturer ) _manufacturer= new Manufacturer( _database, null, this ); return _manufacturer; } }
		[ NotNull ] public Message							MessageTable								{ get { if( null == _message ) _message= new Message( _database, null, this ); return _message; } }
		[ NotNull ] public MessageTemplate					MessageTemplateTable						{ get { if( null == _messageTemplate ) _messageTemplate= new MessageTemplate( _database, null, this ); return _messageTemplate; } }
		[ NotNull ] public ModelOpeningStatement			ModelOpeningStatementTable					{ get { if( null == _modelOpeningStatement ) _modelOpeningStatement= new ModelOpeningStatement( _database, null, this ); return _modelOpeningStatement; } }
		[ NotNull ] public NarrativeSection					NarrativeSectionTable						{ get { if( null == _narrativeSection ) _narrativeSection= new NarrativeSection( _database, null, this ); return _narrativeSection; } }
		/// <summary>
		/// Private, unlike the other getters. Outside code reaches this table only through the
		/// NetAddressGroup interface property.
		/// </summary>
		[ NotNull ] private NetAddressGroup					NetAddressGroupTable						{ get { if( null == _netAddressGroup ) _netAddressGroup= new NetAddressGroup( _database, null, this ); return _netAddressGroup; } }
		[ NotNull ] public PCA								PCATable									{ get { if( null == _pca ) _pca= new PCA( _database, null, this ); return _pca; } }
		[ NotNull ] public PolicyForm						PolicyFormTable								{ get { if( null == _policyForm ) _policyForm= new PolicyForm( _database, null, this ); return _policyForm; } }
		[ NotNull ] public PriceList						PriceListTable								{ get { if( null == _priceList ) _priceList= new PriceList( _database, null, this ); return _priceList; } }
		[ NotNull ] public PriceListFilter					PriceListFilterTable						{ get { if( null == _priceListFilter ) _priceListFilter= new PriceListFilter( _database, null, this ); return _priceListFilter; } }
		[ NotNull ] public Process							ProcessTable								{ get { if( null == _process ) _process= new Process( _database, null, this ); return _process; } }
		[ NotNull ] public ProcessActivity					ProcessActivityTable						{ get { if( null == _processActivity ) _processActivity= new ProcessActivity( _database, null, this ); return _processActivity; } }
		[ NotNull ] public GlobalProfileData				GlobalProfileDataTable						{ get { if( null == _globalProfileData ) _globalProfileData= new GlobalProfileData( _database, null, this ); return _globalProfileData; } }
		[ NotNull ] public ProfileData						ProfileDataTable							{ get { if( null == _profileData ) _profileData= new ProfileData( _database, null, this ); return _profileData; } }
		[ NotNull ] public Region							RegionTable									{ get { if( null == _region ) _region= new Region( _database, null, this ); return _region; } }
		[ NotNull ] public Reminder							ReminderTable								{ get { if( null == _reminder ) _reminder= new Reminder( _database, null, this ); return _reminder; } }
		[ NotNull ] public SysSettings						SysSettingsTable							{ get { if( null == _sysSettings ) _sysSettings= new SysSettings( _database, null, this ); return _sysSettings; } }
		[ NotNull ] public SketchTemplate					SketchTemplateTable							{ get { if( null == _sketchTemplate ) _sketchTemplate= new SketchTemplate( _database, null, this ); return _sketchTemplate; } }
		[ NotNull ] public SketchTextures					SketchTexturesTable							{ get { if( null == _sketchTextures ) _sketchTextures= new SketchTextures( _database, null, this ); return _sketchTextures; } }
		[ NotNull ] public UserProfileData					UserProfileDataTable						{ get { if( null == _userProfileData ) _userProfileData= new UserProfileData( _database, null, this ); return _userProfileData; } }
		[ NotNull ] public CustomForm						CustomFormTable								{ get { if( null == _customForm ) _customForm= new CustomForm( _database, null, this ); return _customForm; } }
		//
		// Interface return
		//
		[ NotNull ] public IArchivedEstimate				ArchivedEstimate							{ get { return ArchivedEstimateTable; }	}
		/// <summary>
		/// Like every interface property here, reading it opens the table through its *Table
		/// getter.
		/// </summary>
		[ NotNull ] public IArchivedPriceList				ArchivedPriceList							{ get { return ArchivedPriceListTable; }	}
		[ NotNull ] public ICompany							Company										{ get { return CompanyTable; }	}
		[ NotNull ] public ICompanyHeader					CompanyHeader								{ get { return CompanyHeaderTable; }	}
		[ NotNull ] public IContact							Contact										{ get { return ContactTable; }	}
		[ NotNull ] public IEstimate						Estimate									{ get { return EstimateTable; }	}
		[ NotNull ] public IGraphics						Graphics									{ get { return GraphicsTable; }	}
		[ NotNull ] public IGroupCode						GroupCode									{ get { return GroupCodeTable; }	}
		[ NotNull ] public IInventoryItem					InventoryItem								{ get { return InventoryItemTable; }	}
		[ NotNull ] public IMacro							Macro										{ get { return MacroTable; }	}
		[ NotNull ] public IManufacturer					Manufacturer								{ get { return ManufacturerTable; }	}
		[ NotNull ] public IMessage							Message										{ get { return MessageTable; }	}
		[ NotNull ] public IMessageTemplate					MessageTemplate								{ get { return MessageTemplateTable; }	}
		[ NotNull ] public IModelOpeningStatement			ModelOpeningStatement						{ get { return ModelOpeningStatementTable; }	}
		[ NotNull ] public INarrativeSection				NarrativeSection							{ get { return NarrativeSectionTable; }	}
		[ NotNull ] public INetAddressGroup					NetAddressGroup								{ get { return NetAddressGroupTable; }	}
		[ NotNull ] public IPCA								PCA											{ get { return PCATable; }	}
		[ NotNull ] public IPolicyForm						PolicyForm									{ get { return PolicyFormTable; }	}
		[ NotNull ] public IPriceList						PriceList									{ get { return PriceListTable; }	}
		[ NotNull ] public IPriceListFilter					PriceListFilter								{ get { return PriceListFilterTable; }	}
		[ NotNull ] public IProcess							Process										{ get { return ProcessTable; }	}
		[ NotNull ] public IProcessActivity					ProcessActivity								{ get { return ProcessActivityTable; }	}
		[ NotNull ] public IGlobalProfileData				GlobalProfileData							{ get { return GlobalProfileDataTable; }	}
		[ NotNull ] public IProfileData						ProfileData									{ get { return ProfileDataTable; }	}
		[ NotNull ] public IRegion							Region										{ get { return RegionTable; }	}
		[ NotNull ] public IReminder						Reminder									{ get { return ReminderTable; }	}
		[ NotNull ] public ISysSettings						SysSettings									{ get { return SysSettingsTable; }	}
		[ NotNull ] public ISketchTemplate					SketchTemplate								{ get { return SketchTemplateTable; }	}
		[ NotNull ] public ISketchTextures					SketchTextures								{ get { return SketchTexturesTable; }	}
		[ NotNull ] public IUserProfileData					UserProfileData								{ get { return UserProfileDataTable; }	}
		#endregion
		
		#region ICoreTables implementation
        /// <summary>
        /// The profile lives in the core tables, so all managers sharing one CoreTables see the
        /// same code.
        /// </summary>
        public string Profile { get { return CoreTables.ProfileCode; } }
        /// <summary>
        /// Resolves the display name of the current profile code through the core's profile
        /// methods.
        /// </summary>
        public string ProfileName { get { return this.Core.ProfileMethods.GetProfileName(this.Profile); } }
        /// <summary>
        /// The value is always written to the core, but tables are re-set up only on change. For
        /// example, setting 5 twice runs SetupTables once.
        /// </summary>
        public int BaseInstance { get { return this.Core.BaseInstance; } set { this.Core.BaseInstance = value; if (_lastSetupBaseInstance != value) { this.SetupTables(); _lastSetupBaseInstance = value; } } }
        /// <summary>
        /// Same rule as BaseInstance: the core is always written, and SetupTables runs only when
        /// the value differs from the last one set up.
        /// </summary>
        public int Instance { get { return this.Core.Instance; } set { this.Core.Instance = value; if (_lastSetupInstance != value) { this.SetupTables(); _lastSetupInstance = value; } } }
        /// <summary>
        /// Null until a database is attached. FullIdentity follows the same rule.
        /// </summary>
        public string Identity { get { if (null != _database) return _database.Identity; return null; } }
        public string FullIdentity { get { if (null != _database) return _database.FullIdentity; return null; } }
        /// <summary>
        /// Returns the same object as CoreTables, typed as the interface.
        /// </summary>
        public ICoreTables Core { get { return _coreTables; } }
		#endregion

		#region PCA needing modify honoring
		/// <summary>
		/// Either this manager's own PCA table or a PCA table from a separate connection. Null
		/// means the normal PCA table is used.
		/// </summary>
		private PCA _pcaModify;
		/// <summary>
		/// Once set, it returns true without checking again. Otherwise this manager's PCA table is
		/// adopted only if CanModify allows it.
		/// </summary>
		public bool SetPCAModifyIfAllowed()
        {
            if (null == _pcaModify && PCATable.CanModify())
                _pcaModify = PCATable;
            return (null != _pcaModify);
		}
		/// <summary>
		/// Runs synchronously: the callback is invoked before this method returns.
		/// </summary>
		public void SetPCAModifyIfAllowedAsync( Action<bool> onComplete )
		{
			onComplete( SetPCAModifyIfAllowed() );
		}
		/// <summary>
		/// Clears any earlier modify table first, so every failure path leaves none set.
		/// </summary>
		public bool SetPCAModifyCredentials( string user, string password, out string reason )
        {
            reason = null;
            _pcaModify = null;

            // Copies this manager's settings, replacing only the user and the password, which is
            // stored encrypted by Server.Encrypt.
            Settings newSettings = new Settings(_settings);
            newSettings.User = user;
            newSettings.Password = Server.Encrypt(password);
            string uid = string.Empty;
            TableManager.ConnectFailureEnum failReason;
            // A separate manager chain with fresh shared and core tables, so its tables use the
            // new credentials and not this connection.
            var manager = new Xm8TableManagers(new Xm8Tables(new CoreTables(new SharedTables())));

            if(!manager.Connect(newSettings, out failReason, ref uid))
            {
                reason = RS.COULD_NOT_AUTHENTICATE;
                return false;
            }

            // Gives the second connection the same profile code as this manager.
            manager.Ixrerio.Core.ProfileCode = this.Core.ProfileCode;

            if (!manager.Ixrerio.PCATable.CanModify())
            {
                reason = RS.INSUF_PRIV;
                return false;
            }
            _pcaModify = manager.Ixrerio.PCATable;
            // Applies this manager's Profile, Instance and BaseInstance to the table from the
            // other connection.
            Setup(_pcaModify);
            return true;
		}
		/// <summary>
		/// The callback gets an empty string on success, otherwise the reason. If the method fails
		/// without a reason, it gets "Unknown Error".
		/// </summary>
		public void SetPCAModifyCredentialsAsync( string user, string password, Action<string> onComplete )
		{
			string reason;
			bool result= SetPCAModifyCredentials( user, password, out reason );

			onComplete( result ? string.Empty : string.IsNullOrEmpty( reason ) ? "Unknown Error" : reason );
		}
		/// <summary>
		/// After this, InitTableArray uses this manager's own PCA table again.
		/// </summary>
		public void ClearPCAModify()
        {
            _pcaModify = null;
		}
		/// <summary>
		/// Null when no modify table is set.
		/// </summary>
		public IPCA PCAModify { get { return _pcaModify; } }
		#endregion
	}
}
