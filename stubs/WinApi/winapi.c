/*
 * Stand-in for the Windows system libraries (kernel32.dll, shlwapi.dll, mpr.dll, shell32.dll,
 * user32.dll) that TORTALIX.General calls through DllImport. Built as one native library and
 * mapped to those names by the dllmap in TORTALIX.General.dll.config, so the project's Windows
 * calls run on Linux under Mono. Paths may use "\" or "/" and may carry the "\\?\" prefix.
 * Strings of the "W" functions are UTF-16, as marshalled for CharSet.Unicode; functions declared
 * with CharSet.Auto or Ansi get UTF-8 from Mono on Linux.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <fnmatch.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>

typedef uint16_t WCHAR;
typedef int32_t BOOL;
typedef uint32_t DWORD;

#define EXPORT __attribute__((visibility("default")))

#define INVALID_HANDLE_VALUE ((intptr_t)-1)
#define INVALID_FILE_ATTRIBUTES 0xFFFFFFFFu

#define FILE_ATTRIBUTE_READONLY 0x01
#define FILE_ATTRIBUTE_HIDDEN 0x02
#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define FILE_ATTRIBUTE_ARCHIVE 0x20
#define FILE_ATTRIBUTE_NORMAL 0x80

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_NO_MORE_FILES 18
#define ERROR_SHARING_VIOLATION 32
#define ERROR_NOT_SUPPORTED 50
#define ERROR_BAD_NETPATH 53
#define ERROR_FILE_EXISTS 80
#define ERROR_INVALID_PARAMETER 87
#define ERROR_DISK_FULL 112
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_DIR_NOT_EMPTY 145
#define ERROR_ALREADY_EXISTS 183
#define ERROR_FILENAME_EXCED_RANGE 206
#define ERROR_REQUEST_ABORTED 1235

#define COPY_FILE_FAIL_IF_EXISTS 0x1
#define PROGRESS_CONTINUE 0
#define PROGRESS_CANCEL 1
#define PROGRESS_STOP 2
#define PROGRESS_QUIET 3
#define CALLBACK_CHUNK_FINISHED 0
#define CALLBACK_STREAM_SWITCH 1

/* Seconds from 1 January 1601 to 1 January 1970. */
#define EPOCH_DIFF 11644473600LL

typedef struct
{
	DWORD dwLowDateTime;
	DWORD dwHighDateTime;
} FILETIME;

typedef struct
{
	DWORD dwFileAttributes;
	FILETIME ftCreationTime;
	FILETIME ftLastAccessTime;
	FILETIME ftLastWriteTime;
	DWORD nFileSizeHigh;
	DWORD nFileSizeLow;
	DWORD dwReserved0;
	DWORD dwReserved1;
	WCHAR cFileName[260];
	WCHAR cAlternateFileName[14];
} WIN32_FIND_DATAW;

/* Mono reads errno as the last Win32 error after a SetLastError call, so the Windows code goes there. */
static void SetLastError(DWORD Code)
{
	errno = (int)Code;
}

static DWORD ErrnoToWin32(int Err, BOOL IsPath)
{
	switch (Err)
	{
		case ENOENT: return IsPath ? ERROR_PATH_NOT_FOUND : ERROR_FILE_NOT_FOUND;
		case ENOTDIR: return ERROR_PATH_NOT_FOUND;
		case EACCES:
		case EPERM:
		case EROFS: return ERROR_ACCESS_DENIED;
		case EEXIST: return ERROR_ALREADY_EXISTS;
		case ENOTEMPTY: return ERROR_DIR_NOT_EMPTY;
		case ENOSPC: return ERROR_DISK_FULL;
		case EBUSY: return ERROR_SHARING_VIOLATION;
		case ENAMETOOLONG: return ERROR_FILENAME_EXCED_RANGE;
		case ENOMEM: return ERROR_NOT_ENOUGH_MEMORY;
		case EBADF: return ERROR_INVALID_HANDLE;
		default: return ERROR_INVALID_PARAMETER;
	}
}

static void SetLastErrorFromErrno(BOOL IsPath)
{
	SetLastError(ErrnoToWin32(errno, IsPath));
}

