namespace Core.Interface.IDatabase
{
/// <summary>
/// Styles of instance filtering
/// </summary>
public enum
   InstanceFilterStyleEnum
{
/// <summary>
/// No value is given to these entries, so they are 0, 1 and 2 by declaration order. Reordering them
/// changes any stored numbers.
/// </summary>
InstanceOnly,
BaseInstanceOnly,
BaseInstanceWithOverride
}
}
