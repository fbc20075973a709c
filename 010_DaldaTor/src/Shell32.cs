/*
 * Wraps two native shell calls, icon extraction and file copy, move or delete, behind managed
 * methods. Each copies its string arguments into unmanaged ANSI buffers, passes raw pointers to
 * the native module, and frees the buffers once the call returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;


namespace DaldaTor
{
		public class Shell32{
		public enum FileOp{
			Copy = 0,
			Move = 1,
			Delete = 2
		}
		
        public enum IconType
        {
            Large = 0,
            Small = 1
        }
		
		public unsafe static System.Drawing.Icon ExtractFileIcon(string strFile, IconType itType){
				bool bSmall = false;
				System.Drawing.Icon tIcon = null;
				if(itType == IconType.Small) bSmall = true;
				
				void * pString = Marshal.StringToHGlobalAnsi(strFile).ToPointer();
				
				IntPtr ret = new IntPtr(global::Module.SHExtractIconA((sbyte*)pString, bSmall));
				// Freed only after the native call returns, because that call reads this buffer.
				Marshal.FreeHGlobal(new IntPtr(pString));
				
				tIcon = System.Drawing.Icon.FromHandle(ret);
				
				return tIcon;
		}
		
		public unsafe static void FileOperation(IntPtr hParent, FileOp fo, string strFrom, string strTo){
		
			//Only Move, Del and Copy possible
			void *pString = Marshal.StringToHGlobalAnsi(strFrom).ToPointer();
			void *pString2 = Marshal.StringToHGlobalAnsi(strTo).ToPointer();	
			
			uint op = 0;
			// The native codes differ from the enum values: Copy 0 maps to 1, Delete stays 2, Move
			// 1 maps to 3.
			if(fo == FileOp.Copy) op = 1;
			else if(fo == FileOp.Delete) op = 2;
			else if(fo == FileOp.Move) op = 3;
			
			global::Module.SHFileOperationA((HWND__*)hParent.ToPointer(), op, (sbyte*)pString,
				(sbyte*)pString2);
			Marshal.FreeHGlobal(new IntPtr(pString));
			Marshal.FreeHGlobal(new IntPtr(pString2));
		}
		
	}
}
