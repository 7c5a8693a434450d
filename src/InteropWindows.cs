/*
 * Declares Win32 interop layouts for notification headers, rectangles, points and the file
 * dialog's OPENFILENAME record with its hook callback, plus a short path helper. The helper calls
 * kernel32 on Windows NT, and on other platforms treats an existing path as its own short form.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;



namespace BradeVel.Drivers.ROC_ETIP
{
  #region WIN32 Interop structures
  [StructLayout(LayoutKind.Sequential)]
  internal struct NMHDR
  {
    public IntPtr hWndFrom;

    public UIntPtr idFrom;

    public uint code;
  }

  internal struct RECT
  {
    public int left;

    public int top;

    public int right;

    public int bottom;
  }

  internal struct POINT
  {
    public int X;

    public int Y;
  };

  [StructLayout(LayoutKind.Explicit)]
  internal struct OfNotify
  {
    [FieldOffset(0)]
    public NMHDR hdr;

    /// <summary>
    /// The explicit offsets follow a 12-byte NMHDR, which is its size when pointers are 4 bytes:
    /// handle 4, id 4, code 4.
    /// </summary>
    [FieldOffset(12)]
    public IntPtr ipOfn;

    [FieldOffset(16)]
    public IntPtr ipFile;
  }

  internal delegate IntPtr OfnHookProc(IntPtr hWnd, ushort msg, int wParam, int lParam);

  internal struct OpenFileName
  {
    public int lStructSize;
    public IntPtr hwndOwner;
    public IntPtr hInstance;
    public IntPtr lpstrFilter;
    public IntPtr lpstrCustomFilter;
    public int nMaxCustFilter;
    public int nFilterIndex;
    public IntPtr lpstrFile;
    public int nMaxFile;
    public IntPtr lpstrFileTitle;
    public int nMaxFileTitle;
    public IntPtr lpstrInitialDir;
    public IntPtr lpstrTitle;
    public int Flags;
    public short nFileOffset;
    public short nFileExtension;
    public IntPtr lpstrDefExt;
    public int lCustData;
    public OfnHookProc lpfnHook;
    public IntPtr lpTemplateName;
    public IntPtr pvReserved;
    public int dwReserved;
    public int FlagsEx;
  }
  #endregion  // WIN32 Interop structures;

  internal static class NativeMethods
  {
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, EntryPoint = "GetShortPathName")]
    private static extern uint Win32GetShortPathName(string lpszLongPath, System.Text.StringBuilder lpszShortPath, uint cchBuffer);

    // Where the file system has no short names (not Windows), the path is its own short form.
    public static uint GetShortPathName(string lpszLongPath, System.Text.StringBuilder lpszShortPath, uint cchBuffer)
    {
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        return Win32GetShortPathName(lpszLongPath, lpszShortPath, cchBuffer);
      // A path that is neither a file nor a directory yields 0, the same failure value the Win32
      // call returns.
      if (!System.IO.File.Exists(lpszLongPath) && !System.IO.Directory.Exists(lpszLongPath))
        return 0;
      // As in the Win32 call, nothing is written to a buffer that is too small, and the size
      // needed including the terminator is returned: a 20-character path with cchBuffer 20 returns
      // 21.
      if (lpszLongPath.Length >= cchBuffer)
        return (uint)lpszLongPath.Length + 1;
      lpszShortPath.Length = 0;
      lpszShortPath.Append(lpszLongPath);
      // On success the returned length excludes the terminator.
      return (uint)lpszLongPath.Length;
    }
  }
}
