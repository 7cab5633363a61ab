/*
 * Picks the contact address that a question refers to and delegates the question to an AddressAB
 * for that address. The filter's answer names the address. "Primary", "Billing", "Business",
 * "Home" and "Property" (any case) go through lazily built, cached wrappers, and any other name is
 * looked up fresh on each call. When a named address is missing, a blank item from CreateItem
 * stands in, so a wrapper always exists, and a matching flag records whether the address was
 * really found. The static GetNextVal walks the address list and yields the type names of
 * non-empty addresses one per call, resuming from ABEnum.LastAnswer.
 */
using System;
using System.Text;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.Contact;

namespace Jalterel.Core.Project.AnswerBase.ContactAB
{
    public class AddressesAB : IAnswerBase
    {
        /// <summary>
        /// Compared against the upper-cased filter string, so these must stay upper case.
        /// </summary>
        private const string BILLING = "BILLING";
        private const string BUSINESS = "BUSINESS";
        private const string PROPERTY = "PROPERTY";
        private const string HOME = "HOME";
        private const string PRIMARY = "PRIMARY";

        IAddressesDoc _addresses;
        ITranslator _translator;
        AddressAB _billing, _business, _home, _property, _primary;
        IContactMethodsDoc _cMethods;
        /// <summary>
        /// Null means that address has not been looked up yet. The matching property getter sets
        /// the flag together with its cached wrapper.
        /// </summary>
        bool? _hasBilling, _hasBusiness, _hasHome, _hasProperty, _hasPrimary;
        bool _useDashForAreaCodeSeparator;
        BuildProductEnum _buildProduct;
        string _name;

        public AddressesAB(IAddressesDoc addresses, IContactMethodsDoc cMethods, string name, Busi.IGeneralDataProvider state)
            :this(addresses, cMethods, name, state.GetTranslator(), state.IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports), state.GetBuildTypeProduct())
        {
        }

        public AddressesAB(IAddressesDoc addresses, IContactMethodsDoc cMethods, string name, ITranslator translator, bool useDashForAreaCodeSeparator, BuildProductEnum buildProduct)
        {
            _translator = translator;
            _addresses = addresses;
            _name = name;
            _cMethods = cMethods;
            _useDashForAreaCodeSeparator = useDashForAreaCodeSeparator;
            _buildProduct = buildProduct;
        }

        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            answer = null;

            // The filter answer must be a string naming an address; any other type gives
            // InvalidAnswerType.
            if (!(filter.Answer.Answer is string))
                return ABStatus.InvalidAnswerType;

            AddressAB address;
            string s = filter.Answer.GetString();

            bool found = false;
            // Reading each property before its flag matters: the getter fills the flag on first
            // use, so .Value is safe right after it.
            switch (s.ToUpper())
            {
                case PRIMARY:
                {
                    address = Primary;
                    found = _hasPrimary.Value;
                    break;
                }
                case BILLING:
                {
                    address = Billing;
                    found = _hasBilling.Value;
                    break;
                }
                case BUSINESS:
                {
                    address = Business;
                    found = _hasBusiness.Value;
                    break;
                }
                case HOME:
                {
                    address = Home;
                    found = _hasHome.Value;
                    break;
                }
                case PROPERTY:
                {
                    address = Property;
                    found = _hasProperty.Value;
                    break;
                }

                // An unlisted type name is looked up on each call and not cached. A miss builds a
                // wrapper over a blank item with found left false.
                default:
                {
                    IAddressDoc item;
                    if (_addresses.Get(s, out item))
                        found = true;
                    else
                        item = _addresses.CreateItem();

                    address = new AddressAB(item, _cMethods, _name, _translator, _useDashForAreaCodeSeparator, _buildProduct);

                    break;
                }
            }

