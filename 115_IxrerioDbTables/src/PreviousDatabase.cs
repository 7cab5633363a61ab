using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    /// <summary>
    /// The database; keeps track of all the tables.
    /// </summary>
    public class PreviousDatabase
    {
        [NotNull]
        private Core.Db.Database.Database _database;
        [NotNull]
        private Core.Db.Database.Database _sharedDatabase;
        /// <summary>
        /// A value of -1 means the minor version has not been read yet, or could not be parsed.
        /// </summary>
        private int _version = -1;
        private int _instance;
        private string _profileCode;
        /// <summary>
        /// This holds the profile list from the most recent connect call, and the table conversions
        /// read it. It starts empty so that it is never null before connecting.
        /// </summary>
        internal string[] _installedProfilesForConversion = new string[0];
        private string _blobPath;

        // Core Database
        private ArchivedEstimatesPrevious _archivedEstimates;
        private ArchivedPricelistsPrevious _archivedPricelists;
        private BlobFilesPrevious _blobFiles;
        private ClaimUnitsPrevious _claimUnits;
        private CompaniesPrevious _companies;
        private CompanyHeadersPrevious _companyHeaders;
        private ConfigPrevious _config;
        private ContactsPrevious _contacts;
        private EstimatesPrevious _estimates;
        private GlobalDataPrevious _globalData;
        private GraphicsPrevious _graphics;
        private GroupCodesPrevious _groupCodes;
        private IniFilesPrevious _iniFiles;
        private InstalledProfilesPrevious _installedProfiles;
        private InstanceDataPrevious _instanceData;
        private InventoryPrevious _inventory;
        private InventoryItemsPrevious _inventoryItems;
        private ListsPrevious _lists;
        private LocksPrevious _locks;
        private MacrosPrevious _macros;
        private ManufacturersPrevious _manufacturers;
        private MessageTemplatesPrevious _messageTemplates;
        private MessagesPrevious _messages;
        private ModelOpeningStmtsPrevious _modelOpeningStmts;
        private NarrativeSectionsPrevious _narrativeSections;
        private NetAddressGroupsPrevious _netAddressGroups;
        private PcasPrevious _pcas;
        private PhasesPrevious _phases;
        private PolicyFormsPrevious _policyForms;
        private PricelistFiltersPrevious _pricelistFilters;
        private PricelistsPrevious _pricelists;
        private ProcessActivitiesPrevious _processActivities;
        private ProcessesPrevious _processes;
        private ProfileDataPrevious _profileData;
        private ProfileListsPrevious _profileLists;
        private ProfilesPrevious _profiles;
        private ProfileVersionsPrevious _profileVersions;
        private ProgramUpdatesPrevious _programUpdates;
        private RegionsPrevious _regions;
        private RemindersPrevious _reminders;
        private RolesPrevious _roles;
        private RptdefsPrevious _rptdefs;
        private RpttmpdocsPrevious _rpttmpdocs;
        private RpttmpsPrevious _rpttmps;
        private SecurityMasterPrevious _securityMaster;
        private SharedInstanceDataPrevious _sharedInstanceData;
        private SharedLocksPrevious _sharedLocks;
        private SharedProfilesPrevious _sharedProfiles;
        private SketchTemplatesPrevious _sketchTemplates;
        private SketchTexturesPrevious _sketchTextures;
        private SmartObjectFilesPrevious _smartObjectFiles;
        private SmartObjectsPrevious _smartObjects;
        private SystemPrevious _system;
        private UserDataPrevious _userData;
        private UserProfileDataPrevious _userProfileData;
        private UserRolesPrevious _userRoles;
        private UsersPrevious _users;
        private XpertAliasesPrevious _xpertAliases;

        int Instance
        {
            get { return this._instance; }
            // Changing the instance pushes the new value to every table already opened. Tables
            // opened later pick it up when they are set up.
            set
            {
                this._instance = value;
                SetupOpenTables();
            }
        }

        [CanBeNull]
        public string ProfileCode
        {
            get { return this._profileCode; }
            // Changing the profile code, including to null, is pushed to every table already
            // opened.
            set
            {
                this._profileCode = value;
                SetupOpenTables();
            }
        }

        /// <summary>
        /// Gets the database; set when connecting.
        /// </summary>
        [NotNull]
        public Core.Db.Database.Database Database
        {
            get { return this._database; }
        }

        [NotNull]
        internal Core.Db.Database.Database SharedDatabase
        {
            get { return this._sharedDatabase; }
        }

        internal int MinorVersion
        {
            get
            {
                // The version is read from GlobalData rows of type "VersionControl" on first
                // access and cached. Each row whose description is a string overwrites the value,
                // so the last parsable row wins and an unparsable one resets it to -1. The value
                // stays -1 when there are no rows, so later calls query again.
                if (this._version == -1)
                {
                    // This sets the type filter on the shared GlobalData instance, and the filter
                    // stays set for anyone using GlobalData afterwards.
                    this.GlobalData.Types = new[] { "VersionControl" };
                    if (this.GlobalData.GetDataRows(out var rows) && rows != null)
                    {
                        foreach (System.Data.DataRow row in rows)
                        {
                            if (row["description"] is string s && !int.TryParse(s, out this._version))
                            {
                                this._version = -1;
                            }
                        }
                    }
                }
                return this._version;
            }
        }

        #region Core Tables

        /// <summary>
        /// Gets the ArchivedEstimates database table.
        /// </summary>
        [NotNull]
        public ArchivedEstimatesPrevious ArchivedEstimates
        {
            // Each table is created on first access and at once given the current instance and
            // profile code. Later changes reach it through SetupOpenTables.
            get
            {
                if (this._archivedEstimates == null)
                {
                    this._archivedEstimates = new ArchivedEstimatesPrevious(this);
                    this.SetupTable(this._archivedEstimates);
                }
                return this._archivedEstimates;
            }
        }

        /// <summary>
        /// Gets the ArchivedPricelists database table.
        /// </summary>
        [NotNull]
        public ArchivedPricelistsPrevious ArchivedPricelists
        {
            get
            {
                if (this._archivedPricelists == null)
                {
                    this._archivedPricelists = new ArchivedPricelistsPrevious(this);
                    this.SetupTable(this._archivedPricelists);
                }
                return this._archivedPricelists;
            }
        }

        /// <summary>
        /// Gets the BlobFiles database table.
        /// </summary>
        [NotNull]
        public BlobFilesPrevious BlobFiles
        {
            get
            {
                if (this._blobFiles == null)
                {
                    this._blobFiles = new BlobFilesPrevious(this);
                    this.SetupTable(this._blobFiles);
                }
                return this._blobFiles;
            }
        }

        /// <summary>
        /// Gets the ClaimUnits database table.
        /// </summary>
        [NotNull]
        public ClaimUnitsPrevious ClaimUnits
        {
            get
            {
                if (this._claimUnits == null)
                {
                    this._claimUnits = new ClaimUnitsPrevious(this);
                    this.SetupTable(this._claimUnits);
                }
                return this._claimUnits;
            }
        }

        /// <summary>
        /// Gets the Companies database table.
        /// </summary>
        [NotNull]
        public CompaniesPrevious Companies
        {
            get
            {
                if (this._companies == null)
                {
                    this._companies = new CompaniesPrevious(this);
                    this.SetupTable(this._companies);
                }
                return this._companies;
            }
        }

        /// <summary>
        /// Gets the CompanyHeaders database table.
        /// </summary>
        [NotNull]
        public CompanyHeadersPrevious CompanyHeaders
        {
            get
            {
                if (this._companyHeaders == null)
                {
                    this._companyHeaders = new CompanyHeadersPrevious(this);
                    this.SetupTable(this._companyHeaders);
                }
                return this._companyHeaders;
            }
        }

        /// <summary>
        /// Gets the Config database table.
        /// </summary>
        [NotNull]
        public ConfigPrevious Config
        {
            get
            {
                if (this._config == null)
                {
                    this._config = new ConfigPrevious(this);
                    this.SetupTable(this._config);
                }
                return this._config;
            }
        }

        /// <summary>
        /// Gets the Contacts database table.
        /// </summary>
        [NotNull]
        public ContactsPrevious Contacts
        {
            get
            {
                if (this._contacts == null)
                {
                    this._contacts = new ContactsPrevious(this);
                    this.SetupTable(this._contacts);
                }
                return this._contacts;
            }
        }

        /// <summary>
        /// Gets the Estimates database table.
        /// </summary>
        [NotNull]
        public EstimatesPrevious Estimates
        {
            get
            {
                if (this._estimates == null)
                {
                    // Only Estimates receives the blob path, and it captures whatever value the
                    // field holds on first access. Opening it before connecting fixes a null path
                    // on the table.
                    this._estimates = new EstimatesPrevious(this, this._blobPath);
                    this.SetupTable(this._estimates);
                }
                return this._estimates;
            }
        }

        /// <summary>
        /// Gets the GlobalData database table.
        /// </summary>
        [NotNull]
        public GlobalDataPrevious GlobalData
        {
            get
            {
                if (this._globalData == null)
                {
                    this._globalData = new GlobalDataPrevious(this);
                    this.SetupTable(this._globalData);
                }
                return this._globalData;
            }
        }

        /// <summary>
        /// Gets the Graphics database table.
        /// </summary>
        [NotNull]
        public GraphicsPrevious Graphics
        {
            get
            {
                if (this._graphics == null)
                {
                    this._graphics = new GraphicsPrevious(this);
                    this.SetupTable(this._graphics);
                }
                return this._graphics;
            }
        }

        /// <summary>
        /// Gets the GroupCodes database table.
        /// </summary>
        [NotNull]
        public GroupCodesPrevious GroupCodes
        {
            get
            {
                if (this._groupCodes == null)
                {
                    this._groupCodes = new GroupCodesPrevious(this);
                    this.SetupTable(this._groupCodes);
                }
                return this._groupCodes;
            }
        }

        /// <summary>
        /// Gets the IniFiles database table.
        /// </summary>
        [NotNull]
        public IniFilesPrevious IniFiles
        {
            get
            {
                if (this._iniFiles == null)
                {
                    this._iniFiles = new IniFilesPrevious(this);
                    this.SetupTable(this._iniFiles);
                }
                return this._iniFiles;
            }
        }

        /// <summary>
        /// Gets the InstalledProfiles database table.
        /// </summary>
        [NotNull]
        public InstalledProfilesPrevious InstalledProfiles
        {
            get
            {
                if (this._installedProfiles == null)
                {
                    this._installedProfiles = new InstalledProfilesPrevious(this);
                    this.SetupTable(this._installedProfiles);
                }
                return this._installedProfiles;
            }
        }

        /// <summary>
        /// Gets the InstanceData database table.
        /// </summary>
        [NotNull]
        public InstanceDataPrevious InstanceData
        {
            get
            {
                if (this._instanceData == null)
                {
                    this._instanceData = new InstanceDataPrevious(this);
                    this.SetupTable(this._instanceData);
                }
                return this._instanceData;
            }
        }

        /// <summary>
        /// Gets the Inventory database table.
        /// </summary>
        [NotNull]
        public InventoryPrevious Inventory
        {
            get
            {
                if (this._inventory == null)
                {
                    this._inventory = new InventoryPrevious(this);
                    this.SetupTable(this._inventory);
                }
                return this._inventory;
            }
        }

        /// <summary>
        /// Gets the InventoryItems database table.
        /// </summary>
        [NotNull]
        public InventoryItemsPrevious InventoryItems
        {
            get
            {
                if (this._inventoryItems == null)
                {
                    this._inventoryItems = new InventoryItemsPrevious(this);
                    this.SetupTable(this._inventoryItems);
                }
                return this._inventoryItems;
            }
        }

        /// <summary>
        /// Gets the Lists database table.
        /// </summary>
        [NotNull]
        public ListsPrevious Lists
        {
            get
            {
                if (this._lists == null)
                {
                    this._lists = new ListsPrevious(this);
                    this.SetupTable(this._lists);
                }
                return this._lists;
            }
        }

        /// <summary>
        /// Gets the Locks database table.
        /// </summary>
        [NotNull]
        public LocksPrevious Locks
        {
            get
            {
                if (this._locks == null)
                {
                    this._locks = new LocksPrevious(this);
                    this.SetupTable(this._locks);
                }
                return this._locks;
            }
        }

        /// <summary>
        /// Gets the Macros database table.
        /// </summary>
        [NotNull]
        public MacrosPrevious Macros
        {
            get
            {
                if (this._macros == null)
                {
                    this._macros = new MacrosPrevious(this);
                    this.SetupTable(this._macros);
                }
                return this._macros;
            }
        }

        /// <summary>
        /// Gets the Manufacturers database table.
        /// </summary>
        [NotNull]
        public ManufacturersPrevious Manufacturers
        {
            get
            {
                if (this._manufacturers == null)
                {
                    this._manufacturers = new ManufacturersPrevious(this);
                    this.SetupTable(this._manufacturers);
                }
                return this._manufacturers;
            }
        }

        /// <summary>
        /// Gets the MessageTemplates database table.
        /// </summary>
        [NotNull]
        public MessageTemplatesPrevious MessageTemplates
        {
            get
            {
                if (this._messageTemplates == null)
                {
                    this._messageTemplates = new MessageTemplatesPrevious(this);
                    this.SetupTable(this._messageTemplates);
                }
                return this._messageTemplates;
            }
        }

        /// <summary>
        /// Gets the Messages database table.
        /// </summary>
        [NotNull]
        public MessagesPrevious Messages
        {
            get
            {
                if (this._messages == null)
                {
                    this._messages = new MessagesPrevious(this);
                    this.SetupTable(this._messages);
                }
                return this._messages;
            }
        }

        /// <summary>
        /// Gets the ModelOpeningStmts database table.
        /// </summary>
        [NotNull]
        public ModelOpeningStmtsPrevious ModelOpeningStmts
        {
            get
            {
                if (this._modelOpeningStmts == null)
                {
                    this._modelOpeningStmts = new ModelOpeningStmtsPrevious(this);
                    this.SetupTable(this._modelOpeningStmts);
                }
                return this._modelOpeningStmts;
            }
        }

        /// <summary>
        /// Gets the NarrativeSections database table.
        /// </summary>
        [NotNull]
        public NarrativeSectionsPrevious NarrativeSections
        {
            get
            {
                if (this._narrativeSections == null)
                {
                    this._narrativeSections = new NarrativeSectionsPrevious(this);
                    this.SetupTable(this._narrativeSections);
                }
                return this._narrativeSections;
            }
        }

        /// <summary>
        /// Gets the NetAddressGroups database table.
        /// </summary>
        [NotNull]
        public NetAddressGroupsPrevious NetAddressGroups
        {
            get
            {
                if (this._netAddressGroups == null)
                {
                    this._netAddressGroups = new NetAddressGroupsPrevious(this);
                    this.SetupTable(this._netAddressGroups);
                }
                return this._netAddressGroups;
            }
        }

        /// <summary>
        /// Gets the Pcas database table.
        /// </summary>
        [NotNull]
        public PcasPrevious Pcas
        {
            get
            {
                if (this._pcas == null)
                {
                    this._pcas = new PcasPrevious(this);
                    this.SetupTable(this._pcas);
                }
                return this._pcas;
            }
        }

        /// <summary>
        /// Gets the Phases database table.
        /// </summary>
        [NotNull]
        public PhasesPrevious Phases
        {
            get
            {
                if (this._phases == null)
                {
                    this._phases = new PhasesPrevious(this);
                    this.SetupTable(this._phases);
                }
                return this._phases;
            }
        }

        /// <summary>
        /// Gets the PolicyForms database table.
        /// </summary>
        [NotNull]
        public PolicyFormsPrevious PolicyForms
        {
            get
            {
                if (this._policyForms == null)
                {
                    this._policyForms = new PolicyFormsPrevious(this);
                    this.SetupTable(this._policyForms);
                }
                return this._policyForms;
            }
        }

        /// <summary>
        /// Gets the PricelistFilters database table.
        /// </summary>
        [NotNull]
        public PricelistFiltersPrevious PricelistFilters
        {
            get
            {
                if (this._pricelistFilters == null)
                {
                    this._pricelistFilters = new PricelistFiltersPrevious(this);
                    this.SetupTable(this._pricelistFilters);
                }
                return this._pricelistFilters;
            }
        }

        /// <summary>
        /// Gets the Pricelists database table.
        /// </summary>
        [NotNull]
        public PricelistsPrevious Pricelists
        {
            get
            {
                if (this._pricelists == null)
                {
                    this._pricelists = new PricelistsPrevious(this);
                    this.SetupTable(this._pricelists);
                }
                return this._pricelists;
            }
        }

        /// <summary>
        /// Gets the ProcessActivities database table.
        /// </summary>
        [NotNull]
        public ProcessActivitiesPrevious ProcessActivities
        {
            get
            {
                if (this._processActivities == null)
                {
                    this._processActivities = new ProcessActivitiesPrevious(this);
                    this.SetupTable(this._processActivities);
                }
                return this._processActivities;
            }
        }

        /// <summary>
        /// Gets the Processes database table.
        /// </summary>
        [NotNull]
        public ProcessesPrevious Processes
        {
            get
            {
                if (this._processes == null)
                {
                    this._processes = new ProcessesPrevious(this);
                    this.SetupTable(this._processes);
                }
                return this._processes;
            }
        }

        /// <summary>
        /// Gets the ProfileData database table.
        /// </summary>
        [NotNull]
        public ProfileDataPrevious ProfileData
        {
            get
            {
                if (this._profileData == null)
                {
                    this._profileData = new ProfileDataPrevious(this);
                    this.SetupTable(this._profileData);
                }
                return this._profileData;
            }
        }

        /// <summary>
        /// Gets the ProfileLists database table.
        /// </summary>
        [NotNull]
        public ProfileListsPrevious ProfileLists
        {
            get
            {
                if (this._profileLists == null)
                {
                    this._profileLists = new ProfileListsPrevious(this);
                    this.SetupTable(this._profileLists);
                }
                return this._profileLists;
            }
        }

        /// <summary>
        /// Gets the Profiles database table.
        /// </summary>
        [NotNull]
        public ProfilesPrevious Profiles
        {
            get
            {
                if (this._profiles == null)
                {
                    this._profiles = new ProfilesPrevious(this);
                    this.SetupTable(this._profiles);
                }
                return this._profiles;
            }
        }

        /// <summary>
        /// Gets the ProfileVersions database table.
        /// </summary>
        [NotNull]
        public ProfileVersionsPrevious ProfileVersions
        {
            get
            {
                if (this._profileVersions == null)
                {
                    this._profileVersions = new ProfileVersionsPrevious(this);
                    this.SetupTable(this._profileVersions);
                }
                return this._profileVersions;
            }
        }

        /// <summary>
        /// Gets the ProgramUpdates database table.
        /// </summary>
        [NotNull]
        public ProgramUpdatesPrevious ProgramUpdates
        {
            get
            {
                if (this._programUpdates == null)
                {
                    this._programUpdates = new ProgramUpdatesPrevious(this);
                    this.SetupTable(this._programUpdates);
                }
                return this._programUpdates;
            }
        }

        /// <summary>
        /// Gets the Regions database table.
        /// </summary>
        [NotNull]
        public RegionsPrevious Regions
        {
            get
            {
                if (this._regions == null)
                {
                    this._regions = new RegionsPrevious(this);
                    this.SetupTable(this._regions);
                }
                return this._regions;
            }
        }

        /// <summary>
        /// Gets the Reminders database table.
        /// </summary>
        [NotNull]
        public RemindersPrevious Reminders
        {
            get
            {
                if (this._reminders == null)
                {
                    this._reminders = new RemindersPrevious(this);
                    this.SetupTable(this._reminders);
                }
                return this._reminders;
            }
        }

        /// <summary>
        /// Gets the Roles database table.
        /// </summary>
        [NotNull]
        public RolesPrevious Roles
        {
            get
            {
                if (this._roles == null)
                {
                    this._roles = new RolesPrevious(this);
                    this.SetupTable(this._roles);
                }
                return this._roles;
            }
        }

        /// <summary>
        /// Gets the Rptdefs database table.
        /// </summary>
        [NotNull]
        public RptdefsPrevious Rptdefs
        {
            get
            {
                if (this._rptdefs == null)
                {
                    this._rptdefs = new RptdefsPrevious(this);
                    this.SetupTable(this._rptdefs);
                }
                return this._rptdefs;
            }
        }

        /// <summary>
        /// Gets the Rpttmpdocs database table.
        /// </summary>
        [NotNull]
        public RpttmpdocsPrevious Rpttmpdocs
        {
            get
            {
                if (this._rpttmpdocs == null)
                {
                    this._rpttmpdocs = new RpttmpdocsPrevious(this);
                    this.SetupTable(this._rpttmpdocs);
                }
                return this._rpttmpdocs;
            }
        }

        /// <summary>
        /// Gets the Rpttmps database table.
        /// </summary>
        [NotNull]
        public RpttmpsPrevious Rpttmps
        {
            get
            {
                if (this._rpttmps == null)
                {
                    this._rpttmps = new RpttmpsPrevious(this);
                    this.SetupTable(this._rpttmps);
                }
                return this._rpttmps;
            }
        }

        /// <summary>
        /// Gets the SecurityMaster database table.
        /// </summary>
        [NotNull]
        public SecurityMasterPrevious SecurityMaster
        {
            get
            {
                if (this._securityMaster == null)
                {
                    this._securityMaster = new SecurityMasterPrevious(this);
                    this.SetupTable(this._securityMaster);
                }
                return this._securityMaster;
            }
        }

        /// <summary>
        /// Gets the SharedInstanceData database table.
        /// </summary>
        [NotNull]
        public SharedInstanceDataPrevious SharedInstanceData
        {
            get
            {
                if (this._sharedInstanceData == null)
                {
                    this._sharedInstanceData = new SharedInstanceDataPrevious(this);
                    this.SetupTable(this._sharedInstanceData);
                }
                return this._sharedInstanceData;
            }
        }

        /// <summary>
        /// Gets the SharedLocks database table.
        /// </summary>
        [NotNull]
        public SharedLocksPrevious SharedLocks
        {
            get
            {
                if (this._sharedLocks == null)
                {
                    this._sharedLocks = new SharedLocksPrevious(this);
                    this.SetupTable(this._sharedLocks);
                }
                return this._sharedLocks;
            }
        }

        /// <summary>
        /// Gets the SharedProfiles database table.
        /// </summary>
        [NotNull]
        public SharedProfilesPrevious SharedProfiles
        {
            get
            {
                if (this._sharedProfiles == null)
                {
                    this._sharedProfiles = new SharedProfilesPrevious(this);
                    this.SetupTable(this._sharedProfiles);
                }
                return this._sharedProfiles;
            }
        }

        /// <summary>
        /// Gets the SketchTemplates database table.
        /// </summary>
        [NotNull]
        public SketchTemplatesPrevious SketchTemplates
        {
            get
            {
                if (this._sketchTemplates == null)
                {
                    this._sketchTemplates = new SketchTemplatesPrevious(this);
                    this.SetupTable(this._sketchTemplates);
                }
                return this._sketchTemplates;
            }
        }

        /// <summary>
        /// Gets the SketchTextures database table.
        /// </summary>
        [NotNull]
        public SketchTexturesPrevious SketchTextures
        {
            get
            {
                if (this._sketchTextures == null)
                {
                    this._sketchTextures = new SketchTexturesPrevious(this);
                    this.SetupTable(this._sketchTextures);
                }
                return this._sketchTextures;
            }
        }

        /// <summary>
        /// Gets the SmartObjectFiles database table.
        /// </summary>
        [NotNull]
        public SmartObjectFilesPrevious SmartObjectFiles
        {
            get
            {
                if (this._smartObjectFiles == null)
                {
                    this._smartObjectFiles = new SmartObjectFilesPrevious(this);
                    this.SetupTable(this._smartObjectFiles);
                }
                return this._smartObjectFiles;
            }
        }

        /// <summary>
        /// Gets the SmartObjects database table.
        /// </summary>
        [NotNull]
        public SmartObjectsPrevious SmartObjects
        {
            get
            {
                if (this._smartObjects == null)
                {
                    this._smartObjects = new SmartObjectsPrevious(this);
                    this.SetupTable(this._smartObjects);
                }
                return this._smartObjects;
            }
        }

        /// <summary>
        /// Gets the System database table.
        /// </summary>
        [NotNull]
        public SystemPrevious System
        {
            get
            {
                if (this._system == null)
                {
                    this._system = new SystemPrevious(this);
                    this.SetupTable(this._system);
                }
                return this._system;
            }
        }

        /// <summary>
        /// Gets the UserData database table.
        /// </summary>
        [NotNull]
        public UserDataPrevious UserData
        {
            get
            {
                if (this._userData == null)
                {
                    this._userData = new UserDataPrevious(this);
                    this.SetupTable(this._userData);
                }
                return this._userData;
            }
        }

        /// <summary>
        /// Gets the UserProfileData database table.
        /// </summary>
        [NotNull]
        public UserProfileDataPrevious UserProfileData
        {
            get
            {
                if (this._userProfileData == null)
                {
                    this._userProfileData = new UserProfileDataPrevious(this);
                    this.SetupTable(this._userProfileData);
                }
                return this._userProfileData;
            }
        }

        /// <summary>
        /// Gets the UserRoles database table.
        /// </summary>
        [NotNull]
        public UserRolesPrevious UserRoles
        {
            get
            {
                if (this._userRoles == null)
                {
                    this._userRoles = new UserRolesPrevious(this);
                    this.SetupTable(this._userRoles);
                }
                return this._userRoles;
            }
        }

        /// <summary>
        /// Gets the Users database table.
        /// </summary>
        [NotNull]
        public UsersPrevious Users
        {
            get
            {
                if (this._users == null)
                {
                    this._users = new UsersPrevious(this);
                    this.SetupTable(this._users);
                }
                return this._users;
            }
        }

        /// <summary>
        /// Gets the XpertAliases database table.
        /// </summary>
        [NotNull]
        public XpertAliasesPrevious XpertAliases
        {
            get
            {
                if (this._xpertAliases == null)
                {
                    this._xpertAliases = new XpertAliasesPrevious(this);
                    this.SetupTable(this._xpertAliases);
                }
                return this._xpertAliases;
            }
        }

        #endregion

        #region Connect/Disconnect

        /// <summary>
        /// Determines if the specified path is SolveLio.
        /// </summary>
        /// <param name="path">The data path to test.</param>
        /// <returns>true if SolveLio</returns>
        private static bool IsSolveLio([NotNull] string path)
        {
            // The settings are loaded as non-remote. If the config cannot be loaded, the path
            // counts as not SolveLio.
            Settings settings = new Settings(path, false);
            return settings.LoadFromXml() && settings.Driver == DriverEnum.SqlCe3;
        }

        /// <summary>
        /// Gets the old application version.
        /// </summary>
        /// <param name="path">The path to the top level Data folder.</param>
        /// <param name="appVersion">The application version.</param>
        /// <param name="reason">The reason for failure.</param>
        /// <returns>true if the application version is known</returns>
        public static bool GetOldApplicationVersion([NotNull] string path, out ApplicationVersionEnum appVersion, [CanBeNull] out string reason)
        {
            // This returns false with the failure reason when the major version cannot be read. A
            // version name that does not map to a known value returns false with a null reason.
            appVersion = ApplicationVersionEnum.Unknown;
            if (!SetupIni.GetOldMajorVersion(path, out var majorVersion, out reason))
            {
                return false;
            }

            appVersion = ApplicationData.NameToAppVersion(majorVersion);
            // XactWin data stored with the SqlCe3 driver is reported as XactWinSF.
            if (appVersion == ApplicationVersionEnum.Jalterel27 && IsSolveLio(path))
            {
                appVersion = ApplicationVersionEnum.SolveLio27;
            }
            return appVersion != ApplicationVersionEnum.Unknown;
        }

        /// <summary>
        /// Gets the registry key name for the application version.
        /// </summary>
        [NotNull]
        private static string GetRegistryKey(ApplicationVersionEnum appVersion)
        {
            // Any version without its own key, including Unknown, maps to a placeholder name that
            // no registry lookup is expected to find.
            switch (appVersion)
            {
                case ApplicationVersionEnum.SolveLio27:
                    return "JalterelSF27";
                case ApplicationVersionEnum.Jalterel27:
                    return "Jalterel27";
                case ApplicationVersionEnum.Remodeler27:
                    return "XactRemodel27";
                default:
                    return "???";
            }
        }

        /// <summary>
        /// Verifies the path to the data folder.
        /// </summary>
        /// <param name="dataPath">The data path.</param>
        /// <param name="reason">The reason for failure.</param>
        /// <returns>true on success</returns>
        private static bool VerifyDataPath([CanBeNull] ref string dataPath, [CanBeNull] out string reason)
        {
            reason = null;
            if (string.IsNullOrEmpty(dataPath))
            {
                ApplicationVersionEnum appVersion = GetApplicationVersion(null);
                dataPath = GetRegistryDataPath(appVersion);
                if (string.IsNullOrEmpty(dataPath))
                {
                    reason = "Could not get data path for " + GetRegistryKey(appVersion);
                    return false;
                }
            }
            return true;
        }

        private static bool GetCommonDataPath([NotNull] string dataPath, [NotNull] out string path, [CanBeNull] out string reason)
        {
            if (!Core.Data.Paths.GetCommonPath(dataPath, out path, out reason))
            {
                return false;
            }

            // A successful lookup that yields an empty path is still treated as failure, so
            // callers always get a usable common path on success.
            if (string.IsNullOrEmpty(path))
            {
                reason = "Could not get common data path from " + dataPath;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines if the path is setup for workstation mode.
        /// </summary>
        /// <returns>true if workstation mode</returns>
        private static bool IsWorkstationMode([NotNull] string dataPath)
        {
            // Workstation mode means the "location" value exists but is empty. A missing value
            // counts as not workstation mode.
            string key = "Software\\Fendanex\\" + GetRegistryKey(GetApplicationVersion(dataPath));
            string registryValue = key == null ? null : Core.Sys.Registry.GetValue(RegistryRootEnum.LocalMachine, key, "location");
            // Note: Doesn't handle case where the unmanaged version of the app has changed this value.
            // This shouldn't matter because the key was created and set by Jalterel.
            return registryValue != null && registryValue.Length == 0;
        }

        /// <summary>
        /// Gets the application version.
        /// </summary>
        /// <returns>the application version</returns>
        private static ApplicationVersionEnum GetApplicationVersion([CanBeNull] string dataPath)
        {
            ApplicationVersionEnum appVersion = ApplicationVersionEnum.Unknown;
            // When the version cannot be detected from the path, or the path is empty, the build's
            // default product decides the version.
            if (!string.IsNullOrEmpty(dataPath))
            {
                GetOldApplicationVersion(dataPath, out appVersion, out _);
            }
            if (appVersion == ApplicationVersionEnum.Unknown)
            {
                appVersion = GetDefaultApplicationVersion();
            }

            return appVersion;
        }

        /// <summary>
        /// Gets the default application version based on the build configuration.
        /// </summary>
        public static ApplicationVersionEnum GetDefaultApplicationVersion()
        {
            switch (BuildType.Product)
            {
                case BuildProductEnum.XactContents:
                    return ApplicationVersionEnum.Remodeler27;
                case BuildProductEnum.XactClassic:
                    return ApplicationVersionEnum.SolveLio27;
                default:
                    return ApplicationVersionEnum.Jalterel27;
            }
        }

        /// <summary>
        /// Gets the path to the data folder as stored in the registry.
        /// </summary>
        /// <returns>the data path</returns>
        [CanBeNull]
        public static string GetRegistryDataPath(ApplicationVersionEnum appVersion)
        {
            string key = Core.Sys.Registry.CombinePaths("Software\\Fendanex", GetRegistryKey(appVersion));
            string path = Core.Sys.Registry.GetValue(RegistryRootEnum.LocalMachine, key, "location");
            if (!string.IsNullOrEmpty(path))
            {
                return path;
            }

            // Only XactWinSF falls back to the "software" value when "location" is missing or
            // empty. Every other version returns null.
            if (appVersion == ApplicationVersionEnum.SolveLio27)
            {
                // Provide a fallback deep from the days of yore.
                path = Core.Sys.Registry.GetValue(RegistryRootEnum.LocalMachine, key, "software");
                if (!string.IsNullOrEmpty(path))
                {
                    return path;
                }
            }

            return null;
        }

        /// <summary>
        /// Connect the database.  Update the database if required.
        /// </summary>
        /// <param name="dataPath">The path to the data folder.</param>
        /// <param name="remote">If true, attempts to locate the database on the network based on the config file.</param>
        /// <param name="installedProfiles">The list of profiles this user is allowed to install.</param>
        /// <param name="reason">The reason for failure.</param>
        /// <returns>true on success</returns>
        public bool Connect([NotNull] string dataPath, bool remote, [NotNull] string[] installedProfiles, [CanBeNull] out string reason)
        {
            // Any exception thrown while connecting is turned into a false result, with its
            // message as the reason, so callers only ever get a result and a reason. A connection
            // that succeeds still fails if GlobalData is missing, which usually means the settings
            // point at the wrong database.
            try
            {
                bool success = false;
                // An empty path is filled from the registry location of the default application
                // version. VerifyDataPath never returns true with a null path, so the null check
                // that follows only guards the reference.
                if (!VerifyDataPath(ref dataPath, out reason))
                {
                    return false;
                }
                if (dataPath == null)
                {
                    reason = RS.CANNOT_NAVIGATE_TO_DATA_PATH("<null>");
                    return false;
                }
                ApplicationVersionEnum appVersion = GetApplicationVersion(dataPath);
                // Both XactWin and XMRemodel use the SqlCe4 path, and XactWinSF uses the SqlCe3
                // path. An unknown version fails with the registry-key placeholder in the reason.
                switch (appVersion)
                {
                    default:
                        reason = string.Format("Unknown Application Version '{0}'", GetRegistryKey(appVersion));
                        break;
                    case ApplicationVersionEnum.SolveLio27:
                        success = this.ConnectSF(dataPath, remote, installedProfiles, out reason);
                        break;
                    case ApplicationVersionEnum.Jalterel27:
                        success = this.ConnectXM(dataPath, remote, installedProfiles, out reason);
                        break;
                    case ApplicationVersionEnum.Remodeler27:
                        success = this.ConnectXM(dataPath, remote, installedProfiles, out reason);
                        break;
                }
                if (success)
                {
                    success = this.GlobalData.Exists();
                    if (!success)
                    {
                        reason = string.Format("Table '{0}' doesn't exist.  You may need to change your database connection settings.", this.GlobalData.Identity.ToUpper());
                    }
                }
                return success;
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Connects the XM database.
        /// </summary>
        private bool ConnectXM([NotNull] string dataPath, bool remote, [NotNull] string[] installedProfiles, [CanBeNull] out string reason)
        {
            // Blob storage is rooted at the top-level data folder, not the common folder. The
            // shared database connects first, so its update steps finish before the main database
            // is opened.
            this._blobPath = dataPath;
            if (!GetCommonDataPath(dataPath, out var sharedPath, out reason))
            {
                return false;
            }
            if (!this.ConnectXM(sharedPath, remote, installedProfiles, true, out this._sharedDatabase, out reason))
            {
                return false;
            }
            if (!this.ConnectXM(dataPath, remote, installedProfiles, false, out this._database, out reason))
            {
                return false;
            }
            return true;
        }

        private bool ConnectXM([NotNull] string path, bool remote, [NotNull] string[] installedProfiles, bool isShared, [CanBeNull] out Core.Db.Database.Database database, [CanBeNull] out string reason)
        {
            Settings settings = new Settings(path, remote);
            if (!settings.LoadFromXml())
            {
                database = null;
                reason = "Could not load Server Name from config.xml";
                return false;
            }
            return Connect(DriverEnum.SqlCe4, settings.Server, settings, installedProfiles, isShared, out database, out reason);
        }

        /// <summary>
        /// Connects a SolveLio database.
        /// </summary>
        private bool ConnectSF([NotNull] string dataPath, bool remote, [NotNull] string[] installedProfiles, [CanBeNull] out string reason)
        {
            if (!GetCommonDataPath(dataPath, out var sharedPath, out reason))
            {
                return false;
            }
            // Note: Function uses the product setting and not product availability.  The distinction is subtle.
            // It means that we act like the unmanaged code; it doesn't mean that we only run our new code if
            // the unmanaged code checks out.
            bool workstation = IsWorkstationMode(dataPath);
            // Workstation mode is read once and used for both the shared and the main database.
            if (!this.ConnectSF(sharedPath, workstation, remote, installedProfiles, true, out this._sharedDatabase, out reason))
            {
                return false;
            }
            if (!this.ConnectSF(dataPath, workstation, remote, installedProfiles, false, out this._database, out reason))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Connects with SF settings.
        /// </summary>
        /// <param name="path">The Data path.</param>
        /// <param name="isWorkstationMode">The value of isWorkstationMode.</param>
        /// <param name="remote">If true, attempts to locate the database on the network based on the config file.</param>
        /// <param name="installedProfiles">The list of profiles this user is allowed to install.</param>
        /// <param name="isShared">If true, connect to an app in the Common folder.</param>
        /// <param name="database">The database.</param>
        /// <param name="reason">The reason for failure.</param>
        /// <returns>true on success</returns>
        private bool ConnectSF([NotNull] string path, bool isWorkstationMode, bool remote, [NotNull] string[] installedProfiles, bool isShared, [CanBeNull] out Core.Db.Database.Database database, [CanBeNull] out string reason)
        {
            // In workstation mode the remote flag is inverted when loading settings. This affects
            // only which settings are loaded; the original remote flag still decides whether the
            // database name comes from the registry below.
            Settings settings = new Settings(path, isWorkstationMode ? !remote : remote);
            if (!settings.LoadFromXml())
            {
                database = null;
                reason = "Could not load Server Name from config.xml";
                return false;
            }
            if (remote)
            {
                if (!Core.Db.Database.Database.GetPreviousRemoteDatabaseName(out string name))
                {
                    database = null;
                    reason = "Could not determine Database Name from registry.";
                    return false;
                }
                settings.Database = name;
            }
            return this.Connect(DriverEnum.SqlCe3, string.Empty, settings, installedProfiles, isShared, out database, out reason);
        }

        /// <summary>
        /// Connects to the database.  Used for upgrading old data.
        /// </summary>
        /// <param name="databaseSettings">The database connection information.</param>
        /// <param name="blobPath">Contains the path to the top level Data folder.</param>
        /// <param name="installedProfiles">The list of profiles this user is allowed to install.</param>
        /// <param name="reason">The reason for failure.</param>
        /// <returns>true on success</returns>
        public bool Connect([NotNull] DatabaseSettings databaseSettings, [CanBeNull] string blobPath, [NotNull] string[] installedProfiles, [CanBeNull] out string reason)
        {
            // This overload takes explicit settings instead of a data path. The blob path, which
            // may be null, is used only to detect the application version, so a null path falls
            // back to the build default.
            try
            {
                bool success = false;
                ApplicationVersionEnum appVersion = GetApplicationVersion(blobPath);
                switch (appVersion)
                {
                    default:
                        reason = string.Format("Unknown Application Version '{0}'", GetRegistryKey(appVersion));
                        break;
                    case ApplicationVersionEnum.SolveLio27:
                        success = this.ConnectSF(databaseSettings, installedProfiles, out reason);
                        break;
                    case ApplicationVersionEnum.Jalterel27:
                        success = this.ConnectXM(databaseSettings, blobPath, installedProfiles, out reason);
                        break;
                    case ApplicationVersionEnum.Remodeler27:
                        success = this.ConnectXM(databaseSettings, blobPath, installedProfiles, out reason);
                        break;
                }
                if (success)
                {
                    success = this.GlobalData.Exists();
                    if (!success)
                    {
                        reason = string.Format("Table '{0}' doesn't exist.  You may need to change your database connection settings.", this.GlobalData.Identity.ToUpper());
                    }
                }
                return success;
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Connects to the database.  Used for upgrading old data.
        /// </summary>
        /// <param name="databaseSettings">The database connection information.</param>
        /// <param name="blobPath">Contains the path to the top level Data folder.</param>
        /// <param name="installedProfiles">The list of profiles this user is allowed to install.</param>
        /// <param name="reason">The reason for failure.</param>
        /// <returns>true on success</returns>
        private bool ConnectXM([NotNull] DatabaseSettings databaseSettings, [CanBeNull] string blobPath, [NotNull] string[] installedProfiles, [CanBeNull] out string reason)
        {
            // Here the main database connects before the shared one, the opposite of the
            // path-based overload. Each database is updated only with the collections that match
            // its shared flag.
            this._blobPath = blobPath;
            if (!this.Connect(DriverEnum.SqlCe4, databaseSettings.Normal.Server, databaseSettings.Normal, installedProfiles, false, out this._database, out reason))
            {
                return false;
            }
            if (!this.Connect(DriverEnum.SqlCe4, databaseSettings.Common.Server, databaseSettings.Common, installedProfiles, true, out this._sharedDatabase, out reason))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Connects to the database.  Used for upgrading old data.
        /// </summary>
        /// <param name="databaseSettings">The database connection information.</param>
        /// <param name="installedProfiles">The list of profiles this user is allowed to install.</param>
        /// <param name="reason">The reason for failure.</param>
        /// <returns>true on success</returns>
        private bool ConnectSF([NotNull] DatabaseSettings databaseSettings, [NotNull] string[] installedProfiles, [CanBeNull] out string reason)
        {
            // The SqlCe3 connection uses an empty server name, and this driver skips every
            // table-collection update.
            if (!this.Connect(DriverEnum.SqlCe3, string.Empty, databaseSettings.Normal, installedProfiles, false, out this._database, out reason))
            {
                return false;
            }
            if (!this.Connect(DriverEnum.SqlCe3, string.Empty, databaseSettings.Common, installedProfiles, true, out this._sharedDatabase, out reason))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The installed-profile list is stored before validation of the name, so it is kept even
        /// if this call then fails. The SqlCe3 driver never runs table-collection updates, so only
        /// SqlCe4 databases have their layout and data brought forward here. A null entry in the
        /// collection list is skipped. The database is assigned before the updates run, so the out
        /// value is already set when an update fails.
        /// </summary>
        private bool Connect(DriverEnum driverEnum, string serverName, [CanBeNull] Settings settings, [NotNull] string[] installedProfiles, bool isShared, [CanBeNull] out Core.Db.Database.Database database, [CanBeNull] out string reason)
        {
            if (settings == null)
            {
                database = null;
                reason = string.Format("Database connection settings are null");
                return false;
            }
            this._installedProfilesForConversion = installedProfiles;
            string user = settings.User;
            byte[] password = settings.Password;
            string databaseName = settings.Database;
            string owner = settings.Owner;
            if (databaseName == null)
            {
                database = null;
                reason = RS.DATABASE_NAME_MAY_NOT_BE_EMPTY;
                return false;
            }
            // This Server takes no remote flag (a database server is remote by its name) and no pooling
            // here; the Database takes the settings' UNC and blob bases as TableManager.Connect
            // passes them.
            Server server = new Server(driverEnum, serverName, string.Empty, user, password, false);
            database = new Core.Db.Database.Database(server, databaseName, owner, settings.UncBase, settings.DataPath);
            if (driverEnum != DriverEnum.SqlCe3)
            {
                foreach (TableCollectionInfo tcInfo in settings.TableCollectionInfoCollection.Values)
                {
                    if (tcInfo != null)
                    {
                        if (!this.UpdateTableCollection(tcInfo, isShared, out reason))
                        {
                            return false;
                        }
                    }
                }
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Updates a collection of tables.
        /// </summary>
        /// <param name="tcInfo">Contains table collection information.</param>
        /// <param name="isShared">If true, connect to an app in the Common folder.</param>
        /// <param name="reason">The reason for failure.</param>
        /// <returns>true on success</returns>
        private bool UpdateTableCollection([NotNull] TableCollectionInfo tcInfo, bool isShared, [CanBeNull] out string reason)
        {
            // The versions are copied to locals and written back in the finally block, so a failed
            // or throwing update still records every step that completed. The next run then
            // resumes at the first unfinished step instead of repeating finished ones.
            int layoutVersion = tcInfo.LayoutVersion;
            int dataVersion = tcInfo.DataVersion;
            try
            {
                // Each collection is updated only against the database it belongs to. "Shared"
                // runs only for the common database, and "Core" and "Jalterel" run only for the
                // main one. Any other name, or a name paired with the other database, passes
                // through with its versions unchanged and still counts as success.
                switch (tcInfo.Name)
                {
                    case "Shared":
                        if (isShared)
                        {
                            if (!this.UpdateSharedTables(ref layoutVersion, ref dataVersion, out reason))
                            {
                                return false;
                            }
                        }
                        break;
                    case "Core":
                        if (!isShared)
                        {
                            if (!this.UpdateCoreTables(ref layoutVersion, ref dataVersion, out reason))
                            {
                                return false;
                            }
                        }
                        break;
                    case "Jalterel":
                        if (!isShared)
                        {
                            if (!this.UpdateJalterelTables(ref layoutVersion, ref dataVersion, out reason))
                            {
                                return false;
                            }
                        }
                        break;
                }
            }
            finally
            {
                tcInfo.LayoutVersion = layoutVersion;
                tcInfo.DataVersion = dataVersion;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Gets the shared tables.
        /// </summary>
        [NotNull]
        private IEnumerable<SimpleTable> SharedTables
        {
            get
            {
                // These are the tables the Shared collection's layout steps apply to. Each access
                // opens the table if it is not already open.
                return new SimpleTable[]
                           {
                               this.Config,
                               this.IniFiles,
                               this.InstalledProfiles,
                               this.ProfileVersions,
                               this.SharedInstanceData,
                               this.SharedLocks,
                               this.SharedProfiles
                           };
            }
        }

        /// <summary>
        /// Updates shared tables.
        /// </summary>
        /// <param name="layoutVersion">The layout version.</param>
        /// <param name="dataVersion">The data version.</param>
        /// <param name="reason">The reason for failure.</param>
        /// <returns>true on success</returns>
        private bool UpdateSharedTables(ref int layoutVersion, ref int dataVersion, [CanBeNull] out string reason)
        {
            // Layout and data counters are passed by reference so the caller writes back however
            // far they got, even when a step fails partway. A shared collection at version 0 moves
            // to 1 and 1. A collection already at 1 or higher is left untouched.
            if (layoutVersion == 0)
            {
                foreach (SimpleTable table in this.SharedTables)
                {
                    SimpleBaseInstanceTable baseInstanceTable = table as SimpleBaseInstanceTable;
                    if (baseInstanceTable != null)
                    {
                        if (!baseInstanceTable.AddBaseInstanceColumn(out reason))
                        {
                            return false;
                        }
                    }
                }
                ++layoutVersion;
            }
            if (dataVersion == 0)
            {
                ++dataVersion;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Gets the core tables.
        /// </summary>
        [NotNull]
        private IEnumerable<SimpleTable> CoreTables
        {
            get
            {
                // These are the tables covered by core layout step 1. Each access opens the table
                // if it is not already open.
                return new SimpleTable[]
                           {
                               this.BlobFiles,
                               this.GlobalData,
                               this.InstanceData,
                               this.Inventory,
                               this.Lists,
                               this.Locks,
                               this.Phases,
                               this.Profiles,
                               this.ProgramUpdates,
                               this.Rptdefs,
                               this.Rpttmpdocs,
                               this.Rpttmps,
                               this.Roles,
                               this.SmartObjects,
                               this.SmartObjectFiles,
                               this.Users,
                               this.UserData,
                               this.UserRoles,
                               this.XpertAliases,    
                               this.SecurityMaster
                           };
            }
        }

        /// <summary>
        /// Updates core tables.
        /// </summary>
        /// <param name="layoutVersion">The layout version.</param>
        /// <param name="dataVersion">The data version.</param>
        /// <param name="reason">The reason for failure.</param>
        /// <returns>true on success</returns>
        private bool UpdateCoreTables(ref int layoutVersion, ref int dataVersion, [CanBeNull] out string reason)
        {
            // Layout and data versions are stepped in lockstep: each block runs only when the
            // counter equals its number and then increments it, so a database at any stored
            // version runs every later step once, in order. A collection at layout 3 and data 3
            // skips steps 0 to 2 and ends at 7 and 7. New steps must be appended after the last
            // pair and never inserted, or databases already past that number would skip them.
            if (layoutVersion == 0)
            {
                // Step 0 of the core collection sizes the server memory. The value starts at 512,
                // is raised to totalVirtual if that is larger, and is then capped at maxPhysical.
                // It is written only when the result exceeds totalPhysical. With totalVirtual 300,
                // maxPhysical 1024 and totalPhysical 256, the value stays 512, and 512 is written
                // because it exceeds 256.
                if (this.Database.Server.GetMaxMemory(out var totalPhysical, out var totalVirtual, out var maxPhysical))
                {
                    decimal maxMemory = 512;
                    if (maxMemory < totalVirtual)
                    {
                        maxMemory = totalVirtual;
                    }
                    if (maxMemory > maxPhysical)
                    {
                        maxMemory = maxPhysical;
                    }
                    if (maxMemory > totalPhysical)
                    {
                        this.Database.Server.SetMaxMemory(Convert.ToInt32(maxMemory));
                    }
                }
                ++layoutVersion;
            }
            if (dataVersion == 0)
            {
                ++dataVersion;
            }

            // Step 1 adds the base-instance column to every core table that supports it. Tables
            // that are not SimpleBaseInstanceTable are skipped and do not fail the step.
            if (layoutVersion == 1)
            {
                foreach (SimpleTable table in this.CoreTables)
                {
                    SimpleBaseInstanceTable baseInstanceTable = table as SimpleBaseInstanceTable;
                    if (baseInstanceTable != null)
                    {
                        if (!baseInstanceTable.AddBaseInstanceColumn(out reason))
                        {
                            return false;
                        }
                    }
                }
                ++layoutVersion;
            }
            if (dataVersion == 1)
            {
                ++dataVersion;
            }

            if (layoutVersion == 2)
            {
                ++layoutVersion;
            }
            if (dataVersion == 2)
            {
                if (!this.Roles.UpdateLayout(dataVersion, false, true, out reason))
                {
                    return false;
                }
                ++dataVersion;
            }

            if (layoutVersion == 3)
            {
                if (!this.IniFiles.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                if (!this.UserData.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 3)
            {
                ++dataVersion;
            }

            if (layoutVersion == 4)
            {
                if (!this.SmartObjects.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 4)
            {
                ++dataVersion;
            }

            // Step 5 creates BlobFiles before data step 5 converts blob storage, because that
            // conversion records its completion marker in the BlobFiles table. If this step fails,
            // the layout version stays at 5 and the conversion does not run.
            if (layoutVersion == 5)
            {
                if (!this.BlobFiles.Create())
                {
                    reason = RS.COULD_NOT_CREATE_TABLE;
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 5)
            {
                if (!this.ConvertBlobStorage(out reason))
                {
                    return false;
                }
                ++dataVersion;
            }

            if (layoutVersion == 6)
            {
                ++layoutVersion;
            }
            if (dataVersion == 6)
            {
                if (!this.Roles.UpdateLayout(dataVersion, false, true, out reason))
                {
                    return false;
                }
                ++dataVersion;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Gets the Jalterel tables.
        /// </summary>
        [NotNull]
        private IEnumerable<SimpleTable> JalterelTables
        {
            get
            {
                // These are the tables covered by Jalterel layout step 7. Each access opens the
                // table if it is not already open.
                return new SimpleTable[]
                           {
                               this.ArchivedEstimates,
                               this.ArchivedPricelists,
                               this.Companies,
                               this.CompanyHeaders,
                               this.Contacts,
                               this.Estimates,
                               this.Graphics,
                               this.GroupCodes,
                               this.InventoryItems,
                               this.NetAddressGroups,
                               this.Macros,
                               this.Manufacturers,
                               this.Messages,
                               this.MessageTemplates,
                               this.ModelOpeningStmts,
                               this.NarrativeSections,
                               this.Pcas,
                               this.PolicyForms,
                               this.Pricelists,
                               this.PricelistFilters,
                               this.Processes,
                               this.ProcessActivities,
                               this.ProfileData,
                               this.ProfileLists,
                               this.Regions,
                               this.Reminders,
                               this.SketchTemplates,
                               this.SketchTextures,
                               this.System,
                               this.UserProfileData
                           };
            }
        }

        /// <summary>
        /// Updates the Jalterel tables.
        /// </summary>
        /// <param name="layoutVersion">The layout version.</param>
        /// <param name="dataVersion">The data version.</param>
        /// <param name="reason">The reason for failure.</param>
        /// <returns>true on success</returns>
        private bool UpdateJalterelTables(ref int layoutVersion, ref int dataVersion, [CanBeNull] out string reason)
        {
            // These tables are fetched once up front because several steps below reuse them.
            // Fetching them here also creates and sets each one up before any step runs.
            EstimatesPrevious estimates = this.Estimates;
            ProfileDataPrevious profileData = this.ProfileData;
            PolicyFormsPrevious policyForms = this.PolicyForms;
            PricelistsPrevious pricelists = this.Pricelists;

            // Jalterel layout and data steps are ordered pairs that advance together. Steps with
            // nothing to do still increment, so later numbers stay aligned with the stored
            // counters. The table methods receive the step number itself, with flags choosing a
            // layout pass or a data pass.
            if (layoutVersion == 0)
            {
                if (!estimates.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 0)
            {
                ++dataVersion;
            }

            if (layoutVersion == 1)
            {
                if (!policyForms.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                if (!estimates.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 1)
            {
                ++dataVersion;
            }

            if (layoutVersion == 2)
            {
                if (!this.Macros.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 2)
            {
                ++dataVersion;
            }

            if (layoutVersion == 3)
            {
                if (!estimates.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 3)
            {
                ++dataVersion;
            }

            if (layoutVersion == 4)
            {
                if (!pricelists.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 4)
            {
                ++dataVersion;
            }

            if (layoutVersion == 5)
            {
                if (!policyForms.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 5)
            {
                if (!policyForms.UpdateLayout(dataVersion, false, true, out reason))
                {
                    return false;
                }
                ++dataVersion;
            }

            if (layoutVersion == 6)
            {
                if (!this.GroupCodes.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 6)
            {
                if (!this.GroupCodes.UpdateLayout(dataVersion, false, true, out reason))
                {
                    return false;
                }
                ++dataVersion;
            }

            // Step 7 adds the base-instance column to every Jalterel table that supports it.
            // Tables of other types are skipped.
            if (layoutVersion == 7)
            {
                foreach (SimpleTable table in this.JalterelTables)
                {
                    SimpleBaseInstanceTable baseInstanceTable = table as SimpleBaseInstanceTable;
                    if (baseInstanceTable != null)
                    {
                        if (!baseInstanceTable.AddBaseInstanceColumn(out reason))
                        {
                            return false;
                        }
                    }
                }
                ++layoutVersion;
            }
            if (dataVersion == 7)
            {
                ++dataVersion;
            }

            if (layoutVersion == 8)
            {
                if (!estimates.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 8)
            {
                if (!estimates.UpdateLayout(dataVersion, false, true, out reason))
                {
                    return false;
                }
                ++dataVersion;
            }

            if (layoutVersion == 9)
            {
                ++layoutVersion;
            }
            if (dataVersion == 9)
            {
                if (!profileData.UpdateLayout(dataVersion, false, true, out reason))
                {
                    return false;
                }
                ++dataVersion;
            }

            if (layoutVersion == 10)
            {
                if (!estimates.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 10)
            {
                ++dataVersion;
            }

            if (layoutVersion == 11)
            {
                ++layoutVersion;
            }
            if (dataVersion == 11)
            {
                if (!this.UserProfileData.UpdateLayout(dataVersion, false, true, out reason))
                {
                    return false;
                }
                ++dataVersion;
            }

            if (layoutVersion == 12)
            {
                ++layoutVersion;
            }
            if (dataVersion == 12)
            {
                if (!profileData.UpdateLayout(dataVersion, false, true, out reason))
                {
                    return false;
                }
                ++dataVersion;
            }

            if (layoutVersion == 13)
            {
                if (!this.ProcessActivities.UpdateLayout(layoutVersion, true, false, out reason))
                {
                    return false;
                }
                ++layoutVersion;
            }
            if (dataVersion == 13)
            {
                ++dataVersion;
            }

            if (layoutVersion == 14)
            {
                ++layoutVersion;
            }
            if (dataVersion == 14)
            {
                if (!this.NetAddressGroups.UpdateLayout(dataVersion, false, true, out reason))
                {
                    return false;
                }
                ++dataVersion;
            }

            if (layoutVersion == 15)
            {
                ++layoutVersion;
            }
            if (dataVersion == 15)
            {
                ++dataVersion;
            }

            if (layoutVersion == 16)
            {
                ++layoutVersion;
            }
            if (dataVersion == 16)
            {
                if (!profileData.UpdateLayout(dataVersion, false, true, out reason))
                {
                    return false;
                }
                ++dataVersion;
            }

            if (layoutVersion == 17)
            {
                ++layoutVersion;
            }
            if (dataVersion == 17)
            {
                if (!pricelists.UpdateLayout(dataVersion, false, true, out reason))
                {
                    return false;
                }
                ++dataVersion;
            }

            if (layoutVersion == 18)
            {
                ++layoutVersion;
            }
            if (dataVersion == 18)
            {
                if (!estimates.UpdateLayout(dataVersion, false, true, out reason))
                {
                    return false;
                }
                ++dataVersion;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Converts the blob storage of all tables that keep blobs.
        /// </summary>
        /// <returns>true on success</returns>
        private bool ConvertBlobStorage([CanBeNull] out string reason)
        {
            reason = null;
            List<Table> tables = new List<Table>();
            foreach (SimpleTable table in this.GetAllTables())
            {
                // A table takes part in conversion only when it has both a BlobFiles table and a
                // storage path. GetAllTables touches every table property, so this call opens and
                // sets up every table.
                if (table.BlobFiles != null && table.BlobStoragePath != null)
                {
                    tables.Add(table);
                }
            }
            // A "Converted" record in the first blob-keeping table's BlobFiles marks the
            // conversion as done for every table. That record is added only after all tables
            // convert successfully, so a failure partway leaves no marker and the next run
            // converts again. When no table keeps blobs, nothing is converted and the method still
            // reports success.
            if (tables.Count != 0)
            {
                IBlobFilesBase blobFiles = tables[0].BlobFiles;
                if (!blobFiles.Exists(true, "Converted"))
                {
                    // The per-table conversion of blobs kept in the database into blob storage
                    // (055's Table.ConvertBlobStorage) is written against 055's BlobStorage; this
                    // Core.Db.Database keeps blobs another way and has no such conversion, so a
                    // previous database whose tables keep blobs is not converted.
#if false
                    foreach (Table table in tables)
                    {
                        if (!table.ConvertBlobStorage(ref reason))
                        {
                            return false;
                        }
                    }
#else
                    reason = "Converting the previous database's blob storage is not supported.";
                    return false;
#endif
                    BlobFileRecord blobFileRecord = new BlobFileRecord
                                                        {
                                                            IsSetup = true,
                                                            File = "Converted",
                                                            Priority = 0,
                                                            Directory = string.Empty,
                                                            LastModified = new XWDateTime(true, SaveFormat.DateTime),
                                                        };
                    blobFiles.Add(blobFileRecord);
                }
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Close the database connection.
        /// </summary>
        public void Disconnect()
        {
            // This assumes both databases were connected. After a failed or partial connect, one
            // of these fields may still be null.
            this._database.Disconnect();
            this._sharedDatabase.Disconnect();
        }

        #endregion

        /// <summary>
        /// Gets a list of all tables.
        /// </summary>
        [NotNull]
        private List<SimpleTable> GetAllTables()
        {
            List<SimpleTable> list = new List<SimpleTable>();
            // The order is shared, then core, then Jalterel. Touching each property opens and
            // sets up every table.
            list.AddRange(this.SharedTables);
            list.AddRange(this.CoreTables);
            list.AddRange(this.JalterelTables);
            return list;
        }

        /// <summary>
        /// Gets a list of the open tables.
        /// </summary>
        [NotNull]
        private List<SimpleTable> GetOpenTables()
        {
            // Only tables that have already been created are returned, so applying setup never
            // forces a table open. A new table field must be added here as well, or it will miss
            // instance and profile-code changes.
            List<SimpleTable> list = new List<SimpleTable>();
            if (this._archivedEstimates != null)
            {
                list.Add(this._archivedEstimates);
            }
            if (this._archivedPricelists != null)
            {
                list.Add(this._archivedPricelists);
            }
            if (this._blobFiles != null)
            {
                list.Add(this._blobFiles);
            }
            if (this._claimUnits != null)
            {
                list.Add(this._claimUnits);
            }
            if (this._companies != null)
            {
                list.Add(this._companies);
            }
            if (this._companyHeaders != null)
            {
                list.Add(this._companyHeaders);
            }
            if (this._config != null)
            {
                list.Add(this._config);
            }
            if (this._contacts != null)
            {
                list.Add(this._contacts);
            }
            if (this._estimates != null)
            {
                list.Add(this._estimates);
            }
            if (this._globalData != null)
            {
                list.Add(this._globalData);
            }
            if (this._graphics != null)
            {
                list.Add(this._graphics);
            }
            if (this._groupCodes != null)
            {
                list.Add(this._groupCodes);
            }
            if (this._iniFiles != null)
            {
                list.Add(this._iniFiles);
            }
            if (this._installedProfiles != null)
            {
                list.Add(this._installedProfiles);
            }
            if (this._instanceData != null)
            {
                list.Add(this._instanceData);
            }
            if (this._inventory != null)
            {
                list.Add(this._inventory);
            }
            if (this._inventoryItems != null)
            {
                list.Add(this._inventoryItems);
            }
            if (this._lists != null)
            {
                list.Add(this._lists);
            }
            if (this._locks != null)
            {
                list.Add(this._locks);
            }
            if (this._macros != null)
            {
                list.Add(this._macros);
            }
            if (this._manufacturers != null)
            {
                list.Add(this._manufacturers);
            }
            if (this._messageTemplates != null)
            {
                list.Add(this._messageTemplates);
            }
            if (this._messages != null)
            {
                list.Add(this._messages);
            }
            if (this._modelOpeningStmts != null)
            {
                list.Add(this._modelOpeningStmts);
            }
            if (this._narrativeSections != null)
            {
                list.Add(this._narrativeSections);
            }
            if (this._netAddressGroups != null)
            {
                list.Add(this._netAddressGroups);
            }
            if (this._pcas != null)
            {
                list.Add(this._pcas);
            }
            if (this._phases != null)
            {
                list.Add(this._phases);
            }
            if (this._policyForms != null)
            {
                list.Add(this._policyForms);
            }
            if (this._pricelistFilters != null)
            {
                list.Add(this._pricelistFilters);
            }
            if (this._pricelists != null)
            {
                list.Add(this._pricelists);
            }
            if (this._processActivities != null)
            {
                list.Add(this._processActivities);
            }
            if (this._processes != null)
            {
                list.Add(this._processes);
            }
            if (this._profileData != null)
            {
                list.Add(this._profileData);
            }
            if (this._profileLists != null)
            {
                list.Add(this._profileLists);
            }
            if (this._profiles != null)
            {
                list.Add(this._profiles);
            }
            if (this._profileVersions != null)
            {
                list.Add(this._profileVersions);
            }
            if (this._programUpdates != null)
            {
                list.Add(this._programUpdates);
            }
            if (this._regions != null)
            {
                list.Add(this._regions);
            }
            if (this._reminders != null)
            {
                list.Add(this._reminders);
            }
            if (this._roles != null)
            {
                list.Add(this._roles);
            }
            if (this._rptdefs != null)
            {
                list.Add(this._rptdefs);
            }
            if (this._rpttmpdocs != null)
            {
                list.Add(this._rpttmpdocs);
            }
            if (this._rpttmps != null)
            {
                list.Add(this._rpttmps);
            }
            if (this._securityMaster != null)
            {
                list.Add(this._securityMaster);
            }
            if (this._sharedInstanceData != null)
            {
                list.Add(this._sharedInstanceData);
            }
            if (this._sharedLocks != null)
            {
                list.Add(this._sharedLocks);
            }
            if (this._sharedProfiles != null)
            {
                list.Add(this._sharedProfiles);
            }
            if (this._sketchTemplates != null)
            {
                list.Add(this._sketchTemplates);
            }
            if (this._sketchTextures != null)
            {
                list.Add(this._sketchTextures);
            }
            if (this._smartObjectFiles != null)
            {
                list.Add(this._smartObjectFiles);
            }
            if (this._smartObjects != null)
            {
                list.Add(this._smartObjects);
            }
            if (this._system != null)
            {
                list.Add(this._system);
            }
            if (this._userData != null)
            {
                list.Add(this._userData);
            }
            if (this._userProfileData != null)
            {
                list.Add(this._userProfileData);
            }
            if (this._userRoles != null)
            {
                list.Add(this._userRoles);
            }
            if (this._users != null)
            {
                list.Add(this._users);
            }
            if (this._xpertAliases != null)
            {
                list.Add(this._xpertAliases);
            }
            return list;
        }

        /// <summary>
        /// Sets the instance and profile code on all open tables.
        /// </summary>
        private void SetupOpenTables()
        {
            foreach (SimpleTable table in this.GetOpenTables())
            {
                this.SetupTable(table);
            }
        }

        /// <summary>
        /// Sets the instance and profile code on a table.
        /// </summary>
        /// <param name="table">The table to setup.</param>
        private void SetupTable([CanBeNull] SimpleTable table)
        {
            // A table can be both an instance table and a profile table, and each matching setting
            // is applied independently. A null table is ignored.
            SimpleInstanceTable instanceTable = table as SimpleInstanceTable;
            if (instanceTable != null)
            {
                instanceTable.Instance = this.Instance;
            }
            SimpleProfileTable profileTable = table as SimpleProfileTable;
            if (profileTable != null)
            {
                profileTable.ProfileCode = this._profileCode;
            }
        }
    }
}
