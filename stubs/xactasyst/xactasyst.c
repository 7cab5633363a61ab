/* A stand-in for xactasyst.dll (the JobView library), for this project.
   The JobView folder is the one the program gave SetDllDirectory (the registry's Destination);
   the stand-in asks the kernel32 stand-in for it with GetDllDirectoryA.
   The lists come from plain text files, one item a line, fields split by '|':
     companies.txt in the JobView folder:          ID|Name|DataPath|JobIDLen
     customers.txt and jobs.txt in the data path:  ID|Name
   Each list is written, as far as the buffer holds, as the ITEMS document its callers read:
     <ITEMS><ITEM ID=".." Name=".." Type="D" DataPath=".." JobIDLen=".."/>...</ITEMS>
   with Type D for companies, C for customers, J for jobs; a list file that cannot be read gives one
   ITEM of Type X naming it. The list calls return the number of items, or -1 on failure.
   PASSXACTXML keeps the XML it is passed in xactxml.xml in the JobView folder and returns 1 (success),
   or 0 when it cannot be written. The sizes passed in are the strings' lengths; the strings are read
   up to their closing zero. */
#include <stdio.h>
#include <string.h>

unsigned int GetDllDirectoryA(unsigned int size, char *buffer);

static const char *FIELDS[] = { "ID", "Name", "DataPath", "JobIDLen" };

typedef struct { char *text; int capacity; int length; int full; } Out;

static void put(Out *out, const char *s, size_t n)
{
	if (out->full || out->length + (int)n >= out->capacity) { out->full = 1; return; }
	memcpy(out->text + out->length, s, n);
	out->length += (int)n;
	out->text[out->length] = '\0';
}

static void put_escaped(Out *out, const char *s, size_t n)
{
	for (size_t i = 0; i < n; i++) {
		switch (s[i]) {
		case '&': put(out, "&amp;", 5); break;
		case '<': put(out, "&lt;", 4); break;
		case '>': put(out, "&gt;", 4); break;
		case '"': put(out, "&quot;", 6); break;
		default: put(out, s + i, 1); break;
		}
	}
}

static void put_attribute(Out *out, const char *name, const char *value, size_t n)
{
	put(out, " ", 1);
	put(out, name, strlen(name));
	put(out, "=\"", 2);
	put_escaped(out, value, n);
	put(out, "\"", 1);
}

/* folder + '/' + file name */
static void join(char *path, size_t size, const char *folder, const char *file)
{
	snprintf(path, size, "%s/%s", folder, file);
}

static int write_list(const char *fileName, const char *type, int capacity, char *text)
{
	Out out = { text, capacity, 0, 0 };
	int count = 0;
	char line[4096];
	if (capacity > 0) text[0] = '\0';
	put(&out, "<ITEMS>", 7);
	FILE *file = fopen(fileName, "r");
	if (file == NULL) {
		put(&out, "<ITEM", 5);
		put_attribute(&out, "Type", "X", 1);
		put_attribute(&out, "Name", fileName, strlen(fileName));
		put(&out, "/>", 2);
		count = -1;
	}
	else {
		while (fgets(line, sizeof line, file) != NULL) {
			line[strcspn(line, "\r\n")] = '\0';
			if (line[0] == '\0') continue;
			put(&out, "<ITEM", 5);
			const char *field = line;
			for (int i = 0; i < 4 && field != NULL; i++) {
				const char *bar = strchr(field, '|');
				size_t n = bar ? (size_t)(bar - field) : strlen(field);
				if (n > 0) put_attribute(&out, FIELDS[i], field, n);
				if (i == 1) put_attribute(&out, "Type", type, 1);
				field = bar ? bar + 1 : NULL;
			}
			put(&out, "/>", 2);
			count++;
		}
		fclose(file);
	}
	put(&out, "</ITEMS>", 8);
	return out.full ? -1 : count;
}

static void jobview_file(char *path, size_t size, const char *file)
{
	char folder[4096];
	folder[0] = '\0';
	if (GetDllDirectoryA(sizeof folder, folder) >= sizeof folder) folder[0] = '\0';
	join(path, size, folder, file);
}

int LISTCOMPANIES(int bufferCapacity, char *outString)
{
	char fileName[4200];
	jobview_file(fileName, sizeof fileName, "companies.txt");
	return write_list(fileName, "D", bufferCapacity, outString);
}

int LISTCUSTOMERS(int pathSize, const char *path, int outBufferCapacity, char *outString)
{
	char fileName[4200];
	join(fileName, sizeof fileName, path, "customers.txt");
	return write_list(fileName, "C", outBufferCapacity, outString);
}

int LISTJOBCODES(int pathSize, const char *path, int outBufferCapacity, char *outString)
{
	char fileName[4200];
	join(fileName, sizeof fileName, path, "jobs.txt");
	return write_list(fileName, "J", outBufferCapacity, outString);
}

unsigned char PASSXACTXML(int xmlStrSize, const char *xml)
{
	char fileName[4200];
	jobview_file(fileName, sizeof fileName, "xactxml.xml");
	FILE *file = fopen(fileName, "w");
	if (file == NULL) return 0;
	int written = fputs(xml, file) >= 0;
	return (unsigned char)((fclose(file) == 0 && written) ? 1 : 0);
}
