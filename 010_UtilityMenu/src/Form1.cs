using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;

namespace UtilityMenu
{
  public partial class Form1 : Form
  {
    private int select_tab;
    public static string prn_name;
    private ArrayList sort_doc_before_list = new ArrayList();
    private ArrayList sort_doc_after_list = new ArrayList();
    private ArrayList sort_job_before_list = new ArrayList();
    private ArrayList sort_job_after_list = new ArrayList();
    private bool exec_proc_flg = false;
    private bool alive_proc_flg = false;
    private int select_image = 1;
    private int version;
    private Bitmap canvas_head;
    private Bitmap canvas_another;
    private Graphics grf_temp;
    private Graphics grf_another;
    private string rom_ver = "";
    private string feed_data = "";
    private string cut_data = "";
    private string temp_data = "";
    private string volt_data = "";
    private string uniq_regist_name = "";
    private string bth_name = "";
    private byte bth_pair = (byte) 48;
    private string bth_pass_word = "";
    private string board_number = "";
    private string power_count = "";
    private string ticket_count = "";
    private string retract_count = "";
    private IContainer components;
    private TabControl tabControl1;
    private TabPage tabPageStatus;
    private PictureBox pictureBox_status_back;
    private TabPage tabPageSetting;
    private TabPage tabPageMacro;
    private TabPage tabPageLabel;
    private TabPage tabPageImage;
    private TabPage tabPageTools;
    private GroupBox groupBox1;
    private Label label_status;
    private GroupBox groupBox6;
    private ComboBox comboBox_first;
    private Label label17;
    private ComboBox comboBox_autores;
    private Label label16;
    private ComboBox comboBox_journal;
    private Label label15;
    private ComboBox comboBox_water;
    private Label label14;
    private ComboBox comboBox_compress;
    private Label label13;
    private ComboBox comboBox_reverse;
    private Label label12;
    private ComboBox comboBox_paper;
    private Label label11;
    private ComboBox comboBox_density;
    private Label label10;
    private ComboBox comboBox_width;
    private Label label9;
    private ComboBox comboBox_init;
    private Label label8;
    private GroupBox groupBox10;
    private Label label22;
    private Label label21;
    private Label label20;
    private GroupBox groupBox9;
    private RadioButton radioButton_JobEnd;
    private RadioButton radioButton_JobStart;
    private RadioButton radioButton_DocEnd;
    private RadioButton radioButton_DocStart;
    private Button button_macro_close;
    private Button button_macro_apply;
    private Button button_macro_down;
    private Button button_macro_up;
    private Button button_macro_del;
    private Button button_macro_chg;
    private Button button_macro_add;
    private TextBox textBox_macro_param;
    private ListBox MacroRight;
    private ListBox MacroLeft;
    private GroupBox groupBox11;
    private PictureBox pictureBox_label;
    private Button button_label_close;
    private Button button_label_apply;
    private Button button_setting_write;
    private Button button_setting_read;
    private TextBox textBox_n4;
    private Label label26;
    private TextBox textBox_n3;
    private Label label25;
    private TextBox textBox_n2;
    private Label label24;
    private TextBox textBox_n1;
    private Label label23;
    private Button button_image_update;
    private Button button_image_del;
    private Button button_image_referring;
    private TextBox textBox_image_name;
    private Label label35;
    private GroupBox groupBox12;
    private Label label34;
    private Label label33;
    private Label label32;
    private Label label31;
    private Label label30;
    private Label label29;
    private Label label28;
    private Label label27;
    private PictureBox pictureBox_image8;
    private PictureBox pictureBox_image7;
    private PictureBox pictureBox_image6;
    private PictureBox pictureBox_image5;
    private PictureBox pictureBox_image4;
    private PictureBox pictureBox_image3;
    private PictureBox pictureBox_image2;
    private PictureBox pictureBox_image1;
    private GroupBox groupBox16;
    private Button button_file_send;
    private Button button_file_referring;
    private TextBox textBox_file_name;
    private Label label38;
    private GroupBox groupBox15;
    private Button button_journal;
    private GroupBox groupBox14;
    private Button button_memory_sw;
    private GroupBox groupBox13;
    private Button button_reprint;
    private Button button_status_close;
    private Button button_setting_apply;
    private Button button_setting_close;
    private Button button_image_close;
    private Button button_tool_close;
    private TabPage tabPageTop;
    private PictureBox pictureBox_printer_image;
    private Button button_top_close;
    private Label label_version;
    private Label label_printer_name;
    private Label label43;
    private Label label42;
    private OpenFileDialog openFileDialog1;
    private SaveFileDialog saveFileDialog1;
    private BackgroundWorker backgroundWorker_realtime_status;
    private GroupBox groupBox2;
    private TextBox textBox_rom_version;
    private Label label4;
    private TextBox textBox_driver_version;
    private Label label37;
    private TextBox textBox_port_name;
    private TextBox textBox_printer_name;
    private Label label3;
    private Label label2;
    private PictureBox pictureBox_status_fore;
    private ComboBox comboBox_drawer;
    private Label label5;
    private Label label1;
    private TabPage tabPageSetting2;
    private Button button_setting2_close;
    private Button button_setting2_apply;
    private GroupBox groupBox8;
    private Button button_factory;
    private GroupBox groupBox7;
    private Button button_retract;
    private ComboBox comboBox_mode;
    private Label label19;
    private TextBox textBox_timeout;
    private Label label18;
    private GroupBox groupBox4;
    private Button button_test;
    private GroupBox groupBox5;
    private Button button_reset;
    private GroupBox groupBox18;
    private TextBox textBox_volt;
    private Label label52;
    private TextBox textBox_temp;
    private Label label51;
    private Label label50;
    private Label label41;
    private TextBox textBox_total_cut;
    private TextBox textBox_total_feed;
    private TextBox textBox_unique;
    private Label label39;
    private Label label7;
    private Label label6;
    private Label label54;
    private Label label53;
    private GroupBox groupBox20;
    private ComboBox comboBox_threshold;
    private Label label56;
    private ComboBox comboBox_halftone;
    private Label label55;
    private GroupBox groupBox21;
    private Button button_fonteditor;
    private GroupBox groupBox3;
    private Button button_setting2_image_referring;
    private TextBox textBox_setting2_file;
    private Label label61;
    private TabPage tabPageNetwork;
    private GroupBox groupBox19;
    private GroupBox groupBox22;
    private CheckBox checkBox_offline;
    private CheckBox checkBox_output_bin_full;
    private CheckBox checkBox_paper_problem;
    private CheckBox checkBox_paper_jam;
    private CheckBox checkBox_cover_open;
    private CheckBox checkBox_paper_out;
    private Button button_mail_apply;
    private TextBox textBox_mail_to;
    private Label label46;
    private TextBox textBox_mail_from;
    private Label label45;
    private TextBox textBox_mail_port;
    private TextBox textBox_mail_smtp;
    private Label label44;
    private Label label36;
    private GroupBox groupBox17;
    private TextBox textBox_remote_timeout;
    private Label label49;
    private Button button_remote_apply;
    private TextBox textBox_remote_command;
    private Label label40;
    private ToolTip toolTip1;
    private Button button_network_close;
    private Button button_setting2_clear;
    private CheckBox checkBox_user_intervention;
    private TextBox textBox_mail_pass;
    private Label label64;
    private TextBox textBox_mail_id;
    private Label label63;
    private ComboBox comboBox_convert_pattern;
    private Label label65;
    private CheckBox checkBox_online;
    private GroupBox groupBox23;
    private Button button_service;
    private Label label62;
    private TextBox textBox_reduction;
    private ComboBox comboBox_type;
    private Label label60;
    private ComboBox comboBox_remove;
    private Label label59;
    private ComboBox comboBox_log;
    private Label label58;
    private ComboBox comboBox_saving;
    private Label label57;
    private GroupBox groupBox24;
    private Button button_unique_save;
    private TextBox textBox_unique_name;
    private Label label47;
    private GroupBox groupBox25;
    private Button button_wifi;
    private TextBox textBox_power;
    private Label label66;
    private GroupBox groupBox26;
    private Button button_ble_save;
    private TextBox textBox_ble_name;
    private Label label48;
    private TextBox textBox_board;
    private Label label67;
    private CheckBox checkBox_normal;
    private TabPage tabPageExchange;
    private Button button_exchange_close;
    private GroupBox groupBox28;
    private ComboBox comboBox_exchange_cut;
    private Label label74;
    private TextBox textBox_exchange_count;
    private Label label73;
    private TextBox textBox_exchange_url;
    private Label label72;
    private TextBox textBox_exchange_message;
    private Label label71;
    private ComboBox comboBox_exchange_enable;
    private Label label70;
    private Button button_exchange_write;
    private Label label69;
    private TextBox textBox_exchange_distance;
    private Label label68;
    private TextBox textBox_retract;
    private Label label75;
    private TextBox textBox_selectsw;
    private TextBox textBox_feedsw;
    private Label label77;
    private Label label76;
    private TextBox textBox_ticketing;
    private Label label78;
    private TextBox textBox_memory;
    private Label label80;
    private TextBox textBox_comport;
    private Label label79;
    private ComboBox comboBox_output_type;
    private Label label81;
    private GroupBox groupBox27;
    private Button button_ether;
    private GroupBox groupBox29;
    private Button button_memsw_print;
    private TextBox textBox_customwidth;

