/* A stand-in for kernel32.dll's SetDllDirectory, for this project: Linux has no kernel32.
   SetDllDirectory keeps the folder it is given as the folder the program's libraries belong to;
   GetDllDirectoryA hands that folder back, so the xactasyst stand-in (which sits beside the program,
   not in that folder) can find the files of the folder the program pointed it to. */
#include <string.h>

static char dll_directory[4096];

/* Returns nonzero on success; a null folder clears it. */
int SetDllDirectory(const char *path)
{
	if (path == NULL) { dll_directory[0] = '\0'; return 1; }
	if (strlen(path) >= sizeof dll_directory) return 0;
	strcpy(dll_directory, path);
	return 1;
}

/* Copies the folder into buffer and returns its length; when buffer is too small, returns the size
   needed (with the closing zero) and copies nothing. */
unsigned int GetDllDirectoryA(unsigned int size, char *buffer)
{
	unsigned int length = (unsigned int)strlen(dll_directory);
	if (buffer == NULL || size <= length) return length + 1;
	strcpy(buffer, dll_directory);
	return length;
}
