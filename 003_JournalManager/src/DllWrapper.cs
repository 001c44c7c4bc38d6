using System;
using System.Runtime.InteropServices;

namespace JournalManager
{
	public class DllWrapper
	{
		#region DLL
		//--------------------------------------------------------------------
		// Netサーバの場合のAPI
		//--------------------------------------------------------------------
		[DllImport("Sk1_Api_dll.dll", EntryPoint="WriteRawData", CallingConvention=CallingConvention.Cdecl)] 
		public static extern bool WriteRawData( string prtname, byte [] i_dat, int i_size );
		[DllImport("Sk1_Api_dll.dll", EntryPoint="ReadRawData", CallingConvention=CallingConvention.Cdecl)] 
		public static extern bool ReadRawData( string prtname, 
			[MarshalAs(UnmanagedType.LPArray)] byte [] i_dat, ref int i_size );
		//--------------------------------------------------------------------
		// winspool
		//--------------------------------------------------------------------
		[DllImport("winspool.Drv", EntryPoint="OpenPrinterA", SetLastError=true, CharSet=CharSet.Ansi, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd); 
		[DllImport("winspool.Drv", EntryPoint="ClosePrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool ClosePrinter(IntPtr hPrinter); 
		[DllImport("winspool.Drv", EntryPoint="StartDocPrinterA", SetLastError=true, CharSet=CharSet.Ansi, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool StartDocPrinter( IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);
		[DllImport("winspool.Drv", EntryPoint="EndDocPrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool EndDocPrinter( IntPtr hPrinter);
		[DllImport("winspool.Drv", EntryPoint="StartPagePrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool StartPagePrinter(IntPtr hPrinter); 
		[DllImport("winspool.Drv", EntryPoint="EndPagePrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool EndPagePrinter( IntPtr hPrinter);	
		[DllImport("winspool.Drv", EntryPoint="WritePrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool WritePrinter( IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);

		[DllImport("winspool.Drv", EntryPoint="EnumJobsA", SetLastError=true)]

		public static extern bool EnumJobs(IntPtr hPrinter, uint FirstJob, uint NoJobs, uint Level, IntPtr pJob,uint cbBuf, out uint pcbNeeded, out uint pcReturned);
		#endregion

		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
		public class DOCINFOA

		{

		[MarshalAs(UnmanagedType.LPStr)] public string pDocName;

		[MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;

		[MarshalAs(UnmanagedType.LPStr)] public string pDataType;

		}
		
	}
}
