/*
 * Holds the choices made in the global estimate changes dialog as a mutable record that callers
 * fill through its properties and read back elsewhere. Most settings are a pair: an option enum or
 * flag, plus a value such as an ID, string or number. The class stores each part independently and
 * never checks that the two agree. Clone returns a copy whose lists, tag collection and notes are
 * new objects, so editing those collections on the copy leaves the source's collections as they
 * were. The nested enums define the option values, and AddedNote carries one note's text and
 * internal flag.
 */
namespace Ixrerio.Busi.EDPL
{
    using System;
    using System.Collections.Generic;
    using Core.Data;
    using Core.Sys;

    /// <summary>
    /// Record the result of the global estimate changes dialog.
    /// </summary>
    public class GlobalEstChangesReturn : ICloneable
    {
        private bool _pause;
        /// <summary>
        /// Enum fields start at each enum's first member. A new instance therefore means All
        /// categories, AddTags for tags, AllItems for replace, and DoNotChange for the coverage,
        /// activity, labor minimum, job type, OP, tax, repaired-by and PWI options.
        /// </summary>
        private CategoryOption _catOption;
        private CoverageTypeOption _covTypeOption;
        private LaborMinimumTypeOption _lbMinTypeOption;
        private JobTypeOption _jobTypeOption;
        private OPOption _opOption;
        private TaxOption _taxOption;
        private RepairedByOption _repairedByOption;
        private PWIOption _PWIOption;
        /// <summary>
        /// PriceNoteOption lists DoNotChange last, so its zero default would be Price. This
        /// initializer makes an untouched instance request no price or note change.
        /// </summary>
        private PriceNoteOption _priceNoteOption = PriceNoteOption.DoNotChange;
        private string _priceNote = string.Empty;
        /// <summary>
        /// Stays null until set. Clone copies null as null and otherwise builds a new SysSortedList
        /// from this one.
        /// </summary>
        private SysSortedList<string, Ixrerio.Data.ProjDoc.CategoryDoc> _markedCats;
        /// <summary>
        /// These public fields can be read and written directly as well as through CoverageID and
        /// InstanceID. Both routes use the same storage.
        /// </summary>
        public int _covID;
        public int _instanceID;
        private int _subCovID;
        private int _lbMinRefID;
        private int _jobType;
        private TagOption _tagOption;
        /// <summary>
        /// Null means no factoring items were set, and Clone then leaves the copy's list null too.
        /// </summary>
        private List<ActFactoring> _actFactoringItems = null;
        private TagCollection _tc;
        private ActivityOption _activityOption;
        private string _activityString;
        /// <summary>
        /// The Changed flags are plain settable booleans, and nothing in this class sets them from
        /// the matching option or value. Whoever fills the record must keep each flag consistent
        /// with its setting.
        /// </summary>
        private bool _coverageChanged;
        private bool _laborMinimumChanged;
        private bool _factorChanged;
        private bool _TOPRBChanged;
        private bool _tagsChanged;
        private bool _jobTaxTypeChanged;

        public bool Pause
        {
            get { return _pause; }
            set { _pause = value; }
        }

        public CategoryOption CategoryOptionSelected
        {
            get { return _catOption; }
            set { _catOption = value; }
        }

        public CoverageTypeOption CoverageTypeOptionSelected
        {
            get { return _covTypeOption; }
            set { _covTypeOption = value; }
        }

        public int InstanceID
        {
            get { return _instanceID; }
            set { _instanceID = value; }
        }

        public LaborMinimumTypeOption LaborMinimumTypeOptionSelected
        {
            get { return _lbMinTypeOption; }
            set { _lbMinTypeOption = value; }
        }

        public JobTypeOption JobTypeOptionSelected
        {
            get { return _jobTypeOption; }
            set { _jobTypeOption = value; }
        }

        public OPOption OPOptionSelected
        {
            get { return _opOption; }
            set { _opOption = value; }
        }

        public TaxOption TaxOptionSelected
        {
            get { return _taxOption; }
            set { _taxOption = value; }
        }

        public TagOption TagOptionSelected
        {
            get { return _tagOption; }
            set { _tagOption = value; }
        }

        public TagCollection TC
        {
            get { return _tc; }
            set { _tc = value; }
        }

        public PWIOption PWIOptionSelected
        {
            get { return _PWIOption; }
            set { _PWIOption = value; }
        }

        public RepairedByOption RepairedByOptionSelected
        {
            get { return _repairedByOption; }
            set { _repairedByOption = value; }
        }

