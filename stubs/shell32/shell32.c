/* A stand-in for shell32.dll's IsUserAnAdmin (ordinal 680) and for SHGetFolderPath (shfolder.dll, which
   shell32 also exports), for this project: Linux has no shell32. GarroNia asks IsUserAnAdmin whether the
   user may run the support utility; here the administrator is root, so it answers nonzero only when the
   effective user id is 0. GarroNia.exe.config maps the ordinal "#680" to this name.
   Jalterel.Core.Report's SysPaths asks SHGetFolderPath for the fonts folder (CSIDL_FONTS, 20), whose fonts
   the report renderer registers; here that is the machine's /usr/share/fonts. It knows no other folder:
   for those it answers E_INVALIDARG with an empty path. Jalterel.Core.Report.dll.config maps shfolder.dll
   here. Mono passes the path buffer as UTF-8 (CharSet.Auto off Windows). */
#include <string.h>
#include <unistd.h>

#define CSIDL_FONTS 20
#define E_INVALIDARG ((int)0x80070057)

int IsUserAnAdmin(void)
{
	return geteuid() == 0;
}

int SHGetFolderPath(void *hwndOwner, int nFolder, void *hToken, unsigned int dwFlags, char *pszPath)
{
	(void)hwndOwner; (void)hToken; (void)dwFlags;
	if (nFolder != CSIDL_FONTS) {
		pszPath[0] = '\0';
		return E_INVALIDARG;
	}
	strcpy(pszPath, "/usr/share/fonts");
	return 0;
}
