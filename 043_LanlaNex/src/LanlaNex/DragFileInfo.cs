using System;
using System.Runtime.InteropServices;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace LanlaNex
{
    /// <summary>
    /// A file dragged out of the program as a virtual file: its name, its size and the time it
    /// was made, which go into the shell's file descriptor.
    /// </summary>
    public class DragFileInfo
    {
        public readonly string FileName;
        public readonly long FileSize;
        public readonly DateTime WriteTime;

        public DragFileInfo(string pFileName, long pFileSize)
        {
            FileName = pFileName;
            FileSize = pFileSize;
            WriteTime = DateTime.Now;
        }
    }

    /// <summary>
    /// The shell's FILEDESCRIPTORW, laid out as Windows reads it from the FileGroupDescriptorW
    /// data of a drag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct FILEDESCRIPTOR
    {
        public uint dwFlags;
        public Guid clsid;
        public int sizelcx;
        public int sizelcy;
        public int pointlx;
        public int pointly;
        public uint dwFileAttributes;
        public FILETIME ftCreationTime;
        public FILETIME ftLastAccessTime;
        public FILETIME ftLastWriteTime;
        public uint nFileSizeHigh;
        public uint nFileSizeLow;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string cFileName;
    }
}