/* ---------------------------------------------------------------------------------------------
 * Strings and paths
 * ------------------------------------------------------------------------------------------- */

/* UTF-16 to a newly allocated UTF-8 string. */
static char *Utf16ToUtf8(const WCHAR *Src)
{
	size_t Len = 0;
	while (Src[Len]) Len++;
	char *Out = malloc(Len * 3 + 1);
	if (!Out) return NULL;
	char *P = Out;
	for (size_t i = 0; i < Len; i++)
	{
		uint32_t C = Src[i];
		if (C >= 0xD800 && C <= 0xDBFF && i + 1 < Len && Src[i + 1] >= 0xDC00 && Src[i + 1] <= 0xDFFF)
		{
			C = 0x10000 + ((C - 0xD800) << 10) + (Src[i + 1] - 0xDC00);
			i++;
		}
		if (C < 0x80) *P++ = (char)C;
		else if (C < 0x800) { *P++ = (char)(0xC0 | (C >> 6)); *P++ = (char)(0x80 | (C & 0x3F)); }
		else if (C < 0x10000) { *P++ = (char)(0xE0 | (C >> 12)); *P++ = (char)(0x80 | ((C >> 6) & 0x3F)); *P++ = (char)(0x80 | (C & 0x3F)); }
		else { *P++ = (char)(0xF0 | (C >> 18)); *P++ = (char)(0x80 | ((C >> 12) & 0x3F)); *P++ = (char)(0x80 | ((C >> 6) & 0x3F)); *P++ = (char)(0x80 | (C & 0x3F)); }
	}
	*P = 0;
	return Out;
}

/* UTF-8 into a UTF-16 buffer of Max characters (terminator included); returns the length written. */
static size_t Utf8ToUtf16(const char *Src, WCHAR *Dest, size_t Max)
{
	const unsigned char *S = (const unsigned char *)Src;
	size_t N = 0;
	while (*S && N + 1 < Max)
	{
		uint32_t C;
		if (*S < 0x80) C = *S++;
		else if ((*S & 0xE0) == 0xC0 && S[1]) { C = ((S[0] & 0x1F) << 6) | (S[1] & 0x3F); S += 2; }
		else if ((*S & 0xF0) == 0xE0 && S[1] && S[2]) { C = ((S[0] & 0x0F) << 12) | ((S[1] & 0x3F) << 6) | (S[2] & 0x3F); S += 3; }
		else if ((*S & 0xF8) == 0xF0 && S[1] && S[2] && S[3]) { C = ((S[0] & 0x07) << 18) | ((S[1] & 0x3F) << 12) | ((S[2] & 0x3F) << 6) | (S[3] & 0x3F); S += 4; }
		else { C = '?'; S++; }
		if (C >= 0x10000)
		{
			if (N + 2 >= Max) break;
			C -= 0x10000;
			Dest[N++] = (WCHAR)(0xD800 + (C >> 10));
			Dest[N++] = (WCHAR)(0xDC00 + (C & 0x3FF));
		}
		else
			Dest[N++] = (WCHAR)C;
	}
	if (Max > 0) Dest[N] = 0;
	return N;
}

/* Turns a Windows-style path into a local one: drops "\\?\" (or "\\?\UNC\" to "//") and a drive
   letter, and makes every "\" a "/". The result is newly allocated. */
static char *LocalPath(const char *Path)
{
	if (strncmp(Path, "\\\\?\\UNC\\", 8) == 0)
	{
		char *R = malloc(strlen(Path));
		if (!R) return NULL;
		strcpy(R, "//");
		strcat(R, Path + 8);
		Path = R;
		for (char *P = R; *P; P++) if (*P == '\\') *P = '/';
		return R;
	}
	if (strncmp(Path, "\\\\?\\", 4) == 0) Path += 4;
	/* A drive such as "C:\" is the one local root here. */
	if (((Path[0] | 32) >= 'a' && (Path[0] | 32) <= 'z') && Path[1] == ':' && (Path[2] == '\\' || Path[2] == '/' || !Path[2]))
	{
		if (!Path[2]) return strdup("/");
		Path += 2;
	}
	char *R = strdup(Path);
	if (!R) return NULL;
	for (char *P = R; *P; P++) if (*P == '\\') *P = '/';
	return R;
}

