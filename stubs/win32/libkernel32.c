/* Stand-in for the Windows kernel32.dll calls that ZENRIVAN.Framework.Utils.Win32 declares.
 * Drives are folders of this machine named by FSQ_VOLUMES="C=/some/folder;D=/other/folder,FAT32"
 * (file system NTFS unless one is given), read on every call. Strings are UTF-16 as on Windows. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <fcntl.h>
#include <fnmatch.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <unistd.h>
#include "wstr.h"

typedef uint32_t DWORD;
typedef int BOOL;
typedef struct { DWORD dwLowDateTime, dwHighDateTime; } FILETIME;
typedef struct {
	DWORD dwFileAttributes;
	FILETIME ftCreationTime, ftLastAccessTime, ftLastWriteTime;
	DWORD nFileSizeHigh, nFileSizeLow, dwReserved0, dwReserved1;
	uint16_t cFileName[260], cAlternateFileName[14];
} WIN32_FIND_DATAW;
typedef struct {
	int64_t CreationTime, LastAccessTime, LastWriteTime, ChangeTime;
	DWORD FileAttributes;
} FILE_BASIC_INFO;
typedef struct {
	DIR *dir;
	char folder[PATH_MAX], pattern[NAME_MAX + 1];
} FIND;

#define INVALID_HANDLE_VALUE ((void *)(intptr_t)-1)
#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define FILE_ATTRIBUTE_NORMAL 0x80

/* Looks up drive letter c in FSQ_VOLUMES: its folder and file system name. */
static int volume(int c, char *folder, char *fs)
{
	const char *s = getenv("FSQ_VOLUMES");
	while (s && *s) {
		const char *end = strchr(s, ';');
		int n = end ? end - s : (int)strlen(s);
		const char *comma = memchr(s, ',', n);
		if (n > 2 && s[1] == '=' && toupper(s[0]) == toupper(c)) {
			snprintf(folder, PATH_MAX, "%.*s", (int)((comma ? comma - s : n) - 2), s + 2);
			snprintf(fs, 32, "%.*s", comma ? (int)(s + n - comma - 1) : 4, comma ? comma + 1 : "NTFS");
			return 1;
		}
		s = end ? end + 1 : NULL;
	}
	return 0;
}

/* "X:\a\b" into the path under X's folder, "folder/a/b"; fs gets the file system name. */
static int unixpath(const uint16_t *w, char *out, char *fs)
{
	char p[PATH_MAX], folder[PATH_MAX], name[32];
	to8(w, p, sizeof p);
	if (p[0] == 0 || p[1] != ':' || !volume(p[0], folder, fs ? fs : name))
		return 0;
	for (char *q = p; *q; q++)
		if (*q == '\\')
			*q = '/';
	snprintf(out, PATH_MAX, "%s%s", folder, p + 2);
	return 1;
}

/* 100-nanosecond ticks since 1601, as Windows keeps file times. */
static uint64_t ticks(struct statx_timestamp t)
{
	return (uint64_t)(t.tv_sec + 11644473600LL) * 10000000 + t.tv_nsec / 100;
}

static FILETIME filetime(struct statx_timestamp t)
{
	uint64_t v = ticks(t);
	FILETIME f = { (DWORD)v, (DWORD)(v >> 32) };
	return f;
}

static int stat_path(int at, const char *path, int flags, struct statx *x)
{
	if (statx(at, path, flags, STATX_BASIC_STATS | STATX_BTIME, x))
		return 0;
	/* No birth time on this file system: the inode change time is the nearest. */
	if (!(x->stx_mask & STATX_BTIME))
		x->stx_btime = x->stx_ctime;
	return 1;
}

DWORD GetLogicalDriveStringsW(DWORD nBufferLength, uint16_t *lpBuffer)
{
	char folder[PATH_MAX], fs[32], letters[27];
	DWORD n = 0, i;
	for (int c = 'A'; c <= 'Z'; c++)
		if (volume(c, folder, fs))
			letters[n++] = c;
	if (n * 4 + 1 > nBufferLength)
		return n * 4 + 1;
	for (i = 0; i < n; i++) {
		lpBuffer[i * 4] = letters[i];
		lpBuffer[i * 4 + 1] = ':';
		lpBuffer[i * 4 + 2] = '\\';
		lpBuffer[i * 4 + 3] = 0;
	}
	lpBuffer[n * 4] = 0;
	return n * 4;
}

DWORD GetDriveTypeW(const uint16_t *lpRootPathName)
{
	char path[PATH_MAX];
	struct stat st;
	if (!lpRootPathName || !unixpath(lpRootPathName, path, NULL) || stat(path, &st) || !S_ISDIR(st.st_mode))
		return 1; /* DRIVE_NO_ROOT_DIR */
	return 3; /* DRIVE_FIXED */
}

BOOL GetVolumeInformationW(const uint16_t *lpRootPathName, uint16_t *lpVolumeNameBuffer, DWORD nVolumeNameSize,
	DWORD *lpVolumeSerialNumber, DWORD *lpMaximumComponentLength, DWORD *lpFileSystemFlags,
	uint16_t *lpFileSystemNameBuffer, DWORD nFileSystemNameSize)
{
	char path[PATH_MAX], fs[32];
	struct statvfs v;
	if (!lpRootPathName || !unixpath(lpRootPathName, path, fs) || statvfs(path, &v))
		return 0;
	if (lpVolumeNameBuffer && nVolumeNameSize)
		lpVolumeNameBuffer[0] = 0;
	if (lpVolumeSerialNumber)
		*lpVolumeSerialNumber = (DWORD)v.f_fsid;
	if (lpMaximumComponentLength)
		*lpMaximumComponentLength = v.f_namemax;
	if (lpFileSystemFlags)
		*lpFileSystemFlags = 7; /* case-sensitive search, case-preserved names, Unicode on disk */
	if (lpFileSystemNameBuffer && nFileSystemNameSize)
		to16(fs, strlen(fs), lpFileSystemNameBuffer, nFileSystemNameSize);
	return 1;
}

