/*
 * Declares a public class GlobalDataValues that has no fields, properties or methods.
 */
namespace Core.Interface.ITables
{
	public class GlobalDataValues
	{		
	}
}
