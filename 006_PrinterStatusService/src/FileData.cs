/*
 * Reads firmware images in Motorola S-record, Intel hex or raw binary form and turns each into one
 * string of hex digit pairs ending in 'i'. The string goes into the caller's StringBuilder, which
 * each parser clears first. The parsers return true only when they reach a proper end. The file
 * also writes day-stamped log lines and deletes journal folders, log files and debug files that
 * are older than a chosen age, reading a yyyyMMdd number from each name.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Globalization;


namespace PrinterStatusService
{
	public static class FileData
	{
		private static ReaderWriterLock rwLock = new ReaderWriterLock();


		/// <summary>
		/// S0 text goes to comment, S3 data is appended in address order with gaps filled, and S7
		/// ends the image. Each S3 record is held in data2 until the next one arrives, because only
		/// then is the gap after it known; S7 writes out the last held record. Any other record
		/// type, a line shorter than six characters, or a line not starting with 'S' stops parsing
		/// and returns false.
		/// </summary>
		public static bool MotAnalize( string FileName, StringBuilder outstr, out string comment )
		{
			string	buffer;
			string	data1;
			string	data2;
			int		add;
			int		add_bak = -1;
			Int32	size = 0;
			Int32	size_bak = 0;
			bool	ret = false;


			// Closed on every path, also when a bad record throws.
			using StreamReader rd = new StreamReader( FileName, Encoding.GetEncoding("shift_jis") );

			data1 = data2 = "";
			comment = "";
			outstr.Clear();
			while( rd.Peek() > -1 ){
				buffer = rd.ReadLine();
				if( buffer.Length < 6   ||  buffer[0] != 'S' )break;
				if( buffer[1] == '3' ){		//行情報の読込み
					// The count covers four address bytes, the data and the checksum byte, hence
					// minus 5; data starts at character 12, after "S3", two count digits and eight
					// address digits.
					size = Int32.Parse( buffer.Substring( 2, 2 ), NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat ) - 5;
					add = Int32.Parse( buffer.Substring( 4, 8 ), NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat );
					data1 = "";
					for( int i=0; i<size*2; i++ ){
						data1 += buffer[12+i];
					}
					if( add_bak != -1 ){	//アドレスのギャップを埋める
						// Example: a 16-byte record at 0x1000 followed by one at 0x1020 gives 0x20
						// - 16 = 16, so 32 'F' characters (16 bytes of 0xFF) are appended.
						// Contiguous records add no fill, and overlapping addresses give a
						// negative gap and no fill.
						int	gap = add - add_bak;
						for( int i=0; i<size_bak*2; i++ ){
							outstr.Append( data2[i] );
						}
						gap -= size_bak;
						for( int i=0; i<gap*2; i++ ){
							outstr.Append( 'F' );
						}
					}
					size_bak = size;
					add_bak = add;
					data2 = data1;
				}
				else if( buffer[1] == '7' ){	//終了
					for( int i=0; i<size_bak*2; i++ ){
						outstr.Append( data2[i] );
					}
					outstr.Append('i');
					ret = true;
					break;
				}
				else if( buffer[1] == '0' ){		//コメント情報の読込み
					byte[]	comment_data;
					string	str;
					// The count covers the 2 address bytes, the text and the checksum byte.
					size = Int32.Parse( buffer.Substring( 2, 2 ), NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat );
					size -= 3;
					comment_data = new byte[size];
					for( int i=0; i<size; i++ ){
						str = buffer.Substring( 8+i*2, 2 );
						add = Int32.Parse( str, NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat );	//10進に変換
						comment_data[i] = (byte)add;			//10進からbyteにキャストする。
					}
					Encoding	shift_jis = Encoding.GetEncoding("Shift_JIS");
					string comment_str = shift_jis.GetString(comment_data);
					comment = comment_str;
				}
				else{
					break;
				}
			}
			rd.Close();
			return ret;
		}

		/* Intel hex形式の解析 */
		public static bool HexAnalize( string FileName, StringBuilder outstr )
		{
			string	buffer;
			string	data1;
			string	data2;
			string	data3;
			string	data;
			StreamReader	rd;
			bool	ret = false;
			Int32	size = 0;
			Int32 type = 0;


			rd = new StreamReader( FileName, Encoding.GetEncoding("shift_jis") );

			outstr.Clear();
			while( rd.Peek() > -1 ){
				buffer = rd.ReadLine();
				// A record is ':' + count + four address digits + type + data + two checksum
				// digits, so its length must be count*2 + 11; count 0x10 needs 43 characters.
				if( buffer.Length < 11   ||  buffer[0] != ':' )break;
				data1 = buffer.Substring( 1, 2 );
				try{
					size = Convert.ToInt32(data1, 16);
				}
				catch {
					break;
				}
				if( buffer.Length != size * 2 + 11 )break;

				data2 = buffer.Substring( 3, 4 );
				try{
					// The address is parsed only to reject non-hex text and is not used, so data
					// records are appended back to back in file order, and types 2 to 5 are
					// skipped.
					Convert.ToInt32(data2, 16);
				}
				catch {
					break;
				}

				data3 = buffer.Substring( 7, 2 );
				try{
					type = Convert.ToInt32(data3, 16);
				}
				catch {
					break;
				}
				if( type == 0 ){	//DataRecord
					data = buffer.Substring( 9, size*2 );
					outstr.Append(data);
				}
				else if( type == 1 ){	//EndOfFileRecord
					outstr.Append('i');
					ret = true;
					break;
				}
				else if( type == 2 ){	//ExtendedSegmentAddressRecord
				}
				else if( type == 3 ){	//StartSegmentAddressRecord
				}
				else if( type == 4 ){	//ExtendedLinearAddressRecord
				}
				else if( type == 5 ){	//StartLinearAddressRecord
				}
				else{
					break;
				}
			}
			rd.Close();
			return ret;
		}

		/* BINフォーマット */
		public static bool BinAnalize( string FileName, StringBuilder outstr )
		{
			// Each byte becomes two uppercase hex digits (0x0A gives "0A"), so a 1000-byte file
			// yields 2000 characters plus 'i'.
			FileStream fs = new FileStream(FileName, FileMode.Open,FileAccess.Read);

			byte[] buffer = new byte[fs.Length];
			fs.Read(buffer, 0, buffer.Length);
			fs.Close();

			outstr.Clear();

			for (int i = 0; i < buffer.Length; i++)
			{

				string str = buffer[i].ToString("X2");

				outstr.Append(str);

			}
			outstr.Append('i');
			return true;
		}



		public static bool LogOut( string printer, string msg ) 
		{
			string	dirname;
			DateTime	now;
			Encoding	enc;
			StreamWriter	wr;
			string	day;
			string	time;

			// Each call appends "HHmmss : msg" to <printer>_yyyyMMdd.log, so every printer gets
			// one file per day; the folder is created on first use.
			dirname = global.InstallDir + @"\Log";

			now = DateTime.Now;
			enc = Encoding.GetEncoding("Shift_JIS");
			day = now.ToString("yyyyMMdd");
			time = now.ToString("HHmmss");
			if (!Directory.Exists(dirname)){
				Directory.CreateDirectory(dirname);
			}
			wr = new StreamWriter (dirname + "\\" + printer + "_" + day + ".log", true, enc);
			wr.WriteLine (time + " : " + msg);
			wr.Close ();
			return true;
		}



		/* ジャーナル削除 */
		public static bool JournalRemove( string printer, int type ) 
		{
			DateTime now = DateTime.Now;	//現在の日付を取得
			DateTime limit = now;
			string	dirname;
			string[] array_str;
			int		iniday = 0;

			dirname = Path.Combine(global.InstallDir + printer, "journal");

			if( type == 3 ){
				limit = now.AddYears(-1);
			}
			else if( type == 2 ){
				limit = now.AddMonths(-1);
			}
			else if( type == 1 ){
				limit = now.AddDays(-7);
			}
			else{
				return true;
			}
			// As an integer, yyyyMMdd sorts the same as the date, so names before the limit
			// compare lower and are deleted; a non-numeric name gets 99999999, above every limit,
			// and is kept.
			int limit_day = Int32.Parse(limit.ToString("yyyyMMdd"));
			string[] directories = Directory.GetDirectories(dirname, "*", SearchOption.AllDirectories);
			for (int i = 0; i < directories.Length; i++)
			{
				array_str = directories[i].Split('\\', '/');
				try{
					iniday = Int32.Parse(array_str[array_str.Length-1]);
				}
				catch {
					iniday = 99999999;
				}

	            //保存期限を過ぎたフォルダを削除
	            if( iniday < limit_day ) {
					try{
						Directory.Delete(directories[i], true);
					}
					catch{
						// The first folder that cannot be deleted stops the sweep with false.
						return false;
					}
	            }
			}
			return true;
		}


		/* ログファイル削除 */
		public static bool LogRemove( int type ) 
		{
			DateTime now = DateTime.Now;	//現在の日付を取得
			DateTime limit = now;
			string	dirname;
			string[] array_str;
			int		iniday = 0;

			dirname = global.InstallDir + @"Log";

			if( type == 3 ){
				limit = now.AddYears(-1);
			}
			else if( type == 2 ){
				limit = now.AddMonths(-1);
			}
			else if( type == 1 ){
				limit = now.AddDays(-7);
			}
			else{
				return true;
			}

			int limit_day = Int32.Parse(limit.ToString("yyyyMMdd"));
			string[] directories = Directory.GetFiles(dirname, "*.log", SearchOption.AllDirectories);
			for (int i = 0; i < directories.Length; i++)
			{
				// The file name is split on '_' and '.': in name_yyyyMMdd.log the piece before
				// the extension is the date, whatever the printer's name holds.
				array_str = Path.GetFileName(directories[i]).Split(new Char[] {'_', '.'});
				if( array_str.Length >= 3 ){
					try{
						iniday = Int32.Parse(array_str[array_str.Length-2]);
					}
					catch {
						iniday = 99999999;
					}
					if( iniday < limit_day ) {
						try{
							File.Delete(directories[i]);
						}
						catch{
							return false;
						}
					}
				}
			}
			return true;
		}


		public static bool DebugOut2( string msg )
		{
			return true;
		}

		public static bool DebugOut( string msg )
		{
			return true;
		}

		public static bool DebugLogRemove() 
		{
			DateTime now = DateTime.Now;	//現在の日付を取得
			DateTime limit = now;
			// Keeps fourteen days of yyyyMMdd.txt files. A missing folder or a failed delete
			// returns false; any other exception is swallowed and the call returns true.
			string	dirname = @"C:\VelnerixService\Debug";
			string[] array_str;
			int iniday = 0;


			try{
				if (!Directory.Exists(dirname)){
					return false;
				}

				limit = now.AddDays(-14);

				int limit_day = Int32.Parse(limit.ToString("yyyyMMdd"));
				string[] directories = Directory.GetFiles(dirname, "*.txt", SearchOption.AllDirectories);
				for (int i = 0; i < directories.Length; i++)
				{
					array_str = Path.GetFileName(directories[i]).Split(new Char[] {'.'});
					if( array_str.Length == 2 ){
						try{
							iniday = Int32.Parse(array_str[0]);
						}
						catch {
							iniday = 99999999;
						}
						if( iniday < limit_day ) {
							try{
								File.Delete(directories[i]);
							}
							catch{
								return false;
							}
						}
					}
				}
			}
			catch {
			}

			return true;
		}

	}
}
