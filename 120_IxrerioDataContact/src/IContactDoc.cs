/*
 * Declares the read-write name, quick code, addresses and contact methods a contact document
 * exposes.
 */
namespace Ixrerio.Data.Contact
{
	public interface IContactDoc
	{
		string Name{get;set;}

		string QuickCode{get;set;}

		AddressesDoc Addresses{get;set;}

		ContactMethodsDoc ContactMethods{get;set;}
	} 
} //namespace