static char *LocalPathW(const WCHAR *Path)
{
	if (!Path) return NULL;
	char *U = Utf16ToUtf8(Path);
	if (!U) return NULL;
	char *R = LocalPath(U);
	free(U);
	return R;
}

static void ToFileTime(time_t Sec, long NSec, FILETIME *FT)
{
	int64_t V = ((int64_t)Sec + EPOCH_DIFF) * 10000000LL + NSec / 100;
	FT->dwLowDateTime = (DWORD)(V & 0xFFFFFFFF);
	FT->dwHighDateTime = (DWORD)((uint64_t)V >> 32);
}

static struct timespec FromFileTime(const FILETIME *FT)
{
	int64_t V = ((int64_t)FT->dwHighDateTime << 32) | FT->dwLowDateTime;
	struct timespec T;
	T.tv_sec = (time_t)(V / 10000000LL - EPOCH_DIFF);
	T.tv_nsec = (long)(V % 10000000LL) * 100;
	return T;
}

static DWORD AttributesFromStat(const char *Name, const struct stat *St)
{
	DWORD A = 0;
	if (S_ISDIR(St->st_mode)) A |= FILE_ATTRIBUTE_DIRECTORY;
	if (!(St->st_mode & S_IWUSR)) A |= FILE_ATTRIBUTE_READONLY;
	if (Name[0] == '.' && strcmp(Name, ".") != 0 && strcmp(Name, "..") != 0) A |= FILE_ATTRIBUTE_HIDDEN;
	if (!S_ISDIR(St->st_mode)) A |= FILE_ATTRIBUTE_ARCHIVE;
	if (A == 0) A = FILE_ATTRIBUTE_NORMAL;
	return A;
}

static const char *BaseName(const char *Path)
{
	const char *S = strrchr(Path, '/');
	return S ? S + 1 : Path;
}

/* ---------------------------------------------------------------------------------------------
 * kernel32: directory listing
 * ------------------------------------------------------------------------------------------- */

typedef struct
{
	DIR *Dir;          /* NULL for a lookup of one named entry */
	char *DirPath;
	char *Pattern;
	BOOL Done;
} FindHandle;

static BOOL FillFindData(const char *DirPath, const char *Name, WIN32_FIND_DATAW *Data)
{
	size_t Len = strlen(DirPath) + strlen(Name) + 2;
	char *Full = malloc(Len);
	if (!Full) return 0;
	snprintf(Full, Len, "%s/%s", DirPath, Name);
	struct stat St;
	/* Links are followed, so a link reads as what it points at; a broken link reads as itself. */
	int R = stat(Full, &St);
	if (R != 0) R = lstat(Full, &St);
	free(Full);
	if (R != 0) return 0;
	memset(Data, 0, sizeof(*Data));
	Data->dwFileAttributes = AttributesFromStat(Name, &St);
	ToFileTime(St.st_ctim.tv_sec, St.st_ctim.tv_nsec, &Data->ftCreationTime);
	ToFileTime(St.st_atim.tv_sec, St.st_atim.tv_nsec, &Data->ftLastAccessTime);
	ToFileTime(St.st_mtim.tv_sec, St.st_mtim.tv_nsec, &Data->ftLastWriteTime);
	/* Linux keeps no creation time; the change time stands in, but never later than the last write. */
	if (St.st_ctim.tv_sec > St.st_mtim.tv_sec) Data->ftCreationTime = Data->ftLastWriteTime;
	if (!S_ISDIR(St.st_mode))
	{
		uint64_t Size = (uint64_t)St.st_size;
		Data->nFileSizeHigh = (DWORD)(Size >> 32);
		Data->nFileSizeLow = (DWORD)(Size & 0xFFFFFFFF);
	}
	Utf8ToUtf16(Name, Data->cFileName, 260);
	return 1;
}

static BOOL HasWildcards(const char *S)
{
	return strpbrk(S, "*?") != NULL;
}

