/*
 * Payee kinds; MortIns is zero, so an unset field means MortIns.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum LMPayeeType
	{
		MortIns = 0,
		Insured = 1,
		Other = 2
    }
}
