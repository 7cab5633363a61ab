/*
 * Declares a callback delegate type that supplies a NodaTime DateTimeZone.
 */
using NodaTime;

namespace Ixrerio.Data.ProjDoc
{
	public delegate DateTimeZone DateTimeZoneHandler();
}