    /// <summary>
    /// Builds the form's controls first, then records the UI culture name and runs the shared
    /// initialisation.
    /// </summary>
    public Form1()
    {
      this.InitializeComponent();
      // The culture name is stored before global.Initialize() is called, so the value is already
      // set whenever Initialize runs.
      global.SelectLang = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();
      global.Initialize();
    }

    /// <summary>
    /// Starts the program at global.PSS_RESTART_PATH and does not wait for it. Any failure to start
    /// it is swallowed, so the caller gets no sign that the restart did not happen.
    /// </summary>
    private void PrinterStatusService_Restart()
    {
      try
      {
        System.Diagnostics.Process.Start(global.PSS_RESTART_PATH);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Asks the local status service to switch monitoring on, over a loopback TCP connection to the
    /// command port in global.RemoteInit. Because it is async void, it returns to the caller at the
    /// first await. The caller therefore cannot wait for the reply or learn the outcome; the only
    /// trace of a failure is global.debug_code.
    /// </summary>
    public async void PssEnable()
    {
      string dist = "127.0.0.1";
      int port = global.RemoteInit.Command;
      byte[] write_buffer = new byte[16];
      byte[] buff = new byte[128];
      // In the default unchecked context, -1 cast to byte becomes 255 (0xFF), and that is the
      // value sent as the third command byte.
      int mode = -1;
      int timeout = global.RemoteInit.Timeout;
      TcpClient2 tcp = (TcpClient2) null;
      NetworkStream ns = (NetworkStream) null;
      try
      {
        tcp = new TcpClient2(dist, port);
        if (tcp == null)
          return;
        // These two use the configured timeout, while the stream timeouts set below are fixed at
        // 200 ms.
        tcp.ReceiveTimeout = timeout;
        tcp.SendTimeout = timeout;
        ns = tcp.GetStream();
        if (ns == null)
        {
          if (tcp != null)
            tcp.Close();
        }
        else
        {
          ns.ReadTimeout = 200;
          ns.WriteTimeout = 200;
          // Only the first 4 of the 16 buffer bytes are sent. Byte 1 is 7 here and 8 in
          // PssDisable, and the other three bytes are the same in both.
          write_buffer[0] = (byte) 4;
          write_buffer[1] = (byte) 7;
          write_buffer[2] = (byte) mode;
          write_buffer[3] = (byte) 0;
          await ns.WriteAsync(write_buffer, 0, 4);
          await SelectData.ReadStreamAsync(ns, buff);
          // The reply is looked at only when its first byte is 79. Any other reply, or a short
          // one, is passed over without an error.
          if ((int) buff[0] == 79)
          {
            int reserved = (int) buff[1];
          }
        }
      }
      catch
      {
        // Every exception stops here, so none escapes this async void method, where it would
        // otherwise be raised on the UI thread's context. Code 2 marks a failed enable, and
        // PssDisable uses 3.
        global.debug_code = 2;
      }
      finally
      {
        // Null-conditional because an exception can be thrown before the client or the stream was
        // assigned. The stream is closed before the client, and both are closed on every path,
        // including the early return.
        ns?.Close();
        tcp?.Close();
      }
    }

    /// <summary>
    /// Counterpart of PssEnable that asks the service to switch monitoring off. It uses the same
    /// connection, timeouts, frame layout and error handling, with command byte 8.
    /// </summary>
    public async void PssDisable()
    {
      string dist = "127.0.0.1";
      int port = global.RemoteInit.Command;
      byte[] write_buffer = new byte[16];
      byte[] buff = new byte[128];
      // Sent as 255 in byte 2, exactly as in PssEnable.
      int mode = -1;
      int timeout = global.RemoteInit.Timeout;
      TcpClient2 tcp = (TcpClient2) null;
      NetworkStream ns = (NetworkStream) null;
      try
      {
        tcp = new TcpClient2(dist, port);
        if (tcp == null)
          return;
        tcp.ReceiveTimeout = timeout;
        tcp.SendTimeout = timeout;
        ns = tcp.GetStream();
        if (ns == null)
        {
          if (tcp != null)
            tcp.Close();
        }
        else
        {
          ns.ReadTimeout = 200;
          ns.WriteTimeout = 200;
          write_buffer[0] = (byte) 4;
          // 8 selects switching off, where PssEnable sends 7. Keep the two methods in step if the
          // frame layout changes.
          write_buffer[1] = (byte) 8;
          write_buffer[2] = (byte) mode;
          write_buffer[3] = (byte) 0;
          await ns.WriteAsync(write_buffer, 0, 4);
          await SelectData.ReadStreamAsync(ns, buff);
          if ((int) buff[0] == 79)
          {
            int reserved = (int) buff[1];
          }
        }
      }
      catch
      {
        // Code 3 marks a failed disable, distinct from the 2 set by PssEnable, so the last failing
        // call can be told apart.
        global.debug_code = 3;
      }
      finally
      {
        ns?.Close();
        tcp?.Close();
      }
    }
  }
}
