/*
 * Billing transaction for an aerial order. It extends the estimate transaction with a build type
 * and a location, given either as street-address fields or as a latitude/longitude pair. Both
 * factories build a new document in the same order: build type from the estimate, then the base
 * details with the Aerial type, then the estimate details, and only then the location.
 * LoadFromExistingAerialTransaction wraps the copy constructor. Every extra value is an optional
 * XML attribute read and written through the base document.
 */
using System;
using Core.Data;
using Core.Sys;
using DriverContactAddress = Ixrerio.Data.Contact.AddressDoc;

namespace Ixrerio.Data.ProjDoc
{
    public class AerialTransactionalBillingDoc : EstimateTransactionalBillingDoc
    {
        private static readonly XMLTag ATTR_BUILDTYPE = XMLTagStrings.GetTag("buildType");
        private static readonly XMLTag ATTR_LAT = XMLTagStrings.GetTag("lat");
        private static readonly XMLTag ATTR_LON = XMLTagStrings.GetTag("lon");
        private static readonly XMLTag ATTR_STREET = XMLTagStrings.GetTag("street");
        private static readonly XMLTag ATTR_CITY = XMLTagStrings.GetTag("city");
        private static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state");
        private static readonly XMLTag ATTR_POSTAL = XMLTagStrings.GetTag("postal");
        private static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country");
        private static readonly XMLTag ATTR_USE_ADDRESS = XMLTagStrings.GetTag("useAddress");

        public AerialTransactionalBillingDoc() : base()
        {
        }

        /// <summary>
        /// The copy constructor
        /// </summary>
        /// <param name="peer"></param>
        public AerialTransactionalBillingDoc(AerialTransactionalBillingDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Gives the same result as calling the copy constructor directly.
        /// </summary>
        public static AerialTransactionalBillingDoc LoadFromExistingAerialTransaction(AerialTransactionalBillingDoc doc)
        {
            AerialTransactionalBillingDoc newDoc = new AerialTransactionalBillingDoc(doc);
            return newDoc;
        }

        public static AerialTransactionalBillingDoc CreateAerialTransactionUsingAddress(int instance, string keycode, long xid, string xnEnvironment, EstimateDoc estimate)
        {
            AerialTransactionalBillingDoc doc = new AerialTransactionalBillingDoc();
            // The estimate's build type is cast to its integer value, because the attribute is
            // stored as an integer.
            doc.BuildType = (int)estimate.Info.BuildType;
            doc.FillBaseTransactionDetails(TransactionType.Aerial, keycode, xid);
            doc.FillEstimateDetails(instance, estimate, xnEnvironment);

            // Looks up the client's address stored under the key Property. Street, postal code and
            // city are copied as they are, while the country goes through Country.GetName before
            // it is written. Latitude and Longitude are left unset on this path, just as the
            // coordinate factory leaves the address fields unset.
            DriverContactAddress address;
            ((Ixrerio.Data.Contact.ContactBaseDoc)estimate.Client).Addresses.Get("Property", out address);
            doc.Street = address.Street;
            doc.Postal = address.Postal;
            doc.City = address.City;
            doc.Country = Core.Data.Country.GetName(address.Country);
            return doc;
        }

        public static AerialTransactionalBillingDoc CreateAerialTransactionUsingCoordinates(int instance, string keycode, long xid, string xnEnvironment, EstimateDoc estimate, double latitude, double longitude)
        {
            AerialTransactionalBillingDoc doc = new AerialTransactionalBillingDoc();
            doc.BuildType = (int)estimate.Info.BuildType;
            doc.FillBaseTransactionDetails(TransactionType.Aerial, keycode, xid);
            doc.FillEstimateDetails(instance, estimate, xnEnvironment);
            // Coordinates are written as doubles with no range check, so any value the caller
            // passes is stored as given.
            doc.Latitude = latitude;
            doc.Longitude = longitude;
            return doc;
        }

        #region Public Properties

        /// <summary>
        /// Integer form of the estimate's build type, written by both factories.
        /// </summary>
        public int BuildType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
            Use = SchemaUsage.optional)]
            get { return ReadInt(ATTR_BUILDTYPE); }
            set { Write(ATTR_BUILDTYPE, value); }
        }

        /// <summary>
        /// Written only by the coordinate factory; the address factory never sets it.
        /// </summary>
        public double Latitude
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
            Use = SchemaUsage.optional)]
            get { return ReadDouble(ATTR_LAT); }
            set { Write(ATTR_LAT, value); }
        }

        public double Longitude
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
            Use = SchemaUsage.optional)]
            get { return ReadDouble(ATTR_LON); }
            set { Write(ATTR_LON, value); }
        }

        public String Street
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_STREET); }
            set { Write(ATTR_STREET, value); }
        }

        public String City
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_CITY); }
            set { Write(ATTR_CITY, value); }
        }

        /// <summary>
        /// The schema declares at most 30 characters. Neither factory method writes State, so it
        /// holds a value only if a caller sets it.
        /// </summary>
        public String State
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, MaxLength = 30,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_STATE); }
            set { Write(ATTR_STATE, value); }
        }

        /// <summary>
        /// The schema allows at most 10 characters. Only the address factory fills it, from the
        /// Property address.
        /// </summary>
        public String Postal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, MaxLength = 10,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_POSTAL); }
            set { Write(ATTR_POSTAL, value); }
        }

        /// <summary>
        /// Holds the name produced by Country.GetName in the address factory.
        /// </summary>
        public String Country
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
            Use = SchemaUsage.optional)]
            get { return ReadString(ATTR_COUNTRY); }
            set { Write(ATTR_COUNTRY, value); }
        }

        /// <summary>
        /// Stored as an xbool attribute; neither factory method writes it.
        /// </summary>
        public bool UsesAddress
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
            Use = SchemaUsage.optional)]
            get { return ReadBool(ATTR_USE_ADDRESS); }
            set { Write(ATTR_USE_ADDRESS, value); }
        }
        #endregion // Public Properties
    }
}
