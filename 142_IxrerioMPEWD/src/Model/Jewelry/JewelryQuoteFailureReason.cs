/*
 * Five reasons a jewelry quote can fail; NO_INTERNET_CONNECTION is zero.
 */
namespace Ixrerio.MP.EWD.Model.Jewelry {
	public enum JewelryQuoteFailureReason {
		NO_INTERNET_CONNECTION,
		GUID_DOESNT_MATCH,
		NO_RESPONSE_ACTION,
		CAUGHT_EXCEPTION_READING_RESPONSE,
		CAUGHT_EXCEPTION_MAKING_REQUEST
	}
}
