/* A stand-in for shell32.dll's IsUserAnAdmin (ordinal 680), for this project: Linux has no shell32.
   GarroNia asks it whether the user may run the support utility; here the administrator is root,
   so it answers nonzero only when the effective user id is 0. GarroNia.exe.config maps the
   ordinal "#680" to this name. */
#include <unistd.h>

int IsUserAnAdmin(void)
{
	return geteuid() == 0;
}
