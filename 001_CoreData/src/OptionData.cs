using System;

using Core.Data.Res;

namespace Core.Data
{
    /// <summary>
    /// A selectable specification with parallel string options and option IDs, with an optional
    /// "unspecified" entry at index 0.
    /// </summary>
    public class OptionData : ICloneable, IOptionData
    {
        protected string		_name;
		protected string		_uiName;
        protected string[]	_options;
		protected int[]		_optIDs;
		protected int		_option;
		protected bool		_unspec;
		protected bool		_sku;
		protected string		_skuStr;
		private bool		_measurement;
        protected string _mStr = "";
		private bool		_readOnly;
        private bool        _excludeRemoveAct;

		public static string UNSPECIFIED
		{
            get { return RS.CORE_DATA_UNSPEC; }
		}

		#region Properties

		/// <summary>
		/// The name of the spec. Used as the key for comparison.
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

		public bool SKU
		{
			get { return _sku; }
			set { _sku = value; }
		}

		public string SkuString
		{
			get { return _skuStr; }
			set { _skuStr = value; }
		}

		/// <summary>
		/// The name of the spec. Used for UI display only.
		/// </summary>
		public string UIName
		{
			get { return _uiName; }
		}

		public bool Measurement
		{
			get { return _measurement; }
			set { _measurement = value; }
		}

		public virtual string MeasureString
		{
			get { return _mStr; }
			set { _mStr = value; }
		}

		public string[] Options
		{
			get{ return _options;}
		}

		public int[] OptionIDs
		{
			get{ return _optIDs;}
		}

		/// <summary>
		/// A specification can have as its options a list of values and
		/// an "unspecified" option. In addition, this "unspecified" option
		/// can be explicitly supported by having its string present in
		/// the Options string array. If the specification set this option,
		/// it presents the "unspecified" option to the user. Unspecified
		/// should always appear as the first index (0) in the array of
		/// possible options.
		/// </summary>
		public bool Unspecified
		{
			get{ return _unspec;}
		}

		/// <summary>
		/// Read only indicates that this value cannot be changed.
		/// </summary>
		public bool ReadOnly
		{
			get{ return _readOnly;}
		}

        /// <summary>
        /// Indicates that this option should be excluded from the remove and replace
        /// item actions.
        /// </summary>
        public bool ExcludeRemoveAct
        {
            get{ return _excludeRemoveAct;}
        }
		#endregion

        #region Methods
		/// <summary>
		/// This index is the actual position in the Options array (possibly
		/// including the "Unspecified" option) that is currently selected.
		/// Options[Option] should return the currently selected string 
		/// (pairs with Value). -1 means nothing selected yet.
		/// </summary>
		public virtual int Option
		{
			get{ return _option;}
			set{ _option = value;}
		}

		/// <summary>
		/// When setting this value, we have our array of valid ids to work with
		/// and will find which index this ID is at. 
		/// 
		/// If the specified value cannot be found in our array of ids, the
		/// option index becomes -1. When getting this value, it will return the ID at our
		/// currently selected position or -1 if there is none.
		/// </summary>
		
		public virtual int OptID
		{
			set{ SetOptID(value);}
			get
			{
				// When unspecified is allowed, _option counts from -1, so the array index is
				// _option+1. For example, _option -1 gives _optIDs[0], which is the -1
				// placeholder.
				int option = _option;
				if (_unspec)
				{
					option++;
					if (option < _optIDs.Length)
						return _optIDs[option];
				}
				else
				{
					// Without unspecified, an unset -1 is treated as the first option.
					if (option < 0)
						option = 0;
					
					if (option < _optIDs.Length)
						return _optIDs[option];
				}
				return -1;
			}
		}

		/// <summary>
		/// This just returns the string at our option index.
		/// </summary>
		public virtual object Value
		{
			get
			{
				// Uses the same index shift as OptID; an index past the end gives an empty string.
				int option = _option;
				if (_unspec)
				{
					option++;
					if (option < _options.Length)
						return _options[option];
				}
				else
				{
					if (option < 0)
						option = 0;
					
					if (option < _options.Length)
						return _options[option];
				}
				return "";
			}
		}
		#endregion

    	

        #region Protected Methods
		/// <summary>
		/// A value that is not found leaves the option at -1. If the ID appears more than once, the
		/// last match wins because the loop does not stop.
		/// </summary>
		protected virtual void SetOptID(int val)
		{
			_option = -1;
			for (int i = 0; i < _optIDs.Length; i++)
			{
				if (_optIDs[i] == val)
				{
					if (_unspec)
						this._option = i - 1;
					else
						this._option = i;
			
				}
			}
		
		}