static BOOL PatternMatches(const char *Pattern, const char *Name)
{
	/* "*.*" matches every name, with or without a dot, as on Windows. */
	if (strcmp(Pattern, "*.*") == 0 || strcmp(Pattern, "*") == 0) return 1;
	return fnmatch(Pattern, Name, FNM_CASEFOLD) == 0;
}

static BOOL FindNextInternal(FindHandle *H, WIN32_FIND_DATAW *Data)
{
	if (H->Done || !H->Dir)
	{
		SetLastError(ERROR_NO_MORE_FILES);
		return 0;
	}
	struct dirent *E;
	while ((E = readdir(H->Dir)) != NULL)
	{
		if (!PatternMatches(H->Pattern, E->d_name)) continue;
		if (FillFindData(H->DirPath, E->d_name, Data)) return 1;
	}
	H->Done = 1;
	SetLastError(ERROR_NO_MORE_FILES);
	return 0;
}

static void FreeFindHandle(FindHandle *H)
{
	if (H->Dir) closedir(H->Dir);
	free(H->DirPath);
	free(H->Pattern);
	free(H);
}

EXPORT intptr_t FindFirstFileW(const WCHAR *FileName, WIN32_FIND_DATAW *Data)
{
	char *Path = LocalPathW(FileName);
	if (!Path) { SetLastError(ERROR_INVALID_PARAMETER); return INVALID_HANDLE_VALUE; }

	FindHandle *H = calloc(1, sizeof(FindHandle));
	if (!H) { free(Path); SetLastError(ERROR_NOT_ENOUGH_MEMORY); return INVALID_HANDLE_VALUE; }

	char *Slash = strrchr(Path, '/');
	if (Slash == Path) { H->DirPath = strdup("/"); H->Pattern = strdup(Path + 1); }
	else if (Slash) { *Slash = 0; H->DirPath = strdup(Path); H->Pattern = strdup(Slash + 1); }
	else { H->DirPath = strdup("."); H->Pattern = strdup(Path); }
	free(Path);

	if (!HasWildcards(H->Pattern))
	{
		/* A plain name looks up that one entry. */
		if (H->Pattern[0] && FillFindData(H->DirPath, H->Pattern, Data))
		{
			H->Done = 1;
			return (intptr_t)H;
		}
		BOOL DirMissing = access(H->DirPath, F_OK) != 0;
		FreeFindHandle(H);
		SetLastError(DirMissing ? ERROR_PATH_NOT_FOUND : ERROR_FILE_NOT_FOUND);
		return INVALID_HANDLE_VALUE;
	}

	H->Dir = opendir(H->DirPath);
	if (!H->Dir)
	{
		DWORD Err = ErrnoToWin32(errno, 1);
		FreeFindHandle(H);
		SetLastError(Err);
		return INVALID_HANDLE_VALUE;
	}
	if (!FindNextInternal(H, Data))
	{
		FreeFindHandle(H);
		SetLastError(ERROR_FILE_NOT_FOUND);
		return INVALID_HANDLE_VALUE;
	}
	return (intptr_t)H;
}

EXPORT BOOL FindNextFileW(intptr_t Handle, WIN32_FIND_DATAW *Data)
{
	if (Handle == 0 || Handle == INVALID_HANDLE_VALUE) { SetLastError(ERROR_INVALID_HANDLE); return 0; }
	return FindNextInternal((FindHandle *)Handle, Data);
}

EXPORT BOOL FindClose(intptr_t Handle)
{
	if (Handle == 0 || Handle == INVALID_HANDLE_VALUE) { SetLastError(ERROR_INVALID_HANDLE); return 0; }
	FreeFindHandle((FindHandle *)Handle);
	return 1;
}

/* ---------------------------------------------------------------------------------------------
 * kernel32: files and folders
 * ------------------------------------------------------------------------------------------- */

typedef DWORD (*CopyProgressRoutine)(int64_t TotalFileSize, int64_t TotalBytesTransferred, int64_t StreamSize,
	int64_t StreamBytesTransferred, DWORD StreamNumber, DWORD CallbackReason, intptr_t SourceFile,
	intptr_t DestinationFile, void *Data);

/* Copies the content with progress calls per chunk, then the last write time and the mode, as
   CopyFileEx keeps the time stamp and attributes of the source. */
