/*
 * Declares the native functions the program calls for printer work, with the structures and flag
 * values they exchange. Raw reads and writes go through Sk1_Api_dll.dll. Opening a printer,
 * sending a document, and reading or changing printer, job and port state go through winspool.Drv.
 * Several names are overloaded over different entry points or argument types, so the types of a
 * caller's arguments decide which native function runs and how data is marshalled. A handle from
 * OpenPrinter is a plain IntPtr that has to be passed to ClosePrinter. Document calls nest as
 * StartDocPrinter, StartPagePrinter, WritePrinter, EndPagePrinter, EndDocPrinter.
 */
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
		/// <summary>
		/// The byte[] overload passes the array as a pointer to its first element. i_size goes by
		/// reference, so the native side can hand a count back through it.
		/// </summary>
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
		/// <summary>
		/// Level 1 makes the spooler read di as DOC_INFO_1. DOCINFOA is a class, so LPStruct
		/// marshals a pointer to its three ANSI strings. SetLastError lets a failure code be read
		/// with Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="StartDocPrinterA", SetLastError=true, CharSet=CharSet.Ansi, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool StartDocPrinter( IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);
		[DllImport("winspool.Drv", EntryPoint="EndDocPrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool EndDocPrinter( IntPtr hPrinter);
		[DllImport("winspool.Drv", EntryPoint="StartPagePrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool StartPagePrinter(IntPtr hPrinter); 
		[DllImport("winspool.Drv", EntryPoint="EndPagePrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool EndPagePrinter( IntPtr hPrinter);	
		/// <summary>
		/// This overload takes unmanaged memory, so the caller must keep dwCount bytes valid at
		/// pBytes for the call. dwWritten reports how many bytes the spooler accepted.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="WritePrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool WritePrinter( IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);

		/// <summary>
		/// EnumJobsA, with no CharSet given, so its strings are ANSI. Its uint parameters keep it
		/// apart from the EnumJobsW overload below: int variables for FirstJob, Level and cbBuf can
		/// only bind to EnumJobsW, and uint variables bind only here. A first call with cbBuf 0
		/// fails and returns the size to allocate in pcbNeeded.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="EnumJobsA", SetLastError=true)]

		public static extern bool EnumJobs(IntPtr hPrinter, uint FirstJob, uint NoJobs, uint Level, IntPtr pJob,uint cbBuf, out uint pcbNeeded, out uint pcReturned);

		//--------------------------------------------------------------------
		// Forms the utility menu, the status service and the SDK call
		//--------------------------------------------------------------------
		[DllImport("Sk1_Api_dll.dll", EntryPoint="ReadRawData", CallingConvention=CallingConvention.Cdecl)]
		public static extern bool ReadRawData(string prtname, IntPtr i_dat, ref int i_size);
		[DllImport("Sk1_Api_dll.dll", EntryPoint="InitRawData", CallingConvention=CallingConvention.Cdecl)]
		public static extern bool InitRawData();
		[DllImport("Sk1_Api_dll.dll", EntryPoint="ClearRawData", CallingConvention=CallingConvention.Cdecl)]
		public static extern bool ClearRawData();
		[DllImport("Sk1_Api_dll.dll", EntryPoint="ReadCancel", CallingConvention=CallingConvention.Cdecl)]
		public static extern bool ReadCancel(string prtname);

		/// <summary>
		/// With PRINTER_DEFAULTS the caller chooses DesiredAccess. SetPrinter with
		/// PRINTER_CONTROL_PURGE needs administer access on the handle, which a zero pd does not
		/// request.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="OpenPrinterA", SetLastError=true, CharSet=CharSet.Ansi, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, ref PRINTER_DEFAULTS pd);
		/// <summary>
		/// Level 2 writes a PRINTER_INFO_2 at the start of pPrinter, and the strings it points to
		/// sit later in the same buffer, so the buffer must stay allocated while they are read. A
		/// call with cbBuf 0 returns the needed size in pcbNeeded.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="GetPrinterA", SetLastError=true, CharSet=CharSet.Ansi, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool GetPrinter(IntPtr hPrinter, int Level, IntPtr pPrinter, int cbBuf, out int pcbNeeded);
		/// <summary>
		/// Command is one of the PRINTER_CONTROL values below, or 0 to apply the structure in
		/// pPrinter at the given Level.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="SetPrinterA", SetLastError=true, CharSet=CharSet.Ansi, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool SetPrinter(IntPtr hPrinter, int Level, IntPtr pPrinter, int Command);
		/// <summary>
		/// The byte[] overload lets the marshaller hand the array's memory straight to the call,
		/// with no unmanaged buffer to manage.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="WritePrinter", SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, Int32 dwCount, out Int32 dwWritten);
		// The service reads the job strings as Unicode.
		[DllImport("winspool.Drv", EntryPoint="EnumJobsW", SetLastError=true, CharSet=CharSet.Unicode, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool EnumJobs(IntPtr hPrinter, int FirstJob, uint NoJobs, int Level, IntPtr pJob, int cbBuf, out uint pcbNeeded, out uint pcReturned);
		/// <summary>
		/// With Level 0 and pJob zero, only Command is applied to job JobId.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="SetJobA", SetLastError=true, CharSet=CharSet.Ansi, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool SetJob(IntPtr hPrinter, uint JobId, uint Level, IntPtr pJob, uint Command);
		/// <summary>
		/// At level 3, pPortInfo points to a PORT_INFO_3 that sets the status reported for the
		/// port.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="SetPortA", SetLastError=true, CharSet=CharSet.Ansi, ExactSpelling=true, CallingConvention=CallingConvention.StdCall)]
		public static extern bool SetPort(string pName, string pPortName, uint dwLevel, IntPtr pPortInfo);

		/// <summary>
		/// SetPrinter commands: PURGE deletes every job queued on the printer, and SET_STATUS takes
		/// Level 0 with pPrinter pointing to a status DWORD.
		/// </summary>
		public const int PRINTER_CONTROL_PURGE = 3;
		public const int PRINTER_CONTROL_SET_STATUS = 4;
		#endregion

		/// <summary>
		/// Sequential layout matches the native record field for field. The two pointers can be
		/// zero, so the printer's own data type and device mode apply.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct PRINTER_DEFAULTS
		{
			public IntPtr pDatatype;
			public IntPtr pDevMode;
			public int DesiredAccess;
		}

		/// <summary>
		/// The level-2 record GetPrinterA writes, read from the buffer with Marshal.PtrToStructure,
		/// which turns each ANSI string pointer into a string. Field order must not change.
		/// Attributes carries PrinterAttribute bits and Status carries PrinterStatus bits.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
		public struct PRINTER_INFO_2
		{
			public string pServerName;
			public string pPrinterName;
			public string pShareName;
			public string pPortName;
			public string pDriverName;
			public string pComment;
			public string pLocation;
			public IntPtr pDevMode;
			public string pSepFile;
			public string pPrintProcessor;
			public string pDatatype;
			public string pParameters;
			public IntPtr pSecurityDescriptor;
			public uint Attributes;
			public uint Priority;
			public uint DefaultPriority;
			public uint StartTime;
			public uint UntilTime;
			public uint Status;
			public uint cJobs;
			public uint AveragePPM;
		}

		/// <summary>
		/// Eight 16-bit fields, 16 bytes, embedded by value at the end of both job records.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SYSTEMTIME
		{
			public ushort wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
		}

		// JOB_INFO_1 as EnumJobsA fills it.
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
		public struct JOB_INFO_1
		{
			public uint JobId;
			public string pPrinterName;
			public string pMachineName;
			public string pUserName;
			public string pDocument;
			public string pDatatype;
			public string pStatus;
			public uint Status;
			public uint Priority;
			public uint Position;
			public uint TotalPages;
			public uint PagesPrinted;
			public SYSTEMTIME Submitted;
		}

		// JOB_INFO_1 with its strings left as pointers, as EnumJobsW fills it.
		[StructLayout(LayoutKind.Sequential)]
		public struct JOB_INFO_1_PTR
		{
			/// <summary>
			/// Same layout as JOB_INFO_1. Each string pointer must be read as Unicode while the
			/// EnumJobs buffer is still allocated.
			/// </summary>
			public uint JobId;
			public IntPtr pPrinterName;
			public IntPtr pMachineName;
			public IntPtr pUserName;
			public IntPtr pDocument;
			public IntPtr pDatatype;
			public IntPtr pStatus;
			public uint Status;
			public uint Priority;
			public uint Position;
			public uint TotalPages;
			public uint PagesPrinted;
			public SYSTEMTIME Submitted;
		}

		/// <summary>
		/// A plain managed class with no layout attribute, holding one job's id, three of its
		/// strings and its status bits.
		/// </summary>
		public class JOB_INFO_1_STR
		{
			public uint JobId;
			public string pDocument;
			public string pDatatype;
			public string pUserName;
			public uint Status;
		}

		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
		public struct PORT_INFO_3
		{
			public uint dwStatus;
			public string pszStatus;
			public uint dwSeverity;
		}

		public enum PrinterAttribute : uint
		{
			PRINTER_ATTRIBUTE_WORK_OFFLINE = 0x400,
		}

		/// <summary>
		/// Bit values of PRINTER_INFO_2.Status. Several can be set at once, so each is tested with
		/// a bitwise AND: Status 0x418 holds PRINTING, PAPER_OUT and PAPERJAM.
		/// </summary>
		public enum PrinterStatus : uint
		{
			PRINTER_STATUS_PAPERJAM = 0x8,
			PRINTER_STATUS_PAPER_OUT = 0x10,
			PRINTER_STATUS_PAPER_PROBLEM = 0x40,
			PRINTER_STATUS_PRINTING = 0x400,
			PRINTER_STATUS_OUTPUT_BIN_FULL = 0x800,
			PRINTER_STATUS_USER_INTERVENTION = 0x100000,
			PRINTER_STATUS_DOOR_OPEN = 0x400000,
		}

		/// <summary>
		/// Passed as a class, so StartDocPrinter gets a pointer to it. The fields follow DOC_INFO_1
		/// order, and a null pOutputFile sends the document to the printer rather than to a file.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
		public class DOCINFOA

		{

		[MarshalAs(UnmanagedType.LPStr)] public string pDocName;

		[MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;

		[MarshalAs(UnmanagedType.LPStr)] public string pDataType;

		}
		
	}
}
