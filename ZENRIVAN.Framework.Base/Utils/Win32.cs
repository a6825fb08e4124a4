/*
 * P/Invoke declarations and constants for kernel32 and netapi32. They cover listing drives and
 * their types, volume and free-space data, walking directories with FindFirstFile and
 * FindNextFile, reading a file's times through a handle, and listing network shares. Callers own
 * every handle and buffer that these calls return.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZENRIVAN.Framework.Utils
{
    /// <summary>
    /// Declarations of the Windows calls that the framework and the volume engine use.
    /// </summary>
    public sealed class Win32
    {
        private Win32() {}

        public const uint GENERIC_READ = 0x80000000;
        public const uint FILE_SHARE_READ = 0x00000001;
        public const uint FILE_SHARE_WRITE = 0x00000002;
        public const uint OPEN_EXISTING = 3;
        /// <summary>
        /// CreateFile needs this flag to open a directory rather than a file, so
        /// GetFileInformationByHandleEx can read the times of directories too.
        /// </summary>
        public const uint FILE_FLAG_BACKUP_SEMANTICS = 0x02000000;
        public const uint FILE_ATTRIBUTE_DIRECTORY = 0x00000010;
        /// <summary>
        /// The FILE_INFO_BY_HANDLE_CLASS value that asks GetFileInformationByHandleEx for a
        /// FILE_BASIC_INFO.
        /// </summary>
        public const int FileBasicInfo = 0;
        /// <summary>
        /// What FindFirstFile and CreateFile return on failure; compare against it before using or
        /// closing the handle.
        /// </summary>
        public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// The level 2 record of NetShareEnum. Its strings are marshalled from Unicode pointers in
        /// the native buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHARE_INFO_2
        {
            public string shi2_netname;
            public uint shi2_type;
            public string shi2_remark;
            public uint shi2_permissions;
            public uint shi2_max_uses;
            public uint shi2_current_uses;
            public string shi2_path;
            public string shi2_passwd;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WIN32_FIND_DATA
        {
            public uint dwFileAttributes;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
            /// <summary>
            /// The size is split into two halves, size = (high &lt;&lt; 32) | low. For example,
            /// high 1 and low 0 give 4294967296 bytes.
            /// </summary>
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            /// <summary>
            /// Fixed inline buffers keep the struct's size and field offsets equal to the native
            /// record that the W calls fill.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct FILE_BASIC_INFO
        {
            /// <summary>
            /// Times are FILETIME counts of 100-nanosecond ticks, which DateTime.FromFileTimeUtc
            /// converts.
            /// </summary>
            public long CreationTime;
            public long LastAccessTime;
            public long LastWriteTime;
            public long ChangeTime;
            public uint FileAttributes;
        }

        [DllImport("kernel32", CharSet = CharSet.Unicode, EntryPoint = "GetVolumeInformationW")]
        public static extern bool GetVolumeInformation(string lpRootPathName, StringBuilder lpVolumeNameBuffer, uint nVolumeNameSize,
            ref uint lpVolumeSerialNumber, ref uint lpMaximumComponentLength, ref uint lpFileSystemFlags,
            StringBuilder lpFileSystemNameBuffer, uint nFileSystemNameSize);

        /// <summary>
        /// Returns the number of characters written, not counting the final null. It returns the
        /// size needed when the buffer is too short, and 0 on failure.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode, EntryPoint = "GetLogicalDriveStringsW")]
        public static extern uint GetLogicalDriveStrings(uint nBufferLength, [Out] char[] lpBuffer);

        [DllImport("kernel32", CharSet = CharSet.Unicode, EntryPoint = "GetDriveTypeW")]
        public static extern uint GetDriveType(string lpRootPathName);

        [DllImport("kernel32", CharSet = CharSet.Unicode, EntryPoint = "GetDiskFreeSpaceW")]
        public static extern bool GetDiskFreeSpace(string lpRootPathName, out uint lpSectorsPerCluster, out uint lpBytesPerSector,
            out uint lpNumberOfFreeClusters, out uint lpTotalNumberOfClusters);

        /// <summary>
        /// A handle that is not INVALID_HANDLE_VALUE must be released with FindClose, not with
        /// CloseHandle.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode, EntryPoint = "FindFirstFileW")]
        public static extern IntPtr FindFirstFile(string lpFileName, out WIN32_FIND_DATA lpFindFileData);

        [DllImport("kernel32", CharSet = CharSet.Unicode, EntryPoint = "FindNextFileW")]
        public static extern bool FindNextFile(IntPtr hFindFile, out WIN32_FIND_DATA lpFindFileData);

        [DllImport("kernel32")]
        public static extern bool FindClose(IntPtr hFindFile);

        [DllImport("kernel32", CharSet = CharSet.Unicode, EntryPoint = "CreateFileW")]
        public static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes,
            uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32")]
        public static extern bool GetFileInformationByHandleEx(IntPtr hFile, int FileInformationClass,
            out FILE_BASIC_INFO lpFileInformation, uint dwBufferSize);

        [DllImport("kernel32")]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// On success at level 2, the buffer holds entriesread SHARE_INFO_2 records and must be
        /// freed with NetApiBufferFree.
        /// </summary>
        [DllImport("netapi32", CharSet = CharSet.Unicode)]
        public static extern int NetShareEnum(string ServerName, int level, ref IntPtr bufPtr, uint prefmaxlen,
            ref int entriesread, ref int totalentries, ref int resume_handle);

        [DllImport("netapi32")]
        public static extern int NetApiBufferFree(IntPtr Buffer);
    }
}
