/*
 * Finds the program that opens files of an extension by asking the Windows shell for the
 * extension's open command and cutting the program path out of it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace LibX.Win32
{
	public class ApplicationInformation
	{
		/// <summary>
		/// Flag values for the association query; only None is passed here. Init_ByExeName and
		/// Open_ByExeName share the value 0x2.
		/// </summary>
		[Flags]
		internal enum AssocF
		{
			None					= 0,
			Init_NoRemapCLSID		= 0x1,
			Init_ByExeName			= 0x2,
			Open_ByExeName			= 0x2,
			Init_DefaultToStar		= 0x4,
			Init_DefaultToFolder	= 0x8,
			NoUserSettings			= 0x10,
			NoTruncate				= 0x20,
			Verify					= 0x40,
			RemapRunDll				= 0x80,
			NoFixUps				= 0x100,
			IgnoreBaseClass			= 0x200,
			Init_IgnoreUnknown		= 0x400,
			Init_Fixed_ProgId		= 0x800,
			Is_Protocol				= 0x1000,
			Init_For_File			= 0x2000
		}

		internal enum AssocStr
		{
			Command  = 1,
			Executable,
			FriendlyDocName,
			FriendlyAppName,
			NoOpen,
			ShellNewValue,
			DDECommand,
			DDEIfExec,
			DDEApplication,
			DDETopic,
			InfoTip,
			QuickTip,
			TileInfo,
			ContentType,
			DefaultIcon,
			ShellExtension,
			DropTarget,
			DelegateExecute,
			Supported_Uri_Protocols,
			ProgID,
			AppID,
			AppPublisher,
			AppIconReference,
			Max
		}

		[DllImport(@"Shlwapi.dll", CharSet = CharSet.Unicode)]
		internal static extern uint AssocQueryString(AssocF flags, AssocStr str, 
			string pszAssoc, string pszExtra, [Out] StringBuilder pszOut, ref uint pcchOut);

		public static string DefaultApplication(string extension)
		{
			// A leading dot is added when missing, so "txt" and ".txt" give the same query.
			if(!extension.StartsWith("."))
				extension = "." + extension;

			uint length = 0;
			// The first call passes no buffer, so the shell only reports the needed length in
			// characters. That length sizes the StringBuilder for the second call.
			AssocQueryString(AssocF.None, AssocStr.Command, extension, null, null, ref length);

			StringBuilder sb = new StringBuilder((int) length);
			AssocQueryString(AssocF.None, AssocStr.Command, extension, null, sb, ref length);

			// The program is the quoted path at the start of the command, or its first word when
			// unquoted; an extension with no program gives an empty command and an empty result.
			string command = sb.ToString();
			// Example: "C:\Apps\app.exe" "%1" gives C:\Apps\app.exe, and app.exe %1 gives app.exe.
			return command.StartsWith("\"") ? command.Substring(1, command.IndexOf('"', 1) - 1) : command.Split(' ')[0];
		}
	}
}
