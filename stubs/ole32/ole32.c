/* A stand-in for ole32.dll's CoRegisterMessageFilter, for this project: Linux has no COM. Core.Data.ThirdPartyApps'
   MSProj registers its message filter (ComMessageFilter) before it starts Microsoft Project and revokes it when done.
   With no COM here there is no call to retry, so no filter was registered before: it answers S_OK and hands back no
   previous filter. Core.Data.ThirdPartyApps.dll.config maps Ole32.dll here. */
#include <stddef.h>

int CoRegisterMessageFilter(void *lpMessageFilter, void **lplpMessageFilter)
{
	(void)lpMessageFilter;
	if (lplpMessageFilter != NULL)
		*lplpMessageFilter = NULL;
	return 0;
}
