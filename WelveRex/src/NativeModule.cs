/*
 * Starts and stops Winsock through ws2_32, turning each zero return into true; a start that
 * succeeds should be paired with one stop.
 */
using System.Runtime.InteropServices;

namespace WelveRex
{
	internal static unsafe class NativeModule
	{
		[DllImport("ws2_32.dll")]
		private static extern int WSAStartup(ushort wVersionRequested, byte* lpWSAData);

		[DllImport("ws2_32.dll")]
		private static extern int WSACleanup();

		/// <summary>
		/// Asks for Winsock 2.2; true when it started.
		/// </summary>
		public static bool StartWinsock()
		{
			// The stack buffer receives the startup data and is dropped when the method returns.
			byte* wsaData = stackalloc byte[512];
			return WSAStartup(0x0202, wsaData) == 0;
		}

		public static bool StopWinsock()
		{
			return WSACleanup() == 0;
		}
	}
}
