// Stand-in for the iOS native side: loads stubs/Native/internal.c's library wherever the game asks for
// "__Internal", and answers its calls. The store answers unpaid (the FunName+"Fail" callback) and has
// nothing to restore; the movie player plays the opening for MovieSeconds, then reports its end by message.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Loader;
using com.unity3d.player;

namespace UnityEngine
{
	public static unsafe class IosNative
	{
		public static float MovieSeconds = 0.5f;
		static IntPtr library;

		internal static void Install()
		{
			AssemblyLoadContext.Default.ResolvingUnmanagedDll += (assembly, name) => name == "__Internal" ? Load() : IntPtr.Zero;
		}

		static IntPtr Load()
		{
			if (library != IntPtr.Zero) return library;
			library = NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libinternal.so"));
			var set = (delegate* unmanaged<delegate* unmanaged<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int, void>, void>)NativeLibrary.GetExport(library, "native_set_handler");
			set(&Handle);
			return library;
		}

		[UnmanagedCallersOnly]
		static void Handle(IntPtr fn, IntPtr a, IntPtr b, IntPtr c, IntPtr d, int flag)
		{
			string call = Marshal.PtrToStringUTF8(fn), s1 = Marshal.PtrToStringUTF8(a), s2 = Marshal.PtrToStringUTF8(b);
			string s3 = Marshal.PtrToStringUTF8(c), s4 = Marshal.PtrToStringUTF8(d);
			switch (call)
			{
				case "BuySomething":
					Engine.Log("ios BuySomething " + s1 + ": unpaid");
					UnityPlayer.UnitySendMessage(s2, s3 + "Fail", s4);
					break;
				case "RestoreBuy":
					Engine.Log("ios RestoreBuy: nothing to restore");
					break;
				case "addMoviePlayer":
					Engine.Log("ios addMoviePlayer " + s1 + "." + s2 + (flag != 0 ? " (opening)" : "") + ": playing");
					Engine.PostAfter(MovieSeconds, () =>
					{
						Engine.Log("ios movie ended");
						UnityPlayer.UnitySendMessage(s1, s2, "");
					});
					break;
				default:
					Engine.Log("ios " + call);
					break;
			}
		}
	}
}
