/*
 * P/Invoke declarations for the kernel32 calls SpiLib makes: loading a plug-in DLL, finding an
 * export by ANSI name, and locking, unlocking and freeing the local memory handles a plug-in
 * returns.
 */
using System;
using System.Runtime.InteropServices;

namespace spilib
{
	/// <summary>
	/// Spi プラグインを扱うための kernel32 の関数
	/// </summary>
	public class NativeAPI
	{
		private NativeAPI()
		{
		}

		[DllImport("kernel32", CharSet = CharSet.Ansi)]
		public static extern IntPtr LoadLibrary(string fileName);

		[DllImport("kernel32", CharSet = CharSet.Ansi)]
		public static extern IntPtr GetProcAddress(IntPtr module, string procName);

		[DllImport("kernel32")]
		public static extern IntPtr LocalLock(IntPtr mem);

		[DllImport("kernel32")]
		public static extern bool LocalUnlock(IntPtr mem);

		[DllImport("kernel32")]
		public static extern IntPtr LocalFree(IntPtr mem);
	}
}