EXPORT BOOL CopyFileExW(const WCHAR *ExistingFileName, const WCHAR *NewFileName, CopyProgressRoutine Progress,
	void *Data, BOOL *Cancel, DWORD CopyFlags)
{
	char *Src = LocalPathW(ExistingFileName);
	char *Dst = LocalPathW(NewFileName);
	BOOL Result = 0;
	DWORD Err = 0;
	int In = -1, Out = -1;
	char *Buffer = NULL;
	if (!Src || !Dst) { Err = ERROR_INVALID_PARAMETER; goto done; }

	struct stat St;
	In = open(Src, O_RDONLY);
	if (In < 0 || fstat(In, &St) != 0) { Err = ErrnoToWin32(errno, 0); goto done; }
	if (S_ISDIR(St.st_mode)) { Err = ERROR_ACCESS_DENIED; goto done; }

	int Flags = O_WRONLY | O_CREAT | O_TRUNC;
	if (CopyFlags & COPY_FILE_FAIL_IF_EXISTS) Flags |= O_EXCL;
	Out = open(Dst, Flags, 0666);
	if (Out < 0) { Err = (errno == EEXIST) ? ERROR_FILE_EXISTS : ErrnoToWin32(errno, 0); goto done; }

	int64_t Total = St.st_size, Done = 0;
	BOOL Quiet = (Progress == NULL);
	if (!Quiet)
	{
		DWORD R = Progress(Total, 0, Total, 0, 1, CALLBACK_STREAM_SWITCH, 0, 0, Data);
		if (R == PROGRESS_QUIET) Quiet = 1;
		else if (R != PROGRESS_CONTINUE) { Err = ERROR_REQUEST_ABORTED; goto cancelled; }
	}
	const size_t ChunkSize = 1024 * 1024;
	Buffer = malloc(ChunkSize);
	if (!Buffer) { Err = ERROR_NOT_ENOUGH_MEMORY; goto cancelled; }
	for (;;)
	{
		if (Cancel && *Cancel) { Err = ERROR_REQUEST_ABORTED; goto cancelled; }
		ssize_t N = read(In, Buffer, ChunkSize);
		if (N < 0) { if (errno == EINTR) continue; Err = ErrnoToWin32(errno, 0); goto cancelled; }
		if (N == 0) break;
		for (ssize_t Off = 0; Off < N;)
		{
			ssize_t W = write(Out, Buffer + Off, (size_t)(N - Off));
			if (W < 0) { if (errno == EINTR) continue; Err = ErrnoToWin32(errno, 0); goto cancelled; }
			Off += W;
		}
		Done += N;
		if (!Quiet)
		{
			DWORD R = Progress(Total, Done, Total, Done, 1, CALLBACK_CHUNK_FINISHED, 0, 0, Data);
			if (R == PROGRESS_QUIET) Quiet = 1;
			else if (R == PROGRESS_STOP) { Err = ERROR_REQUEST_ABORTED; goto stopped; }
			else if (R != PROGRESS_CONTINUE) { Err = ERROR_REQUEST_ABORTED; goto cancelled; }
		}
	}
	{
		struct timespec Times[2] = { St.st_atim, St.st_mtim };
		futimens(Out, Times);
		fchmod(Out, St.st_mode & 07777);
	}
	Result = 1;
	goto done;

cancelled:
	/* A cancelled copy leaves no destination behind. */
	close(Out);
	Out = -1;
	unlink(Dst);
	goto done;
stopped:
	/* A stopped copy keeps what was written. */
done:
	free(Buffer);
	if (In >= 0) close(In);
	if (Out >= 0) close(Out);
	free(Src);
	free(Dst);
	if (!Result) SetLastError(Err);
	return Result;
}

EXPORT BOOL DeleteFileW(const WCHAR *FileName)
{
	char *P = LocalPathW(FileName);
	if (!P) { SetLastError(ERROR_INVALID_PARAMETER); return 0; }
	int R = unlink(P);
	free(P);
	if (R != 0) { SetLastErrorFromErrno(0); return 0; }
	return 1;
}

