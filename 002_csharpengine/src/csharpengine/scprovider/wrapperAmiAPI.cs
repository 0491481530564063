/*
 * P/Invoke bindings to a native library with cdecl entry points, each exposed through a public
 * API_ method of the interface. Most native calls return an int code and hand back a char pointer
 * through an out parameter. The shared Result helper reads that pointer as an ANSI string into the
 * caller's ref string and passes the code through unchanged. The notify and log delegates are
 * marshalled to bare function pointers, so the caller must keep them referenced for as long as the
 * library may call them.
 */
using System;
using System.Runtime.InteropServices;

namespace system.ZalsaTix{
	// Thin wrapper over the native AMI library: each call hands its result string back through the ref parameter.
	public class wrapperAmiAPI : iwrapperAmiAPI
	{
		private const string AmiAPILib = "AmiAPI";

		/// <summary>
		/// The marshaller converts the ANSI message into a string before the handler runs, so the
		/// handler sees managed text and a result code.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void AmiAPINotify_Callback(int in_result, [MarshalAs(UnmanagedType.LPStr)] string msg_input);

		/// <summary>
		/// Both log arguments stay raw pointers, and the handler must read them itself; the example
		/// program treats them as a format string and an argument array.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void AmiAPILog_Callback(IntPtr fmt, IntPtr args);

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr GetVersion();

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern void SetNotifyCallback(AmiAPINotify_Callback async_notify);

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern void SetLogCallback(AmiAPILog_Callback async_notify);

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern int ReaderInit(string sReaderModule, string sReaderAddr, out IntPtr cResult);

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern int ReaderClose(string sReaderModule, out IntPtr cResult);

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern int CardDump(uint u32Provider, out IntPtr cResult);

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern int CardDecodeDump(uint u32ChipLow, uint u32Provider, string sDump, out IntPtr cResult);

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern int Exectute();

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern int CardRead(out IntPtr cResult);

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern int VirtualReload(string sXMLIn, out IntPtr sXMLOut);

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern int SetCommand(string sApiComand, out IntPtr sResult);

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern int SAMInit(string sReaderModule, string sReaderAddr, out IntPtr cResult);

		[DllImport(AmiAPILib, CallingConvention = CallingConvention.Cdecl)]
		private static extern void Cancel();

		/// <summary>
		/// A null pointer gives an empty string rather than null, so callers can use cResult
		/// without a null check; the pointer is only read here, not freed.
		/// </summary>
		private static int Result(int res, IntPtr ptr, ref string cResult)
		{
			cResult = ptr == IntPtr.Zero ? "" : Marshal.PtrToStringAnsi(ptr);
			return res;
		}

		public string API_GetVersion()
		{
			// Unlike the calls that go through Result, a null version pointer yields null rather
			// than an empty string.
			return Marshal.PtrToStringAnsi(GetVersion());
		}

		public void API_SetNotifyCallback(AmiAPINotify_Callback async_notify)
		{
			SetNotifyCallback(async_notify);
		}

		public void API_SetLogCallback(AmiAPILog_Callback async_notify)
		{
			SetLogCallback(async_notify);
		}

		public int API_ReaderInit(string sReaderModule, string sReaderAddr, ref string cResult)
		{
			return Result(ReaderInit(sReaderModule, sReaderAddr, out IntPtr ptr), ptr, ref cResult);
		}

		public int API_ReaderClose(string sReaderModule, ref string cResult)
		{
			return Result(ReaderClose(sReaderModule, out IntPtr ptr), ptr, ref cResult);
		}

		public int API_CardDump(uint u32Provider, ref string cResult)
		{
			return Result(CardDump(u32Provider, out IntPtr ptr), ptr, ref cResult);
		}

		public int API_CardDecodeDump(uint u32ChipLow, uint u32Provider, string sDump, ref string cResult)
		{
			return Result(CardDecodeDump(u32ChipLow, u32Provider, sDump, out IntPtr ptr), ptr, ref cResult);
		}

		/// <summary>
		/// This call returns only the native code and has no result string; the example reads the
		/// dump from the notice that arrives through the notify callback around this call.
		/// </summary>
		public int API_Exectute()
		{
			return Exectute();
		}

		public int API_CardRead(ref string cResult)
		{
			return Result(CardRead(out IntPtr ptr), ptr, ref cResult);
		}

		public int API_VirtualReload(string sXMLIn, ref string sXMLOut)
		{
			return Result(VirtualReload(sXMLIn, out IntPtr ptr), ptr, ref sXMLOut);
		}

		public int API_SetCommand(string sApiComand, ref string sResult)
		{
			return Result(SetCommand(sApiComand, out IntPtr ptr), ptr, ref sResult);
		}

		public int API_SAMInit(string sReaderModule, string sReaderAddr, ref string cResult)
		{
			return Result(SAMInit(sReaderModule, sReaderAddr, out IntPtr ptr), ptr, ref cResult);
		}

		public void API_Cancel()
		{
			Cancel();
		}
	}
}
