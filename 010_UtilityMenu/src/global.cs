/*
 * Keeps the menu's process-wide state in static fields: the detected model and mode flags, the
 * settings structs and macro lists, the macro catalogue, file and program paths, localized texts
 * and command byte strings. Initialize has to run after Form1.prn_name and SelectLang are set and
 * before any path or text field is read, because those fields stay null until SetPaths and
 * SetTexts fill them. SetPaths can also be called alone with another printer name. It then
 * overwrites every path field in one go, so all paths refer to that one printer.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace UtilityMenu
{
    /// <summary>
    /// The menu's settings and constants. The settings structs are the service's (006 global.cs),
    /// one set for the menu's printer. Paths follow the service's convention, so the service reads
    /// what the menu writes.
    /// </summary>
    public static class global
    {
        public static string SelectLang;
        public static string InstallDir;

        /// <summary>
        /// Holds an index into Form1's printer_type_names, or that array's length for an
        /// unrecognised model, as Form1_Load sets it from the type reply. The field starts at 0, so
        /// when the type query fails it stays 0, and Form1_Load still takes the SK1 branch and asks
        /// for Sk1Type.
        /// </summary>
        public static int PrinterType;
        public static int Sk1Type;
        public static bool mente_mode;
        public static bool sk124_mode;
        public static bool ether_multi_port;
        public static int debug_code;

        public static int Label_n1;
        public static int Label_n2;
        public static int Label_n3;
        public static int Label_n4;

        // Per logo slot 1 to 8.
        public static int[] image_out_type = new int[8];
        /// <summary>
        /// Index 0 holds slot 1 and index 7 holds slot 8, matching IMAGE_01_NAME to IMAGE_08_NAME.
        /// </summary>
        public static int[] image_conv_pattern = new int[8];

        // BLE reply: [1] pairing, [2] password, [3] name.
        public static string[] read_setting_str = new string[4];

        /// <summary>
        /// Has one field per settings key of ini_cmd except Customwidth, which has no key there.
        /// </summary>
        public struct InitData
        {
            public int Initialize, Density, Paper, Width, Customwidth, Reverse, Compress, WaterMark, Journal, Autores, First,
                Reduction, Drawer, Saving, Log, Remove, Type, PresenterTimeout, PresenterMode, HalfTone, Threshold;
            public string InitFile;
        }

        /// <summary>
        /// Fields not named here start at 0. InitFile starts as an empty string, so reading it
        /// before any file is loaded gives "" rather than null.
        /// </summary>
        public static InitData Init = new InitData { Density = 2, Width = 2, Autores = 1, Reduction = 100, InitFile = "", PresenterTimeout = 4, Threshold = 4 };

        /// <summary>
        /// Copying this struct copies only the array reference, so a copy and the original share
        /// one data array. num is copied by value, so it can differ between them.
        /// </summary>
        public struct MacroData
        {
            public int num;
            public int[] data;

            public MacroData(int size)
            {
                num = 0;
                data = new int[size];
            }
        }

        /// <summary>
        /// Each macro has 13 entries, the same count as CmdList.
        /// </summary>
        public static MacroData DocStart = new MacroData(13);
        public static MacroData DocEnd = new MacroData(13);
        public static MacroData JobStart = new MacroData(13);
        public static MacroData JobEnd = new MacroData(13);

        public struct RemoteInitData
        {
            public int Command;
            public int Timeout;
        }

        /// <summary>
        /// Command serves as the status service's command port, as TcpClient2 connects to it. It is
        /// 0 until remote_setting.ini has been read, which Form1_Load does before anything else.
        /// </summary>
        public static RemoteInitData RemoteInit = new RemoteInitData { Command = 0, Timeout = 10 };

        public struct MailInitData
        {
            public string Smtp, From, To, Id, Pass;
            public int Port, Flag;
        }

        /// <summary>
        /// Port starts at 25 and Flag at 0; the strings start empty rather than null.
        /// </summary>
        public static MailInitData MailInit = new MailInitData { Smtp = "", Port = 25, From = "", To = "", Id = "", Pass = "" };

        public struct ExchangeInitData
        {
            public int Enable, Distance, Count, Cut;
            public string Message, URL;
        }

        public static ExchangeInitData ExchangeInit = new ExchangeInitData
        {
            Distance = 20, Count = 10, Cut = 2,
            Message = "もうすぐ用紙が無くなります。\r\n以下のURLから用紙を購入してください\n", URL = "https://www.paper-shop.example/"
        };

        /// <summary>
        /// One macro of the catalogue: title in the right list, command in the left; num > 0 takes
        /// a one-byte parameter, parameter[0] its default.
        /// </summary>
        public class CommandData
        {
            public string title;
            public string command;
            public int num;
            public int[] parameter;

            /// <summary>
            /// The parameter default is wrapped in a one-element array; commands with num 0 pass 0
            /// here.
            /// </summary>
            public CommandData(string title, string command, int num, int param)
            {
                this.title = title;
                this.command = command;
                this.num = num;
                this.parameter = new int[] { param };
            }
        }

        /// <summary>
        /// Code relies on the catalogue order by index: Form1.textBox_KeyPress treats index 12 as
        /// Search Keyword and then allows hex digits, so inserting or reordering entries shifts
        /// that index. Search Keyword is the only command with a parameter whose default is 0; the
        /// others that take one default to 1.
        /// </summary>
        public static CommandData[] CmdList = new CommandData[]
        {
            new CommandData("Full cut", "CUT", 0, 0),
            new CommandData("Partial cut", "PCUT", 0, 0),
            new CommandData("Line feed", "FEED", 1, 1),
            new CommandData("Open drawer 1", "DRAWER1", 0, 0),
            new CommandData("Open drawer 2", "DRAWER2", 0, 0),
            new CommandData("Buzzer", "BUZZER", 1, 1),
            new CommandData("Print logo", "LOGO", 1, 1),
            new CommandData("Initialize printer", "INIT", 0, 0),
            new CommandData("Wait (100 ms)", "WAIT", 1, 1),
            new CommandData("Presenter eject", "EJECT", 0, 0),
            new CommandData("Presenter retract", "RETRACT", 0, 0),
            new CommandData("Back feed", "BFEED", 1, 1),
            new CommandData("Search Keyword", "SEARCH", 1, 0),
        };

        /// <summary>A macro entry: the catalogue index and its parameter.</summary>
        public class CommandDestList
        {
            public int src;
            public int num;
            public int[] parameter;

            /// <summary>
            /// src is an index into CmdList, so it also depends on the catalogue keeping its order.
            /// </summary>
            public CommandDestList(int src, int num, int param)
            {
                this.src = src;
                this.num = num;
                this.parameter = new int[] { param };
            }
        }

        /// <summary>
        /// Null until SetPaths runs, as is every path field below it.
        /// </summary>
        public static string INIFILE_NAME;
        // The keys of current_setting.ini as ConfigData writes them, in the SDK's field order
        // (UpdDriverFormat, then the four macros), ended by null.
        public static string[] ini_cmd =
        {
            "initialize=", "paper=", "width=", "reverse=", "density=", "compress=", "watermark=", "journal=", "autores=",
            "first=", "reduction=", "drawer=", "saving=", "log=", "remove=", "type=", "initfile=", "timeout=", "mode=",
            "half=", "thresh=", "docstartmacro=", "docendmacro=", "jobstartmacro=", "jobendmacro=", null
        };
        public static string REMOTE_INIFILE_NAME;
        public static string MAIL_INIFILE_NAME;
        public static string EXCHANGE_INIFILE_NAME;
        public static string INITIALIZE_INIFILE_NAME;
        public static string PRINT_TEMP_NAME;
        public static string IMAGE_01_NAME, IMAGE_02_NAME, IMAGE_03_NAME, IMAGE_04_NAME, IMAGE_05_NAME, IMAGE_06_NAME, IMAGE_07_NAME, IMAGE_08_NAME;
        public static string THUMBNAIL_01_NAME, THUMBNAIL_02_NAME, THUMBNAIL_03_NAME, THUMBNAIL_04_NAME, THUMBNAIL_05_NAME, THUMBNAIL_06_NAME, THUMBNAIL_07_NAME, THUMBNAIL_08_NAME;

        public static string PSS_RESTART_PATH;
        public static string MEMORY_SW_SETTING_PATH;
        public static string MEMORY_SW_SETTING_SD3_PATH;
        public static string MEMORY_SW_SETTING_SD3W_PATH;
        public static string MEMORY_SW_SETTING_SK4_PATH;
        public static string MEMORY_SW_SETTING_SK5_PATH;
        public static string MEMORY_SW_SETTING_SM4_PATH;
        public static string JOURNAL_MANAGER_PATH;
        public static string FONT_EDITOR_PATH;
        public static string PS_MENU_PATH;
        public static string WIFI_SETTING_PATH;
        public static string ETHER_SETTING_PATH;

        public static string MESSAGE_TYPE_ERROR_STRING;
        public static string MESSAGE_LIMIT_STRING;
        public static string MESSAGE_LABELERR_STRING;
        public static string MESSAGE_GAPERR_STRING;
        public static string MESSAGE_FEEDERR_STRING;
        public static string MESSAGE_BACKFEEDERR_STRING;
        public static string MESSAGE_LABELFILEREADERR_STRING;
        public static string MESSAGE_FILE_STRING;
        public static string MESSAGE_NONSELECT_FILE_STRING;
        public static string FilterLabelFileString;
        public static string FilterBinaryFileString;
        public static string FilterImageFileString;

        // Printer commands. TableData of the service sends the same bytes for the commands that
        // both name.
        public static byte[] PRINTER_TYPE_GET = { 0x1D, 0x49, 0x43 };
        /// <summary>
        /// These command arrays are single shared instances: writing into one instead of copying it
        /// changes the bytes of every later use in the process.
        /// </summary>
        public static byte[] PRINTER_ROM_GET = { 0x1D, 0x49, 0x41 };
        public static byte[] PRINTERID_READ = { 0x1D, 0x49, 0x01 };
        public static byte[] MAINTENANCE_DATA_GET = { 0x12, 0x4D };
        public static byte[] NEW_MAINTENANCE_DATA_GET = { 0x12, 0x4E };
        public static byte[] ID_NUMBER_GET = { 0x12, 0x49 };
        /// <summary>
        /// With these two bytes, a 16-byte frame of prefix, ASCII name and a terminating 0, as the
        /// SDK's IDNumberSave builds it, leaves room for 13 name characters: 2 + 13 + 1 = 16.
        /// </summary>
        public static byte[] ID_NUMBER_SET = { 0x12, 0x69 };
        public static byte[] PRINTER_BOARD_NUMBER_GET = { 0x12, 0x42 };
        public static byte[] BLE_NAME_GET = { 0x12, 0x54 };
        public static byte[] BLE_NAME_SET = { 0x12, 0x74 };
        public static byte[] LABEL_GET = { 0x12, 0x6C };
        public static byte[] LABEL_SET = { 0x12, 0x4C };
        public static byte[] PRINTER_INIT = { 0x1B, 0x40 };
        public static byte[] PRINTER_STATUS_GET = { 0x12, 0x53 };
        public static byte[] PRINTER_REAL_STATUS_GET = { 0x10, 0x04, 0x14 };
        public static byte[] PRINTER_REAL_STATUS_ENABLE = { 0x1D, 0x61, 0xFF };
        public static byte[] PRINTER_REAL_STATUS_DISABLE = { 0x1D, 0x61, 0x00 };
        public static byte[] PRINTER_BATTERY_GET = { 0x12, 0x62 };
        public static byte[] retract_command = { 0x12, 0x52 };

        /// <summary>
        /// Sets the paths for Form1.prn_name and the texts for SelectLang ("ja-JP" gives Japanese).
        /// </summary>
        public static void Initialize()
        {
            // Neither step depends on the other, but both must finish before any path or text
            // field is used.
            SetPaths(Form1.prn_name);
            SetTexts();
        }

        /// <summary>
        /// The install folder (registry INSTALL_DIR, else C:\VelnerixDriver\) and the printer's
        /// files in its folder there, as the service reads them. Paths take the system's folder
        /// separator, so that they resolve under Mono too.
        /// </summary>
        public static void SetPaths(string printer)
        {
            // On a 64-bit system the key is looked up under WOW6432Node, the registry branch that
            // holds keys written by 32-bit installers.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(Environment.Is64BitOperatingSystem
                ? "software\\WOW6432Node\\VelnerixElec\\VelnerixUtilityPrinterDriver"
                : "software\\VelnerixElec\\VelnerixUtilityPrinterDriver");
            if (rk != null)
            {
                InstallDir = (string)rk.GetValue("INSTALL_DIR");
                rk.Close();
            }
            else
            {
                InstallDir = @"C:\VelnerixDriver\";
            }
            char sep = Path.DirectorySeparatorChar;
            // Every path is built by plain concatenation, so InstallDir must end in a separator;
            // GetFullPath resolves relative parts but adds none. With D:\Drv\ and printer P1 the
            // settings file becomes D:\Drv\P1\current_setting.ini. Without the final separator,
            // D:\Drv would give D:\DrvP1\current_setting.ini.
            InstallDir = Path.GetFullPath(InstallDir.Replace('\\', sep));
            // The printer name is used unchanged as the folder name, so each printer has its own
            // folder, with logo files and thumbnails in its image subfolder.
            string dir = InstallDir + printer + sep;
            string image = dir + "image" + sep;
            INIFILE_NAME = dir + "current_setting.ini";
            REMOTE_INIFILE_NAME = dir + "remote_setting.ini";
            MAIL_INIFILE_NAME = dir + "mail_setting.ini";
            EXCHANGE_INIFILE_NAME = dir + "exchange_setting.ini";
            INITIALIZE_INIFILE_NAME = dir + "initialize_setting.ini";
            PRINT_TEMP_NAME = dir + "print_temp.bin";
            IMAGE_01_NAME = image + "image01.img"; THUMBNAIL_01_NAME = image + "thumbnail01.bmp";
            IMAGE_02_NAME = image + "image02.img"; THUMBNAIL_02_NAME = image + "thumbnail02.bmp";
            IMAGE_03_NAME = image + "image03.img"; THUMBNAIL_03_NAME = image + "thumbnail03.bmp";
            IMAGE_04_NAME = image + "image04.img"; THUMBNAIL_04_NAME = image + "thumbnail04.bmp";
            IMAGE_05_NAME = image + "image05.img"; THUMBNAIL_05_NAME = image + "thumbnail05.bmp";
            IMAGE_06_NAME = image + "image06.img"; THUMBNAIL_06_NAME = image + "thumbnail06.bmp";
            IMAGE_07_NAME = image + "image07.img"; THUMBNAIL_07_NAME = image + "thumbnail07.bmp";
            IMAGE_08_NAME = image + "image08.img"; THUMBNAIL_08_NAME = image + "thumbnail08.bmp";

            // The helper programs sit in InstallDir itself, shared by all printers, not in a
            // printer's folder.
            PSS_RESTART_PATH = InstallDir + "PssRestart.exe";
            MEMORY_SW_SETTING_PATH = InstallDir + "MemorySwSetting.exe";
            MEMORY_SW_SETTING_SD3_PATH = InstallDir + "MemorySwSettingSD3.exe";
            MEMORY_SW_SETTING_SD3W_PATH = InstallDir + "MemorySwSettingSD3W.exe";
            MEMORY_SW_SETTING_SK4_PATH = InstallDir + "MemorySwSettingSK4.exe";
            MEMORY_SW_SETTING_SK5_PATH = InstallDir + "MemorySwSettingSK5.exe";
            MEMORY_SW_SETTING_SM4_PATH = InstallDir + "MemorySwSettingSM4.exe";
            JOURNAL_MANAGER_PATH = InstallDir + "JournalManager.exe";
            FONT_EDITOR_PATH = InstallDir + "FontEditor.exe";
            PS_MENU_PATH = InstallDir + "PrinterStatusMenu.exe";
            WIFI_SETTING_PATH = InstallDir + "WlanSetting.exe";
            ETHER_SETTING_PATH = InstallDir + "LanSetting.exe";
        }

        private static void SetTexts()
        {
            // Only the exact text ja-JP selects Japanese; any other value, null included, gives
            // the English texts.
            if (SelectLang == "ja-JP")
            {
                MESSAGE_TYPE_ERROR_STRING = "エラー";
                MESSAGE_LIMIT_STRING = "設定値が範囲外です。";
                MESSAGE_LABELERR_STRING = "ラベル長は1～450の範囲で設定してください。";
                MESSAGE_GAPERR_STRING = "ギャップ長は20以下で設定してください。";
                MESSAGE_FEEDERR_STRING = "フィード量は20以下で設定してください。";
                MESSAGE_BACKFEEDERR_STRING = "バックフィード量は20以下で設定してください。";
                MESSAGE_LABELFILEREADERR_STRING = "ラベル設定ファイルが読み込めません。";
                MESSAGE_FILE_STRING = "初期設定ファイルがありません。";
                MESSAGE_NONSELECT_FILE_STRING = "ファイルが選択されていません。";
                FilterLabelFileString = "ラベル設定ファイル(*.lbl)|*.lbl|すべてのファイル(*.*)|*.*";
                FilterBinaryFileString = "バイナリファイル(*.bin;*.prn)|*.bin;*.prn|すべてのファイル(*.*)|*.*";
                FilterImageFileString = "画像ファイル(*.bmp;*.jpg;*.png;*.gif)|*.bmp;*.jpg;*.png;*.gif";
            }
            else
            {
                MESSAGE_TYPE_ERROR_STRING = "Error";
                MESSAGE_LIMIT_STRING = "The value is out of range.";
                MESSAGE_LABELERR_STRING = "Set the label length from 1 to 450.";
                MESSAGE_GAPERR_STRING = "Set the gap length to 20 or less.";
                MESSAGE_FEEDERR_STRING = "Set the feed to 20 or less.";
                MESSAGE_BACKFEEDERR_STRING = "Set the back feed to 20 or less.";
                MESSAGE_LABELFILEREADERR_STRING = "The label setting file cannot be read.";
                MESSAGE_FILE_STRING = "The initial setting file does not exist.";
                MESSAGE_NONSELECT_FILE_STRING = "The file is not chosen.";
                FilterLabelFileString = "Label setting file(*.lbl)|*.lbl|All files(*.*)|*.*";
                FilterBinaryFileString = "Binary file(*.bin;*.prn)|*.bin;*.prn|All files(*.*)|*.*";
                FilterImageFileString = "Image file(*.bmp;*.jpg;*.png;*.gif)|*.bmp;*.jpg;*.png;*.gif";
            }
        }
    }
}