EXPORT BOOL RemoveDirectoryW(const WCHAR *PathName)
{
	char *P = LocalPathW(PathName);
	if (!P) { SetLastError(ERROR_INVALID_PARAMETER); return 0; }
	int R = rmdir(P);
	free(P);
	if (R != 0) { SetLastErrorFromErrno(1); return 0; }
	return 1;
}

EXPORT BOOL CreateDirectoryW(const WCHAR *PathName, void *SecurityAttributes)
{
	char *P = LocalPathW(PathName);
	if (!P) { SetLastError(ERROR_INVALID_PARAMETER); return 0; }
	int R = mkdir(P, 0777);
	free(P);
	if (R != 0) { SetLastErrorFromErrno(1); return 0; }
	return 1;
}

/* Like MoveFile, an existing destination is an error rather than being replaced. */
EXPORT BOOL MoveFileW(const WCHAR *ExistingFileName, const WCHAR *NewFileName)
{
	char *Src = LocalPathW(ExistingFileName);
	char *Dst = LocalPathW(NewFileName);
	BOOL Result = 0;
	struct stat St;
	if (!Src || !Dst) SetLastError(ERROR_INVALID_PARAMETER);
	else if (lstat(Dst, &St) == 0) SetLastError(ERROR_ALREADY_EXISTS);
	else if (rename(Src, Dst) != 0) SetLastErrorFromErrno(0);
	else Result = 1;
	free(Src);
	free(Dst);
	return Result;
}

EXPORT DWORD GetFileAttributesW(const WCHAR *FileName)
{
	char *P = LocalPathW(FileName);
	if (!P) { SetLastError(ERROR_INVALID_PARAMETER); return INVALID_FILE_ATTRIBUTES; }
	struct stat St;
	int R = stat(P, &St);
	DWORD A = (R == 0) ? AttributesFromStat(BaseName(P), &St) : INVALID_FILE_ATTRIBUTES;
	if (R != 0) SetLastErrorFromErrno(0);
	free(P);
	return A;
}

/* Only the read-only attribute has a meaning here: it takes away or gives back write permission. */
EXPORT BOOL SetFileAttributesW(const WCHAR *FileName, DWORD Attributes)
{
	char *P = LocalPathW(FileName);
	if (!P) { SetLastError(ERROR_INVALID_PARAMETER); return 0; }
	struct stat St;
	BOOL Result = 0;
	if (stat(P, &St) != 0) SetLastErrorFromErrno(0);
	else
	{
		mode_t Mode = St.st_mode & 07777;
		if (Attributes & FILE_ATTRIBUTE_READONLY) Mode &= ~(S_IWUSR | S_IWGRP | S_IWOTH);
		else Mode |= S_IWUSR;
		if (chmod(P, Mode) != 0) SetLastErrorFromErrno(0);
		else Result = 1;
	}
	free(P);
	return Result;
}

/* The handle is the file descriptor that Mono keeps behind a FileStream's SafeFileHandle. The
   creation time cannot be set on Linux and is left as it is. */
EXPORT BOOL SetFileTime(intptr_t File, const FILETIME *CreationTime, const FILETIME *LastAccessTime,
	const FILETIME *LastWriteTime)
{
	struct timespec Times[2];
	Times[0].tv_sec = 0; Times[0].tv_nsec = UTIME_OMIT;
	Times[1].tv_sec = 0; Times[1].tv_nsec = UTIME_OMIT;
	if (LastAccessTime) Times[0] = FromFileTime(LastAccessTime);
	if (LastWriteTime) Times[1] = FromFileTime(LastWriteTime);
	if (futimens((int)File, Times) != 0) { SetLastErrorFromErrno(0); return 0; }
	return 1;
}

#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u
#define CREATE_NEW 1
#define CREATE_ALWAYS 2
#define OPEN_EXISTING 3
#define OPEN_ALWAYS 4
#define TRUNCATE_EXISTING 5

