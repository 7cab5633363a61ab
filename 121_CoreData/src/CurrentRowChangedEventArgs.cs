/*
 * Event-argument classes for a row-change notification and for activating or clicking search pads
 * and items. Each class copies its constructor arguments into fields and exposes them through
 * properties, with no checks or derived values. WebItemClickedEventArgs has two constructors that
 * differ only in the left-button flag, and MILItemClickedEventArgs adds that same flag on top of
 * MILItemActivatedEventArgs by passing the other three values to the base constructor. Handlers
 * can change some values after construction: the public fields of CurrentRowChangedEventArgs, the
 * item details of WebItemClickedEventArgs and MILCat on MILItemActivatedEventArgs.
 * SearchPadInfoEventArgs and ItemActivatedObjectEventArgs keep everything in readonly fields.
 */
using System;
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Carries two public, writable fields rather than properties, so any handler can overwrite
    /// them before later handlers run.
    /// </summary>
    public class CurrentRowChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Stored exactly as passed; the constructor does not check either value, so zero or
		/// negative counts pass through unchanged.
		/// </summary>
		public int SumID;

        public int SelectedRowsCount;

		/// <summary>
		/// CurrentRowChangedEventArgs constructor
		/// </summary>
        public CurrentRowChangedEventArgs(int sumID, int selectedRowsCount)
		{
			SumID = sumID;
            SelectedRowsCount = selectedRowsCount;
		}
	}

    /// <summary>
    /// Describes a clicked web item: how it was activated, what it is, where it came from and its
    /// price, plus the search type.
    /// </summary>
    public class WebItemClickedEventArgs : EventArgs
    {
        private ItemActivationType _actionType;
        private string _vendor;    
        private string _brand;
        private string _model;
        private string _desc;
        private string _url;
        private SearchResultItem.SourceEnum _source;
        private string _imageURL;
        private double _price;
        private XWDateTime _priceDate;
        private string _category;
        private string _selector;       
        /// <summary>
        /// Only the second constructor sets this, so an instance built with the first constructor
        /// reports false.
        /// </summary>
        private bool _isLeftButton;
        private SearchType _type;

        /// <summary>
        /// Takes every value except the button flag; _isLeftButton keeps the bool default of false.
        /// </summary>
        public WebItemClickedEventArgs(ItemActivationType actionType,
                                string vendor,
                                string brand,
                                string model,
                                string desc,
                                string url,
                                SearchResultItem.SourceEnum source,
                                string imageURL,
                                double price,
                                XWDateTime priceDate,
                                string category,
                                string selector,
                                SearchType type)
        {
            _actionType = actionType;
            _vendor = vendor;			
            _brand = brand;
            _model = model;
            _desc = desc;
            _url = url;
            _source = source;
            _imageURL = imageURL;
            _price = price;
            _priceDate = priceDate;
            _category = category;
            _selector = selector;
            _type = type;
        }

        /// <summary>
        /// Same as the other constructor plus isLeftButton, which is the only way to make
        /// IsLeftButton return true.
        /// </summary>
        public WebItemClickedEventArgs(ItemActivationType actionType,
                                       string vendor,
                                       string brand,
                                       string model,
                                       string desc,
                                       string url,
                                       SearchResultItem.SourceEnum source,
                                       string imageURL,
                                       double price,
                                       XWDateTime priceDate,
                                       string category,
                                       string selector,
                                       bool isLeftButton,
                                       SearchType type)
        {
            _actionType = actionType;
            _vendor = vendor;
            _brand = brand;
            _model = model;
            _desc = desc;
            _url = url;
            _source = source;
            _imageURL = imageURL;
            _price = price;
            _priceDate = priceDate;
            _category = category;
            _selector = selector;
            _isLeftButton = isLeftButton;
            _type = type;
        }

        /// <summary>
        /// Read-only, unlike the item detail properties below, so the click source cannot be
        /// changed once the event is raised.
        /// </summary>
        public bool IsLeftButton { get { return _isLeftButton; } }

        /// <summary>
        /// No setter: the activation type is fixed at construction while the item details that
        /// follow can be replaced by a handler.
        /// </summary>
        public ItemActivationType ActionType { get { return _actionType; } }

		public string Vendor
		{
			get { return _vendor; }
		    set { _vendor = value; }
		}

		public string Brand
		{
			get { return _brand; }
		    set { _brand = value; }
		}

		public string Model
		{
			get { return _model; }
		    set { _model = value; }
		}

		public string Description
		{
			get { return _desc; }
		    set { _desc = value; }
		}

        public string URL
        {
            get { return _url; }
            set { _url = value; }
        }

		public SearchResultItem.SourceEnum Source
		{
			get { return _source; }
		    set { _source = value; }
		}

		public string ImageURL
		{
			get { return _imageURL; }
		    set { _imageURL = value; }
		}

		/// <summary>
		/// Stored as given; the class does not check for negative or NaN values.
		/// </summary>
		public double Price
		{
			get { return _price; }
		    set { _price = value; }
		}

		public XWDateTime PriceDate
		{
			get { return _priceDate; }
		    set { _priceDate = value; }
		}

        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public string Selector
        {
            get { return _selector; }
            set { _selector = value; }
        }


        public SearchType Type
        {
            get { return _type; }
            set { _type = value; }
        }
	}

    /// <summary>
    /// Adds the mouse-button flag to an activation event; the action type and both items are held
    /// by the base class.
    /// </summary>
    public class MILItemClickedEventArgs : MILItemActivatedEventArgs
    {
        private bool _isLeftButton;
        
        public bool IsLeftButton { get { return _isLeftButton; } }

        /// <summary>
        /// Forwards actionType, itemInfo and retiredInfo to MILItemActivatedEventArgs and keeps
        /// only isLeftButton here.
        /// </summary>
        public MILItemClickedEventArgs(ItemActivationType actionType,
                                    SearchResultItem itemInfo,
                            SearchResultItem retiredInfo,
                            bool isLeftButton)
            : base(actionType, itemInfo, retiredInfo)
        {
            _isLeftButton = isLeftButton;
        }
    }

	/// <summary>
	/// Holds the activation type and two search result items, both read-only, plus a writable
	/// document slot.
	/// </summary>
	public class MILItemActivatedEventArgs : EventArgs
	{
		private ItemActivationType _actionType;
		private SearchResultItem _itemInfo;
		private SearchResultItem _retiredInfo;
		/// <summary>
		/// Not set by the constructor, so MILCat is null until a handler or caller assigns it.
		/// </summary>
		private XactDoc _milCat;

		public ItemActivationType ActionType { get { return _actionType; } }

		public SearchResultItem ItemInfo
		{
			get { return _itemInfo; }
		}

		public SearchResultItem RetiredInfo
		{
			get { return _retiredInfo; }
		}

		/// <summary>
		/// The only writable member of this class; it lets the receiver attach a document to the
		/// event after it is raised.
		/// </summary>
		public XactDoc MILCat
		{
			get { return _milCat; }
			set { _milCat = value; }
		}

		public MILItemActivatedEventArgs(ItemActivationType actionType,
							SearchResultItem itemInfo,
							SearchResultItem retiredInfo)
		{
			_actionType		= actionType;
			_itemInfo		= itemInfo;
			_retiredInfo 	= retiredInfo;
		}
	}

	/// <summary>
	/// Every field is readonly and set once by the constructor, so an instance cannot change after
	/// it is raised.
	/// </summary>
	public class SearchPadInfoEventArgs : EventArgs
	{
		private readonly string _code;
		private readonly bool _isAttachment;
		private readonly bool _isFromMIL;
        private readonly bool _fromComponent;
		private readonly bool _xpertCreated;
        private readonly int _selectedRowCount;

		public string Code { get { return _code; } }
		public bool IsAttachment { get { return _isAttachment; } }
        public bool IsFromMIL { get { return _isFromMIL; } }
		public bool FromComponent { get { return _fromComponent; } }
		public bool XpertCreated { get { return _xpertCreated; } }
		public int SelectedRowCount { get { return _selectedRowCount; } }

		public SearchPadInfoEventArgs(string code,
							bool isAttachment,
			                bool isFromMIL,
							bool fromComponent,
							bool xpertCreated,
			                int selectedRowCount)
		{
			_code				= code;
			_isAttachment		= isAttachment;
            _isFromMIL          = isFromMIL;
			_fromComponent		= fromComponent;
			_xpertCreated		= xpertCreated;
			_selectedRowCount	= selectedRowCount;
		}
	}

	/// <summary>
	/// Wraps an arbitrary object with an activation type; the receiver must cast Object to whatever
	/// type it expects.
	/// </summary>
	public class ItemActivatedObjectEventArgs : EventArgs
	{
		private readonly ItemActivationType _actionType;
		private readonly object _object;
		private readonly bool _useDefaultCoverage;

		public object Object { get { return _object; } }
		public ItemActivationType ActionType { get { return _actionType; } }
		public bool UseDefaultCoverage { get { return _useDefaultCoverage; } }

		public ItemActivatedObjectEventArgs(ItemActivationType actionType,
							object obj,
							bool useDefaultCoverage)
		{
			_actionType = actionType;
			_object = obj;
			_useDefaultCoverage = useDefaultCoverage;
		}
		/// <summary>
		/// Shorter form that chains to the full constructor with useDefaultCoverage set to true.
		/// </summary>
		public ItemActivatedObjectEventArgs(ItemActivationType actionType,
									object obj)
			: this(actionType, obj, true)
		{
		}
	}

	/// <summary>
	/// Carries Cat, Sel and a custom item ID for an activation; all values are read-only after
	/// construction.
	/// </summary>
	public class CustomItemActivatedEventArgs : EventArgs
	{
		private ItemActivationType _actionType;
		private string _cat;
		private string _sel;
		private int	_customItemID;

		public ItemActivationType ActionType { get { return _actionType; } }

		public string Cat { get { return _cat; } }

		public int CustomItemID { get { return _customItemID; } }

		public string Sel { get { return _sel; } }

		public CustomItemActivatedEventArgs(ItemActivationType actionType,
										string cat,
										string sel,
										int customItemID)
		{
			_actionType = actionType;
			_cat = cat;
			_sel = sel;
			_customItemID = customItemID;
		}
	}

	/// <summary>
	/// Carries nine read-only values for an activation, including three Skt values and a custom
	/// item ID, copied as given.
	/// </summary>
	public class ItemActivatedEventArgs : EventArgs
	{
		private ItemActivationType _actionType;
		private string _cat;
		private string _sel;
		private string _act;
		private string _desc;
		private int	_sktClass;
		private int	_sktGroup;
		private string _sktProps;
		private int	 _customItemID;

		public ItemActivationType ActionType { get { return _actionType; } }

		public string Cat { get { return _cat; } }

		public string Sel { get { return _sel; } }

		public string Act { get { return _act; } }

		public string Desc { get { return _desc; } }

		public int SktClass { get { return _sktClass; } }

		public int SktGroup { get { return _sktGroup; } }

		public string SktProps { get { return _sktProps; } }

		public int CustomItemID { get { return _customItemID; } }

		public ItemActivatedEventArgs(ItemActivationType actionType, 
										string cat, 
										string sel, 
										string act,
										string desc,
										int sktClass,
										int	sktGroup,
										string sktProps,
										int customItemID)
		{
			_actionType		= actionType;
			_cat			= cat;
			_sel			= sel;
			_act			= act;
			_desc			= desc;
			_sktClass		= sktClass;
			_sktGroup		= sktGroup;
			_sktProps		= sktProps;
			_customItemID	= customItemID;
		}
	}
}
