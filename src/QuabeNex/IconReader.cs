using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace QuabeNex
{
	/// <summary>
	/// Extracts the icon associated with a specified file name.
	/// </summary>
	public class IconReader
	{		
		/// <summary>
		/// Gets a Icon object associated with a specified file.
		/// </summary>
		/// <returns>A 32-bit x 32-bit bitmap representing the Icon.</returns>
		public static Icon GetFileIcon(string name, IconReader.IconSize size, bool linkOverlay)
		{
			Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
			// SHGFI_USEFILEATTRIBUTES makes the shell go by the name and the given attributes, so
			// the file need not exist and the icon follows its extension.
			uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;

			// Bung on a bit if we want a "shortcut" look to the icon.
			// If we pass SHGFI_ICON | SHGFI_LINKOVERLAY then we'll get a 
			// blank icon back :-(
			if(true == linkOverlay) 
				flags += Shell32.SHGFI_LINKOVERLAY;

			// Check the size specified for return.
			if(IconReader.IconSize.Small == size)				
				flags += Shell32.SHGFI_SMALLICON;    
			else
				flags += Shell32.SHGFI_LARGEICON;			

			// Flags are combined with +=, which matches a bitwise OR only while each distinct flag
			// is added once.
			Shell32.SHGetFileInfo(name,Shell32.FILE_ATTRIBUTE_NORMAL, ref shfi, (uint)Marshal.SizeOf(shfi), flags);
                        
			// Copy (clone) the returned icon to a new object, thus allowing us to call DestroyIcon
			// immediately rather than waiting until the object is finalized and garbage collected.
			Icon retVal = (Icon)System.Drawing.Icon.FromHandle(shfi.hIcon).Clone();
			User32.DestroyIcon(shfi.hIcon); // Cleanup
                        
			return retVal;
		}

		/// <summary>
		/// Gets a Icon object representing the folder icon.
		/// </summary>
		/// <returns>A 32-bit x 32-bit bitmap representing the Icon.</returns>
		public static Icon GetFolderIcon(IconReader.IconSize size, IconReader.FolderType folderType)
		{
			uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;
                
			if(FolderType.Open == folderType) 
				flags += Shell32.SHGFI_OPENICON;

			if(IconSize.Small == size)				
				flags += Shell32.SHGFI_SMALLICON;    
			else
				flags += Shell32.SHGFI_LARGEICON;			

			// Get the folder icon
			Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();

			// A null path with FILE_ATTRIBUTE_DIRECTORY and SHGFI_USEFILEATTRIBUTES asks for the
			// generic folder icon, not the icon of a particular folder.
			Shell32.SHGetFileInfo(null,Shell32.FILE_ATTRIBUTE_DIRECTORY, ref shfi, (uint)Marshal.SizeOf(shfi), flags );

			Icon.FromHandle(shfi.hIcon);		// Load the icon from an HICON handle

			// Now clone the icon, so that it can be successfully stored in an ImageList
			Icon retVal = (Icon)System.Drawing.Icon.FromHandle(shfi.hIcon).Clone();

			User32.DestroyIcon(shfi.hIcon);		// Cleanup
                        
			return retVal;
		}

		/// <summary>
		/// Only Small selects SHGFI_SMALLICON. Any other value, including an undefined one, gives
		/// the large icon.
		/// </summary>
		public enum IconSize : int
		{
			Large = 0,
			Small = 1
		}

		/// <summary>
		/// Only Open adds SHGFI_OPENICON; Closed and any other value give the closed folder icon.
		/// </summary>
		public enum FolderType : int
		{
			Open = 0,
			Closed = 1
		}
	}

	/// <summary>
	/// Wraps necessary functions imported from User32.dll.
	/// </summary>
	public class User32
	{
		/// <summary>
		/// Provides access to function required to delete handle. This method is used in InteropServices.
		/// </summary>
		[DllImport("User32.dll")]
		public static extern int DestroyIcon( IntPtr hIcon );
	}

	/// <summary>
	/// Wraps necessary functions imported from Shell32.dll. Shell32 does not exist under Mono, so
	/// there SHGetFileInfo throws and no file icon is read.
	/// </summary>
	public class Shell32
	{
		public const uint SHGFI_ICON = 0x000000100;
		public const uint SHGFI_LINKOVERLAY = 0x000008000;
		public const uint SHGFI_LARGEICON = 0x000000000;
		public const uint SHGFI_SMALLICON = 0x000000001;
		public const uint SHGFI_OPENICON = 0x000000002;
		public const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
		public const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;
		public const uint FILE_ATTRIBUTE_DIRECTORY = 0x00000010;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		}

		[DllImport("Shell32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);
	}
}
