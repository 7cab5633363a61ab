/*
 * Supplies a title, a group name and a Bundle of parameters for adding another group.
 */
using Android.OS;

namespace EldeRex.Items 
{
  public interface ICanAddAnotherGroup
  {
    string Title { get;}
    string GroupName { get;}
    Bundle CreateAddAnotherParams();
  }
}