            if ((found && !address.IsAddressEmpty) 
                || question.QuestionID == (int)ABID.IN_ADDRESS 
                || question.QuestionID == (int)ABID.POLICYHOLDER_ADDRESS 
                || question.QuestionID == (int)ABID.CONTRACTOR_ADDRESS)
            {
                return address.GetValue(filter, question, out answer);
            }
            else
                return ABStatus.NotFound;
        }

        /// <summary>
        /// On ItemNum 0 it returns the first item's type if that item is non-empty. Otherwise it
        /// uses that type as the start point for a forward scan. Later calls find LastAnswer's item
        /// and scan from the next one. With items [Home (blank), Billing, Business], the first call
        /// gives "Billing", the next gives "Business", and the third gives NotFound.
        /// </summary>
        public static ABStatus GetNextVal(IAddressesDoc addresses, ABEnum abEnum, out object answer)
        {
            // LastAnswer must hold a string or null for this cast.
            string prevAnswer = (string) abEnum.LastAnswer;

            if (abEnum.ItemNum == 0)
            {
                // An empty list ends the enumeration at once.
                if (addresses.Items.Count > 0)
                {
                    IAddressDoc item = addresses.Items[0];
                    if (!item.IsAddressEmpty())
                    {
                        answer = item.Type;
                        abEnum.LastAnswer = answer;
                        return ABStatus.OK;
                    }
                    else
                        prevAnswer = item.Type;
                }
                else
                {
                    answer = null;
                    return ABStatus.NotFound;
                }
            }

            IAddressDoc addr;
            // If the previous type no longer matches an item, the enumeration ends with NotFound.
            if (addresses.Get(prevAnswer, out addr))
            {
                for (int i=addresses.Items.IndexOf(addr)+1; i<addresses.Items.Count; i++)
                {
                    IAddressDoc item = addresses.Items[i];
                    if (!item.IsAddressEmpty())
                    {
                        answer = item.Type;
                        abEnum.LastAnswer = answer;
                        return ABStatus.OK;
                    }
                }
            }

            answer = null;
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Built once. After the first lookup, the flag is set, and later calls return the cached
        /// wrapper, whether it holds the real item or the blank one.
        /// </summary>
        public AddressAB Billing
        {
            get
            {
                if (_billing == null && !_hasBilling.HasValue)
                {
                    IAddressDoc item;
                    if (_addresses.Get("Billing", out item))
                        _hasBilling = true;
                    else
                    {
                        _hasBilling = false;
                        item = _addresses.CreateItem();
                    }

                    _billing = new AddressAB(item, _cMethods, _name, _translator, _useDashForAreaCodeSeparator, _buildProduct);
                }

                return _billing;
            }
        }

        public AddressAB Business
        {
            get
            {
                if (_business == null && !_hasBusiness.HasValue)
                {
                    IAddressDoc item;
                    if (_addresses.Get("Business", out item))
                        _hasBusiness = true;
                    else
                    {
                        _hasBusiness = false;
                        item = _addresses.CreateItem();
                    }

                    _business = new AddressAB(item, _cMethods, _name, _translator, _useDashForAreaCodeSeparator, _buildProduct);
                }

                return _business;
            }
        }

        public AddressAB Home
        {
            get
            {
                if (_home == null && !_hasHome.HasValue)
                {
                    IAddressDoc item;
                    if (_addresses.Get("Home", out item))
                        _hasHome = true;
                    else
                    {
                        _hasHome = false;
                        item = _addresses.CreateItem();
                    }

                    _home = new AddressAB(item, _cMethods, _name, _translator, _useDashForAreaCodeSeparator, _buildProduct);
                }

                return _home;
            }
        }

        public AddressAB Property
        {
            get
            {
                if (_property == null && !_hasProperty.HasValue)
                {
                    IAddressDoc item;
                    if (_addresses.Get("Property", out item))
                        _hasProperty = true;
                    else
                    {
                        _hasProperty = false;
                        item = _addresses.CreateItem();
                    }

                    _property = new AddressAB(item, _cMethods, _name, _translator, _useDashForAreaCodeSeparator, _buildProduct);
                }

                return _property;
            }
        }

        /// <summary>
        /// Same caching as the other getters, but found through GetPrimary rather than by a type
        /// name.
        /// </summary>
        public AddressAB Primary
        {
            get
            {
                if (_primary == null && !_hasPrimary.HasValue)
                {
                    IAddressDoc item;
                    if (_addresses.GetPrimary(out item))
                        _hasPrimary = true;
                    else
                    {
                        _hasPrimary = false;
                        item = _addresses.CreateItem();
                    }

                    _primary = new AddressAB(item, _cMethods, _name, _translator, _useDashForAreaCodeSeparator, _buildProduct);
                }

                return _primary;
            }
        }

    }
}
