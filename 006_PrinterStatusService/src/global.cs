/*
 * Holds the service's shared state as static fields: paths, localized status texts, and
 * per-printer settings, connections and status kept in arrays of eight. One index names one
 * printer slot across every array. Initialize must run after SelectLang is set, because the status
 * strings stay null until it runs. The struct tables give each slot its default printer, mail and
 * paper-notice settings, which other code reads and overwrites by index.
 */
using System;
using System.Net.Sockets;
using System.IO.Ports;

namespace PrinterStatusService
{
    public static class global
    {
        /// <summary>
        /// SelectLang is read only by Initialize, so a later change has no effect on the status
        /// texts until Initialize runs again.
        /// </summary>
        public static String SelectLang;
        //	共通情報、パス
        public static string REMOTE_INIFILE_NAME;
        /// <summary>
        /// FileData builds paths by appending folder names to InstallDir with plain concatenation,
        /// so whether it ends in a separator changes the resulting paths.
        /// </summary>
        public static string InstallDir;


        public static bool process_flg;

        public static string STATUS_STR_ONLINE;
        public static string STATUS_STR_OFFLINE;
        public static string STATUS_STR_OTHER_ERROR;
        public static string STATUS_STR_PAPER_END;
        public static string STATUS_STR_PAPER_JAM;
        public static string STATUS_STR_HEAD_OPEN;
        public static string STATUS_STR_WAIT_DRAWING;
        public static string STATUS_STR_NEAR_END;
        public static string STATUS_STR_NORMAL;

        public static void Initialize()
        {
            // Only the exact value "ja-JP" selects the Japanese texts; any other value, null
            // included, gives English.
            if (SelectLang == "ja-JP")
            {
                STATUS_STR_ONLINE = "オンライン";
                STATUS_STR_OFFLINE = "オフライン";
                STATUS_STR_OTHER_ERROR = "ハードウェアエラー";
                STATUS_STR_PAPER_END = "用紙切れ";
                STATUS_STR_PAPER_JAM = "用紙ジャム";
                STATUS_STR_HEAD_OPEN = "カバーオープン";
                STATUS_STR_WAIT_DRAWING = "用紙抜き取り待ち";
                STATUS_STR_NEAR_END = "用紙ニアエンド";
                STATUS_STR_NORMAL = "正常";
            }
            else
            {
                STATUS_STR_ONLINE = "Online";
                STATUS_STR_OFFLINE = "Offline";
                STATUS_STR_OTHER_ERROR = "Hardware error";
                STATUS_STR_PAPER_END = "No paper";
                STATUS_STR_PAPER_JAM = "Paper jam/Paper Corse out";
                STATUS_STR_HEAD_OPEN = "Open cover";
                STATUS_STR_WAIT_DRAWING = "Paper is not taken";
                STATUS_STR_NEAR_END = "Paper low";
                STATUS_STR_NORMAL = "Normal";
            }
        }



        /// <summary>
        /// Settings for one printer slot; the constructor takes its values in field order, which
        /// the Init table below follows position by position.
        /// </summary>
        public struct InitData
        {
            public Int32 Initialize;
            public Int32 Density;
            public Int32 Paper;
            public Int32 Width;
            public Int32 Reverse;
            public Int32 Compress;
            public Int32 WaterMark;
            public Int32 Journal;
            public Int32 Autores;
            public Int32 First;
            public Int32 Reduction;
            public Int32 Drawer;
            public Int32 Saving;
            public Int32 Log;
            public Int32 Remove;
            public Int32 Type;
            public string InitFile;
            public Int32 PresenterTimeout;
            public Int32 PresenterMode;
            public Int32 HalfTone;
            public Int32 Threshold;

            /// <summary>
            /// Each argument with a leading '_' is copied to the field of the same name, so every
            /// field is assigned.
            /// </summary>
            public InitData(
                Int32 _Initialize,
                Int32 _Density,
                Int32 _Paper,
                Int32 _Width,
                Int32 _Reverse,
                Int32 _Compress,
                Int32 _WaterMark,
				Int32 _Journal,
                Int32 _Autores,
                Int32 _First,
                Int32 _Reduction,
                Int32 _Drawer,
                Int32 _Saving,
                Int32 _Log,
                Int32 _Remove,
                Int32 _Type,
                string _InitFile,
                Int32 _PresenterTimeout,
                Int32 _PresenterMode,
                Int32 _HalfTone,
                Int32 _Threshold
            )
            {
                Initialize = _Initialize;
                Density = _Density;
                Paper = _Paper;
                Width = _Width;
                Reverse = _Reverse;
                Compress = _Compress;
                WaterMark = _WaterMark;
                Journal = _Journal;
                Autores = _Autores;
                First = _First;
                Reduction = _Reduction;
                Drawer = _Drawer;
                Saving = _Saving;
                Log = _Log;
                Remove = _Remove;
                Type = _Type;
                InitFile = _InitFile;
                PresenterTimeout = _PresenterTimeout;
                PresenterMode = _PresenterMode;
                HalfTone = _HalfTone;
                Threshold = _Threshold;
            }

        }