		protected virtual void SetOptions(string [] options)
		{
			_options = options;
		}

		private void SetUnspecOptions(string [] options)
		{
			// A null or empty list becomes a list holding only the unspecified entry, so index 0
			// always exists.
			if (options == null || options.Length == 0)
			{
				_options = new string[] { UNSPECIFIED };
			}
			else
			{
				// Adds the unspecified entry only if it is not already first, so it is never
				// doubled.
				if (options[0] == UNSPECIFIED)
				{
					_options = options;
				}
				else
				{
					_options = new string[options.Length + 1];
					_options[0] = UNSPECIFIED;
					Array.Copy(options, 0, _options, 1, options.Length);
				}
			}
		}

		protected virtual void SetOptIDs(int [] optIDs)
		{
			_optIDs = optIDs;
		}

		private void SetUnspecOptIDs(int [] optIDs)
		{

			// Keeps the IDs lined up with SetUnspecOptions: -1 is the ID of the unspecified slot.
			if (optIDs == null || optIDs.Length == 0)
			{
				_optIDs = new int [] {-1};
			}
			else
			{
				if (optIDs[0] == -1)
				{
					_optIDs = optIDs;
				}
				else
				{
					_optIDs = new int[optIDs.Length + 1];
					_optIDs[0] = -1;
					
					Array.Copy(optIDs, 0, _optIDs, 1, optIDs.Length);
				}
			}
		}
        #endregion

        #region Constructors
        public OptionData(string name, string uiName, bool sku, 
            string [] options, int [] optIDs, int option, bool allowNone, 
            bool isReadOnly, bool excludeRemoveAct)
        {
            _name = name;
            _uiName = uiName;
            _sku = sku;
            _unspec = allowNone;
            _readOnly = isReadOnly;
            _excludeRemoveAct = excludeRemoveAct;
            if (allowNone)
            {
                SetUnspecOptions(options);
                SetUnspecOptIDs(optIDs);
            }
            else
            {
                SetOptions(options);
                SetOptIDs(optIDs);
            }

            // Here option is an ID, not an index, and it is matched against the arrays that were
            // set just above.
            SetOptID(option);
		
        }

        /// <summary>
        /// A measurement spec with no options that is not read-only.
        /// </summary>
        public OptionData(string name, string uiName, bool sku, string mStr, bool excludeRemoveAct)
            : this(name, uiName, sku, mStr, false, excludeRemoveAct)
        {
        }

		public OptionData(string name, string uiName, bool sku, string mStr, bool readOnly, bool excludeRemoveAct)
		{
			_name = name;
			_uiName = uiName;
			_sku = sku;
            // Empty arrays, so the option-related getters return an empty string or -1 instead of
            // failing.
            _options = new string[0];
            _optIDs = new int[0];
			_mStr = mStr;
			_measurement = true;
			_readOnly = readOnly;
            _excludeRemoveAct = excludeRemoveAct;
		}

		public OptionData( IOptionData peer )
		{
			_name = peer.Name;
			_uiName = peer.UIName;
			_sku = peer.SKU;
			_skuStr = peer.SkuString;

            // The arrays are copied element by element, so the clone does not share them with the
            // peer.
            string[] defSpecTypes_Options = peer.Options;
            int options_length = defSpecTypes_Options.Length;
            _options = new string[options_length];
            defSpecTypes_Options.CopyTo(_options, 0);

            int[] defSpecTypes_OptionIDs = peer.OptionIDs;
            int optionIDs_length = defSpecTypes_OptionIDs.Length;
            _optIDs = new int[optionIDs_length];
            defSpecTypes_OptionIDs.CopyTo(_optIDs, 0);

			// The raw index is copied as is, so it only means the same thing if the peer's arrays
			// have the same layout.
			_option = peer.Option;
			_unspec = peer.Unspecified;
			_mStr = peer.MeasureString;
			_measurement = peer.Measurement;
			_readOnly = peer.ReadOnly;
            _excludeRemoveAct = peer.ExcludeRemoveAct;
		}

        /// <summary>
        /// Make a copy of our object with all the same values.
        /// </summary>
        public object Clone()
        {
            return new OptionData(this);
        }
        #endregion
    }
}
