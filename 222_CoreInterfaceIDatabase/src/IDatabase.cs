/*
 * A database or schema with identity, styled names and a Drop operation.
 */
namespace Core.Interface.IDatabase
{
	public interface IDatabase
	{
		string Identity { get; }

		string FullIdentity { get; }

		string GetName(NameStyleEnum style);

		/// <summary>DROPS THIS DATABASE/SCHEMA!!</summary>
		bool			Drop			();
	}
}
