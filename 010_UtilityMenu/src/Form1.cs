/*
 * Form1 is the main window; its constructor records the current UI culture name in
 * global.SelectLang and then calls global.Initialize. PssEnable and PssDisable each open a TCP
 * connection to port global.RemoteInit.Command on the local machine, send one 4-byte command, and
 * read one reply into a 128-byte buffer. The two methods differ only in the second command byte (7
 * or 8) and in the code they store in global.debug_code on failure (2 or 3).
 * PrinterStatusService_Restart launches the program at global.PSS_RESTART_PATH.
 */
using System.Collections;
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
    private byte bth_pair = 48;
    private string bth_pass_word = "";
    private string board_number = "";
    private string power_count = "";
    private string ticket_count = "";
    private string retract_count = "";

    public Form1()
    {
      this.InitializeComponent();
      // The culture name (for example "en-US") is stored before global.Initialize is called.
      global.SelectLang = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();
      global.Initialize();
    }

    private void PrinterStatusService_Restart()
    {
      try
      {
        // Any failure to start the process is swallowed, so the caller gets no sign that the
        // restart did not happen.
        System.Diagnostics.Process.Start(global.PSS_RESTART_PATH);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Because this is async void, a caller cannot await it or catch its exceptions; failures
    /// surface only through global.debug_code.
    /// </summary>
    public async void PssEnable()
    {
      string dist = "127.0.0.1";
      int port = global.RemoteInit.Command;
      byte[] write_buffer = new byte[16];
      byte[] buff = new byte[128];
      int mode = -1;
      // This timeout goes on the client, while the stream gets its own fixed 200 ms timeouts
      // below.
      int timeout = global.RemoteInit.Timeout;
      TcpClient2 tcp = null;
      NetworkStream ns = null;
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
          // Only the first 4 of the 16 buffer bytes are sent; mode -1 cast to byte becomes 255 in
          // the third byte.
          write_buffer[0] = 4;
          write_buffer[1] = 7;
          write_buffer[2] = (byte) mode;
          write_buffer[3] = 0;
          await ns.WriteAsync(write_buffer, 0, 4);
          // The reply is read into a 128-byte buffer, and only its first byte is checked.
          await SelectData.ReadStreamAsync(ns, buff);
          if (buff[0] == 79)
          {
            int reserved = buff[1];
          }
        }
      }
      catch
      {
        global.debug_code = 2;
      }
      finally
      {
        // The finally block closes the stream and then the client on every path, including the
        // early return and any exception.
        ns?.Close();
        tcp?.Close();
      }
    }

    /// <summary>
    /// Sends the same command frame as PssEnable, but with 8 as its second byte, and sets
    /// global.debug_code to 3 on failure.
    /// </summary>
    public async void PssDisable()
    {
      string dist = "127.0.0.1";
      int port = global.RemoteInit.Command;
      byte[] write_buffer = new byte[16];
      byte[] buff = new byte[128];
      int mode = -1;
      int timeout = global.RemoteInit.Timeout;
      TcpClient2 tcp = null;
      NetworkStream ns = null;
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
          write_buffer[0] = 4;
          write_buffer[1] = 8;
          write_buffer[2] = (byte) mode;
          write_buffer[3] = 0;
          await ns.WriteAsync(write_buffer, 0, 4);
          await SelectData.ReadStreamAsync(ns, buff);
          if (buff[0] == 79)
          {
            int reserved = buff[1];
          }
        }
      }
      catch
      {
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