        public PriceNoteOption PriceNoteOptionSelected
        {
            get { return _priceNoteOption; }
            set { _priceNoteOption = value; }
        }

        public string PriceNote
        {
            get { return _priceNote; }
            set { _priceNote = value; }
        }

        public SysSortedList<string, Ixrerio.Data.ProjDoc.CategoryDoc> MarkedCategories
        {
            get { return _markedCats; }
            set { _markedCats = value; }
        }

        public int CoverageID
        {
            get { return _covID; }
            set { _covID = value; }
        }

        public int SubCoverageID
        {
            get { return _subCovID; }
            set { _subCovID = value; }
        }

        public int LaborMinimumRefID
        {
            get { return _lbMinRefID; }
            set { _lbMinRefID = value; }
        }

        public int JobType
        {
            get { return _jobType; }
            set { _jobType = value; }
        }

        public List<ActFactoring> ActFactoringItems
        {
            get { return _actFactoringItems; }
            set { _actFactoringItems = value; }
        }

        public ActivityOption ActivityOptionSelected
        {
            get { return _activityOption; }
            set { _activityOption = value; }
        }

        public string ActivityStringSelected
        {
            get { return _activityString; }
            set { _activityString = value; }
        }

        public bool CoverageChanged
        {
            get { return _coverageChanged; }
            set { _coverageChanged = value; }
        }

        public bool LaborMinimumChanged
        {
            get { return _laborMinimumChanged; }
            set { _laborMinimumChanged = value; }
        }

        public bool FactorChanged
        {
            get { return _factorChanged; }
            set { _factorChanged = value; }
        }

        public bool TOPRBChanged
        {
            get { return _TOPRBChanged; }
            set { _TOPRBChanged = value; }
        }

        public bool TagsChanged
        {
            get { return _tagsChanged; }
            set { _tagsChanged = value; }
        }

        public bool JobTaxTypeChanged
        {
            get { return _jobTaxTypeChanged; }
            set { _jobTaxTypeChanged = value; }
        }

        /// <summary>
        /// Starts from a shallow MemberwiseClone, which copies every value-type field and every
        /// string reference. Strings need no further copying because they are immutable. The
        /// reference-type collections are then swapped for new objects so the copy does not share
        /// them.
        /// </summary>
        public object Clone()
        {
            GlobalEstChangesReturn cloned = (GlobalEstChangesReturn)this.MemberwiseClone();

            cloned.CoverageID = CoverageID;

            // A null list stays null; otherwise the copy gets its own SysSortedList object. Adding
            // or removing categories on one instance does not change the other's list.
            cloned.MarkedCategories = MarkedCategories == null ?
                null : new SysSortedList<string, Ixrerio.Data.ProjDoc.CategoryDoc>(MarkedCategories);

            // Builds a new list with the same count and order, holding the object returned by each
            // item's Clone rather than the source's item. For example, three items give a
            // three-slot list of three clones.
            var myItems = this.ActFactoringItems;
            if (myItems != null)
            {
                var size = myItems.Count;
                var newList = new List<ActFactoring>(size);
                for (var ix = 0; ix < size; ix++)
                {
                    newList.Add((ActFactoring)myItems[ix].Clone());
                }

                cloned.ActFactoringItems = newList;
            }

            // The tag collection is rebuilt through the TagCollection constructor. A null
            // collection is left null by the shallow copy.
            var tc = this._tc;
            if (tc != null)
            {
                cloned._tc = new TagCollection(tc);
            }

            // Copies the notes into a new List. Because AddedNote is a struct, its entries are
            // copied by value. The copy's Notes is a List even if the source held some other
            // IEnumerable.
            if(_notes != null)
            {
                cloned._notes = new List<AddedNote>(_notes);
            }

            cloned.LaborMinimumRefID = LaborMinimumRefID;

            return cloned;
        }

        /// <summary>
        /// ChangeDepreciation, ChangeUse, ChangeAge and ChangeRecoverable are stored apart from
        /// DepreciationChanged, and none of them is derived from another.
        /// </summary>
        private bool _changeDeprec;
        private Core.Data.Estimation.DeprecType _deprecType;
        /// <summary>
        /// These doubles have no range check, so NewDepr, NewAge and NewLifeExpectancy accept any
        /// value, including negatives.
        /// </summary>
        private double _newDeprec;
        private double _newAge;
        private Core.Data.Estimation.DeprecUse _newUse;
        private bool _changeRecoverable;
        private bool _changeUse;
        private bool _changeAge;
        private bool _recoverable;
        private ReplaceOption _replaceOption;

