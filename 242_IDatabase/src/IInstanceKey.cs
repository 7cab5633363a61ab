namespace
   Core.Interface.IDatabase
{
/// <summary>
/// The basic key interface for instances.
/// </summary>
public interface
   IInstanceKey
   {
/// <summary>
/// The instance field which may or may not be null depending on the key.
/// </summary>
int
   Instance
		  {get;}
   } // IInstanceKey
}
