using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.ServiceProcess;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Management;
using System.Net.Sockets;

namespace PrinterStatusService
{
    /// <summary>
    /// Service host holding sixteen BackgroundWorker fields in two sets of eight, one of each per
    /// slot number 0 to 7. InitializeComponent wires every worker's DoWork and RunWorkerCompleted
    /// handlers and sets ServiceName. The class itself keeps almost no state; slot data lives in
    /// the static global arrays.
    /// </summary>
    public class Service : ServiceBase
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Status-loop workers, numbered one above the slot. backgroundWorker1 serves slot 0 and
        /// backgroundWorker8 serves slot 7, as start_background and the DoWork bridges map them.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.ComponentModel.BackgroundWorker backgroundWorker3;
        private System.ComponentModel.BackgroundWorker backgroundWorker4;
        private System.ComponentModel.BackgroundWorker backgroundWorker5;
        private System.ComponentModel.BackgroundWorker backgroundWorker6;
        private System.ComponentModel.BackgroundWorker backgroundWorker7;
        private System.ComponentModel.BackgroundWorker backgroundWorker8;
        /// <summary>
        /// Network-reader workers, numbered from 0 like the slots. Only start_background_network
        /// starts them, and their completed handlers start them again after an error.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerEther0;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEther1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEther2;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEther3;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEther4;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEther5;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEther6;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEther7;

        private static ReaderWriterLockSlim rwLockCPU = new ReaderWriterLockSlim();

        private NetworkData[] com_data = new NetworkData[8];

        private StreamWriter[] writer = new StreamWriter[8];
        /// <summary>
        /// Per-slot time stamp, set to DateTime.Now at the top of each inner read pass in
        /// background_ether_processAsync. It therefore holds the time that slot's reader last began
        /// a read.
        /// </summary>
        private DateTime[] lastProgressTime = new DateTime[8];

        // サーバーからの命令を格納
        private ServerData server_cmd = new ServerData();

        private ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_PerfFormattedData_PerfOS_Processor");

        /// <summary>
        /// サービスの処理を行うライブラリの初期化
        /// </summary>
        public Service()
        {
            // Only creates the sixteen workers and hooks up their handlers. No worker runs until
            // OnStart calls start_background or start_background_network.
            InitializeComponent();
        }

        /// <summary>
        /// サービスの開始処理
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            // The whole setup runs inside Task.Run, so OnStart returns at once while this body
            // continues on a pool thread, and an exception here ends that task without failing the
            // start. Order matters. global.Initialize comes first. IniFileRead must fill
            // printer_list before get_printer_list builds paths from it. process_flg is set only
            // after all loading, so the status loops started at the end do real polling from their
            // first pass.
            Task.Run(async () =>
            {
                bool sts = false;
                int i = 0;

                // 優先度を最大に
                Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.RealTime;

                // 初期化処理
                global.Initialize();

                // 各レジストリのツールマネージャの有無確認
                for (i = 0; i < global.regist_num; i++)
                {
                    // This clears every slot up to regist_num as it stands after
                    // global.Initialize, because IniFileRead sets the count read from the INI only
                    // later. Ports and baud rates are reset to -1 and strings to empty. Status
                    // goes back to the normal text with bits 0, and the Ethernet connection
                    // objects are set to null.
                    global.printer_list[i] = "";
                    global.serial_port_list[i] = "";
                    global.tcp_port_list[i] = -1;
                    global.type_list[i] = "";
                    global.baud_rate_list[i] = -1;
                    global.current_status[i] = global.STATUS_STR_NORMAL;
                    global.current_status_bin[i] = 0;
                    global.current_fw_type[i] = 0;
                    global.current_fw_update_cmd[i] = 0;
                    global.ether_multi_list[i] = false;
                    global.ether_tcp_list[i] = null;
                    global.ether_ns_list[i] = null;
                }

                // On a 64-bit OS the key is read from the WOW6432Node view of HKLM. In either case
                // a missing key leaves rk1 null, and the install folder falls back to the fixed
                // default below.
                RegistryKey rk1 = Registry.LocalMachine;
                if (Environment.Is64BitOperatingSystem)
                {
                    rk1 = rk1.OpenSubKey("software\\WOW6432Node\\VelnerixElec\\VelnerixUtilityPrinterDriver");
                }
                else
                {
                    rk1 = rk1.OpenSubKey("software\\VelnerixElec\\VelnerixUtilityPrinterDriver");
                }
                if (rk1 != null)
                {
                    // INSTALL_DIR is cast straight to String, so a value of another kind throws
                    // here. get_printer_list builds paths by plain concatenation, so this folder
                    // needs a trailing backslash, as the default has.
                    global.InstallDir = (String)rk1.GetValue("INSTALL_DIR");
                    rk1.Close();
                }
                else
                {
                    global.InstallDir = @"C:\VelnerixDriver\";
                }

                // INIファイルの読み込み
                IniFileRead();

                // スプーラーの状態を確認してバックグラウンドへ移行
                if (global.proc_SpoolerCheckTime != 0)
                {
                    // proc_SpoolerCheckTime counts minutes: there are 6 checks per minute, 10
                    // seconds apart. Example: a value of 3 gives up to 18 checks, and if every
                    // check fails about 180 seconds of delay pass before giving up.
                    for (i = 0; i < 6 * global.proc_SpoolerCheckTime; i++)
                    {
                        sts = check_spooler();
                        if (sts == true) break;
                        await Task.Delay(10 * 1000);
                    }
                    // Giving up returns only from the setup task. OnStart has already returned, so
                    // the service stays started, but no settings are loaded, no worker runs and
                    // process_flg is not set here.
                    if (sts == false)
                    {
                        return;
                    }
                }
                else
                {
                    // A check time of 0 means one check with no wait. If the spooler is not
                    // running at that moment, the setup ends just as it does after a timeout.
                    sts = check_spooler();
                    if (sts == false)
                    {
                        return;
                    }
                }

                // 通信用変数class
                SelectData.InitRawData();

                // 更新処理スレッドを全て無効に
                for (i = 0; i < 8; i++)
                {
                    // update_flag stays false for all eight slots until every worker has been
                    // started at the end of this task. Each status loop also clears its own flag
                    // after every pass.
                    global.update_flag[i] = false;
                }

                // プリンタ情報を取得する
                get_printer_list();

                // Debug log を消去する
                FileData.DebugLogRemove();

                // LOGファイルを消去する
                for (i = 0; i < 8; i++)
                {
                    // Only slots with a real name, neither null nor empty, have their log and
                    // journal removed. Each slot's Init[i].Remove value is passed through to both
                    // calls.
                    if ((global.printer_list[i] != null) && (global.printer_list[i] != ""))
                    {
                        FileData.LogRemove(global.Init[i].Remove);
                        FileData.JournalRemove(global.printer_list[i], global.Init[i].Remove);
                    }
                }

                // フラグを立てる
                global.process_flg = true;

                // サーバーからのコマンドスレッド
                server_cmd.Start(0, global.RemoteInit.Command);

                // 各プロセスを立ち上げる
                FileData.DebugOut("OnStart ---- 1");
                for (i = 0; i < 8; i++)
                {
                    // The check below is against null only, so an empty name still goes through
                    // configuration here. The first character of the port name decides whether a
                    // network reader starts; an empty name or an unknown printer has no port name.
                    global.port_list[i] = PrinterData.GetPortName(global.printer_list[i]);

                    // プリンタ名が登録されていれば起動する
                    if (global.printer_list[i] != null)
                    {
                        FileData.DebugOut("OnStart ---- 1.4 port_list = [" + global.port_list[i] + "]");
                        // PrinterListConfig is awaited one slot at a time, so a slow printer
                        // delays the later slots and all of step 2. Its five results refill the
                        // version flag, version text, version number and the two firmware fields
                        // cleared above. actfordriver_version later chooses between 0x100000 and
                        // 0x400000 when serial frames are decoded.
                        FileData.DebugOut("OnStart ---- 1.5");

                        (global.actfordriver_version[i], global.current_version_str[i], global.current_version[i], global.current_fw_type[i], global.current_fw_update_cmd[i]) = await PrinterData.PrinterListConfig(i, global.printer_list[i], global.type_list[i]);

                        // ネットワークプロセス起動
                        if (!string.IsNullOrEmpty(global.port_list[i]) && char.IsDigit(global.port_list[i][0]))
                        {
                            // The reader starts before any status loop of step 2. Its loop reads
                            // no stop flag, so it keeps running and reconnecting for the life of
                            // the process.
                            start_background_network(i);
                        }
                    }
                }

                // 各プロセスを立ち上げる
                FileData.DebugOut("OnStart ---- 2");
                // All slot numbers 0 to 7 are tried, even when regist_num is smaller.
                // start_background skips a null name itself and returns false without starting a
                // worker.
                for (i = 0; i < 8; i++)
                {
                    start_background(i);
                }

                // 更新処理スレッドを有効に
                for (i = 0; i < 8; i++)
                {
                        // This is set last, after every worker has been started, and for all eight
                        // slots whether or not a worker started.
                        global.update_flag[i] = true;
                }
            });