        public static Int32 regist_num = 0;

		/// <summary>
		/// Every per-printer array has eight entries, so a printer index must be 0 to 7, and an
		/// index valid in one array is valid in all the others.
		/// </summary>
		public static String[]	printer_list = new String[8];
		public static string[]	port_list = new string[8];		//ポート名
		public static bool[]	online_list = new bool[8];
		public static string[]	type_list = new string[8];		//プリンタ名
		public static Int64[]	error_counter_list = new Int64[8];

        public static string[] MAIL_INIFILE_NAME = new string[8];               //メール送信情報

        public static string[] EXCHANGE_INIFILE_NAME = new string[8];           //プリンタ通知情報

        public static string[] INIFILE_NAME = new string[8];        //各プリンタ設定ファイル
        public static string[] INIDIR_NAME = new string[8];         //設定ファイル格納フォルダ

        public static string[] WORK_FILE_NAME = new string[8];

        public static bool[] thread_state = new bool[8];        //	スレッド動作状況

        public static bool[] thread_alive = new bool[8];
        public static bool[] update_flag = new bool[8];    //サーバーからダウンロード要求

        public static String[] current_version_str = new string[8];    
        public static Int32[] current_version = new Int32[8];       //現在のファームウェアVer（プリンタから）
        public static Int32[] current_fw_type = new Int32[8];       //現在のファームウェアタイプ（プリンタから）
        public static Int32[] current_fw_update_cmd = new Int32[8];       //	現在のファームウェアアップデートコマンド方式（プリンタから）
		public static bool[] actfordriver_version = new bool[8];
  
        public static String[] current_status = new string[8];    //	現在のプリンタステータス（番号）
		public static Int32[] current_status_bin = new Int32[8];		//エラー発生中はbitが落ちる
        public static bool proc_LongStatusFlag = false;		//ロングステータスチェック
        public static bool proc_MultiStatusFlag = false;		//マルチステータスチェック
        public static bool proc_AutoResponseOutputFlag = false;		//オートレスポンス出力
        public static Int32 proc_SpoolerCheckTime = 0;        //	スプーラチェック時間
        public static bool proc_PrintingStatusFlag = false;    //	ステータスでPrinting取得可能か
        public static string[] RuleName = new string[8];    //E3 or FP-
		/// <summary>
		/// Serial and Ethernet connection objects are kept per slot and stay null until assigned.
		/// </summary>
		public static SerialPort[] serial_port = new SerialPort[8];

		public static Int32[] tcp_port_list = new Int32[8];		//ポート番号(PC-SR201UA対応)
		public static string[] serial_port_list = new string[8];		//ポート番号
		public static Int32[] baud_rate_list = new Int32[8];		//ボーレート
		public static bool[] ether_multi_list = new bool[8];		//Ether時のArray
		public static TcpClient[] ether_tcp_list = new TcpClient[8];
		public static NetworkStream[] ether_ns_list = new NetworkStream[8];

		/// <summary>
		/// All eight slots start with the same values: Density 2, Width 2, Autores 1, Reduction
		/// 100, PresenterTimeout 4, Threshold 4, an empty InitFile and every other field 0.
		/// </summary>
		public static InitData[] Init = new InitData[]{
			new InitData( 0, 2, 0, 2, 0, 0, 0, 0, 1, 0, 100, 0, 0, 0, 0, 0, "", 4, 0, 0, 4 ),
			new InitData( 0, 2, 0, 2, 0, 0, 0, 0, 1, 0, 100, 0, 0, 0, 0, 0, "", 4, 0, 0, 4 ),
			new InitData( 0, 2, 0, 2, 0, 0, 0, 0, 1, 0, 100, 0, 0, 0, 0, 0, "", 4, 0, 0, 4 ),
			new InitData( 0, 2, 0, 2, 0, 0, 0, 0, 1, 0, 100, 0, 0, 0, 0, 0, "", 4, 0, 0, 4 ),
			new InitData( 0, 2, 0, 2, 0, 0, 0, 0, 1, 0, 100, 0, 0, 0, 0, 0, "", 4, 0, 0, 4 ),
			new InitData( 0, 2, 0, 2, 0, 0, 0, 0, 1, 0, 100, 0, 0, 0, 0, 0, "", 4, 0, 0, 4 ),
			new InitData( 0, 2, 0, 2, 0, 0, 0, 0, 1, 0, 100, 0, 0, 0, 0, 0, "", 4, 0, 0, 4 ),
			new InitData( 0, 2, 0, 2, 0, 0, 0, 0, 1, 0, 100, 0, 0, 0, 0, 0, "", 4, 0, 0, 4 )
		};


