/*
 * Reports this assembly's title, product, configuration, description and version, read once from
 * its attributes in the static constructor. It also passes through the same facts for
 * BlueCiuccNET.LibraryInfo and wraps Winsock start and stop in NativeModule. Any missing attribute
 * leaves its getter returning an empty string, and the version stays 0.0 unless the assembly name
 * supplies one.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace WelveRex
{
	public sealed class LibraryInfo
	{
		private static string tFullName;

		private static string tTinyName;

		private static string tCompile;

		private static string tComment;

		private static Version tVersion;

		/// <summary>
		/// Returns NativeModule.StartWinsock's result, and freeWSA likewise returns StopWinsock's.
		/// Only NativeModule's calls decide what true means.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool initWSA() => NativeModule.StartWinsock();

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool freeWSA() => NativeModule.StopWinsock();

		public static string getFullName() => tFullName;

		public static string getTinyName() => tTinyName;

		public static string getCompile() => tCompile;

		public static string getComment() => tComment;

		public static Version getVersion() => tVersion;

		public static string getBlueCiuccNET_FullName() => BlueCiuccNET.LibraryInfo.FullName;

		public static string getBlueCiuccNET_TinyName() => BlueCiuccNET.LibraryInfo.TinyName;

		public static string getBlueCiuccNET_Compile() => BlueCiuccNET.LibraryInfo.Compile;

		public static string getBlueCiuccNET_Comment() => BlueCiuccNET.LibraryInfo.Comment;

		public static Version getBlueCiuccNET_Version() => BlueCiuccNET.LibraryInfo.Version;

		/// <summary>
		/// Runs once, before the first use of any static member. That is why every getter simply
		/// returns a cached field.
		/// </summary>
		static LibraryInfo()
		{
			// The defaults are set first, so every getter has a non-null value even when an
			// attribute is absent.
			tFullName = "";
			tTinyName = "";
			tCompile = "";
			tComment = "";
			tVersion = new Version();
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			if (executingAssembly != null)
			{
				object[] customAttributes = executingAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				// Only the first attribute of each kind is used, and inherited attributes are not
				// searched because the second argument is false.
				if (customAttributes != null && customAttributes.Length > 0)
				{
					tFullName = ((AssemblyTitleAttribute)customAttributes[0]).Title;
				}
				customAttributes = executingAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				if (customAttributes != null && customAttributes.Length > 0)
				{
					tTinyName = ((AssemblyProductAttribute)customAttributes[0]).Product;
				}
				customAttributes = executingAssembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), false);
				if (customAttributes != null && customAttributes.Length > 0)
				{
					tCompile = ((AssemblyConfigurationAttribute)customAttributes[0]).Configuration;
				}
				customAttributes = executingAssembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				if (customAttributes != null && customAttributes.Length > 0)
				{
					tComment = ((AssemblyDescriptionAttribute)customAttributes[0]).Description;
				}
				// Comes from the assembly name, so it reflects the assembly version rather than
				// any file-version attribute.
				tVersion = executingAssembly.GetName().Version;
			}
		}
	}
}