/* Returns a file descriptor as the handle; a directory opens read-only (as with backup semantics). */
EXPORT intptr_t CreateFileW(const WCHAR *FileName, DWORD DesiredAccess, DWORD ShareMode, void *SecurityAttributes,
	DWORD CreationDisposition, DWORD FlagsAndAttributes, intptr_t TemplateFile)
{
	char *P = LocalPathW(FileName);
	if (!P) { SetLastError(ERROR_INVALID_PARAMETER); return INVALID_HANDLE_VALUE; }
	int Flags;
	if ((DesiredAccess & GENERIC_READ) && (DesiredAccess & GENERIC_WRITE)) Flags = O_RDWR;
	else if (DesiredAccess & GENERIC_WRITE) Flags = O_WRONLY;
	else Flags = O_RDONLY;
	switch (CreationDisposition)
	{
		case CREATE_NEW: Flags |= O_CREAT | O_EXCL; break;
		case CREATE_ALWAYS: Flags |= O_CREAT | O_TRUNC; break;
		case OPEN_ALWAYS: Flags |= O_CREAT; break;
		case TRUNCATE_EXISTING: Flags |= O_TRUNC; break;
		default: break;
	}
	struct stat St;
	if (stat(P, &St) == 0 && S_ISDIR(St.st_mode)) Flags = O_RDONLY | O_DIRECTORY;
	int Fd = open(P, Flags | O_CLOEXEC, 0666);
	if (Fd < 0) SetLastError(errno == EEXIST ? ERROR_FILE_EXISTS : ErrnoToWin32(errno, 0));
	free(P);
	return Fd < 0 ? INVALID_HANDLE_VALUE : (intptr_t)Fd;
}

/* The final path of an open handle, read from /proc, with the "\\?\" start that Windows gives
   when no flags are passed. Returns the length, or the size needed when the buffer is too small. */
EXPORT DWORD GetFinalPathNameByHandleW(intptr_t File, WCHAR *FilePath, DWORD Size, DWORD Flags)
{
	char Link[64], Target[PATH_MAX];
	snprintf(Link, sizeof(Link), "/proc/self/fd/%d", (int)File);
	ssize_t N = readlink(Link, Target, sizeof(Target) - 1);
	if (N < 0) { SetLastErrorFromErrno(0); return 0; }
	Target[N] = 0;
	WCHAR *Temp = malloc((N + 8) * sizeof(WCHAR));
	if (!Temp) { SetLastError(ERROR_NOT_ENOUGH_MEMORY); return 0; }
	Temp[0] = '\\'; Temp[1] = '\\'; Temp[2] = '?'; Temp[3] = '\\';
	size_t Len = 4 + Utf8ToUtf16(Target, Temp + 4, (size_t)N + 4);
	DWORD Result;
	if (Len + 1 > Size) { SetLastError(ERROR_INSUFFICIENT_BUFFER); Result = (DWORD)(Len + 1); }
	else { memcpy(FilePath, Temp, (Len + 1) * sizeof(WCHAR)); Result = (DWORD)Len; }
	free(Temp);
	return Result;
}

/* No power management to hold off here: answers as if no state had been set before (ES_CONTINUOUS). */
EXPORT uint32_t SetThreadExecutionState(uint32_t Flags)
{
	return 0x80000000u;
}

/* Linux has no short 8.3 names, so the long name is the name given. */
EXPORT DWORD GetLongPathNameW(const WCHAR *ShortPath, WCHAR *LongPath, DWORD Size)
{
	size_t Len = 0;
	while (ShortPath[Len]) Len++;
	if (Len + 1 > Size) return (DWORD)(Len + 1);
	memcpy(LongPath, ShortPath, (Len + 1) * sizeof(WCHAR));
	return (DWORD)Len;
}

EXPORT BOOL GetDiskFreeSpaceExW(const WCHAR *DirectoryName, uint64_t *FreeBytesAvailable, uint64_t *TotalNumberOfBytes,
	uint64_t *TotalNumberOfFreeBytes)
{
	char *P = LocalPathW(DirectoryName);
	if (!P) { SetLastError(ERROR_INVALID_PARAMETER); return 0; }
	struct statvfs S;
	int R = statvfs(P, &S);
	free(P);
	if (R != 0) { SetLastErrorFromErrno(1); return 0; }
	if (FreeBytesAvailable) *FreeBytesAvailable = (uint64_t)S.f_bavail * S.f_frsize;
	if (TotalNumberOfBytes) *TotalNumberOfBytes = (uint64_t)S.f_blocks * S.f_frsize;
	if (TotalNumberOfFreeBytes) *TotalNumberOfFreeBytes = (uint64_t)S.f_bfree * S.f_frsize;
	return 1;
}

