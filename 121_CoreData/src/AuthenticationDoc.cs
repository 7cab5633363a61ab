/*
 * Wraps an AUTHENTICATION element of the XactDoc tree and exposes its attributes as typed
 * properties: four cookie strings, a ticket string and a long tick count. Each getter reads its
 * attribute through the inherited ReadString or ReadLong, using a tag resolved once in the static
 * fields. Each setter writes the value back through Write, so the object keeps no values of its
 * own beyond what the base document holds.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
namespace Core.Data
{
	public class AuthenticationDoc : XactDoc
	{
		/// <summary>
		/// Tags are looked up once, when the class is initialised, and are shared by every
		/// instance; the parameterless and parent constructors use the AUTHENTICATION tag to name
		/// the element they create.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("AUTHENTICATION");
		private static readonly XMLTag TAG_AUTH_COOKIE_DOMAIN = XMLTagStrings.GetTag("authCookieDomain");
		private static readonly XMLTag TAG_AUTH_COOKIE_NAME = XMLTagStrings.GetTag("authCookieName");
		private static readonly XMLTag TAG_AUTH_COOKIE_VALUE = XMLTagStrings.GetTag("authCookieValue");
		private static readonly XMLTag TAG_AUTH_COOKIE_TOKEN = XMLTagStrings.GetTag("authCookieToken");
		private static readonly XMLTag TAG_XID_TICKET = XMLTagStrings.GetTag("xidTicket");
		private static readonly XMLTag TAG_XID_TICKET_TICKS = XMLTagStrings.GetTag("xidTicketTicks");

		public AuthenticationDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Builds from an existing AuthenticationDoc through the base peer constructor; unlike the
		/// other two constructors, it passes no TAG_NAME.
		/// </summary>
		public AuthenticationDoc([NotNull] AuthenticationDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Creates the element under the given parent document with the AUTHENTICATION tag.
		/// </summary>
		public AuthenticationDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
		{
		}
		
		public string AuthCookieDomain
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_AUTH_COOKIE_DOMAIN); }
			set { Write(TAG_AUTH_COOKIE_DOMAIN, value); }
		}

		public string AuthCookieName
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_AUTH_COOKIE_NAME); }
			set { Write(TAG_AUTH_COOKIE_NAME, value); }
		}

		public string AuthCookieValue
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_AUTH_COOKIE_VALUE); }
			set { Write(TAG_AUTH_COOKIE_VALUE, value); }
		}

		public string AuthCookieToken
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadString(TAG_AUTH_COOKIE_TOKEN); }
			set { Write(TAG_AUTH_COOKIE_TOKEN, value); }
		}

		public string XidTicket
		{
			// Unlike the four cookie attributes, the ticket pair is not flagged RequiresReview in
			// its schema metadata.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required)]
			get { return ReadString(TAG_XID_TICKET); }
			set { Write(TAG_XID_TICKET, value); }
		}

		public long XidTicketTicks
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_long, Use = SchemaUsage.required)]
			get { return ReadLong(TAG_XID_TICKET_TICKS); }
			set { Write(TAG_XID_TICKET_TICKS, value); }
		}
		
	}
}
