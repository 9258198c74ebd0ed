/* Stand-in for shell32.dll (Windows shell) under Mono on Linux, for the program's own P/Invoke
 * wrapper Shell32Api. There are no shell folders or icons in executables here: each call answers
 * that it has none, and the callers fall back (e.g. to Environment.GetFolderPath). Only the shell
 * library itself holds icons, as the system's does, and it gives every file and folder its file
 * icon: blank ones, made as icon handles of Mono's GDI+ (libgdiplus), where an icon handle is an
 * image. */
#include <stdint.h>
#include <dlfcn.h>

int32_t SHGetFolderPath(intptr_t owner, int32_t csidl, intptr_t token, uint32_t flags, uint16_t *path) { return (int32_t)0x80004005; } /* E_FAIL */
enum { SHELL_ICONS = 64 };

static int is_shell_library(const uint16_t *file)
{
	static const char name[] = "shell32.dll";
	size_t n = 0, k = sizeof name - 1, i;
	while (file && file[n]) n++;
	if (n < k) return 0;
	for (i = 0; i < k; i++)
		if ((file[n - k + i] | 0x20) != (name[i] | 0x20)) return 0;
	return 1;
}

static intptr_t blank_icon(int32_t size)
{
	static void *gdiplus;
	int (*create)(int32_t, int32_t, int32_t, int32_t, void *, void **);
	int (*to_icon)(void *, void **);
	void *bitmap = 0, *icon = 0;
	if (!gdiplus) gdiplus = dlopen("libgdiplus.so.0", RTLD_LAZY);
	if (!gdiplus) return 0;
	create = (int (*)(int32_t, int32_t, int32_t, int32_t, void *, void **))dlsym(gdiplus, "GdipCreateBitmapFromScan0");
	to_icon = (int (*)(void *, void **))dlsym(gdiplus, "GdipCreateHICONFromBitmap");
	if (!create || !to_icon || create(size, size, 0, 0x26200A /* 32bpp ARGB */, 0, &bitmap) != 0) return 0;
	to_icon(bitmap, &icon);
	return (intptr_t)icon;
}

/* index -1 with no arrays asks for the number of icons in the file. */
int32_t ExtractIconEx(const uint16_t *file, int32_t index, intptr_t *large, intptr_t *small, int32_t n)
{
	int32_t i;
	if (!is_shell_library(file)) return 0; /* no icons in the file */
	if (index == -1 && !large && !small) return SHELL_ICONS;
	if (index < 0 || index >= SHELL_ICONS) return 0;
	for (i = 0; i < n && index + i < SHELL_ICONS; i++)
	{
		if (large) large[i] = blank_icon(32);
		if (small) small[i] = blank_icon(16);
	}
	return i;
}
/* A file's or folder's icon (SHGFI_ICON 0x100) is the shell's blank one, small (SHGFI_SMALLICON 0x1) or
 * large; the handle comes first in SHFILEINFO. Nothing else is known of a file here. */
intptr_t SHGetFileInfo(const uint16_t *path, uint32_t attributes, void *info, int32_t size, uint32_t flags)
{
	if (!(flags & 0x100) || !info || size < (int32_t)sizeof(intptr_t)) return 0;
	*(intptr_t *)info = blank_icon((flags & 0x1) ? 16 : 32);
	return *(intptr_t *)info != 0;
}
