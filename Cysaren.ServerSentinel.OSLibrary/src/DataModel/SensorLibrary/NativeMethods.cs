/*
 * Gives the library a kernel32 call for opening file handles and two ways of playing a sound. Each
 * PlaySound overload calls winmm only when the platform reports Win32NT. Otherwise the path
 * overload reads the whole file into bytes and passes them to the byte overload, which plays them
 * from memory with SoundPlayer.
 */
using System;
using System.IO;
using System.Media;
using System.Runtime.InteropServices;
using Cysaren.ServerSentinel.OSLibrary.Actions;
using Microsoft.Win32.SafeHandles;

namespace Cysaren.DataModel.SensorLibrary
{
	/// <summary>
	/// The Windows calls of the library: opening a COM port and playing a sound. Without winmm (Mono on Unix)
	/// the sound goes to the framework's sound player.
	/// </summary>
	internal static class NativeMethods
	{
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern SafeFileHandle CreateFile(string pFileName, uint pDesiredAccess, uint pShareMode, IntPtr pSecurityAttributes,
			uint pCreationDisposition, uint pFlagsAndAttributes, IntPtr pTemplateFile);

		[DllImport("winmm.dll", EntryPoint = "PlaySound", SetLastError = true)]
		private static extern bool WinPlaySound(byte[] pSound, IntPtr pModule, SoundFlags pFlags);

		[DllImport("winmm.dll", EntryPoint = "PlaySound", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool WinPlaySound(string pSound, IntPtr pModule, SoundFlags pFlags);

		public static bool PlaySound(string pSound, IntPtr pModule, SoundFlags pFlags)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				return WinPlaySound(pSound, pModule, pFlags);

			// Errors from reading the file, such as a missing path, surface here as exceptions
			// rather than as a false result.
			return PlaySound(File.ReadAllBytes(pSound), pModule, pFlags);
		}

		public static bool PlaySound(byte[] pSound, IntPtr pModule, SoundFlags pFlags)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				return WinPlaySound(pSound, pModule, pFlags);

			// Load reads the whole stream before playback starts, so an invalid WAV fails here,
			// before any sound is played.
			var lPlayer = new SoundPlayer(new MemoryStream(pSound));
			lPlayer.Load();
			// On this path only the ASync flag matters and the result is always true. The other
			// flags and pModule are ignored.
			if ((pFlags & SoundFlags.ASync) == SoundFlags.ASync)
				lPlayer.Play();
			else
				lPlayer.PlaySync();
			return true;
		}
	}
}