BOOL GetDiskFreeSpaceW(const uint16_t *lpRootPathName, DWORD *lpSectorsPerCluster, DWORD *lpBytesPerSector,
	DWORD *lpNumberOfFreeClusters, DWORD *lpTotalNumberOfClusters)
{
	char path[PATH_MAX];
	struct statvfs v;
	if (!lpRootPathName || !unixpath(lpRootPathName, path, NULL) || statvfs(path, &v))
		return 0;
	/* A cluster is the file system's block; counts above 32 bits are capped as Windows does. */
	*lpBytesPerSector = 512;
	*lpSectorsPerCluster = v.f_frsize > 512 ? v.f_frsize / 512 : 1;
	*lpNumberOfFreeClusters = v.f_bavail > 0xFFFFFFFFu ? 0xFFFFFFFFu : (DWORD)v.f_bavail;
	*lpTotalNumberOfClusters = v.f_blocks > 0xFFFFFFFFu ? 0xFFFFFFFFu : (DWORD)v.f_blocks;
	return 1;
}

/* The next entry of f that matches its pattern, into d. */
static BOOL next(FIND *f, WIN32_FIND_DATAW *d)
{
	struct dirent *e;
	struct statx x;
	while ((e = readdir(f->dir)))
		if (!fnmatch(f->pattern, e->d_name, FNM_NOESCAPE) && stat_path(dirfd(f->dir), e->d_name, AT_SYMLINK_NOFOLLOW, &x)) {
			memset(d, 0, sizeof *d);
			d->dwFileAttributes = S_ISDIR(x.stx_mode) ? FILE_ATTRIBUTE_DIRECTORY : FILE_ATTRIBUTE_NORMAL;
			d->ftCreationTime = filetime(x.stx_btime);
			d->ftLastAccessTime = filetime(x.stx_atime);
			d->ftLastWriteTime = filetime(x.stx_mtime);
			if (!S_ISDIR(x.stx_mode)) {
				d->nFileSizeHigh = (DWORD)(x.stx_size >> 32);
				d->nFileSizeLow = (DWORD)x.stx_size;
			}
			to16(e->d_name, strlen(e->d_name), d->cFileName, 260);
			return 1;
		}
	return 0;
}

void *FindFirstFileW(const uint16_t *lpFileName, WIN32_FIND_DATAW *lpFindFileData)
{
	char path[PATH_MAX];
	char *slash;
	FIND *f;
	if (!unixpath(lpFileName, path, NULL) || !(slash = strrchr(path, '/')))
		return INVALID_HANDLE_VALUE;
	f = calloc(1, sizeof *f);
	*slash = 0;
	snprintf(f->folder, sizeof f->folder, "%s", path[0] ? path : "/");
	snprintf(f->pattern, sizeof f->pattern, "%s", slash + 1);
	if ((f->dir = opendir(f->folder)) && next(f, lpFindFileData))
		return f;
	if (f->dir)
		closedir(f->dir);
	free(f);
	return INVALID_HANDLE_VALUE;
}

BOOL FindNextFileW(void *hFindFile, WIN32_FIND_DATAW *lpFindFileData)
{
	return next(hFindFile, lpFindFileData);
}

BOOL FindClose(void *hFindFile)
{
	FIND *f = hFindFile;
	closedir(f->dir);
	free(f);
	return 1;
}

/* Opens an existing file or folder for its information only; the handle is the descriptor. */
void *CreateFileW(const uint16_t *lpFileName, DWORD dwDesiredAccess, DWORD dwShareMode, void *lpSecurityAttributes,
	DWORD dwCreationDisposition, DWORD dwFlagsAndAttributes, void *hTemplateFile)
{
	char path[PATH_MAX];
	int fd;
	if (!unixpath(lpFileName, path, NULL) || (fd = open(path, O_PATH)) < 0)
		return INVALID_HANDLE_VALUE;
	return (void *)(intptr_t)fd;
}

BOOL GetFileInformationByHandleEx(void *hFile, int FileInformationClass, FILE_BASIC_INFO *lpFileInformation, DWORD dwBufferSize)
{
	struct statx x;
	if (FileInformationClass != 0 || dwBufferSize < sizeof *lpFileInformation
		|| !stat_path((int)(intptr_t)hFile, "", AT_EMPTY_PATH, &x))
		return 0;
	lpFileInformation->CreationTime = ticks(x.stx_btime);
	lpFileInformation->LastAccessTime = ticks(x.stx_atime);
	lpFileInformation->LastWriteTime = ticks(x.stx_mtime);
	lpFileInformation->ChangeTime = ticks(x.stx_ctime);
	lpFileInformation->FileAttributes = S_ISDIR(x.stx_mode) ? FILE_ATTRIBUTE_DIRECTORY : FILE_ATTRIBUTE_NORMAL;
	return 1;
}

BOOL CloseHandle(void *hObject)
{
	return close((int)(intptr_t)hObject) == 0;
}