        /// <summary>
        /// Holds a fixed-size Int32 array with a counter in num. Because data is an array, copying
        /// the struct copies only the reference, so both copies share one array.
        /// </summary>
        public struct MacroData
        {
            public Int32 num;
            public Int32 size;
            public Int32[] data;

            /// <summary>
            /// size fixes the array length; num starts at 0 and every slot is zeroed.
            /// </summary>
            public MacroData( Int32 _size )
            {
                size = _size;
				num = 0;
                data = new Int32[size];
				for( Int32 i=0; i<size; i++ ){
					data[i] = 0;
				}
            }
        }

        /// <summary>
        /// Each of the four is created with twelve slots, so a thirteenth value needs a new array.
        /// </summary>
        public static MacroData	DocStart = new MacroData( 12 );
        public static MacroData DocEnd = new MacroData( 12 );
        public static MacroData JobStart = new MacroData( 12 );
        public static MacroData JobEnd = new MacroData( 12 );



        public struct RemoteInitData
        {
            public Int32 Command;
            public Int32 Timeout;

            public RemoteInitData( Int32 _Command, Int32 _Timeout )
            {
                Command = _Command;
                Timeout = _Timeout;
            }
        }

        /// <summary>
        /// Starts with Command 0 and Timeout 10.
        /// </summary>
        public static RemoteInitData RemoteInit = new RemoteInitData( 0, 10 );

        public struct MailInitData
        {
            public string Smtp;
            public Int32 Port;
			public string From;
			public string To;
			public string Id;
			public string Pass;
            public Int32 Flag;

            public MailInitData( 
				string _Smtp,
				Int32 _Port,
                string _From,
                string _To,
				string _Id,
				string _Pass,
                Int32 _Flag
				)   
            {
                Smtp = _Smtp;
                Port = _Port;
                From = _From;
                To = _To;
                Id = _Id;
                Pass = _Pass;
                Flag = _Flag;
            }
        }
        /// <summary>
        /// Every slot starts on port 25 with an empty server, addresses and login; with port 25,
        /// MailData.mail_send uses no TLS and no credentials.
        /// </summary>
        public static MailInitData[] MailInit = new MailInitData[]{
			new MailInitData( "",25, "","","","",0 ),
			new MailInitData( "",25, "","","","",0 ),
			new MailInitData( "",25, "","","","",0 ),
			new MailInitData( "",25, "","","","",0 ),
			new MailInitData( "",25, "","","","",0 ),
			new MailInitData( "",25, "","","","",0 ),
			new MailInitData( "",25, "","","","",0 ),
			new MailInitData( "",25, "","","","",0 )
		};


        public struct ExchangeInitData
        {
            public Int32 Enable;
            public Int32 Distance;
            public Int32 Count;
            public string Message;
            public string URL;
            public Int32 Cut;

            public ExchangeInitData( 
				Int32 _Enable,
                Int32 _Distance,
                Int32 _Count,
                string _Message,
                string _URL,
                Int32 _Cut
            )
            {
				Enable = _Enable;
				Distance = _Distance;
				Count = _Count;
				Message = _Message;
				URL = _URL;
				Cut = _Cut;
            }
        }
        /// <summary>
        /// Every slot starts with Enable 0, Distance 20, Count 10, Cut 2 and the same Message and
        /// URL strings.
        /// </summary>
        public static ExchangeInitData[] ExchangeInit = new ExchangeInitData[]{
			new ExchangeInitData( 0, 20, 10, "もうすぐ用紙が無くなります。\r\n以下のURLから用紙を購入してください\n", "https://www.paper-shop.example/", 2 ),
			new ExchangeInitData( 0, 20, 10, "もうすぐ用紙が無くなります。\r\n以下のURLから用紙を購入してください\n", "https://www.paper-shop.example/", 2 ),
			new ExchangeInitData( 0, 20, 10, "もうすぐ用紙が無くなります。\r\n以下のURLから用紙を購入してください\n", "https://www.paper-shop.example/", 2 ),
			new ExchangeInitData( 0, 20, 10, "もうすぐ用紙が無くなります。\r\n以下のURLから用紙を購入してください\n", "https://www.paper-shop.example/", 2 ),
			new ExchangeInitData( 0, 20, 10, "もうすぐ用紙が無くなります。\r\n以下のURLから用紙を購入してください\n", "https://www.paper-shop.example/", 2 ),
			new ExchangeInitData( 0, 20, 10, "もうすぐ用紙が無くなります。\r\n以下のURLから用紙を購入してください\n", "https://www.paper-shop.example/", 2 ),
			new ExchangeInitData( 0, 20, 10, "もうすぐ用紙が無くなります。\r\n以下のURLから用紙を購入してください\n", "https://www.paper-shop.example/", 2 ),
			new ExchangeInitData( 0, 20, 10, "もうすぐ用紙が無くなります。\r\n以下のURLから用紙を購入してください\n", "https://www.paper-shop.example/", 2 )
		};
    }

}