/* ---------------------------------------------------------------------------------------------
 * shlwapi
 * ------------------------------------------------------------------------------------------- */

/* Fits a path into Max characters (terminator included) by putting "..." in place of the folders
   before the file name, or by cutting the file name itself when that alone is too long. */
EXPORT BOOL PathCompactPathExW(WCHAR *Out, const WCHAR *Src, DWORD Max, DWORD Flags)
{
	if (!Out || Max == 0) return 0;
	size_t Len = 0;
	while (Src[Len]) Len++;
	if (Len < Max)
	{
		memcpy(Out, Src, (Len + 1) * sizeof(WCHAR));
		return 1;
	}
	size_t NameStart = Len;
	while (NameStart > 0 && Src[NameStart - 1] != '\\' && Src[NameStart - 1] != '/') NameStart--;
	size_t NameLen = Len - NameStart;
	size_t Avail = Max - 1;
	if (NameStart > 0 && NameLen + 4 <= Avail)
	{
		/* Keep as much of the start as fits, then "...", the separator and the name. */
		size_t Head = Avail - NameLen - 4;
		memcpy(Out, Src, Head * sizeof(WCHAR));
		Out[Head] = '.'; Out[Head + 1] = '.'; Out[Head + 2] = '.';
		Out[Head + 3] = Src[NameStart - 1];
		memcpy(Out + Head + 4, Src + NameStart, NameLen * sizeof(WCHAR));
		Out[Avail] = 0;
		return 1;
	}
	if (Avail <= 3)
	{
		for (size_t i = 0; i < Avail; i++) Out[i] = '.';
		Out[Avail] = 0;
		return 1;
	}
	memcpy(Out, Src + NameStart, (Avail - 3) * sizeof(WCHAR));
	Out[Avail - 3] = '.'; Out[Avail - 2] = '.'; Out[Avail - 1] = '.';
	Out[Avail] = 0;
	return 1;
}

/* ---------------------------------------------------------------------------------------------
 * mpr: there are no Windows network shares on this host.
 * ------------------------------------------------------------------------------------------- */

EXPORT DWORD WNetAddConnection2W(void *NetResource, const WCHAR *Password, const WCHAR *UserName, DWORD Flags)
{
	return ERROR_BAD_NETPATH;
}

/* ---------------------------------------------------------------------------------------------
 * shell32: no Windows shell here. Icons are not found, the shell's property pages cannot be
 * opened and the user is not a Windows administrator.
 * ------------------------------------------------------------------------------------------- */

EXPORT intptr_t ExtractAssociatedIcon(intptr_t Instance, char *IconPath, uint16_t *IconIndex)
{
	if (IconIndex) *IconIndex = 0;
	return 0;
}

EXPORT BOOL ShellExecuteEx(void *ExecInfo)
{
	SetLastError(ERROR_NOT_SUPPORTED);
	return 0;
}

EXPORT BOOL IsUserAnAdmin(void)
{
	return 0;
}

/* ---------------------------------------------------------------------------------------------
 * user32: window messages and styles belong to Mono's own window system here, so messages sent
 * through the Windows API are not delivered, styles read as none and Windows cannot be shut down.
 * ------------------------------------------------------------------------------------------- */

EXPORT intptr_t SendMessage(intptr_t Wnd, int32_t Msg, int32_t WParam, intptr_t LParam)
{
	return 0;
}

EXPORT int32_t ExitWindowsEx(int32_t Flags, int32_t Reason)
{
	SetLastError(ERROR_NOT_SUPPORTED);
	return 0;
}

EXPORT int32_t GetWindowLong(intptr_t Wnd, int32_t Index)
{
	return 0;
}

EXPORT int32_t SetWindowLong(intptr_t Wnd, int32_t Index, int32_t NewLong)
{
	return 0;
}
