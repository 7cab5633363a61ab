/*
 * Names registration form fields: company, address parts, phone, email, contact and user name.
 */
namespace Core.MP.VelmeRo
{
	public enum RegistrationField {None, CompanyName, AddressControl, Address1, Address2, Address3, 
																 City, State, Zip, County, Country,
																 Phone, PhoneExt, Fax, Email, EmailConfirm, Contact, VelmeRo, UserName};
}