            // Returns before the setup task finishes. Nothing awaits that task or looks at its
            // result.
            return;
        }

        /// <summary>
        /// Debug 用の処理スタート
        /// </summary>
        public void start_process()
        {
            // Runs the load steps of OnStart on the caller's thread. It leaves out the registry
            // lookup, the spooler wait, log removal, the server command start and every worker, so
            // InstallDir is not set here and no status loop runs. It ends with update_flag set to
            // true for all eight slots, as OnStart does.
            int i;

            // 初期化処理
            global.Initialize();

            // 各レジストリのツールマネージャの有無確認
            for (i = 0; i < global.regist_num; i++)
            {
                global.printer_list[i] = "";
                global.serial_port_list[i] = "";
                global.tcp_port_list[i] = -1;
                global.type_list[i] = "";
                global.baud_rate_list[i] = -1;
                global.current_status[i] = global.STATUS_STR_NORMAL;
                global.current_status_bin[i] = 0;
                global.current_fw_type[i] = 0;
                global.current_fw_update_cmd[i] = 0;
                global.ether_multi_list[i] = false;
                global.ether_tcp_list[i] = null;
                global.ether_ns_list[i] = null;
            }

            FileData.DebugOut("start_process ---- 1");

            // INIファイルの読み込み
            IniFileRead();

            // 通信用変数class
            SelectData.InitRawData();

            // 更新処理スレッドを全て無効に
            for (i = 0; i < 8; i++)
            {
                global.update_flag[i] = false;
            }
            get_printer_list();

            // 更新処理スレッドを有効に
            for (i = 0; i < 8; i++)
            {
                    global.update_flag[i] = true;
            }

            FileData.DebugOut("start_process ---- LAST");
        }

        /// <summary>
        /// サービス終了処理
        /// </summary>
        protected override void OnStop()
        {
            int i;

            // thread_state[0] is true only when slot 0 was started with a non-null name; otherwise
            // nothing is stopped. The slots stop together, each waiting up to 5 seconds, and the
            // common part ends only after them.
            if (global.thread_state[0] == true)
            {
                // stop_background is async and starts waiting at once, so the eight waits overlap
                // and WaitAll blocks OnStop for roughly 5 seconds at most, not 40. A false result,
                // meaning that slot's loop was still alive, is not checked, and
                // stop_background_common runs anyway.
                Task[] stops = new Task[8];
                // 各処理を終了する
                for (i = 0; i < 8; i++)
                {
                    stops[i] = stop_background(i);
                }
                Task.WaitAll(stops);

                // 共通部分の終了
                stop_background_common();
            }
        }

        /// <summary>
        /// INIファイルの登録
        /// </summary>
        /// <returns></returns>
        private int get_printer_list()
        {
            // Builds each slot's settings paths and loads the files for slots 0 to regist_num - 1,
            // then returns regist_num unchanged. A null printer name concatenates as empty text.
            // Such a slot's paths then sit directly in the install folder, written as the folder,
            // a second backslash and the file name.
            int num;
            int i;

            string printer = null;

            num = global.regist_num;

            // Each slot loads its main, mail and paper exchange settings in that order. Example:
            // InstallDir "C:\VelnerixDriver\" and printer "P1" give
            // "C:\VelnerixDriver\P1\current_setting.ini".
            for (i = 0; i < num; i++)
            {
                /// プリンタ名取得
                printer = global.printer_list[i];

                /// 設定ファイル名定義
                global.INIFILE_NAME[i] = global.InstallDir + printer + @"\current_setting.ini";
                // The folder path keeps a trailing backslash, unlike the four file paths. The
                // work_file.bin path is only stored here; this method opens nothing with it.
                global.INIDIR_NAME[i] = global.InstallDir + printer + @"\";
                global.MAIL_INIFILE_NAME[i] = global.InstallDir + printer + @"\mail_setting.ini";
                global.EXCHANGE_INIFILE_NAME[i] = global.InstallDir + printer + @"\exchange_setting.ini";
                global.WORK_FILE_NAME[i] = global.InstallDir + printer + @"\work_file.bin";

                /// 設定ファイル読み込み
                ConfigData.ini_file_load(i, global.INIFILE_NAME[i]);
                ConfigData.mail_ini_file_load(i, global.MAIL_INIFILE_NAME[i]);
                ConfigData.exchange_ini_file_load(i, global.EXCHANGE_INIFILE_NAME[i]);
            }
            /// リモート設定ファイル読み込み
            global.REMOTE_INIFILE_NAME = global.InstallDir + printer + @"\remote_setting.ini";
            // The remote settings path above is built after the loop from printer, which then
            // holds the last slot's name, so the file is read from that slot's folder. When
            // regist_num is 0 the loop never runs, printer stays null, and the path becomes the
            // install folder followed by \remote_setting.ini. The file is loaded once, not once
            // per slot.
            ConfigData.remote_ini_file_load(global.REMOTE_INIFILE_NAME);

            return num;
        }

        /// <summary>
        /// サービス設定ファイルの読み込み
        /// </summary>
        private void IniFileRead()
        {
            // Reads the service INI at a fixed path through pss_ini_file_load. Its return value
            // becomes regist_num, and printer_list and type_list are passed to it by reference.
            // The five option locals are set to 0 first because C# requires ref arguments to be
            // assigned, so any option the loader leaves untouched ends up off.
            string iniFileName;
            int longstatus;
            int multistatus;
            int autoresponseoutput;
            int printingstatus;
            int spoolercheck;

            /// サービス設定ファイル名
            iniFileName = @"C:\VelnerixService\PrinterStatusService.ini";

            /// サービス設定ファイル読み込み
            longstatus = 0;
            multistatus = 0;
            autoresponseoutput = 0;
            printingstatus = 0;
            spoolercheck = 0;
            global.regist_num = ConfigData.pss_ini_file_load(iniFileName, ref global.printer_list, ref global.type_list, ref longstatus, ref multistatus, ref autoresponseoutput, ref spoolercheck, ref printingstatus);

            /// ステータスをロングで出力するかどうか
            if (longstatus == 1)
            {
                // Each of these four flags is true only for exactly 1. Values of 0, 2 or -1 all
                // turn it off.
                global.proc_LongStatusFlag = true;
            }
            else
            {
                global.proc_LongStatusFlag = false;
            }

            /// ステータス複数表示するかどうか
            if (multistatus == 1)
            {
                // This flag chooses between the single-text and joined-text forms in
                // StatusMessage.
                global.proc_MultiStatusFlag = true;
            }
            else
            {
                global.proc_MultiStatusFlag = false;
            }

            /// 自動応答出力をおこなうかどうか
            if (autoresponseoutput == 1)
            {
                // This flag gates the auto response and stuck-job clearing step at the end of each
                // status pass.
                global.proc_AutoResponseOutputFlag = true;
            }
            else
            {
                global.proc_AutoResponseOutputFlag = false;
            }

            /// 印字ステータスを出力するかどうか
            if (printingstatus == 1)
            {
                // When this flag is off, serial frame decoding for printer_type[0] clears bit 0x40
                // of the window's third byte. Status 0x00400 is then never reported from that
                // path.
                global.proc_PrintingStatusFlag = true;
            }
            else
            {
                global.proc_PrintingStatusFlag = false;
            }

            /// スプーラーのチェック時間
            global.proc_SpoolerCheckTime = spoolercheck;
        }

        /// <summary>
        /// スプーラーの起動確認
        /// </summary>
        /// <returns></returns>
        private bool check_spooler()
        {
            // Opens the local machine's spooler service by name and reads Status once. Only
            // Running returns true, so a spooler still in StartPending counts as not running, and
            // OnStart waits another 10 seconds. The using block disposes the controller on every
            // path.
            bool running = false;

            using (ServiceController sc = new ServiceController("spooler", "."))
            {
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    /// スプーラー起動中
                    running = true;
                }
            }
            return running;
        }

        /// <summary>
        /// プロセスの開始
        /// </summary>
        /// <param name="proc_no"></param>
        /// <returns></returns>
        public bool start_background(int proc_no)
        {
            // Starts the status loop for one slot. thread_alive is cleared first and the loop sets
            // it true once running, so stop_background treats a slot that never started as already
            // ended. thread_state is set before RunWorkerAsync, so the loop's while condition
            // already holds when the worker begins. A null name returns false and leaves
            // thread_state as it was.
            FileData.DebugOut("start_background ---- start");

            // 二重に起動しないように初期化
            global.thread_alive[proc_no] = false;

            if (global.printer_list[proc_no] == null) { return false; }
            global.thread_state[proc_no] = true;

            FileData.DebugOut("start_background proc_no = " + proc_no.ToString());

            // A slot outside 0 to 7 matches no branch. It starts nothing, yet still returns true
            // with thread_state set.
            if (proc_no == 0)
            {
                this.backgroundWorker1.RunWorkerAsync();
            }
            else if (proc_no == 1)
            {
                this.backgroundWorker2.RunWorkerAsync();
            }
            else if (proc_no == 2)
            {
                this.backgroundWorker3.RunWorkerAsync();
            }
            else if (proc_no == 3)
            {
                this.backgroundWorker4.RunWorkerAsync();
            }
            else if (proc_no == 4)
            {
                this.backgroundWorker5.RunWorkerAsync();
            }
            else if (proc_no == 5)
            {
                this.backgroundWorker6.RunWorkerAsync();
            }
            else if (proc_no == 6)
            {
                this.backgroundWorker7.RunWorkerAsync();
            }
            else if (proc_no == 7)
            {
                this.backgroundWorker8.RunWorkerAsync();
            }
            return true;
        }

        /// <summary>
        /// プロセスの終了
        /// </summary>
        /// <param name="proc_no"></param>
        /// <returns></returns>
        public async Task<bool> stop_background(int proc_no)
        {
            // Clears thread_state so the slot's status loop leaves its while loop at the next
            // check. It then polls thread_alive every 100 ms for up to 50 rounds, about 5 seconds.
            // A loop inside its 250 ms delay or a long awaited call has to finish that first. Only
            // the status loop is affected; the network reader for the slot does not read these
            // flags.
            int i;

            // フラグ反転
            global.thread_state[proc_no] = false;

            // 5秒間待つ
            for (i = 0; i < 50; i++)
            {
                // 終了済み
                if (global.thread_alive[proc_no] == false) break;

                // 一旦待機
                await Task.Delay(100);
            }
            // After 50 rounds i is 50 and false is returned, with thread_alive still true and
            // thread_state already false. The loop still ends whenever it next checks its
            // condition.
            if (i == 50) return false;

            // プロセス終了
            global.thread_alive[proc_no] = false;
            global.thread_state[proc_no] = false;

            return true;
        }

        /// <summary>
        /// 共通部分のプロセスを終了する
        /// </summary>
        public void stop_background_common()
        {
            // 通信用変数class
            SelectData.ClearRawData();
        }

        // 全てのread_requestとreadCancelを0にする
        private void AllReadCancel()
        {
            int proc_no;

            for (proc_no = 0; proc_no < global.regist_num; proc_no++)
            {
                if (SelectData.CheckPrinterOnline(proc_no, global.printer_list[proc_no]) == true)
                {
                    SelectData.ReadCancel(proc_no, global.printer_list[proc_no]);
                }
            }
        }
        
        /// <summary>
        /// ネットワークプロセスを開始する
        /// </summary>
        /// <param name="proc_no"></param>
        public void start_background_network(int proc_no)
        {
            // Starts the slot's network reader. Unlike start_background, it sets no flag, checks
            // no name and returns nothing, and a slot outside 0 to 7 only writes the two debug
            // lines. The Ether bridges keep their worker busy for the reader's whole life, so
            // calling this again for a running slot makes RunWorkerAsync throw
            // InvalidOperationException.
            FileData.DebugOut2("start_background_network ---- start");
            FileData.DebugOut2("start_background_network proc_no = " + proc_no.ToString());

            if (proc_no == 0)
            {
                backgroundWorkerEther0.RunWorkerAsync();
            }
            else if (proc_no == 1)
            {
                backgroundWorkerEther1.RunWorkerAsync();
            }
            else if (proc_no == 2)
            {
                backgroundWorkerEther2.RunWorkerAsync();
            }
            else if (proc_no == 3)
            {
                backgroundWorkerEther3.RunWorkerAsync();
            }
            else if (proc_no == 4)
            {
                backgroundWorkerEther4.RunWorkerAsync();
            }
            else if (proc_no == 5)
            {
                backgroundWorkerEther5.RunWorkerAsync();
            }
            else if (proc_no == 6)
            {
                backgroundWorkerEther6.RunWorkerAsync();
            }
            else if (proc_no == 7)
            {
                backgroundWorkerEther7.RunWorkerAsync();
            }
            FileData.DebugOut2("start_background_network ---- LAST");
        }

        /// <summary>
        /// ステータスを文字列で返す
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private string StatusMessage(int type)
        {
            // Turns a set of status bits into display text. An empty result means no known bit is
            // set, and callers replace it with STATUS_STR_NORMAL. Bits 0x00400 and 0x20000, which
            // this class also produces, map to no text. In single mode the first set bit wins,
            // tested in the order 0x100000, 0x0008, 0x400000, 0x0010, 0x0800, 0x0040, 0x0080.
            // Example: 0x0018 gives only the paper-jam text.
            string message = "";

            // 単一表示の場合
            if (global.proc_MultiStatusFlag == false)
            {
                if ((type & 0x100000) != 0)
                {
                    message = global.STATUS_STR_OTHER_ERROR;
                }
                else if ((type & 0x0008) != 0)
                {
                    message = global.STATUS_STR_PAPER_JAM;
                }
                else if ((type & 0x400000) != 0)
                {
                    message = global.STATUS_STR_HEAD_OPEN;
                }
                else if ((type & 0x0010) != 0)
                {
                    message = global.STATUS_STR_PAPER_END;
                }
                else if ((type & 0x0800) != 0)
                {
                    message = global.STATUS_STR_WAIT_DRAWING;
                }
                else if ((type & 0x0040) != 0)
                {
                    message = global.STATUS_STR_NEAR_END;
                }
                else if ((type & 0x0080) != 0)
                {
                    message = global.STATUS_STR_OFFLINE;
                }
            }
            // 複数表示の場合
            else
            {
                // Multi mode tests the same bits in the same order and joins every match with "+".
                // Example: 0x0018 gives the paper-jam text, then "+", then the paper-end text. The
                // last pair is an if followed by an else-if, so when 0x0040 and 0x0080 are both
                // set, only the near-end text is added.
                if ((type & 0x100000) != 0)
                {
                    message = global.STATUS_STR_OTHER_ERROR;
                }
                if ((type & 0x0008) != 0)
                {
                    if (message != "")
                    {
                        message += "+";
                    }
                    message += global.STATUS_STR_PAPER_JAM;
                }
                if ((type & 0x400000) != 0)
                {
                    if (message != "")
                    {
                        message += "+";
                    }
                    message += global.STATUS_STR_HEAD_OPEN;
                }
                if ((type & 0x0010) != 0)
                {
                    if (message != "")
                    {
                        message += "+";
                    }
                    message += global.STATUS_STR_PAPER_END;
                }
                if ((type & 0x0800) != 0)
                {
                    if (message != "")
                    {
                        message += "+";
                    }
                    message += global.STATUS_STR_WAIT_DRAWING;
                }
                if ((type & 0x0040) != 0)
                {
                    if (message != "")
                    {
                        message += "+";
                    }
                    message += global.STATUS_STR_NEAR_END;
                }
                else if ((type & 0x0080) != 0)
                {
                    if (message != "")
                    {
                        message += "+";
                    }
                    message += global.STATUS_STR_OFFLINE;
                }
            }

            return message;
        }

        /// <summary>
        /// プロセスの起動(シリアル)
        /// </summary>
        /// <param name="proc_no"></param>
        private async Task background_working_process(int proc_no)
        {
            // Status loop for one slot, run by backgroundWorker1..8. While thread_state is true,
            // each pass reads the printer's status, writes it with SetStatusPrinter, refreshes
            // current_status and may send mail and log lines. It then clears update_flag, waits
            // 250 ms and handles the auto response. These locals live for the whole loop, so
            // save_status, ret, trayful, chg_status and err_msg carry over between passes unless a
            // branch resets them.
            uint old_type = 0;
            bool ret = false;
            int trayful = 0;
            bool chg_status = false;
            // The array has 8 entries, but only the one for proc_no is used. It counts passes for
            // the auto response step at the end of each pass.
            int[] loop = new int[8];
            string err_msg = "";
            string old_msg = null;
            uint save_status = 0;

            // カウンタ初期化
            for (int i = 0; i < 8; i++)
            {
                loop[i] = 0;
            }

            // Marks the loop as running for stop_background, which waits for this flag to return
            // to false at the bottom of the method.
            global.thread_alive[proc_no] = true;

            // ステータスをNORMALに初期化
            save_status = 0;
            PrinterData.SetStatusPrinter(global.printer_list[proc_no], (int)save_status);

            while (global.thread_state[proc_no])
            {
                bool mail_flag = false;

                if (global.process_flg == true)
                {
                    // メインProcess
                    FileData.DebugOut("proc main ---- 1");
                    // An empty name also passes this test. Only a null name skips the polling, and
                    // even then the 250 ms wait and the auto response step still run.
                    if (global.printer_list[proc_no] != null)
                    {
                        bool mail_online_flag = false;
                        FileData.DebugOut("proc main ---- 2");

                        // 接続確認処理
                        if (SelectData.CheckPrinterOnline(proc_no, global.printer_list[proc_no]) == true)
                        {
                            // オフラインからオンラインにした瞬間に、初期設定送信
                            if (global.online_list[proc_no] == false)
                            {
                                // This block runs once per offline-to-online edge, tracked by
                                // online_list, which is set true at the end of the online branch.
                                // In order it does the LM reset, sends an optional init file, and
                                // applies paper exchange settings after a 500 ms pause. It then
                                // marks the online mail and logs the online text. The mail itself
                                // goes out after this pass's status work.
                                FileData.DebugOut("OFFLINE -> ONLINE");
                                await Task.Delay(100);
                                FileData.DebugOut("process_flg = true-3");
                                global.process_flg = true;

                                /// LMリセット処理
                                await PrinterData.ResetLM(proc_no, global.printer_list[proc_no], global.type_list[proc_no]);
                                FileData.DebugOut("ResetLM after");

                                /// 初期化ファイルの送信
                                if ((global.Init[proc_no].Initialize == 2) && (global.Init[proc_no].InitFile != ""))
                                {
                                    // The init file is sent only when Init.Initialize is exactly 2
                                    // and InitFile is not empty.
                                    PrinterData.SendFileToPrinter(proc_no, global.printer_list[proc_no], global.Init[proc_no].InitFile);
                                }

                                /// 用紙交換ウェイト設定
                                if (global.ExchangeInit[proc_no].Enable == 1)
                                {
                                    await Task.Delay(500);
                                    PrinterData.PaperExchangeSet(proc_no, global.printer_list[proc_no], global.ExchangeInit[proc_no].Distance, global.ExchangeInit[proc_no].Count);
                                }

                                /// メール送信
                                if ((global.MailInit[proc_no].Flag & 0x80) != 0)
                                {
                                    // Bit 0x80 of MailInit.Flag asks for an online mail. It is
                                    // sent near the end of this same pass with STATUS_STR_ONLINE
                                    // as its text.
                                    mail_online_flag = true;
                                }

                                // LOG出力
                                if (global.Init[proc_no].Log != 0)
                                {
                                    FileData.LogOut(global.printer_list[proc_no], global.STATUS_STR_ONLINE);
                                }
                            }

                            // シリアルポートで見る印刷機
                            if (global.port_list[proc_no] == "127.0.0.1")
                            {
                                if (global.type_list[proc_no].Equals(TableData.printer_type[0]))
                                {
                                    // SK1
                                    try
                                    {
                                        // len goes in by reference holding the buffer size, 32,
                                        // and is then used as the number of bytes to scan. Any
                                        // exception from the read or the decoding is dropped by
                                        // the empty catch, leaving save_status and ret as they
                                        // were at that point.
                                        byte[] sts = new byte[32];
                                        byte[] byte4 = new byte[4];
                                        int len = sts.Length;

                                        ret = SerialData.serial_port_read(proc_no, sts, ref len);
                                        if ((ret == true) && (len > 4))
                                        {
                                            byte4[0] = sts[0];
                                            byte4[1] = sts[1];
                                            byte4[2] = sts[2];
                                            byte4[3] = sts[3];
                                        }

                                        if ((ret == true) && (len > 3))
                                        {
                                            // Slides a 4-byte window from each start i up to len -
                                            // 4, so the window never reads past len. After a
                                            // matching frame, i += 3 plus the loop's i++ moves
                                            // past its four bytes. Example: with len 8 and frames
                                            // at 0 and 4, the loop tests start 0 and then start 4,
                                            // writing status twice; the later frame's value is the
                                            // one that stays.
                                            for (int i = 0; i < (len - 3); i++)
                                            {
                                                byte4[0] = sts[i + 0];
                                                byte4[1] = sts[i + 1];
                                                byte4[2] = sts[i + 2];
                                                byte4[3] = sts[i + 3];

                                                // ステータスフレーム応答
                                                if ((((byte4[0] & 0x93) == 0x10) &&
                                                      ((byte4[1] & 0x80) == 0) &&
                                                      ((byte4[2] & 0x90) == 0) &&
                                                      ((byte4[3] & 0xB0) == 0)) == true)
                                                {
                                                    // 印字中ステータスは印字かどうかの判別をしてほしい
                                                    if (global.proc_PrintingStatusFlag == false)
                                                    {
                                                        // This changes only the copy in byte4, not sts, so
                                                        // the printing test just below cannot fire.
                                                        byte4[2] &= 0xBF;    // 印字中を見ないステータス
                                                    }

                                                    // The first test that hits wins, in this order:
                                                    // printing, 0x100000, 0x0008, 0x400000, 0x0010,
                                                    // 0x0800, 0x0040, then the last pair. Example:
                                                    // window 30 00 00 00 matches the frame masks, and
                                                    // 0x30 & 0x20 gives 0x400000. save_status is not
                                                    // cleared first, so a matching window like 10 00 00
                                                    // 00, which hits no test, writes the previous value
                                                    // again.
                                                    if ((byte4[2] & 0x40) != 0)
                                                    {
                                                        /// 印字中
                                                        save_status = 0x00400;
                                                        FileData.DebugOut("PRINTING STATUS SET ---- 1");
                                                    }
                                                    else if ((byte4[1] & 0x28) != 0)
                                                    {
                                                        /// ORナシ
                                                        save_status = 0x100000;
                                                    }
                                                    else if ((byte4[3] & 0x01) != 0)
                                                    {
                                                        /// 紙ハマリ
                                                        save_status = 0x0008;
                                                    }
                                                    else if ((byte4[0] & 0x20) != 0)
                                                    {
                                                        /// ヘッドカバーオープン
                                                        save_status = 0x400000;
                                                    }
                                                    else if ((byte4[2] & 0x03) != 0)
                                                    {
                                                        /// 紙切れ
                                                        save_status = 0x0010;
                                                    }
                                                    else if ((byte4[3] & 0x02) != 0)
                                                    {
                                                        /// 描画制御
                                                        save_status = 0x0800;
                                                    }
                                                    else if ((byte4[2] & 0x0C) != 0)
                                                    {
                                                        /// 紙僅少
                                                        save_status = 0x0040;
                                                    }
                                                    else if (((byte4[1] & 0x40) != 0) && ((byte4[0] & 0x08) != 0))
                                                    {
                                                        /// オフラインは違う意味だったけど場所間違っていたので
                                                        /// その他エラーくん  や察して
                                                        if (global.actfordriver_version[proc_no] == true)
                                                        {
                                                            /// ver.10.0 以前はORナシ
                                                            save_status = 0x100000;
                                                        }
                                                        else
                                                        {
                                                            /// ver.10.1 以降は紙排出待ちに変更(2023/8/2)
                                                            save_status = 0x400000;
                                                        }
                                                    }

                                                    i += 3;

                                                    // Each matching frame writes the stored status at
                                                    // once and clears chg_status. The chg_status block
                                                    // further down therefore does not write this pass's
                                                    // serial result again.
                                                    PrinterData.SetStatusPrinter(global.printer_list[proc_no], (int)save_status);
                                                    chg_status = false;
                                                }

                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                                else if (global.type_list[proc_no].Equals(TableData.printer_type[1]))
                                {
                                    // AL58B
                                    if (PrinterData.GetPrinterJobs(global.printer_list[proc_no]) == 0) // 印刷終了まで見てあげよう！ 
                                    {
                                        // UpdateVer* 1のスレッドサボってる所(2)と生存確認
                                        PrinterData.SendAutoResponse(proc_no, global.printer_list[proc_no], TableData.printer_type[1]);
                                        // This read runs only when the printer's job count is 0,
                                        // right after an auto response is sent. While a job is
                                        // queued the read is skipped, and ret and save_status keep
                                        // their earlier values.
                                        try
                                        {
                                            byte[] sts = new byte[32];
                                            byte[] byte4 = new byte[4];

                                            int len = sts.Length;
                                            ret = SerialData.serial_port_read(proc_no, sts, ref len);
                                            if ((ret == true) && (len > 8))
                                            {
                                                byte4[0] = sts[2];
                                                byte4[1] = sts[3];
                                                byte4[2] = sts[4];
                                                byte4[3] = sts[5];
                                            }

                                            if ((ret == true) && (len > (8 - 1)))
                                            {
                                                // Frames are 8 bytes: 0x10 0x02, four data bytes,
                                                // then 0x10 0x03. i runs up to len - 8, so a frame
                                                // always lies within the bytes read, and i += 7 plus
                                                // i++ steps past a matched frame.
                                                for (int i = 0; i < (len - (8 - 1)); i++)
                                                {
                                                    byte4[0] = sts[i + 2];
                                                    byte4[1] = sts[i + 3];
                                                    byte4[2] = sts[i + 4];
                                                    byte4[3] = sts[i + 5];

                                                    // ステータスフレーム応答
                                                    if ((sts[i + 0] == 0x10) &&
                                                        (sts[i + 1] == 0x02) &&
                                                        (sts[i + 6] == 0x10) &&
                                                        (sts[i + 7] == 0x03))
                                                    {
                                                        // Unlike the printer_type[0] path, status restarts
                                                        // at 0 for each frame and bits are ORed together.
                                                        // The second and third data bytes are compared as
                                                        // ASCII digits; the first and fourth are not
                                                        // examined. Example: data 30 32 31 30 gives '2' for
                                                        // 0x0010 and '1' for 0x20000, so 0x20010, which
                                                        // StatusMessage shows as paper end only. Any value
                                                        // above '3' in the second data byte sets 0x100000.
                                                        save_status = 0;

                                                        if (byte4[1] == '1')
                                                        {
                                                            /// 紙僅少
                                                            save_status |= 0x0040;
                                                        }
                                                        if (byte4[1] == '2')
                                                        {
                                                            /// 紙切れ
                                                            save_status |= 0x0010;
                                                        }
                                                        if (byte4[1] == '3')
                                                        {
                                                            /// カバーオープン
                                                            save_status |= 0x400000;
                                                        }
                                                        if (byte4[1] > '3')
                                                        {
                                                            /// その他エラー
                                                            save_status |= 0x100000;
                                                        }
                                                        if (byte4[2] == '1')
                                                        {
                                                            /// 紙詰まり
                                                            save_status |= 0x20000;
                                                        }

                                                        PrinterData.SetStatusPrinter(global.printer_list[proc_no], (int)save_status);
                                                        chg_status = false;

                                                        i += 7;
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                                else if (global.type_list[proc_no].Equals(TableData.printer_type[2]))
                                {
                                    // uTP
                                    if (PrinterData.GetPrinterJobs(global.printer_list[proc_no]) == 0) // 印刷終了まで見てあげよう！ 
                                    {
                                        //UpdateVer* 1のスレッドサボってる所(2)と生存確認
                                        PrinterData.SendAutoResponse(proc_no, global.printer_list[proc_no], TableData.printer_type[2]);
                                        try
                                        {
                                            byte[] sts = new byte[32];
                                            byte[] byte1 = new byte[1];

                                            int len = sts.Length;
                                            ret = SerialData.serial_port_read(proc_no, sts, ref len);
                                            if ((ret == true) && (len > 0))
                                            {
                                                for (int i = 0; i < len; i++)
                                                {
                                                    byte1[0] = sts[i];

                                                    // Each byte of the read is checked on its own, and a
                                                    // byte whose top three bits are 011, from 0x60 to
                                                    // 0x7F, is a status byte. Tests run 0x0C, then 0x02,
                                                    // then 0x01, with one result each. Examples: 0x64
                                                    // gives 0x100000, 0x62 gives 0x400000, 0x61 gives
                                                    // 0x0010 and 0x60 gives 0. The last status byte in
                                                    // the read is the one left stored.
                                                    if ((byte1[0] & 0xE0) == 0x60)
                                                    {
                                                        save_status = 0;

                                                        if ((byte1[0] & 0x0C) != 0)
                                                        {
                                                            /// カバーオープン
                                                            save_status |= 0x100000;
                                                        }
                                                        else if ((byte1[0] & 0x02) != 0)
                                                        {
                                                            /// 紙詰まり
                                                            save_status |= 0x400000;
                                                        }
                                                        else if ((byte1[0] & 0x01) != 0)
                                                        {
                                                            /// 紙切れ
                                                            save_status |= 0x0010;
                                                        }

                                                        PrinterData.SetStatusPrinter(global.printer_list[proc_no], (int)save_status);
                                                        chg_status = false;
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                            }
                            else
                            {
                                // ネットワークの場合
                                // 古いステータスを保存しておく
                                FileData.DebugOut("SK1 Status GET before");
                                // Keeps the stored status in old_type, then calls the PrinterData
                                // status method for the slot's type. Only the printer_type[0] call
                                // also returns trayful. If the type matches none of the three, ret
                                // and save_status keep the values from the previous pass.
                                PrinterData.GetStatusPrinter(global.printer_list[proc_no], ref old_type);

                                if (global.type_list[proc_no].Equals(TableData.printer_type[0]))
                                {
                                    // SK1
                                    (ret, save_status, trayful) = await PrinterData.GetStatus_SK1(proc_no, global.printer_list[proc_no], global.actfordriver_version[proc_no]);
                                }
                                else if (global.type_list[proc_no].Equals(TableData.printer_type[1]))
                                {
                                    // AL58B
                                    (ret, save_status) = await PrinterData.GetStatus_AL58(proc_no, global.printer_list[proc_no]);
                                }
                                else if (global.type_list[proc_no].Equals(TableData.printer_type[2]))
                                {
                                    // uTP
                                    (ret, save_status) = await PrinterData.GetStatus_uTP(proc_no, global.printer_list[proc_no]);
                                }

                                FileData.DebugOut("SK1 Status GET after ret = " + ret.ToString());
                                FileData.DebugOut("SK1 save_status = " + save_status.ToString() + "  old_type = " + old_type.ToString());
                                // A failed query falls back to the stored status and clears
                                // chg_status, so nothing is rewritten. A successful query marks a
                                // change only when the new value differs from the stored one.
                                if (ret == false)
                                {
                                    FileData.DebugOut("save_status ---- 1");
                                    save_status = old_type;
                                }

                                if (ret == true)
                                {
                                    FileData.DebugOut("save_status ---- 2");
                                    if (old_type != save_status)
                                    {
                                        FileData.DebugOut("save_status ---- 3");
                                        chg_status = true;
                                    }
                                }
                                else
                                {
                                    FileData.DebugOut("save_status ---- 4");
                                    chg_status = false;
                                }
                            }

                            // The stored status before this pass's write, for the change test below.
                            PrinterData.GetStatusPrinter(global.printer_list[proc_no], ref old_type);
                            // 状態が変わってたら更新
                            if (chg_status)
                            {
                                // Writes the new status and its text. chg_status is cleared first,
                                // so the trayful countdown below can set it again for the next
                                // pass.
                                chg_status = false;

                                // 状態書出し
                                PrinterData.SetStatusPrinter(global.printer_list[proc_no], (int)save_status);
                                FileData.DebugOut("1 ---- Printer Status = " + save_status.ToString());
                                global.current_status[proc_no] = StatusMessage((int)save_status);
                                if (global.current_status[proc_no] == "")
                                {
                                    global.current_status[proc_no] = global.STATUS_STR_NORMAL;
                                }
                            }

                            // 紙無し状態から用紙が設置されたら、紙排出してメール等出力
                            if ((ret == true) && (save_status != old_type))
                            {
                                // Runs when the new value differs from the stored status read just
                                // before the write above. While trayful is above 0, a status of 0,
                                // 0x80 or one with bit 0x40 counts it down by one and sets
                                // tray_wait, which skips the write in the next block. Reaching 0
                                // sets chg_status, so the next pass writes again. Example: with
                                // trayful 2, two such passes give 1, then 0 with chg_status set.
                                bool tray_wait = false;

                                // 用紙が用意されていない場合は、
                                // 印字を開始する
                                if (trayful > 0)
                                {
                                    if (((save_status & 0x40) != 0) ||
                                        (save_status == 0) ||
                                        (save_status == 0x80))
                                    {
                                        FileData.DebugOut("trayful dec ---- 1");
                                        trayful--;
                                        if (trayful == 0)
                                        {
                                            chg_status = true;
                                        }
                                        tray_wait = true;
                                    }
                                }

                                if (tray_wait == false)
                                {
                                    // When no countdown step happened, the status is written again
                                    // and trayful is reset to 0.
                                    chg_status = false;
                                    PrinterData.SetStatusPrinter(global.printer_list[proc_no], (int)save_status);
                                    FileData.DebugOut("2 ---- Printer Status = " + save_status.ToString());
                                    trayful = 0;

                                    /// メール用エラーメッセージ取得
                                    global.current_status[proc_no] = StatusMessage((int)save_status);
                                    if (global.current_status[proc_no] == "")
                                    {
                                        global.current_status[proc_no] = global.STATUS_STR_NORMAL;
                                    }
                                }

                                /// メール用エラーメッセージ取得
                                err_msg = StatusMessage((int)save_status);
                                global.current_status[proc_no] = err_msg;
                                if (global.current_status[proc_no] == "")
                                {
                                    global.current_status[proc_no] = global.STATUS_STR_NORMAL;
                                }

                                // Each MailInit.Flag bit asks for mail on one status condition.
                                // 0x01 goes with 0x0010, 0x02 with 0x0040, 0x04 with 0x0008, 0x08
                                // with 0x400000, 0x10 with 0x0800, 0x20 with 0x100000, and 0x100
                                // with a status of exactly 0. Any match sets mail_flag, and at
                                // most one status mail goes out per pass.
                                try
                                {
                                    /// 用紙切れ
                                    if (((global.MailInit[proc_no].Flag & 0x01) != 0) &&
                                        ((save_status & 0x00010) != 0))
                                    {
                                        mail_flag = true;
                                    }
                                    /// 用紙僅少
                                    if (((global.MailInit[proc_no].Flag & 0x02) != 0) &&
                                        ((save_status & 0x00040) != 0))
                                    {
                                        mail_flag = true;
                                    }
                                    /// 紙ハマリ
                                    if (((global.MailInit[proc_no].Flag & 0x04) != 0) &&
                                        ((save_status & 0x00008) != 0))
                                    {
                                        mail_flag = true;
                                    }
                                    /// カバーオープン
                                    if (((global.MailInit[proc_no].Flag & 0x08) != 0) &&
                                        ((save_status & 0x400000) != 0))
                                    {
                                        mail_flag = true;
                                    }
                                    /// 描画制御
                                    if (((global.MailInit[proc_no].Flag & 0x10) != 0) &&
                                        ((save_status & 0x00800) != 0))
                                    {
                                        mail_flag = true;
                                    }
                                    /// その他エラー
                                    if (((global.MailInit[proc_no].Flag & 0x20) != 0) &&
                                        ((save_status & 0x100000) != 0))
                                    {
                                        mail_flag = true;
                                    }
                                    /// 紙排出
                                    if (((global.MailInit[proc_no].Flag & 0x100) != 0) &&
                                        ((save_status) == 0x0000))
                                    {
                                        mail_flag = true;
                                    }
                                }
                                catch
                                {

                                }
                            }
                            else if (trayful > 0)
                            {
                                // When the status did not change this pass, the same trayful
                                // countdown still runs, so the count can also finish on an
                                // unchanged status.
                                if (((save_status & 0x40) != 0) ||
                                    (save_status == 0) ||
                                    (save_status == 0x80))
                                {
                                    FileData.DebugOut("trayful dec ---- 1");
                                    trayful--;
                                    if (trayful == 0)
                                    {
                                        chg_status = true;
                                    }
                                }
                            }

                            // Set after all online handling, so the next pass sees this slot as
                            // already online and skips the edge block.
                            global.online_list[proc_no] = true;

                        }
                        else
                        {
                            FileData.DebugOut("OFFLINE proc no = " + proc_no.ToString());
                            // Offline handling runs once per online-to-offline edge. Status
                            // 0x0080, which StatusMessage turns into the offline text in both
                            // modes, is written, and MailInit.Flag bit 0x40 asks for a mail with
                            // that text. Later offline passes only keep online_list false.
                            if (global.online_list[proc_no] == true)
                            {
                                FileData.DebugOut("ONLINE -> OFFLINE");
                                
                                save_status = 0x0080;
                                PrinterData.SetStatusPrinter(global.printer_list[proc_no], (int)save_status);
                                FileData.DebugOut("3 ---- Printer Status = " + save_status.ToString());
                                global.current_status[proc_no] = StatusMessage((int)save_status);
                                if (global.current_status[proc_no] == "")
                                {
                                    global.current_status[proc_no] = global.STATUS_STR_NORMAL;
                                }

                                // メール送信
                                if ((global.MailInit[proc_no].Flag & 0x40) != 0)
                                {
                                    if ((save_status & 0x0080) != 0)
                                    {
                                        mail_flag = true;
                                    }

                                    /// メール用エラーメッセージ取得
                                    err_msg = StatusMessage((int)save_status);
                                }
                            }
                            global.online_list[proc_no] = false;
                        }

                        /// オンラインメール送信処理
                        if (mail_online_flag == true)
                        {
                            /// メール送信処理
                            MailData.mail_send(global.MailInit[proc_no].From,
                                            global.MailInit[proc_no].To,
                                            global.printer_list[proc_no],
                                            global.STATUS_STR_ONLINE,
                                            global.MailInit[proc_no].Smtp,
                                            global.MailInit[proc_no].Port,
                                            global.MailInit[proc_no].Id,
                                            global.MailInit[proc_no].Pass);
                        }

                        /// メール送信処理
                        if (mail_flag == true)
                        {
                            // err_msg was set on this same pass wherever mail_flag was set. An
                            // empty text means no known bit is set and is sent as the normal text.
                            if (err_msg == "")
                            {
                                err_msg = global.STATUS_STR_NORMAL;
                            }
                            MailData.mail_send(global.MailInit[proc_no].From,
                                       global.MailInit[proc_no].To,
                                       global.printer_list[proc_no],
                                       err_msg,
                                       global.MailInit[proc_no].Smtp,
                                       global.MailInit[proc_no].Port,
                                       global.MailInit[proc_no].Id,
                                       global.MailInit[proc_no].Pass);
                        }

                        // LOG出力
                        if ((global.Init[proc_no].Log != 0) && (err_msg != old_msg))
                        {
                            // A log line is written only when err_msg differs from the last text
                            // logged. old_msg starts as null, so the first pass logs once as the
                            // normal text even when err_msg is still empty. err_msg then keeps its
                            // value between passes, so a steady status writes nothing further.
                            string err_str;

                            if ((err_msg == "") || (err_msg == null))
                            {
                                err_str = global.STATUS_STR_NORMAL;
                            }
                            else
                            {
                                err_str = err_msg;
                            }
                            FileData.LogOut(global.printer_list[proc_no], err_str);

                            old_msg = err_msg;
                        }
                    }

                    // ステータス取得処理完了
                    global.update_flag[proc_no] = false;

                    // Every pass ends with this 250 ms wait, which is the base tick for the
                    // counters below. Polling and awaited calls add to the length of each pass.
                    await Task.Delay(250);

                    if ((global.proc_AutoResponseOutputFlag == true) &&                             // 自動応答始めるかどうか
                        (global.printer_list[proc_no] != null) && (global.online_list[proc_no] == true))     // 自動応答してもいいか探る
                    {
                        // A count of 0 means an auto response is due. It is sent only when no job
                        // is queued, and the count then moves to 1. On any nonzero count the pass
                        // clears stuck jobs instead and counts up.
                        if (loop[proc_no] == 0)
                        {
                            /// 時間が長い印字に対応するため印刷中は自動応答投げないように
                            if (PrinterData.GetPrinterJobs(global.printer_list[proc_no]) == 0)
                            {
                                FileData.DebugOut2("AutoResponse ---- 2");
                                PrinterData.SendAutoResponse(proc_no, global.printer_list[proc_no], global.type_list[proc_no]);
                                loop[proc_no] += 1;
                            }
                        }
                        else
                        {
                            FileData.DebugOut("DeleteStuckPrintJobs ---- 1");
                            PrinterData.DeleteStuckPrintJobs(global.printer_list[proc_no]);
                            loop[proc_no] += 1;
                        }

                        if (char.IsDigit(global.port_list[proc_no][0]))
                        {
                            if (loop[proc_no] > 960)
                            {
                                FileData.DebugOut2("Counter Clear ---- ４分ごと");
                                loop[proc_no] = 0;
                            }
                        }
                        else
                        {
                            loop[proc_no] &= 1;
                        }
                    }   // 自動応答始めるかどうか	
                }
                else
                {
                    FileData.DebugOut("PSS Stop");
                    // While process_flg is false, status 0 is written on every 250 ms tick and
                    // nothing is polled, until the flag turns true again.
                    PrinterData.SetStatusPrinter(global.printer_list[proc_no], 0x00000000);
                    await Task.Delay(250);
                }
            }

            FileData.DebugOut("Status thread LAST");
            // Cleared once the while loop ends; stop_background waits for this. An exception that
            // escapes the loop never reaches this line.
            global.thread_alive[proc_no] = false;

        }

        /// <summary>
        /// プロセスの起動(ネットワーク)
        /// </summary>
        /// <param name="proc_no"></param>
        private async Task background_ether_processAsync(int proc_no)
        {
            // ===============================
            //  IPとポート（必要なら呼び出し側から受け取る）
            // ===============================
            string printer = global.printer_list[proc_no];
            // Network reader for one slot, run by backgroundWorkerEther0..7. It looks up the port
            // name once and connects to that host on GetPortNumber's result plus one. It then
            // reads four-byte frames without end, reconnecting after any failure, and checks
            // neither thread_state nor process_flg. Example: if GetPortNumber returned 9100, the
            // socket would use 9101.
            string serverIp = PrinterData.GetPortName(printer);
            int socketPortNumber = SelectData.GetPortNumber(serverIp) + 1;
            // fsta is set just before a connect attempt and reset by that attempt's finally. A
            // pass that finds it still set waits 500 ms and starts over without connecting.
            bool fsta = false;

            FileData.DebugOut2("background_ether_processAsync 一番最初　printer = " + printer);

            // ===============================
            //  メインループ（無限再接続）
            // ===============================
            while (true)
            {
                FileData.DebugOut2("background_ether_processAsync 外側のループスタート proc_no = " + proc_no.ToString());
                // 接続前チェック
                if (PrinterData.GetPrinterJobs(global.printer_list[proc_no]) == 0) // 印刷終了まで見てあげよう！ 
                { 
                    // Before every connect attempt the slot gets an auto response if its queue is
                    // empty. This call is outside the try, so an exception here leaves the method
                    // and reaches the bridge's RunWorkerCompleted as an error.
                    PrinterData.SendAutoResponse(proc_no, global.printer_list[proc_no], global.type_list[proc_no]);
                }

                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        FileData.DebugOut2("client作成成功 proc_no = " + proc_no.ToString());

                        // The 5-second connect timeout starts counting when this source is
                        // created. Every continue below leaves both using blocks, so the client
                        // and the token source are disposed before the next attempt.
                        using (CancellationTokenSource cts = new CancellationTokenSource(5000))
                        {
                            if (fsta == true)
                            {
                                await Task.Delay(500); // 500ms ウェイト
                                continue;
                            }
                            fsta = true;

                            // 接続
                            try
                            {
                                // The connect races an endless delay bound to the 5-second token.
                                // If the token fires first, the client is closed and a
                                // TimeoutException goes to the catch below, which waits 1 second
                                // and retries. Otherwise connectTask is awaited again, so a
                                // refused or failed connect raises its exception into that same
                                // catch.
                                Task connectTask = client.ConnectAsync(serverIp, socketPortNumber);
                                var timeoutTask = Task.Delay(-1, cts.Token);

                                var finished = await Task.WhenAny(connectTask, timeoutTask);
                                if (finished != connectTask)
                                {
                                    client?.Close();
                                    FileData.DebugOut2("clientコネクト処理 タイムアウト ---- 1");
                                    throw new System.TimeoutException("Connect timeout");
                                }
                                FileData.DebugOut2("clientコネクト処理 実行開始");
                                await connectTask;
                                connectTask = null;
                            }
                            catch (Exception ex)
                            {
                                FileData.DebugOut2("clientコネクト処理 例外エラー:" + ex.Message);
                                client?.Close();
                                await Task.Delay(1000);  // 短いディレイで再挑戦
                                continue;
                            }
                            finally
                            {
                                fsta = false;
                            }

                            // ===============================
                            //  Keep-Alive 設定
                            // ===============================
                            FileData.DebugOut2("SetSocketOption呼び出し前");
                            // Turns on TCP keep-alive, then sets its timings through IOControl
                            // using the 12-byte tcp_keepalive layout of three 32-bit values. These
                            // are the on flag 1, 5000 ms of idle time before the first probe, and
                            // 1000 ms between probes. BitConverter writes in host byte order,
                            // which is little-endian on Windows.
                            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);

                            // Win32 IOControl を使う場合（必要なら）
                            byte[] keepAliveValues = new byte[12];
                            BitConverter.GetBytes((uint)1).CopyTo(keepAliveValues, 0); // on
                            BitConverter.GetBytes((uint)5000).CopyTo(keepAliveValues, 4); // idle
                            BitConverter.GetBytes((uint)1000).CopyTo(keepAliveValues, 8); // interval

                            client.Client.IOControl(IOControlCode.KeepAliveValues, keepAliveValues, null);
                            FileData.DebugOut2("IOControl呼び出し後");

                            // ===============================
                            //  NetworkStream 生成
                            // ===============================
                            using (NetworkStream stream = client.GetStream())
                            {
                                // buffer receives each read, and lastSent holds the last frame
                                // SelectData accepted. lastSent starts as four zero bytes, so a
                                // first frame of four zero bytes counts as unchanged and is not
                                // passed on.
                                byte[] buffer = new byte[4];
                                byte[] lastSent = new byte[4];
                                lastSent[0] = lastSent[1] = lastSent[2] = lastSent[3] = 0x00;

                                // ===============================
                                //  常時受信ループ
                                // ===============================
                                while (true)
                                {
                                    FileData.DebugOut2("内側のループスタート proc_no = " + proc_no.ToString());
                                    // 現在時刻でタイムスタンプ
                                    lastProgressTime[proc_no] = DateTime.Now;

                                    using (CancellationTokenSource readCts = new CancellationTokenSource(10000))
                                    {
                                        try
                                        {
                                            // Reads at most 4 bytes under a 10-second token.
                                            // ReadAsync may return fewer bytes; bytes past
                                            // bytesRead keep their values from the previous read,
                                            // and the comparison below looks at all four.
                                            int bytesRead = await stream.ReadAsync(buffer, 0, buffer.Length, readCts.Token);

                                            FileData.DebugOut2("bytesRead = " + bytesRead);
                                            FileData.DebugOut2("info data = " + buffer[0].ToString("x2") + buffer[1].ToString("x2") + buffer[2].ToString("x2") + buffer[3].ToString("x2"));

                                            // A zero-byte read means the peer closed the
                                            // connection. The IOException is caught by the outer
                                            // handler, which waits 2 seconds and reconnects.
                                            if (bytesRead == 0)
                                            {
                                                FileData.DebugOut2("相手が切断しました proc_no = " + proc_no.ToString());
                                                throw new IOException("Remote closed connection");
                                            }

                                            // 新データがあれば送信
                                            if (!buffer.SequenceEqual(lastSent))
                                            {
                                                // 受信データ処理
                                                bool sta = SelectData.set_background_info(proc_no, buffer);
                                                // lastSent advances only when set_background_info
                                                // returns true. A frame it rejects is offered again
                                                // as long as the same bytes keep arriving.
                                                if (sta == true)
                                                {
                                                    Array.Copy(buffer, lastSent, 4);
                                                }
                                            }
                                        }
                                        catch (OperationCanceledException)
                                        {
                                            // A read that ends in cancellation keeps the
                                            // connection open. After 200 ms the inner loop reads
                                            // again and skips the 500 ms pause.
                                            FileData.DebugOut2("読み込みのタイムアウト（応答なし）は再度読み込み proc_no = " + proc_no.ToString());
                                            await Task.Delay(200); // 短い待機の上で再度読み込み
                                            continue;
                                        }
                                    }

                                    // Pause after each handled read, so a slot reads at most about
                                    // twice a second while data keeps arriving.
                                    await Task.Delay(500);
                                }
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    // An OperationCanceledException raised outside the inner read handler lands
                    // here. The connection is dropped and the outer loop reconnects after 2
                    // seconds.
                    FileData.DebugOut2("タイムアウト（応答なし）による切断扱い proc_no = " + proc_no.ToString());
                    await Task.Delay(2000);
                    continue;
                }
                catch (Exception ex)
                {
                    // Any other failure also waits 2 seconds and reconnects, including the
                    // IOException from a closed connection and errors from the socket option
                    // calls.
                    FileData.DebugOut2("接続または通信失敗: " + ex.Message);
                    await Task.Delay(2000);
                    continue;
                }

                // 少し待って再接続
                FileData.DebugOut2("再接続前のディレイ proc_no = " + proc_no.ToString());
                await Task.Delay(500);
            }
        }


        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private async void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The status bridges are async void, so DoWork returns at the first await that does
            // not finish at once. The worker then reports completion while the status loop keeps
            // running on the thread pool, and exceptions thrown after that point do not reach
            // e.Error. backgroundWorker2..8 below behave the same way for slots 1 to 7.
            await background_working_process(0);
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private async void backgroundWorker2_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Slot 1, started through backgroundWorker2.
            await background_working_process(1);
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private async void backgroundWorker3_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            await background_working_process(2);
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private async void backgroundWorker4_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            await background_working_process(3);
        }
        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private async void backgroundWorker5_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            await background_working_process(4);
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private async void backgroundWorker6_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            await background_working_process(5);
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private async void backgroundWorker7_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            await background_working_process(6);
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private async void backgroundWorker8_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Slot 7, started through backgroundWorker8, the last of the eight status workers.
            await background_working_process(7);
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther0_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The network bridges block the worker thread with GetAwaiter().GetResult(), so the
            // worker stays busy for as long as the reader loop runs. An exception escaping the
            // loop is rethrown here unwrapped and becomes e.Error in RunWorkerCompleted, which
            // restarts the reader. Ether1..7 below do the same for slots 1 to 7.
            background_ether_processAsync(0).GetAwaiter().GetResult();
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            background_ether_processAsync(1).GetAwaiter().GetResult();
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther2_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            background_ether_processAsync(2).GetAwaiter().GetResult();
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther3_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            background_ether_processAsync(3).GetAwaiter().GetResult();
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther4_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            background_ether_processAsync(4).GetAwaiter().GetResult();
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther5_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            background_ether_processAsync(5).GetAwaiter().GetResult();
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther6_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            background_ether_processAsync(6).GetAwaiter().GetResult();
        }

        /// <summary>
        /// プロセス起動（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther7_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            background_ether_processAsync(7).GetAwaiter().GetResult();
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Status worker completion only writes a log line and restarts nothing. It fires when
            // the async void bridge returns, not when the status loop ends, so a normal end here
            // does not mean the slot has stopped.
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorker1 例外終了");
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorker1 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorker1 正常終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorker2 例外終了");
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorker2 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorker2 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorker3_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorker3 例外終了");
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorker3 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorker3 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorker4_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorker4 例外終了");
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorker4 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorker4 終了");
            }
        }
        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorker5_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorker5 例外終了");
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorker5 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorker5 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorker6_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorker6 例外終了");
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorker6 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorker6 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorker7_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorker7 例外終了");
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorker7 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorker7 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorker8_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorker8 例外終了");
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorker8 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorker8 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther0_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Network workers restart after an error. IsBusy is already false inside this handler,
            // so the test passes and the slot reconnects through a fresh call to
            // background_ether_processAsync. A normal or cancelled end is only logged. Ether0 logs
            // through DebugOut2, while the other network workers log through DebugOut.
            if (e.Error != null)
            {
                FileData.DebugOut2("backgroundWorkerEther0 例外終了");

                // 再起動処理
                if (!backgroundWorkerEther0.IsBusy)
                {
                    FileData.DebugOut2("backgroundWorkerEther0 エラーで再起動");
                    backgroundWorkerEther0.RunWorkerAsync();
                }
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut2("backgroundWorkerEther0 キャンセル終了");
            }
            else
            {
                FileData.DebugOut2("backgroundWorkerEther0 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // Same restart rule as slot 0: after an error the reader is started again on this
                // same worker.
                FileData.DebugOut("backgroundWorkerEther1 例外終了");

                // 再起動処理
                if (!backgroundWorkerEther1.IsBusy)
                {
                    FileData.DebugOut("backgroundWorkerEther1 エラーで再起動");
                    backgroundWorkerEther1.RunWorkerAsync();
                }
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorkerEther1 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorkerEther1 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther5_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorkerEther5 例外終了");

                // 再起動処理
                if (!backgroundWorkerEther5.IsBusy)
                {
                    FileData.DebugOut("backgroundWorkerEther5 エラーで再起動");
                    backgroundWorkerEther5.RunWorkerAsync();
                }
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorkerEther5 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorkerEther5 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther2_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorkerEther2 例外終了");

                // 再起動処理
                if (!backgroundWorkerEther2.IsBusy)
                {
                    FileData.DebugOut("backgroundWorkerEther2 エラーで再起動");
                    backgroundWorkerEther2.RunWorkerAsync();
                }
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorkerEther2 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorkerEther2 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther3_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorkerEther3 例外終了");

                // 再起動処理
                if (!backgroundWorkerEther3.IsBusy)
                {
                    FileData.DebugOut("backgroundWorkerEther3 エラーで再起動");
                    backgroundWorkerEther3.RunWorkerAsync();
                }
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorkerEther3 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorkerEther3 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther4_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorkerEther4 例外終了");

                // 再起動処理
                if (!backgroundWorkerEther4.IsBusy)
                {
                    FileData.DebugOut("backgroundWorkerEther4 エラーで再起動");
                    backgroundWorkerEther4.RunWorkerAsync();
                }
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorkerEther4 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorkerEther4 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther6_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorkerEther6 例外終了");

                // 再起動処理
                if (!backgroundWorkerEther6.IsBusy)
                {
                    FileData.DebugOut("backgroundWorkerEther6 エラーで再起動");
                    backgroundWorkerEther6.RunWorkerAsync();
                }
            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorkerEther6 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorkerEther6 終了");
            }
        }

        /// <summary>
        /// プロセス終了（ブリッジ）
        /// </summary>
        private void backgroundWorkerEther7_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FileData.DebugOut("backgroundWorkerEther7 例外終了");

                // 再起動処理
                if (!backgroundWorkerEther7.IsBusy)
                {
                    FileData.DebugOut("backgroundWorkerEther7 エラーで再起動");
                    backgroundWorkerEther7.RunWorkerAsync();
                }

            }
            else if (e.Cancelled)
            {
                FileData.DebugOut("backgroundWorkerEther7 キャンセル終了");
            }
            else
            {
                FileData.DebugOut("backgroundWorkerEther7 終了");
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container when one was set, then the ServiceBase part.
            // InitializeComponent does not add the sixteen workers to components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コンポーネントの初期化
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker3 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker4 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker5 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker6 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker7 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker8 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEther0 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEther1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEther2 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEther3 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEther4 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEther5 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEther6 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEther7 = new System.ComponentModel.BackgroundWorker();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // backgroundWorker3
            // 
            this.backgroundWorker3.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker3_DoWork);
            this.backgroundWorker3.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker3_RunWorkerCompleted);
            // 
            // backgroundWorker4
            // 
            this.backgroundWorker4.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker4_DoWork);
            this.backgroundWorker4.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker4_RunWorkerCompleted);
            // 
            // backgroundWorker5
            // 
            this.backgroundWorker5.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker5_DoWork);
            this.backgroundWorker5.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker5_RunWorkerCompleted);
            // 
            // backgroundWorker6
            // 
            this.backgroundWorker6.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker6_DoWork);
            this.backgroundWorker6.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker6_RunWorkerCompleted);
            // 
            // backgroundWorker7
            // 
            this.backgroundWorker7.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker7_DoWork);
            this.backgroundWorker7.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker7_RunWorkerCompleted);
            // 
            // backgroundWorker8
            // 
            this.backgroundWorker8.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker8_DoWork);
            this.backgroundWorker8.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker8_RunWorkerCompleted);
            // 
            // backgroundWorkerEther0
            // 
            this.backgroundWorkerEther0.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEther0_DoWork);
            this.backgroundWorkerEther0.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEther0_RunWorkerCompleted);
            // 
            // backgroundWorkerEther1
            // 
            this.backgroundWorkerEther1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEther1_DoWork);
            this.backgroundWorkerEther1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEther1_RunWorkerCompleted);
            // 
            // backgroundWorkerEther2
            // 
            this.backgroundWorkerEther2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEther2_DoWork);
            this.backgroundWorkerEther2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEther2_RunWorkerCompleted);
            // 
            // backgroundWorkerEther3
            // 
            this.backgroundWorkerEther3.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEther3_DoWork);
            this.backgroundWorkerEther3.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEther3_RunWorkerCompleted);
            // 
            // backgroundWorkerEther4
            // 
            this.backgroundWorkerEther4.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEther4_DoWork);
            this.backgroundWorkerEther4.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEther4_RunWorkerCompleted);
            // 
            // backgroundWorkerEther5
            // 
            this.backgroundWorkerEther5.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEther5_DoWork);
            this.backgroundWorkerEther5.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEther5_RunWorkerCompleted);
            // 
            // backgroundWorkerEther6
            // 
            this.backgroundWorkerEther6.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEther6_DoWork);
            this.backgroundWorkerEther6.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEther6_RunWorkerCompleted);
            // 
            // backgroundWorkerEther7
            // 
            this.backgroundWorkerEther7.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEther7_DoWork);
            this.backgroundWorkerEther7.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEther7_RunWorkerCompleted);
            // 
            // Service
            // 
            this.ServiceName = "PrinterStatusService";
        }
    }
}