        public bool ChangeDepreciation
        {
            get { return _changeDeprec; }
            set { _changeDeprec = value; }
        }

        public Core.Data.Estimation.DeprecType DepreciationType
        {
            get { return _deprecType; }
            set { _deprecType = value; }
        }

        public double NewDepr
        {
            get { return _newDeprec; }
            set { _newDeprec = value; }
        }

        public double NewAge
        {
            get { return _newAge; }
            set { _newAge = value; }
        }

        public Core.Data.Estimation.DeprecUse NewDeprUse
        {
            get { return _newUse; }
            set { _newUse = value; }
        }

        public bool ChangeUse
        {
            get { return _changeUse; }
            set { _changeUse = value; }
        }

        public bool ChangeAge
        {
            get { return _changeAge; }
            set { _changeAge = value; }
        }

        public bool ChangeRecoverable
        {
            get { return _changeRecoverable; }
            set { _changeRecoverable = value; }
        }

        /// <summary>
        /// If set, this job is to be recoverable.
        /// </summary>
        public bool Recoverable
        {
            get { return _recoverable; }
            set { _recoverable = value; }
        }

        public ReplaceOption ReplaceOptionSelected
        {
            get { return _replaceOption; }
            set { _replaceOption = value; }
        }

        private bool _catChanged;
        /// <summary>
        /// NewSel and NewCat start null, unlike PriceNote, which starts as an empty string.
        /// </summary>
        private string _newSel;
        private string _newCat;
        private double _newLifeExpectancy;
        private bool _updateLifeExpectancy;
        public bool CatChanged
        {
            get { return _catChanged; }
            set { _catChanged = value; }
        }

        public string NewCat
        {
            get { return _newCat; }
            set { _newCat = value; }
        }

        public string NewSel
        {
            get { return _newSel; }
            set { _newSel = value; }
        }

        public double NewLifeExpectancy
        {
            get { return _newLifeExpectancy; }
            set { _newLifeExpectancy = value; }
        }

        public bool UpdateLifeExpectancy
        {
            get { return _updateLifeExpectancy; }
            set { _updateLifeExpectancy = value; }
        }

        public bool DepreciationChanged
        {
            get
            {
                return _depreciationChanged;
            }

            set
            {
                _depreciationChanged = value;
            }
        }

        private bool _depreciationChanged;
        public enum CovTypes
        {
            Dwelling, OtherStructures, Contents
        }

        public enum CategoryOption
        {
            All, Select
        }

        public enum CoverageTypeOption
        {
            DoNotChange, ChangeTo
        }

        public enum ActivityOption
        {
            DoNotChange, ChangeTo
        }

        public enum LaborMinimumTypeOption
        {
            DoNotChange, ChangeTo
        }

        public enum JobTypeOption
        {
            DoNotChange, ChangeTo
        }

        public enum OPOption
        {
            DoNotChange, OP, NonOP
        }

        public enum TaxOption
        {
            DoNotChange, Taxable, Exempt
        }

        public enum RepairedByOption
        {
            DoNotChange, Contractor, Homeowner
        }

        /// <summary>
        /// AddTags is the zero value, so an instance created without setting TagOptionSelected
        /// reads as AddTags.
        /// </summary>
        public enum TagOption
        {
            AddTags, RemoveTags, ModifyTags
        }

        public enum ReplaceOption
        {
            AllItems, OnlyWithout, OnlyWith
        }

        public enum PWIOption
        {
            DoNotChange, SetPaidWhenIncurred, UnsetPaidWhenIncurred
        }

        public enum PriceNoteOption
        {
            Price, Note, DoNotChange
        }

        /// <summary>
        /// NotesAdded is stored separately from Notes, so assigning Notes does not change it.
        /// </summary>
        public bool NotesAdded
        {
            get
            {
                return _notesAdded;
            }

            set
            {
                _notesAdded = value;
            }
        }

        private bool _notesAdded;

        [NotNull]
        public IEnumerable<AddedNote> Notes
        {
            get
            {
                return _notes;
            }

            set
            {
                _notes = value;
            }
        }

        private IEnumerable<AddedNote> _notes;

        /// <summary>
        /// Being a value type, each copy of a note is independent: changing NoteText on one copy
        /// leaves the others unchanged.
        /// </summary>
        public struct AddedNote
        {
            public string NoteText { get; set; }

            public bool Internal { get; set; }
        }
    }
}
