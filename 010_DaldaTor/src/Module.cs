using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Native window handle, as Shell32 passes its parent window.
/// </summary>
public struct HWND__
{
	public int unused;
}

/// <summary>
/// The shell calls Shell32 makes. There is no shell32 on Linux, so they work through
/// System.Drawing and System.IO.
/// </summary>
internal static unsafe class Module
{
	/// <summary>
	/// Returns an icon handle for the file: 16x16 if bSmall, else 32x32.
	/// </summary>
	public static void* SHExtractIconA(sbyte* pFile, bool bSmall)
	{
		int nSize = bSmall ? 16 : 32;
		using (Icon tIcon = Icon.ExtractAssociatedIcon(Marshal.PtrToStringAnsi(new IntPtr(pFile))))
		using (Bitmap bmpIcon = new Bitmap(tIcon.ToBitmap(), nSize, nSize))
		{
			return bmpIcon.GetHicon().ToPointer();
		}
	}

	/// <summary>
	/// Copies (nOp 1), deletes (2) or moves (3) a file or folder. Into an existing folder
	/// pTo, the item keeps its name; otherwise pTo is the new path. pTo is unused for delete.
	/// </summary>
	public static void SHFileOperationA(HWND__* hParent, uint nOp, sbyte* pFrom, sbyte* pTo)
	{
		string strFrom = Marshal.PtrToStringAnsi(new IntPtr(pFrom));
		string strTo = Marshal.PtrToStringAnsi(new IntPtr(pTo));
		bool bDir = Directory.Exists(strFrom);
		if (nOp == 2)
		{
			if (bDir) Directory.Delete(strFrom, true);
			else File.Delete(strFrom);
			return;
		}
		if (Directory.Exists(strTo))
			strTo = Path.Combine(strTo, Path.GetFileName(strFrom.TrimEnd(Path.DirectorySeparatorChar)));
		if (nOp == 1) CopyPath(strFrom, strTo);
		else if (nOp == 3)
		{
			if (bDir) Directory.Move(strFrom, strTo);
			else
			{
				File.Delete(strTo);
				File.Move(strFrom, strTo);
			}
		}
	}

	/// <summary>
	/// Copies a file, or a folder with all it holds, overwriting files.
	/// </summary>
	private static void CopyPath(string strFrom, string strTo)
	{
		if (!Directory.Exists(strFrom))
		{
			File.Copy(strFrom, strTo, true);
			return;
		}
		Directory.CreateDirectory(strTo);
		foreach (string strItem in Directory.GetFileSystemEntries(strFrom))
			CopyPath(strItem, Path.Combine(strTo, Path.GetFileName(strItem)));
	}
}
