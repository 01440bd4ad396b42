/*
 * Stand-in for Windows CE's coredll.dll, the panel's OS. It does no device work: each call
 * appends one line with its name and arguments to the file named by COREDLL_LOG (stderr when
 * unset) and returns success, so a run shows what the program asked the device to do.
 * Built into libcoredll.so beside Startup.exe; Startup.exe.config maps coredll.dll to it.
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t WCHAR;
typedef struct { uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds; } SYSTEMTIME;

static char last_library[1024];

static void log_line(const char *fmt, ...)
{
	const char *path = getenv("COREDLL_LOG");
	FILE *f = path && *path ? fopen(path, "a") : stderr;
	if (!f)
		return;
	va_list ap;
	va_start(ap, fmt);
	vfprintf(f, fmt, ap);
	va_end(ap);
	fputc('\n', f);
	if (f != stderr)
		fclose(f);
}

/* UTF-16 to UTF-8, for the log. */
static const char *utf8(const WCHAR *s, char *buf, size_t size)
{
	size_t n = 0;
	for (; s && *s && n + 4 < size; s++) {
		WCHAR c = *s;
		if (c < 0x80) {
			buf[n++] = (char)c;
		} else if (c < 0x800) {
			buf[n++] = (char)(0xC0 | (c >> 6));
			buf[n++] = (char)(0x80 | (c & 0x3F));
		} else {
			buf[n++] = (char)(0xE0 | (c >> 12));
			buf[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
			buf[n++] = (char)(0x80 | (c & 0x3F));
		}
	}
	buf[n] = 0;
	return buf;
}

int RegFlushKey(uint32_t hKey)
{
	log_line("RegFlushKey 0x%x", hKey);
	return 0;
}

void *CreateFileW(const WCHAR *name, uint32_t access, uint32_t share, void *sa, uint32_t disposition, uint32_t flags, void *tmpl)
{
	char buf[1024];
	log_line("CreateFileW %s", utf8(name, buf, sizeof buf));
	return (void *)1;
}

int DeviceIoControl(void *handle, uint32_t code, const uint8_t *in, uint32_t in_size, void *out, uint32_t out_size, uint32_t *returned, void *overlapped)
{
	char buf[1024];
	log_line("DeviceIoControl 0x%x %s", code, in ? utf8((const WCHAR *)in, buf, sizeof buf) : "");
	if (returned)
		*returned = 0;
	return 1;
}

int CloseHandle(void *handle)
{
	log_line("CloseHandle");
	return 1;
}

int SetLocalTime(const SYSTEMTIME *st)
{
	log_line("SetLocalTime %04u-%02u-%02u %02u:%02u:%02u", st->wYear, st->wMonth, st->wDay, st->wHour, st->wMinute, st->wSecond);
	return 1;
}

int SetLocaleInfoW(uint32_t locale, uint32_t type, const WCHAR *data)
{
	char buf[1024];
	log_line("SetLocaleInfoW 0x%x 0x%x %s", locale, type, utf8(data, buf, sizeof buf));
	return 1;
}

int MessageBeep(uint32_t type)
{
	log_line("MessageBeep %u", type);
	return 1;
}

int AddFontResourceW(const WCHAR *file)
{
	char buf[1024];
	log_line("AddFontResourceW %s", utf8(file, buf, sizeof buf));
	return 1;
}

int RemoveFontResourceW(const WCHAR *file)
{
	char buf[1024];
	log_line("RemoveFontResourceW %s", utf8(file, buf, sizeof buf));
	return 1;
}

void *LoadLibraryW(const WCHAR *file)
{
	char buf[1024];
	log_line("LoadLibraryW %s", utf8(file, buf, sizeof buf));
	return strdup(buf);
}

static int32_t DllRegisterServer(void)
{
	log_line("DllRegisterServer %s", last_library);
	return 0;
}

void *GetProcAddressW(void *module, const WCHAR *name)
{
	char buf[256];
	utf8(name, buf, sizeof buf);
	log_line("GetProcAddressW %s %s", (const char *)module, buf);
	if (strcmp(buf, "DllRegisterServer") != 0)
		return NULL;
	snprintf(last_library, sizeof last_library, "%s", (const char *)module);
	return (void *)DllRegisterServer;
}

int FreeLibrary(void *module)
{
	log_line("FreeLibrary %s", (const char *)module);
	free(module);
	return 1;
}
