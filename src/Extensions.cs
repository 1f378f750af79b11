/*
 * Extension methods on Process that read and write another process's memory through native calls
 * and report success as a bool. A call succeeds only when every requested byte was transferred.
 */
using System;
using System.Diagnostics;

namespace LiveSplit.Darksiders2
{
	public static class Extensions
	{
		public static bool ReadBytes(this Process process, IntPtr addr, byte[] bytes)
		{
			int dest;
			// A short read counts as failure, the same as a failed call.
			if (!SafeNativeMethods.ReadProcessMemory(process.Handle, addr, bytes, bytes.Length, out dest) || dest != bytes.Length)
				return false;
			else
				return true;
		}

		public static bool ReadBool(this Process process, IntPtr addr, out bool b)
		{
			byte[] bytes = new byte[1];
			// Set before the read so b is defined even when the read fails.
			b = false;
			int dest;
			if (!SafeNativeMethods.ReadProcessMemory(process.Handle, addr, bytes, bytes.Length, out dest) || dest != bytes.Length)
				return false;
			else
			{
				// Any nonzero byte reads as true.
				b = bytes[0] != 0;
				return true;
			}
		}

		public static bool WriteBytes(this Process process, IntPtr addr, params byte[] bytes)
		{
			uint oldPerm;
			// The region's protection is changed first; if that fails, nothing is written.
			if (!SafeNativeMethods.VirtualProtectEx(process.Handle, addr, bytes.Length, 0x40u, out oldPerm))
				return false;
			int dest;
			if (!SafeNativeMethods.WriteProcessMemory(process.Handle, addr, bytes, bytes.Length, out dest) || dest != bytes.Length)
				return false;
			else return true;
		}
	}
}
