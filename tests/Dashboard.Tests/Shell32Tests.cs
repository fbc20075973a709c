/*
 * Checks the Shell32 wrapper's copy, move and delete operations on a temporary tree, removed again
 * in finally, and its extraction of large and small icons.
 */
using System;
using System.Drawing;
using System.IO;
using DaldaTor;
using Xunit;

namespace QuaviLor.Dashboard.Tests
{
	public class Shell32Tests
	{
		[Fact]
		public void FileOperationCopiesMovesAndDeletes()
		{
			string strRoot = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			string strSrc = Path.Combine(strRoot, "src");
			string strDst = Path.Combine(strRoot, "dst");
			Directory.CreateDirectory(strSrc);
			Directory.CreateDirectory(strDst);
			File.WriteAllText(Path.Combine(strSrc, "a.txt"), "note");
			try
			{
				// A folder copied into an existing folder keeps its name and contents.
				Shell32.FileOperation(IntPtr.Zero, Shell32.FileOp.Copy, strSrc, strDst);
				Assert.Equal("note", File.ReadAllText(Path.Combine(strDst, "src", "a.txt")));
				Assert.True(File.Exists(Path.Combine(strSrc, "a.txt")));

				// A move to a new name both moves and renames the file.
				Shell32.FileOperation(IntPtr.Zero, Shell32.FileOp.Move, Path.Combine(strSrc, "a.txt"), Path.Combine(strDst, "b.txt"));
				Assert.False(File.Exists(Path.Combine(strSrc, "a.txt")));
				Assert.Equal("note", File.ReadAllText(Path.Combine(strDst, "b.txt")));

				// Delete ignores the empty destination and removes only the copied folder, leaving
				// b.txt beside it.
				Shell32.FileOperation(IntPtr.Zero, Shell32.FileOp.Delete, Path.Combine(strDst, "src"), "");
				Assert.False(Directory.Exists(Path.Combine(strDst, "src")));
				Assert.True(File.Exists(Path.Combine(strDst, "b.txt")));
			}
			finally
			{
				Directory.Delete(strRoot, true);
			}
		}

		[Fact]
		public void ExtractFileIconGivesLargeOrSmallIcon()
		{
			// Extracts from the assembly file that holds Shell32 itself.
			string strFile = typeof(Shell32).Assembly.Location;
			Assert.Equal(new Size(32, 32), Shell32.ExtractFileIcon(strFile, Shell32.IconType.Large).Size);
			Assert.Equal(new Size(16, 16), Shell32.ExtractFileIcon(strFile, Shell32.IconType.Small).Size);
		}
	}
}
