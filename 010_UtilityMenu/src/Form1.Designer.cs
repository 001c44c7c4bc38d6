using System.ComponentModel;
using System.Windows.Forms;

namespace UtilityMenu
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Builds every tab, control and event wiring. Layout is suspended on each container before
		/// children are added and resumed only at the end, so the positions, sizes and texts that
		/// ApplyResources loads from the form's resources are laid out once. BeginInit and EndInit
		/// on the picture boxes bracket the same span. Combo box items come from indexed resource
		/// keys (".Items", ".Items1" and so on), so the list order, and any SelectedIndex read from
		/// it, follows that key order.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.tabControl1 = new global::System.Windows.Forms.TabControl();
			this.tabPageTop = new global::System.Windows.Forms.TabPage();
			this.groupBox18 = new global::System.Windows.Forms.GroupBox();
			this.textBox_ticketing = new global::System.Windows.Forms.TextBox();
			this.label78 = new global::System.Windows.Forms.Label();
			this.textBox_retract = new global::System.Windows.Forms.TextBox();
			this.label75 = new global::System.Windows.Forms.Label();
			this.textBox_board = new global::System.Windows.Forms.TextBox();
			this.label67 = new global::System.Windows.Forms.Label();
			this.textBox_power = new global::System.Windows.Forms.TextBox();
			this.label66 = new global::System.Windows.Forms.Label();
			this.label54 = new global::System.Windows.Forms.Label();
			this.label53 = new global::System.Windows.Forms.Label();
			this.textBox_volt = new global::System.Windows.Forms.TextBox();
			this.label52 = new global::System.Windows.Forms.Label();
			this.textBox_temp = new global::System.Windows.Forms.TextBox();
			this.label51 = new global::System.Windows.Forms.Label();
			this.label50 = new global::System.Windows.Forms.Label();
			this.label41 = new global::System.Windows.Forms.Label();
			this.textBox_total_cut = new global::System.Windows.Forms.TextBox();
			this.textBox_total_feed = new global::System.Windows.Forms.TextBox();
			this.textBox_unique = new global::System.Windows.Forms.TextBox();
			this.label39 = new global::System.Windows.Forms.Label();
			this.label7 = new global::System.Windows.Forms.Label();
			this.label6 = new global::System.Windows.Forms.Label();
			this.button_top_close = new global::System.Windows.Forms.Button();
			this.label_version = new global::System.Windows.Forms.Label();
			this.label_printer_name = new global::System.Windows.Forms.Label();
			this.label43 = new global::System.Windows.Forms.Label();
			this.label42 = new global::System.Windows.Forms.Label();
			this.pictureBox_printer_image = new global::System.Windows.Forms.PictureBox();
			this.tabPageStatus = new global::System.Windows.Forms.TabPage();
			this.textBox_memory = new global::System.Windows.Forms.TextBox();
			this.label80 = new global::System.Windows.Forms.Label();
			this.textBox_comport = new global::System.Windows.Forms.TextBox();
			this.label79 = new global::System.Windows.Forms.Label();
			this.textBox_selectsw = new global::System.Windows.Forms.TextBox();
			this.textBox_feedsw = new global::System.Windows.Forms.TextBox();
			this.label77 = new global::System.Windows.Forms.Label();
			this.label76 = new global::System.Windows.Forms.Label();
			this.pictureBox_status_fore = new global::System.Windows.Forms.PictureBox();
			this.groupBox2 = new global::System.Windows.Forms.GroupBox();
			this.textBox_rom_version = new global::System.Windows.Forms.TextBox();
			this.label4 = new global::System.Windows.Forms.Label();
			this.textBox_driver_version = new global::System.Windows.Forms.TextBox();
			this.label37 = new global::System.Windows.Forms.Label();
			this.textBox_port_name = new global::System.Windows.Forms.TextBox();
			this.textBox_printer_name = new global::System.Windows.Forms.TextBox();
			this.label3 = new global::System.Windows.Forms.Label();
			this.label2 = new global::System.Windows.Forms.Label();
			this.button_status_close = new global::System.Windows.Forms.Button();
			this.groupBox1 = new global::System.Windows.Forms.GroupBox();
			this.label_status = new global::System.Windows.Forms.Label();
			this.pictureBox_status_back = new global::System.Windows.Forms.PictureBox();
			this.tabPageSetting = new global::System.Windows.Forms.TabPage();
			this.button_setting_close = new global::System.Windows.Forms.Button();
			this.button_setting_apply = new global::System.Windows.Forms.Button();
			this.groupBox6 = new global::System.Windows.Forms.GroupBox();
			this.textBox_customwidth = new global::System.Windows.Forms.TextBox();
			this.label62 = new global::System.Windows.Forms.Label();
			this.textBox_reduction = new global::System.Windows.Forms.TextBox();
			this.comboBox_type = new global::System.Windows.Forms.ComboBox();
			this.label60 = new global::System.Windows.Forms.Label();
			this.comboBox_remove = new global::System.Windows.Forms.ComboBox();
			this.label59 = new global::System.Windows.Forms.Label();
			this.comboBox_log = new global::System.Windows.Forms.ComboBox();
			this.label58 = new global::System.Windows.Forms.Label();
			this.comboBox_saving = new global::System.Windows.Forms.ComboBox();
			this.label57 = new global::System.Windows.Forms.Label();
			this.comboBox_drawer = new global::System.Windows.Forms.ComboBox();
			this.label5 = new global::System.Windows.Forms.Label();
			this.label1 = new global::System.Windows.Forms.Label();
			this.comboBox_first = new global::System.Windows.Forms.ComboBox();
			this.label17 = new global::System.Windows.Forms.Label();
			this.comboBox_autores = new global::System.Windows.Forms.ComboBox();
			this.label16 = new global::System.Windows.Forms.Label();
			this.comboBox_journal = new global::System.Windows.Forms.ComboBox();
			this.label15 = new global::System.Windows.Forms.Label();
			this.comboBox_water = new global::System.Windows.Forms.ComboBox();
			this.label14 = new global::System.Windows.Forms.Label();
			this.comboBox_compress = new global::System.Windows.Forms.ComboBox();
			this.label13 = new global::System.Windows.Forms.Label();
			this.comboBox_reverse = new global::System.Windows.Forms.ComboBox();
			this.label12 = new global::System.Windows.Forms.Label();
			this.comboBox_paper = new global::System.Windows.Forms.ComboBox();
			this.label11 = new global::System.Windows.Forms.Label();
			this.comboBox_density = new global::System.Windows.Forms.ComboBox();
			this.label10 = new global::System.Windows.Forms.Label();
			this.comboBox_width = new global::System.Windows.Forms.ComboBox();
			this.label9 = new global::System.Windows.Forms.Label();
			this.comboBox_init = new global::System.Windows.Forms.ComboBox();
			this.label8 = new global::System.Windows.Forms.Label();
			this.tabPageSetting2 = new global::System.Windows.Forms.TabPage();
			this.groupBox3 = new global::System.Windows.Forms.GroupBox();
			this.button_setting2_clear = new global::System.Windows.Forms.Button();
			this.button_setting2_image_referring = new global::System.Windows.Forms.Button();
			this.textBox_setting2_file = new global::System.Windows.Forms.TextBox();
			this.label61 = new global::System.Windows.Forms.Label();
			this.groupBox20 = new global::System.Windows.Forms.GroupBox();
			this.comboBox_threshold = new global::System.Windows.Forms.ComboBox();
			this.label56 = new global::System.Windows.Forms.Label();
			this.comboBox_halftone = new global::System.Windows.Forms.ComboBox();
			this.label55 = new global::System.Windows.Forms.Label();
			this.button_setting2_close = new global::System.Windows.Forms.Button();
			this.button_setting2_apply = new global::System.Windows.Forms.Button();
			this.groupBox8 = new global::System.Windows.Forms.GroupBox();
			this.button_factory = new global::System.Windows.Forms.Button();
			this.groupBox7 = new global::System.Windows.Forms.GroupBox();
			this.button_retract = new global::System.Windows.Forms.Button();
			this.comboBox_mode = new global::System.Windows.Forms.ComboBox();
			this.label19 = new global::System.Windows.Forms.Label();
			this.textBox_timeout = new global::System.Windows.Forms.TextBox();
			this.label18 = new global::System.Windows.Forms.Label();
			this.tabPageNetwork = new global::System.Windows.Forms.TabPage();
			this.button_network_close = new global::System.Windows.Forms.Button();
			this.groupBox19 = new global::System.Windows.Forms.GroupBox();
			this.textBox_mail_pass = new global::System.Windows.Forms.TextBox();
			this.label64 = new global::System.Windows.Forms.Label();
			this.textBox_mail_id = new global::System.Windows.Forms.TextBox();
			this.label63 = new global::System.Windows.Forms.Label();
			this.groupBox22 = new global::System.Windows.Forms.GroupBox();
			this.checkBox_normal = new global::System.Windows.Forms.CheckBox();
			this.checkBox_online = new global::System.Windows.Forms.CheckBox();
			this.checkBox_offline = new global::System.Windows.Forms.CheckBox();
			this.checkBox_output_bin_full = new global::System.Windows.Forms.CheckBox();
			this.checkBox_user_intervention = new global::System.Windows.Forms.CheckBox();
			this.checkBox_paper_problem = new global::System.Windows.Forms.CheckBox();
			this.checkBox_paper_jam = new global::System.Windows.Forms.CheckBox();
			this.checkBox_cover_open = new global::System.Windows.Forms.CheckBox();
			this.checkBox_paper_out = new global::System.Windows.Forms.CheckBox();
			this.button_mail_apply = new global::System.Windows.Forms.Button();
			this.textBox_mail_to = new global::System.Windows.Forms.TextBox();
			this.label46 = new global::System.Windows.Forms.Label();
			this.textBox_mail_from = new global::System.Windows.Forms.TextBox();
			this.label45 = new global::System.Windows.Forms.Label();
			this.textBox_mail_port = new global::System.Windows.Forms.TextBox();
			this.textBox_mail_smtp = new global::System.Windows.Forms.TextBox();
			this.label44 = new global::System.Windows.Forms.Label();
			this.label36 = new global::System.Windows.Forms.Label();
			this.groupBox17 = new global::System.Windows.Forms.GroupBox();
			this.textBox_remote_timeout = new global::System.Windows.Forms.TextBox();
			this.label49 = new global::System.Windows.Forms.Label();
			this.button_remote_apply = new global::System.Windows.Forms.Button();
			this.textBox_remote_command = new global::System.Windows.Forms.TextBox();
			this.label40 = new global::System.Windows.Forms.Label();
			this.tabPageMacro = new global::System.Windows.Forms.TabPage();
			this.button_macro_close = new global::System.Windows.Forms.Button();
			this.button_macro_apply = new global::System.Windows.Forms.Button();
			this.groupBox10 = new global::System.Windows.Forms.GroupBox();
			this.button_macro_down = new global::System.Windows.Forms.Button();
			this.button_macro_up = new global::System.Windows.Forms.Button();
			this.button_macro_del = new global::System.Windows.Forms.Button();
			this.button_macro_chg = new global::System.Windows.Forms.Button();
			this.button_macro_add = new global::System.Windows.Forms.Button();
			this.textBox_macro_param = new global::System.Windows.Forms.TextBox();
			this.MacroRight = new global::System.Windows.Forms.ListBox();
			this.MacroLeft = new global::System.Windows.Forms.ListBox();
			this.label22 = new global::System.Windows.Forms.Label();
			this.label21 = new global::System.Windows.Forms.Label();
			this.label20 = new global::System.Windows.Forms.Label();
			this.groupBox9 = new global::System.Windows.Forms.GroupBox();
			this.radioButton_JobEnd = new global::System.Windows.Forms.RadioButton();
			this.radioButton_JobStart = new global::System.Windows.Forms.RadioButton();
			this.radioButton_DocEnd = new global::System.Windows.Forms.RadioButton();
			this.radioButton_DocStart = new global::System.Windows.Forms.RadioButton();
			this.tabPageLabel = new global::System.Windows.Forms.TabPage();
			this.button_label_close = new global::System.Windows.Forms.Button();
			this.button_label_apply = new global::System.Windows.Forms.Button();
			this.groupBox11 = new global::System.Windows.Forms.GroupBox();
			this.button_setting_write = new global::System.Windows.Forms.Button();
			this.button_setting_read = new global::System.Windows.Forms.Button();
			this.textBox_n4 = new global::System.Windows.Forms.TextBox();
			this.label26 = new global::System.Windows.Forms.Label();
			this.textBox_n3 = new global::System.Windows.Forms.TextBox();
			this.label25 = new global::System.Windows.Forms.Label();
			this.textBox_n2 = new global::System.Windows.Forms.TextBox();
			this.label24 = new global::System.Windows.Forms.Label();
			this.textBox_n1 = new global::System.Windows.Forms.TextBox();
			this.label23 = new global::System.Windows.Forms.Label();
			this.pictureBox_label = new global::System.Windows.Forms.PictureBox();
			this.tabPageImage = new global::System.Windows.Forms.TabPage();
			this.button_image_close = new global::System.Windows.Forms.Button();
			this.groupBox12 = new global::System.Windows.Forms.GroupBox();
			this.comboBox_output_type = new global::System.Windows.Forms.ComboBox();
			this.label81 = new global::System.Windows.Forms.Label();
			this.comboBox_convert_pattern = new global::System.Windows.Forms.ComboBox();
			this.label65 = new global::System.Windows.Forms.Label();
			this.button_image_update = new global::System.Windows.Forms.Button();
			this.button_image_del = new global::System.Windows.Forms.Button();
			this.label34 = new global::System.Windows.Forms.Label();
			this.label33 = new global::System.Windows.Forms.Label();
			this.label32 = new global::System.Windows.Forms.Label();
			this.label31 = new global::System.Windows.Forms.Label();
			this.button_image_referring = new global::System.Windows.Forms.Button();
			this.label30 = new global::System.Windows.Forms.Label();
			this.textBox_image_name = new global::System.Windows.Forms.TextBox();
			this.label35 = new global::System.Windows.Forms.Label();
			this.label29 = new global::System.Windows.Forms.Label();
			this.label28 = new global::System.Windows.Forms.Label();
			this.label27 = new global::System.Windows.Forms.Label();
			this.pictureBox_image8 = new global::System.Windows.Forms.PictureBox();
			this.pictureBox_image7 = new global::System.Windows.Forms.PictureBox();
			this.pictureBox_image6 = new global::System.Windows.Forms.PictureBox();
			this.pictureBox_image5 = new global::System.Windows.Forms.PictureBox();
			this.pictureBox_image4 = new global::System.Windows.Forms.PictureBox();
			this.pictureBox_image3 = new global::System.Windows.Forms.PictureBox();
			this.pictureBox_image2 = new global::System.Windows.Forms.PictureBox();
			this.pictureBox_image1 = new global::System.Windows.Forms.PictureBox();
			this.tabPageExchange = new global::System.Windows.Forms.TabPage();
			this.button_exchange_close = new global::System.Windows.Forms.Button();
			this.groupBox28 = new global::System.Windows.Forms.GroupBox();
			this.comboBox_exchange_cut = new global::System.Windows.Forms.ComboBox();
			this.label74 = new global::System.Windows.Forms.Label();
			this.textBox_exchange_count = new global::System.Windows.Forms.TextBox();
			this.label73 = new global::System.Windows.Forms.Label();
			this.textBox_exchange_url = new global::System.Windows.Forms.TextBox();
			this.label72 = new global::System.Windows.Forms.Label();
			this.textBox_exchange_message = new global::System.Windows.Forms.TextBox();
			this.label71 = new global::System.Windows.Forms.Label();
			this.comboBox_exchange_enable = new global::System.Windows.Forms.ComboBox();
			this.label70 = new global::System.Windows.Forms.Label();
			this.button_exchange_write = new global::System.Windows.Forms.Button();
			this.label69 = new global::System.Windows.Forms.Label();
			this.textBox_exchange_distance = new global::System.Windows.Forms.TextBox();
			this.label68 = new global::System.Windows.Forms.Label();
			this.tabPageTools = new global::System.Windows.Forms.TabPage();
			this.groupBox29 = new global::System.Windows.Forms.GroupBox();
			this.button_memsw_print = new global::System.Windows.Forms.Button();
			this.groupBox27 = new global::System.Windows.Forms.GroupBox();
			this.button_ether = new global::System.Windows.Forms.Button();
			this.groupBox26 = new global::System.Windows.Forms.GroupBox();
			this.button_ble_save = new global::System.Windows.Forms.Button();
			this.textBox_ble_name = new global::System.Windows.Forms.TextBox();
			this.label48 = new global::System.Windows.Forms.Label();
			this.groupBox25 = new global::System.Windows.Forms.GroupBox();
			this.button_wifi = new global::System.Windows.Forms.Button();
			this.groupBox24 = new global::System.Windows.Forms.GroupBox();
			this.button_unique_save = new global::System.Windows.Forms.Button();
			this.textBox_unique_name = new global::System.Windows.Forms.TextBox();
			this.label47 = new global::System.Windows.Forms.Label();
			this.groupBox23 = new global::System.Windows.Forms.GroupBox();
			this.button_service = new global::System.Windows.Forms.Button();
			this.groupBox21 = new global::System.Windows.Forms.GroupBox();
			this.button_fonteditor = new global::System.Windows.Forms.Button();
			this.groupBox5 = new global::System.Windows.Forms.GroupBox();
			this.button_reset = new global::System.Windows.Forms.Button();
			this.groupBox4 = new global::System.Windows.Forms.GroupBox();
			this.button_test = new global::System.Windows.Forms.Button();
			this.button_tool_close = new global::System.Windows.Forms.Button();
			this.groupBox16 = new global::System.Windows.Forms.GroupBox();
			this.button_file_send = new global::System.Windows.Forms.Button();
			this.button_file_referring = new global::System.Windows.Forms.Button();
			this.textBox_file_name = new global::System.Windows.Forms.TextBox();
			this.label38 = new global::System.Windows.Forms.Label();
			this.groupBox15 = new global::System.Windows.Forms.GroupBox();
			this.button_journal = new global::System.Windows.Forms.Button();
			this.groupBox14 = new global::System.Windows.Forms.GroupBox();
			this.button_memory_sw = new global::System.Windows.Forms.Button();
			this.groupBox13 = new global::System.Windows.Forms.GroupBox();
			this.button_reprint = new global::System.Windows.Forms.Button();
			this.openFileDialog1 = new global::System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new global::System.Windows.Forms.SaveFileDialog();
			this.backgroundWorker_realtime_status = new global::System.ComponentModel.BackgroundWorker();
			this.toolTip1 = new global::System.Windows.Forms.ToolTip(this.components);
			this.tabControl1.SuspendLayout();
			this.tabPageTop.SuspendLayout();
			this.groupBox18.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_printer_image).BeginInit();
			this.tabPageStatus.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_status_fore).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_status_back).BeginInit();
			this.tabPageSetting.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.tabPageSetting2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox20.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.tabPageNetwork.SuspendLayout();
			this.groupBox19.SuspendLayout();
			this.groupBox22.SuspendLayout();
			this.groupBox17.SuspendLayout();
			this.tabPageMacro.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.tabPageLabel.SuspendLayout();
			this.groupBox11.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_label).BeginInit();
			this.tabPageImage.SuspendLayout();
			this.groupBox12.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image8).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image7).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image6).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image5).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image4).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image3).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image2).BeginInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image1).BeginInit();
			this.tabPageExchange.SuspendLayout();
			this.groupBox28.SuspendLayout();
			this.tabPageTools.SuspendLayout();
			this.groupBox29.SuspendLayout();
			this.groupBox27.SuspendLayout();
			this.groupBox26.SuspendLayout();
			this.groupBox25.SuspendLayout();
			this.groupBox24.SuspendLayout();
			this.groupBox23.SuspendLayout();
			this.groupBox21.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox16.SuspendLayout();
			this.groupBox15.SuspendLayout();
			this.groupBox14.SuspendLayout();
			this.groupBox13.SuspendLayout();
			base.SuspendLayout();
			this.tabControl1.Controls.Add(this.tabPageTop);
			this.tabControl1.Controls.Add(this.tabPageStatus);
			this.tabControl1.Controls.Add(this.tabPageSetting);
			this.tabControl1.Controls.Add(this.tabPageSetting2);
			this.tabControl1.Controls.Add(this.tabPageNetwork);
			this.tabControl1.Controls.Add(this.tabPageMacro);
			this.tabControl1.Controls.Add(this.tabPageLabel);
			this.tabControl1.Controls.Add(this.tabPageImage);
			this.tabControl1.Controls.Add(this.tabPageExchange);
			this.tabControl1.Controls.Add(this.tabPageTools);
			componentResourceManager.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.SelectedIndexChanged += new global::System.EventHandler(this.tabControl1_SelectedIndexChanged);
			this.tabPageTop.Controls.Add(this.groupBox18);
			this.tabPageTop.Controls.Add(this.button_top_close);
			this.tabPageTop.Controls.Add(this.label_version);
			this.tabPageTop.Controls.Add(this.label_printer_name);
			this.tabPageTop.Controls.Add(this.label43);
			this.tabPageTop.Controls.Add(this.label42);
			this.tabPageTop.Controls.Add(this.pictureBox_printer_image);
			componentResourceManager.ApplyResources(this.tabPageTop, "tabPageTop");
			this.tabPageTop.Name = "tabPageTop";
			this.tabPageTop.UseVisualStyleBackColor = true;
			this.groupBox18.Controls.Add(this.textBox_ticketing);
			this.groupBox18.Controls.Add(this.label78);
			this.groupBox18.Controls.Add(this.textBox_retract);
			this.groupBox18.Controls.Add(this.label75);
			this.groupBox18.Controls.Add(this.textBox_board);
			this.groupBox18.Controls.Add(this.label67);
			this.groupBox18.Controls.Add(this.textBox_power);
			this.groupBox18.Controls.Add(this.label66);
			this.groupBox18.Controls.Add(this.label54);
			this.groupBox18.Controls.Add(this.label53);
			this.groupBox18.Controls.Add(this.textBox_volt);
			this.groupBox18.Controls.Add(this.label52);
			this.groupBox18.Controls.Add(this.textBox_temp);
			this.groupBox18.Controls.Add(this.label51);
			this.groupBox18.Controls.Add(this.label50);
			this.groupBox18.Controls.Add(this.label41);
			this.groupBox18.Controls.Add(this.textBox_total_cut);
			this.groupBox18.Controls.Add(this.textBox_total_feed);
			this.groupBox18.Controls.Add(this.textBox_unique);
			this.groupBox18.Controls.Add(this.label39);
			this.groupBox18.Controls.Add(this.label7);
			this.groupBox18.Controls.Add(this.label6);
			componentResourceManager.ApplyResources(this.groupBox18, "groupBox18");
			this.groupBox18.Name = "groupBox18";
			this.groupBox18.TabStop = false;
			componentResourceManager.ApplyResources(this.textBox_ticketing, "textBox_ticketing");
			this.textBox_ticketing.Name = "textBox_ticketing";
			this.textBox_ticketing.ReadOnly = true;
			componentResourceManager.ApplyResources(this.label78, "label78");
			this.label78.Name = "label78";
			componentResourceManager.ApplyResources(this.textBox_retract, "textBox_retract");
			this.textBox_retract.Name = "textBox_retract";
			this.textBox_retract.ReadOnly = true;
			componentResourceManager.ApplyResources(this.label75, "label75");
			this.label75.Name = "label75";
			this.textBox_board.BackColor = global::System.Drawing.SystemColors.Control;
			componentResourceManager.ApplyResources(this.textBox_board, "textBox_board");
			this.textBox_board.Name = "textBox_board";
			this.textBox_board.ReadOnly = true;
			componentResourceManager.ApplyResources(this.label67, "label67");
			this.label67.Name = "label67";
			componentResourceManager.ApplyResources(this.textBox_power, "textBox_power");
			this.textBox_power.Name = "textBox_power";
			this.textBox_power.ReadOnly = true;
			componentResourceManager.ApplyResources(this.label66, "label66");
			this.label66.Name = "label66";
			componentResourceManager.ApplyResources(this.label54, "label54");
			this.label54.Name = "label54";
			componentResourceManager.ApplyResources(this.label53, "label53");
			this.label53.Name = "label53";
			this.textBox_volt.BackColor = global::System.Drawing.SystemColors.Control;
			componentResourceManager.ApplyResources(this.textBox_volt, "textBox_volt");
			this.textBox_volt.Name = "textBox_volt";
			this.textBox_volt.ReadOnly = true;
			componentResourceManager.ApplyResources(this.label52, "label52");
			this.label52.Name = "label52";
			this.textBox_temp.BackColor = global::System.Drawing.SystemColors.Control;
			componentResourceManager.ApplyResources(this.textBox_temp, "textBox_temp");
			this.textBox_temp.Name = "textBox_temp";
			this.textBox_temp.ReadOnly = true;
			componentResourceManager.ApplyResources(this.label51, "label51");
			this.label51.Name = "label51";
			componentResourceManager.ApplyResources(this.label50, "label50");
			this.label50.Name = "label50";
			componentResourceManager.ApplyResources(this.label41, "label41");
			this.label41.Name = "label41";
			this.textBox_total_cut.BackColor = global::System.Drawing.SystemColors.Control;
			componentResourceManager.ApplyResources(this.textBox_total_cut, "textBox_total_cut");
			this.textBox_total_cut.Name = "textBox_total_cut";
			this.textBox_total_cut.ReadOnly = true;
			this.textBox_total_feed.BackColor = global::System.Drawing.SystemColors.Control;
			componentResourceManager.ApplyResources(this.textBox_total_feed, "textBox_total_feed");
			this.textBox_total_feed.Name = "textBox_total_feed";
			this.textBox_total_feed.ReadOnly = true;
			this.textBox_unique.BackColor = global::System.Drawing.SystemColors.Control;
			componentResourceManager.ApplyResources(this.textBox_unique, "textBox_unique");
			this.textBox_unique.Name = "textBox_unique";
			this.textBox_unique.ReadOnly = true;
			componentResourceManager.ApplyResources(this.label39, "label39");
			this.label39.Name = "label39";
			componentResourceManager.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			componentResourceManager.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			componentResourceManager.ApplyResources(this.button_top_close, "button_top_close");
			this.button_top_close.Name = "button_top_close";
			this.button_top_close.UseVisualStyleBackColor = true;
			this.button_top_close.Click += new global::System.EventHandler(this.button_Close_Click);
			componentResourceManager.ApplyResources(this.label_version, "label_version");
			this.label_version.Name = "label_version";
			componentResourceManager.ApplyResources(this.label_printer_name, "label_printer_name");
			this.label_printer_name.Name = "label_printer_name";
			componentResourceManager.ApplyResources(this.label43, "label43");
			this.label43.Name = "label43";
			componentResourceManager.ApplyResources(this.label42, "label42");
			this.label42.Name = "label42";
			this.pictureBox_printer_image.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox_printer_image.Image = global::UtilityMenu.Properties.Resources.top_image;
			componentResourceManager.ApplyResources(this.pictureBox_printer_image, "pictureBox_printer_image");
			this.pictureBox_printer_image.Name = "pictureBox_printer_image";
			this.pictureBox_printer_image.TabStop = false;
			this.tabPageStatus.Controls.Add(this.textBox_memory);
			this.tabPageStatus.Controls.Add(this.label80);
			this.tabPageStatus.Controls.Add(this.textBox_comport);
			this.tabPageStatus.Controls.Add(this.label79);
			this.tabPageStatus.Controls.Add(this.textBox_selectsw);
			this.tabPageStatus.Controls.Add(this.textBox_feedsw);
			this.tabPageStatus.Controls.Add(this.label77);
			this.tabPageStatus.Controls.Add(this.label76);
			this.tabPageStatus.Controls.Add(this.pictureBox_status_fore);
			this.tabPageStatus.Controls.Add(this.groupBox2);
			this.tabPageStatus.Controls.Add(this.button_status_close);
			this.tabPageStatus.Controls.Add(this.groupBox1);
			this.tabPageStatus.Controls.Add(this.pictureBox_status_back);
			componentResourceManager.ApplyResources(this.tabPageStatus, "tabPageStatus");
			this.tabPageStatus.Name = "tabPageStatus";
			this.tabPageStatus.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.textBox_memory, "textBox_memory");
			this.textBox_memory.Name = "textBox_memory";
			this.textBox_memory.ReadOnly = true;
			componentResourceManager.ApplyResources(this.label80, "label80");
			this.label80.Name = "label80";
			componentResourceManager.ApplyResources(this.textBox_comport, "textBox_comport");
			this.textBox_comport.Name = "textBox_comport";
			this.textBox_comport.ReadOnly = true;
			componentResourceManager.ApplyResources(this.label79, "label79");
			this.label79.Name = "label79";
			componentResourceManager.ApplyResources(this.textBox_selectsw, "textBox_selectsw");
			this.textBox_selectsw.Name = "textBox_selectsw";
			this.textBox_selectsw.ReadOnly = true;
			componentResourceManager.ApplyResources(this.textBox_feedsw, "textBox_feedsw");
			this.textBox_feedsw.Name = "textBox_feedsw";
			this.textBox_feedsw.ReadOnly = true;
			componentResourceManager.ApplyResources(this.label77, "label77");
			this.label77.Name = "label77";
			componentResourceManager.ApplyResources(this.label76, "label76");
			this.label76.Name = "label76";
			this.pictureBox_status_fore.BackColor = global::System.Drawing.Color.Transparent;
			componentResourceManager.ApplyResources(this.pictureBox_status_fore, "pictureBox_status_fore");
			this.pictureBox_status_fore.Name = "pictureBox_status_fore";
			this.pictureBox_status_fore.TabStop = false;
			this.groupBox2.Controls.Add(this.textBox_rom_version);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.textBox_driver_version);
			this.groupBox2.Controls.Add(this.label37);
			this.groupBox2.Controls.Add(this.textBox_port_name);
			this.groupBox2.Controls.Add(this.textBox_printer_name);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label2);
			componentResourceManager.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			this.textBox_rom_version.BackColor = global::System.Drawing.SystemColors.Window;
			componentResourceManager.ApplyResources(this.textBox_rom_version, "textBox_rom_version");
			this.textBox_rom_version.Name = "textBox_rom_version";
			this.textBox_rom_version.ReadOnly = true;
			this.textBox_rom_version.TabStop = false;
			componentResourceManager.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			this.textBox_driver_version.BackColor = global::System.Drawing.SystemColors.Window;
			componentResourceManager.ApplyResources(this.textBox_driver_version, "textBox_driver_version");
			this.textBox_driver_version.Name = "textBox_driver_version";
			this.textBox_driver_version.ReadOnly = true;
			this.textBox_driver_version.TabStop = false;
			componentResourceManager.ApplyResources(this.label37, "label37");
			this.label37.Name = "label37";
			this.textBox_port_name.BackColor = global::System.Drawing.SystemColors.Window;
			componentResourceManager.ApplyResources(this.textBox_port_name, "textBox_port_name");
			this.textBox_port_name.Name = "textBox_port_name";
			this.textBox_port_name.ReadOnly = true;
			this.textBox_port_name.TabStop = false;
			this.textBox_printer_name.BackColor = global::System.Drawing.SystemColors.Window;
			componentResourceManager.ApplyResources(this.textBox_printer_name, "textBox_printer_name");
			this.textBox_printer_name.Name = "textBox_printer_name";
			this.textBox_printer_name.ReadOnly = true;
			this.textBox_printer_name.TabStop = false;
			componentResourceManager.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			componentResourceManager.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			componentResourceManager.ApplyResources(this.button_status_close, "button_status_close");
			this.button_status_close.Name = "button_status_close";
			this.button_status_close.UseVisualStyleBackColor = true;
			this.button_status_close.Click += new global::System.EventHandler(this.button_Close_Click);
			this.groupBox1.Controls.Add(this.label_status);
			componentResourceManager.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			componentResourceManager.ApplyResources(this.label_status, "label_status");
			this.label_status.Name = "label_status";
			this.pictureBox_status_back.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			componentResourceManager.ApplyResources(this.pictureBox_status_back, "pictureBox_status_back");
			this.pictureBox_status_back.Name = "pictureBox_status_back";
			this.pictureBox_status_back.TabStop = false;
			this.tabPageSetting.Controls.Add(this.button_setting_close);
			this.tabPageSetting.Controls.Add(this.button_setting_apply);
			this.tabPageSetting.Controls.Add(this.groupBox6);
			componentResourceManager.ApplyResources(this.tabPageSetting, "tabPageSetting");
			this.tabPageSetting.Name = "tabPageSetting";
			this.tabPageSetting.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.button_setting_close, "button_setting_close");
			this.button_setting_close.Name = "button_setting_close";
			this.button_setting_close.UseVisualStyleBackColor = true;
			this.button_setting_close.Click += new global::System.EventHandler(this.button_Close_Click);
			componentResourceManager.ApplyResources(this.button_setting_apply, "button_setting_apply");
			this.button_setting_apply.Name = "button_setting_apply";
			this.button_setting_apply.UseVisualStyleBackColor = true;
			this.button_setting_apply.Click += new global::System.EventHandler(this.button_setting_apply_Click);
			this.groupBox6.Controls.Add(this.textBox_customwidth);
			this.groupBox6.Controls.Add(this.label62);
			this.groupBox6.Controls.Add(this.textBox_reduction);
			this.groupBox6.Controls.Add(this.comboBox_type);
			this.groupBox6.Controls.Add(this.label60);
			this.groupBox6.Controls.Add(this.comboBox_remove);
			this.groupBox6.Controls.Add(this.label59);
			this.groupBox6.Controls.Add(this.comboBox_log);
			this.groupBox6.Controls.Add(this.label58);
			this.groupBox6.Controls.Add(this.comboBox_saving);
			this.groupBox6.Controls.Add(this.label57);
			this.groupBox6.Controls.Add(this.comboBox_drawer);
			this.groupBox6.Controls.Add(this.label5);
			this.groupBox6.Controls.Add(this.label1);
			this.groupBox6.Controls.Add(this.comboBox_first);
			this.groupBox6.Controls.Add(this.label17);
			this.groupBox6.Controls.Add(this.comboBox_autores);
			this.groupBox6.Controls.Add(this.label16);
			this.groupBox6.Controls.Add(this.comboBox_journal);
			this.groupBox6.Controls.Add(this.label15);
			this.groupBox6.Controls.Add(this.comboBox_water);
			this.groupBox6.Controls.Add(this.label14);
			this.groupBox6.Controls.Add(this.comboBox_compress);
			this.groupBox6.Controls.Add(this.label13);
			this.groupBox6.Controls.Add(this.comboBox_reverse);
			this.groupBox6.Controls.Add(this.label12);
			this.groupBox6.Controls.Add(this.comboBox_paper);
			this.groupBox6.Controls.Add(this.label11);
			this.groupBox6.Controls.Add(this.comboBox_density);
			this.groupBox6.Controls.Add(this.label10);
			this.groupBox6.Controls.Add(this.comboBox_width);
			this.groupBox6.Controls.Add(this.label9);
			this.groupBox6.Controls.Add(this.comboBox_init);
			this.groupBox6.Controls.Add(this.label8);
			componentResourceManager.ApplyResources(this.groupBox6, "groupBox6");
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.TabStop = false;
			componentResourceManager.ApplyResources(this.textBox_customwidth, "textBox_customwidth");
			this.textBox_customwidth.Name = "textBox_customwidth";
			this.textBox_customwidth.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			componentResourceManager.ApplyResources(this.label62, "label62");
			this.label62.Name = "label62";
			componentResourceManager.ApplyResources(this.textBox_reduction, "textBox_reduction");
			this.textBox_reduction.Name = "textBox_reduction";
			this.textBox_reduction.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			this.comboBox_type.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_type.FormattingEnabled = true;
			this.comboBox_type.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_type.Items"),
				componentResourceManager.GetString("comboBox_type.Items1"),
				componentResourceManager.GetString("comboBox_type.Items2"),
				componentResourceManager.GetString("comboBox_type.Items3"),
				componentResourceManager.GetString("comboBox_type.Items4"),
				componentResourceManager.GetString("comboBox_type.Items5"),
				componentResourceManager.GetString("comboBox_type.Items6")
			});
			componentResourceManager.ApplyResources(this.comboBox_type, "comboBox_type");
			this.comboBox_type.Name = "comboBox_type";
			componentResourceManager.ApplyResources(this.label60, "label60");
			this.label60.Name = "label60";
			this.comboBox_remove.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_remove.FormattingEnabled = true;
			this.comboBox_remove.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_remove.Items"),
				componentResourceManager.GetString("comboBox_remove.Items1"),
				componentResourceManager.GetString("comboBox_remove.Items2"),
				componentResourceManager.GetString("comboBox_remove.Items3")
			});
			componentResourceManager.ApplyResources(this.comboBox_remove, "comboBox_remove");
			this.comboBox_remove.Name = "comboBox_remove";
			componentResourceManager.ApplyResources(this.label59, "label59");
			this.label59.Name = "label59";
			this.comboBox_log.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_log.FormattingEnabled = true;
			this.comboBox_log.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_log.Items"),
				componentResourceManager.GetString("comboBox_log.Items1")
			});
			componentResourceManager.ApplyResources(this.comboBox_log, "comboBox_log");
			this.comboBox_log.Name = "comboBox_log";
			componentResourceManager.ApplyResources(this.label58, "label58");
			this.label58.Name = "label58";
			this.comboBox_saving.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_saving.FormattingEnabled = true;
			this.comboBox_saving.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_saving.Items"),
				componentResourceManager.GetString("comboBox_saving.Items1")
			});
			componentResourceManager.ApplyResources(this.comboBox_saving, "comboBox_saving");
			this.comboBox_saving.Name = "comboBox_saving";
			componentResourceManager.ApplyResources(this.label57, "label57");
			this.label57.Name = "label57";
			this.comboBox_drawer.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_drawer.FormattingEnabled = true;
			this.comboBox_drawer.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_drawer.Items"),
				componentResourceManager.GetString("comboBox_drawer.Items1")
			});
			componentResourceManager.ApplyResources(this.comboBox_drawer, "comboBox_drawer");
			this.comboBox_drawer.Name = "comboBox_drawer";
			componentResourceManager.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			componentResourceManager.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.comboBox_first.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_first.FormattingEnabled = true;
			this.comboBox_first.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_first.Items"),
				componentResourceManager.GetString("comboBox_first.Items1"),
				componentResourceManager.GetString("comboBox_first.Items2"),
				componentResourceManager.GetString("comboBox_first.Items3"),
				componentResourceManager.GetString("comboBox_first.Items4"),
				componentResourceManager.GetString("comboBox_first.Items5"),
				componentResourceManager.GetString("comboBox_first.Items6"),
				componentResourceManager.GetString("comboBox_first.Items7"),
				componentResourceManager.GetString("comboBox_first.Items8")
			});
			componentResourceManager.ApplyResources(this.comboBox_first, "comboBox_first");
			this.comboBox_first.Name = "comboBox_first";
			componentResourceManager.ApplyResources(this.label17, "label17");
			this.label17.Name = "label17";
			this.comboBox_autores.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_autores.FormattingEnabled = true;
			this.comboBox_autores.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_autores.Items"),
				componentResourceManager.GetString("comboBox_autores.Items1")
			});
			componentResourceManager.ApplyResources(this.comboBox_autores, "comboBox_autores");
			this.comboBox_autores.Name = "comboBox_autores";
			componentResourceManager.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			this.comboBox_journal.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_journal.FormattingEnabled = true;
			this.comboBox_journal.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_journal.Items"),
				componentResourceManager.GetString("comboBox_journal.Items1")
			});
			componentResourceManager.ApplyResources(this.comboBox_journal, "comboBox_journal");
			this.comboBox_journal.Name = "comboBox_journal";
			componentResourceManager.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			this.comboBox_water.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_water.FormattingEnabled = true;
			this.comboBox_water.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_water.Items"),
				componentResourceManager.GetString("comboBox_water.Items1"),
				componentResourceManager.GetString("comboBox_water.Items2"),
				componentResourceManager.GetString("comboBox_water.Items3"),
				componentResourceManager.GetString("comboBox_water.Items4"),
				componentResourceManager.GetString("comboBox_water.Items5"),
				componentResourceManager.GetString("comboBox_water.Items6"),
				componentResourceManager.GetString("comboBox_water.Items7"),
				componentResourceManager.GetString("comboBox_water.Items8")
			});
			componentResourceManager.ApplyResources(this.comboBox_water, "comboBox_water");
			this.comboBox_water.Name = "comboBox_water";
			componentResourceManager.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			this.comboBox_compress.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_compress.FormattingEnabled = true;
			this.comboBox_compress.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_compress.Items"),
				componentResourceManager.GetString("comboBox_compress.Items1")
			});
			componentResourceManager.ApplyResources(this.comboBox_compress, "comboBox_compress");
			this.comboBox_compress.Name = "comboBox_compress";
			componentResourceManager.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			this.comboBox_reverse.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_reverse.FormattingEnabled = true;
			this.comboBox_reverse.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_reverse.Items"),
				componentResourceManager.GetString("comboBox_reverse.Items1"),
				componentResourceManager.GetString("comboBox_reverse.Items2")
			});
			componentResourceManager.ApplyResources(this.comboBox_reverse, "comboBox_reverse");
			this.comboBox_reverse.Name = "comboBox_reverse";
			componentResourceManager.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			this.comboBox_paper.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_paper.FormattingEnabled = true;
			this.comboBox_paper.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_paper.Items"),
				componentResourceManager.GetString("comboBox_paper.Items1")
			});
			componentResourceManager.ApplyResources(this.comboBox_paper, "comboBox_paper");
			this.comboBox_paper.Name = "comboBox_paper";
			componentResourceManager.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			this.comboBox_density.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_density.FormattingEnabled = true;
			this.comboBox_density.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_density.Items"),
				componentResourceManager.GetString("comboBox_density.Items1"),
				componentResourceManager.GetString("comboBox_density.Items2"),
				componentResourceManager.GetString("comboBox_density.Items3"),
				componentResourceManager.GetString("comboBox_density.Items4"),
				componentResourceManager.GetString("comboBox_density.Items5"),
				componentResourceManager.GetString("comboBox_density.Items6"),
				componentResourceManager.GetString("comboBox_density.Items7"),
				componentResourceManager.GetString("comboBox_density.Items8")
			});
			componentResourceManager.ApplyResources(this.comboBox_density, "comboBox_density");
			this.comboBox_density.Name = "comboBox_density";
			componentResourceManager.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			this.comboBox_width.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_width.FormattingEnabled = true;
			this.comboBox_width.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_width.Items"),
				componentResourceManager.GetString("comboBox_width.Items1"),
				componentResourceManager.GetString("comboBox_width.Items2"),
				componentResourceManager.GetString("comboBox_width.Items3"),
				componentResourceManager.GetString("comboBox_width.Items4"),
				componentResourceManager.GetString("comboBox_width.Items5"),
				componentResourceManager.GetString("comboBox_width.Items6")
			});
			componentResourceManager.ApplyResources(this.comboBox_width, "comboBox_width");
			this.comboBox_width.Name = "comboBox_width";
			componentResourceManager.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			this.comboBox_init.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_init.FormattingEnabled = true;
			this.comboBox_init.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_init.Items"),
				componentResourceManager.GetString("comboBox_init.Items1"),
				componentResourceManager.GetString("comboBox_init.Items2")
			});
			componentResourceManager.ApplyResources(this.comboBox_init, "comboBox_init");
			this.comboBox_init.Name = "comboBox_init";
			componentResourceManager.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			this.tabPageSetting2.Controls.Add(this.groupBox3);
			this.tabPageSetting2.Controls.Add(this.groupBox20);
			this.tabPageSetting2.Controls.Add(this.button_setting2_close);
			this.tabPageSetting2.Controls.Add(this.button_setting2_apply);
			this.tabPageSetting2.Controls.Add(this.groupBox8);
			this.tabPageSetting2.Controls.Add(this.groupBox7);
			componentResourceManager.ApplyResources(this.tabPageSetting2, "tabPageSetting2");
			this.tabPageSetting2.Name = "tabPageSetting2";
			this.tabPageSetting2.UseVisualStyleBackColor = true;
			this.groupBox3.Controls.Add(this.button_setting2_clear);
			this.groupBox3.Controls.Add(this.button_setting2_image_referring);
			this.groupBox3.Controls.Add(this.textBox_setting2_file);
			this.groupBox3.Controls.Add(this.label61);
			componentResourceManager.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			componentResourceManager.ApplyResources(this.button_setting2_clear, "button_setting2_clear");
			this.button_setting2_clear.Name = "button_setting2_clear";
			this.button_setting2_clear.UseVisualStyleBackColor = true;
			this.button_setting2_clear.Click += new global::System.EventHandler(this.button_setting2_clear_Click);
			componentResourceManager.ApplyResources(this.button_setting2_image_referring, "button_setting2_image_referring");
			this.button_setting2_image_referring.Name = "button_setting2_image_referring";
			this.button_setting2_image_referring.UseVisualStyleBackColor = true;
			this.button_setting2_image_referring.Click += new global::System.EventHandler(this.button_setting2_image_referring_Click);
			this.textBox_setting2_file.BackColor = global::System.Drawing.SystemColors.Window;
			componentResourceManager.ApplyResources(this.textBox_setting2_file, "textBox_setting2_file");
			this.textBox_setting2_file.Name = "textBox_setting2_file";
			this.textBox_setting2_file.ReadOnly = true;
			this.textBox_setting2_file.TabStop = false;
			componentResourceManager.ApplyResources(this.label61, "label61");
			this.label61.Name = "label61";
			this.groupBox20.Controls.Add(this.comboBox_threshold);
			this.groupBox20.Controls.Add(this.label56);
			this.groupBox20.Controls.Add(this.comboBox_halftone);
			this.groupBox20.Controls.Add(this.label55);
			componentResourceManager.ApplyResources(this.groupBox20, "groupBox20");
			this.groupBox20.Name = "groupBox20";
			this.groupBox20.TabStop = false;
			this.comboBox_threshold.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_threshold.FormattingEnabled = true;
			this.comboBox_threshold.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_threshold.Items"),
				componentResourceManager.GetString("comboBox_threshold.Items1"),
				componentResourceManager.GetString("comboBox_threshold.Items2"),
				componentResourceManager.GetString("comboBox_threshold.Items3"),
				componentResourceManager.GetString("comboBox_threshold.Items4"),
				componentResourceManager.GetString("comboBox_threshold.Items5"),
				componentResourceManager.GetString("comboBox_threshold.Items6"),
				componentResourceManager.GetString("comboBox_threshold.Items7"),
				componentResourceManager.GetString("comboBox_threshold.Items8"),
				componentResourceManager.GetString("comboBox_threshold.Items9"),
				componentResourceManager.GetString("comboBox_threshold.Items10"),
				componentResourceManager.GetString("comboBox_threshold.Items11"),
				componentResourceManager.GetString("comboBox_threshold.Items12"),
				componentResourceManager.GetString("comboBox_threshold.Items13"),
				componentResourceManager.GetString("comboBox_threshold.Items14"),
				componentResourceManager.GetString("comboBox_threshold.Items15"),
				componentResourceManager.GetString("comboBox_threshold.Items16")
			});
			componentResourceManager.ApplyResources(this.comboBox_threshold, "comboBox_threshold");
			this.comboBox_threshold.Name = "comboBox_threshold";
			componentResourceManager.ApplyResources(this.label56, "label56");
			this.label56.Name = "label56";
			this.comboBox_halftone.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_halftone.FormattingEnabled = true;
			this.comboBox_halftone.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_halftone.Items"),
				componentResourceManager.GetString("comboBox_halftone.Items1"),
				componentResourceManager.GetString("comboBox_halftone.Items2")
			});
			componentResourceManager.ApplyResources(this.comboBox_halftone, "comboBox_halftone");
			this.comboBox_halftone.Name = "comboBox_halftone";
			componentResourceManager.ApplyResources(this.label55, "label55");
			this.label55.Name = "label55";
			componentResourceManager.ApplyResources(this.button_setting2_close, "button_setting2_close");
			this.button_setting2_close.Name = "button_setting2_close";
			this.button_setting2_close.UseVisualStyleBackColor = true;
			this.button_setting2_close.Click += new global::System.EventHandler(this.button_Close_Click);
			componentResourceManager.ApplyResources(this.button_setting2_apply, "button_setting2_apply");
			this.button_setting2_apply.Name = "button_setting2_apply";
			this.button_setting2_apply.UseVisualStyleBackColor = true;
			this.button_setting2_apply.Click += new global::System.EventHandler(this.button_setting_apply_Click);
			this.groupBox8.Controls.Add(this.button_factory);
			componentResourceManager.ApplyResources(this.groupBox8, "groupBox8");
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.TabStop = false;
			componentResourceManager.ApplyResources(this.button_factory, "button_factory");
			this.button_factory.Name = "button_factory";
			this.button_factory.UseVisualStyleBackColor = true;
			this.button_factory.Click += new global::System.EventHandler(this.button_factory_Click);
			this.groupBox7.Controls.Add(this.button_retract);
			this.groupBox7.Controls.Add(this.comboBox_mode);
			this.groupBox7.Controls.Add(this.label19);
			this.groupBox7.Controls.Add(this.textBox_timeout);
			this.groupBox7.Controls.Add(this.label18);
			componentResourceManager.ApplyResources(this.groupBox7, "groupBox7");
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.TabStop = false;
			componentResourceManager.ApplyResources(this.button_retract, "button_retract");
			this.button_retract.Name = "button_retract";
			this.button_retract.UseVisualStyleBackColor = true;
			this.button_retract.Click += new global::System.EventHandler(this.button_retract_Click);
			this.comboBox_mode.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_mode.FormattingEnabled = true;
			this.comboBox_mode.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_mode.Items"),
				componentResourceManager.GetString("comboBox_mode.Items1"),
				componentResourceManager.GetString("comboBox_mode.Items2"),
				componentResourceManager.GetString("comboBox_mode.Items3"),
				componentResourceManager.GetString("comboBox_mode.Items4")
			});
			componentResourceManager.ApplyResources(this.comboBox_mode, "comboBox_mode");
			this.comboBox_mode.Name = "comboBox_mode";
			componentResourceManager.ApplyResources(this.label19, "label19");
			this.label19.Name = "label19";
			componentResourceManager.ApplyResources(this.textBox_timeout, "textBox_timeout");
			this.textBox_timeout.Name = "textBox_timeout";
			this.textBox_timeout.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			componentResourceManager.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			this.tabPageNetwork.Controls.Add(this.button_network_close);
			this.tabPageNetwork.Controls.Add(this.groupBox19);
			this.tabPageNetwork.Controls.Add(this.groupBox17);
			componentResourceManager.ApplyResources(this.tabPageNetwork, "tabPageNetwork");
			this.tabPageNetwork.Name = "tabPageNetwork";
			this.tabPageNetwork.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.button_network_close, "button_network_close");
			this.button_network_close.Name = "button_network_close";
			this.button_network_close.UseVisualStyleBackColor = true;
			this.button_network_close.Click += new global::System.EventHandler(this.button_network_close_Click);
			this.groupBox19.Controls.Add(this.textBox_mail_pass);
			this.groupBox19.Controls.Add(this.label64);
			this.groupBox19.Controls.Add(this.textBox_mail_id);
			this.groupBox19.Controls.Add(this.label63);
			this.groupBox19.Controls.Add(this.groupBox22);
			this.groupBox19.Controls.Add(this.button_mail_apply);
			this.groupBox19.Controls.Add(this.textBox_mail_to);
			this.groupBox19.Controls.Add(this.label46);
			this.groupBox19.Controls.Add(this.textBox_mail_from);
			this.groupBox19.Controls.Add(this.label45);
			this.groupBox19.Controls.Add(this.textBox_mail_port);
			this.groupBox19.Controls.Add(this.textBox_mail_smtp);
			this.groupBox19.Controls.Add(this.label44);
			this.groupBox19.Controls.Add(this.label36);
			componentResourceManager.ApplyResources(this.groupBox19, "groupBox19");
			this.groupBox19.Name = "groupBox19";
			this.groupBox19.TabStop = false;
			componentResourceManager.ApplyResources(this.textBox_mail_pass, "textBox_mail_pass");
			this.textBox_mail_pass.Name = "textBox_mail_pass";
			componentResourceManager.ApplyResources(this.label64, "label64");
			this.label64.Name = "label64";
			componentResourceManager.ApplyResources(this.textBox_mail_id, "textBox_mail_id");
			this.textBox_mail_id.Name = "textBox_mail_id";
			componentResourceManager.ApplyResources(this.label63, "label63");
			this.label63.Name = "label63";
			this.groupBox22.Controls.Add(this.checkBox_normal);
			this.groupBox22.Controls.Add(this.checkBox_online);
			this.groupBox22.Controls.Add(this.checkBox_offline);
			this.groupBox22.Controls.Add(this.checkBox_output_bin_full);
			this.groupBox22.Controls.Add(this.checkBox_user_intervention);
			this.groupBox22.Controls.Add(this.checkBox_paper_problem);
			this.groupBox22.Controls.Add(this.checkBox_paper_jam);
			this.groupBox22.Controls.Add(this.checkBox_cover_open);
			this.groupBox22.Controls.Add(this.checkBox_paper_out);
			componentResourceManager.ApplyResources(this.groupBox22, "groupBox22");
			this.groupBox22.Name = "groupBox22";
			this.groupBox22.TabStop = false;
			componentResourceManager.ApplyResources(this.checkBox_normal, "checkBox_normal");
			this.checkBox_normal.Name = "checkBox_normal";
			this.checkBox_normal.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.checkBox_online, "checkBox_online");
			this.checkBox_online.Name = "checkBox_online";
			this.checkBox_online.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.checkBox_offline, "checkBox_offline");
			this.checkBox_offline.Name = "checkBox_offline";
			this.checkBox_offline.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.checkBox_output_bin_full, "checkBox_output_bin_full");
			this.checkBox_output_bin_full.Name = "checkBox_output_bin_full";
			this.checkBox_output_bin_full.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.checkBox_user_intervention, "checkBox_user_intervention");
			this.checkBox_user_intervention.Name = "checkBox_user_intervention";
			this.checkBox_user_intervention.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.checkBox_paper_problem, "checkBox_paper_problem");
			this.checkBox_paper_problem.Name = "checkBox_paper_problem";
			this.checkBox_paper_problem.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.checkBox_paper_jam, "checkBox_paper_jam");
			this.checkBox_paper_jam.Name = "checkBox_paper_jam";
			this.checkBox_paper_jam.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.checkBox_cover_open, "checkBox_cover_open");
			this.checkBox_cover_open.Name = "checkBox_cover_open";
			this.checkBox_cover_open.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.checkBox_paper_out, "checkBox_paper_out");
			this.checkBox_paper_out.Name = "checkBox_paper_out";
			this.checkBox_paper_out.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.button_mail_apply, "button_mail_apply");
			this.button_mail_apply.Name = "button_mail_apply";
			this.button_mail_apply.UseVisualStyleBackColor = true;
			this.button_mail_apply.Click += new global::System.EventHandler(this.button_mail_apply_Click);
			componentResourceManager.ApplyResources(this.textBox_mail_to, "textBox_mail_to");
			this.textBox_mail_to.Name = "textBox_mail_to";
			componentResourceManager.ApplyResources(this.label46, "label46");
			this.label46.Name = "label46";
			componentResourceManager.ApplyResources(this.textBox_mail_from, "textBox_mail_from");
			this.textBox_mail_from.Name = "textBox_mail_from";
			componentResourceManager.ApplyResources(this.label45, "label45");
			this.label45.Name = "label45";
			componentResourceManager.ApplyResources(this.textBox_mail_port, "textBox_mail_port");
			this.textBox_mail_port.Name = "textBox_mail_port";
			this.textBox_mail_port.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			componentResourceManager.ApplyResources(this.textBox_mail_smtp, "textBox_mail_smtp");
			this.textBox_mail_smtp.Name = "textBox_mail_smtp";
			componentResourceManager.ApplyResources(this.label44, "label44");
			this.label44.Name = "label44";
			componentResourceManager.ApplyResources(this.label36, "label36");
			this.label36.Name = "label36";
			this.groupBox17.Controls.Add(this.textBox_remote_timeout);
			this.groupBox17.Controls.Add(this.label49);
			this.groupBox17.Controls.Add(this.button_remote_apply);
			this.groupBox17.Controls.Add(this.textBox_remote_command);
			this.groupBox17.Controls.Add(this.label40);
			componentResourceManager.ApplyResources(this.groupBox17, "groupBox17");
			this.groupBox17.Name = "groupBox17";
			this.groupBox17.TabStop = false;
			componentResourceManager.ApplyResources(this.textBox_remote_timeout, "textBox_remote_timeout");
			this.textBox_remote_timeout.Name = "textBox_remote_timeout";
			this.textBox_remote_timeout.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress_alphanum);
			componentResourceManager.ApplyResources(this.label49, "label49");
			this.label49.Name = "label49";
			componentResourceManager.ApplyResources(this.button_remote_apply, "button_remote_apply");
			this.button_remote_apply.Name = "button_remote_apply";
			this.button_remote_apply.UseVisualStyleBackColor = true;
			this.button_remote_apply.Click += new global::System.EventHandler(this.button_remote_apply_Click);
			componentResourceManager.ApplyResources(this.textBox_remote_command, "textBox_remote_command");
			this.textBox_remote_command.Name = "textBox_remote_command";
			this.textBox_remote_command.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			componentResourceManager.ApplyResources(this.label40, "label40");
			this.label40.Name = "label40";
			this.tabPageMacro.Controls.Add(this.button_macro_close);
			this.tabPageMacro.Controls.Add(this.button_macro_apply);
			this.tabPageMacro.Controls.Add(this.groupBox10);
			this.tabPageMacro.Controls.Add(this.groupBox9);
			componentResourceManager.ApplyResources(this.tabPageMacro, "tabPageMacro");
			this.tabPageMacro.Name = "tabPageMacro";
			this.tabPageMacro.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.button_macro_close, "button_macro_close");
			this.button_macro_close.Name = "button_macro_close";
			this.button_macro_close.UseVisualStyleBackColor = true;
			this.button_macro_close.Click += new global::System.EventHandler(this.button_Close_Click);
			componentResourceManager.ApplyResources(this.button_macro_apply, "button_macro_apply");
			this.button_macro_apply.Name = "button_macro_apply";
			this.button_macro_apply.UseVisualStyleBackColor = true;
			this.button_macro_apply.Click += new global::System.EventHandler(this.button_macro_apply_Click);
			this.groupBox10.Controls.Add(this.button_macro_down);
			this.groupBox10.Controls.Add(this.button_macro_up);
			this.groupBox10.Controls.Add(this.button_macro_del);
			this.groupBox10.Controls.Add(this.button_macro_chg);
			this.groupBox10.Controls.Add(this.button_macro_add);
			this.groupBox10.Controls.Add(this.textBox_macro_param);
			this.groupBox10.Controls.Add(this.MacroRight);
			this.groupBox10.Controls.Add(this.MacroLeft);
			this.groupBox10.Controls.Add(this.label22);
			this.groupBox10.Controls.Add(this.label21);
			this.groupBox10.Controls.Add(this.label20);
			componentResourceManager.ApplyResources(this.groupBox10, "groupBox10");
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.TabStop = false;
			componentResourceManager.ApplyResources(this.button_macro_down, "button_macro_down");
			this.button_macro_down.Name = "button_macro_down";
			this.button_macro_down.UseVisualStyleBackColor = true;
			this.button_macro_down.Click += new global::System.EventHandler(this.button_macro_down_Click);
			componentResourceManager.ApplyResources(this.button_macro_up, "button_macro_up");
			this.button_macro_up.Name = "button_macro_up";
			this.button_macro_up.UseVisualStyleBackColor = true;
			this.button_macro_up.Click += new global::System.EventHandler(this.button_macro_up_Click);
			componentResourceManager.ApplyResources(this.button_macro_del, "button_macro_del");
			this.button_macro_del.Name = "button_macro_del";
			this.button_macro_del.UseVisualStyleBackColor = true;
			this.button_macro_del.Click += new global::System.EventHandler(this.button_macro_del_Click);
			componentResourceManager.ApplyResources(this.button_macro_chg, "button_macro_chg");
			this.button_macro_chg.Name = "button_macro_chg";
			this.button_macro_chg.UseVisualStyleBackColor = true;
			this.button_macro_chg.Click += new global::System.EventHandler(this.button_macro_chg_Click);
			componentResourceManager.ApplyResources(this.button_macro_add, "button_macro_add");
			this.button_macro_add.Name = "button_macro_add";
			this.button_macro_add.UseVisualStyleBackColor = true;
			this.button_macro_add.Click += new global::System.EventHandler(this.button_macro_add_Click);
			componentResourceManager.ApplyResources(this.textBox_macro_param, "textBox_macro_param");
			this.textBox_macro_param.Name = "textBox_macro_param";
			this.textBox_macro_param.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			this.MacroRight.FormattingEnabled = true;
			componentResourceManager.ApplyResources(this.MacroRight, "MacroRight");
			this.MacroRight.Name = "MacroRight";
			this.MacroRight.SelectedIndexChanged += new global::System.EventHandler(this.MacroRight_SelectedIndexChanged);
			this.MacroLeft.FormattingEnabled = true;
			componentResourceManager.ApplyResources(this.MacroLeft, "MacroLeft");
			this.MacroLeft.Name = "MacroLeft";
			this.MacroLeft.SelectedIndexChanged += new global::System.EventHandler(this.MacroLeft_SelectedIndexChanged);
			componentResourceManager.ApplyResources(this.label22, "label22");
			this.label22.Name = "label22";
			componentResourceManager.ApplyResources(this.label21, "label21");
			this.label21.Name = "label21";
			componentResourceManager.ApplyResources(this.label20, "label20");
			this.label20.Name = "label20";
			this.groupBox9.Controls.Add(this.radioButton_JobEnd);
			this.groupBox9.Controls.Add(this.radioButton_JobStart);
			this.groupBox9.Controls.Add(this.radioButton_DocEnd);
			this.groupBox9.Controls.Add(this.radioButton_DocStart);
			componentResourceManager.ApplyResources(this.groupBox9, "groupBox9");
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.TabStop = false;
			componentResourceManager.ApplyResources(this.radioButton_JobEnd, "radioButton_JobEnd");
			this.radioButton_JobEnd.Name = "radioButton_JobEnd";
			this.radioButton_JobEnd.UseVisualStyleBackColor = true;
			this.radioButton_JobEnd.CheckedChanged += new global::System.EventHandler(this.radioButton_JobEnd_CheckedChanged);
			componentResourceManager.ApplyResources(this.radioButton_JobStart, "radioButton_JobStart");
			this.radioButton_JobStart.Name = "radioButton_JobStart";
			this.radioButton_JobStart.UseVisualStyleBackColor = true;
			this.radioButton_JobStart.CheckedChanged += new global::System.EventHandler(this.radioButton_JobStart_CheckedChanged);
			componentResourceManager.ApplyResources(this.radioButton_DocEnd, "radioButton_DocEnd");
			this.radioButton_DocEnd.Name = "radioButton_DocEnd";
			this.radioButton_DocEnd.UseVisualStyleBackColor = true;
			this.radioButton_DocEnd.CheckedChanged += new global::System.EventHandler(this.radioButton_DocEnd_CheckedChanged);
			componentResourceManager.ApplyResources(this.radioButton_DocStart, "radioButton_DocStart");
			this.radioButton_DocStart.Checked = true;
			this.radioButton_DocStart.Name = "radioButton_DocStart";
			this.radioButton_DocStart.TabStop = true;
			this.radioButton_DocStart.UseVisualStyleBackColor = true;
			this.radioButton_DocStart.CheckedChanged += new global::System.EventHandler(this.radioButton_DocStart_CheckedChanged);
			this.tabPageLabel.Controls.Add(this.button_label_close);
			this.tabPageLabel.Controls.Add(this.button_label_apply);
			this.tabPageLabel.Controls.Add(this.groupBox11);
			componentResourceManager.ApplyResources(this.tabPageLabel, "tabPageLabel");
			this.tabPageLabel.Name = "tabPageLabel";
			this.tabPageLabel.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.button_label_close, "button_label_close");
			this.button_label_close.Name = "button_label_close";
			this.button_label_close.UseVisualStyleBackColor = true;
			this.button_label_close.Click += new global::System.EventHandler(this.button_Close_Click);
			componentResourceManager.ApplyResources(this.button_label_apply, "button_label_apply");
			this.button_label_apply.Name = "button_label_apply";
			this.button_label_apply.UseVisualStyleBackColor = true;
			this.button_label_apply.Click += new global::System.EventHandler(this.button_label_apply_Click);
			this.groupBox11.Controls.Add(this.button_setting_write);
			this.groupBox11.Controls.Add(this.button_setting_read);
			this.groupBox11.Controls.Add(this.textBox_n4);
			this.groupBox11.Controls.Add(this.label26);
			this.groupBox11.Controls.Add(this.textBox_n3);
			this.groupBox11.Controls.Add(this.label25);
			this.groupBox11.Controls.Add(this.textBox_n2);
			this.groupBox11.Controls.Add(this.label24);
			this.groupBox11.Controls.Add(this.textBox_n1);
			this.groupBox11.Controls.Add(this.label23);
			this.groupBox11.Controls.Add(this.pictureBox_label);
			componentResourceManager.ApplyResources(this.groupBox11, "groupBox11");
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.TabStop = false;
			componentResourceManager.ApplyResources(this.button_setting_write, "button_setting_write");
			this.button_setting_write.Name = "button_setting_write";
			this.button_setting_write.UseVisualStyleBackColor = true;
			this.button_setting_write.Click += new global::System.EventHandler(this.button_setting_write_Click);
			componentResourceManager.ApplyResources(this.button_setting_read, "button_setting_read");
			this.button_setting_read.Name = "button_setting_read";
			this.button_setting_read.UseVisualStyleBackColor = true;
			this.button_setting_read.Click += new global::System.EventHandler(this.button_setting_read_Click);
			componentResourceManager.ApplyResources(this.textBox_n4, "textBox_n4");
			this.textBox_n4.Name = "textBox_n4";
			this.textBox_n4.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			componentResourceManager.ApplyResources(this.label26, "label26");
			this.label26.Name = "label26";
			componentResourceManager.ApplyResources(this.textBox_n3, "textBox_n3");
			this.textBox_n3.Name = "textBox_n3";
			this.textBox_n3.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			componentResourceManager.ApplyResources(this.label25, "label25");
			this.label25.Name = "label25";
			componentResourceManager.ApplyResources(this.textBox_n2, "textBox_n2");
			this.textBox_n2.Name = "textBox_n2";
			this.textBox_n2.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			componentResourceManager.ApplyResources(this.label24, "label24");
			this.label24.Name = "label24";
			componentResourceManager.ApplyResources(this.textBox_n1, "textBox_n1");
			this.textBox_n1.Name = "textBox_n1";
			this.textBox_n1.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			componentResourceManager.ApplyResources(this.label23, "label23");
			this.label23.Name = "label23";
			this.pictureBox_label.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox_label.Image = global::UtilityMenu.Properties.Resources.label;
			componentResourceManager.ApplyResources(this.pictureBox_label, "pictureBox_label");
			this.pictureBox_label.Name = "pictureBox_label";
			this.pictureBox_label.TabStop = false;
			this.tabPageImage.Controls.Add(this.button_image_close);
			this.tabPageImage.Controls.Add(this.groupBox12);
			componentResourceManager.ApplyResources(this.tabPageImage, "tabPageImage");
			this.tabPageImage.Name = "tabPageImage";
			this.tabPageImage.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.button_image_close, "button_image_close");
			this.button_image_close.Name = "button_image_close";
			this.button_image_close.UseVisualStyleBackColor = true;
			this.button_image_close.Click += new global::System.EventHandler(this.button_Close_Click);
			this.groupBox12.Controls.Add(this.comboBox_output_type);
			this.groupBox12.Controls.Add(this.label81);
			this.groupBox12.Controls.Add(this.comboBox_convert_pattern);
			this.groupBox12.Controls.Add(this.label65);
			this.groupBox12.Controls.Add(this.button_image_update);
			this.groupBox12.Controls.Add(this.button_image_del);
			this.groupBox12.Controls.Add(this.label34);
			this.groupBox12.Controls.Add(this.label33);
			this.groupBox12.Controls.Add(this.label32);
			this.groupBox12.Controls.Add(this.label31);
			this.groupBox12.Controls.Add(this.button_image_referring);
			this.groupBox12.Controls.Add(this.label30);
			this.groupBox12.Controls.Add(this.textBox_image_name);
			this.groupBox12.Controls.Add(this.label35);
			this.groupBox12.Controls.Add(this.label29);
			this.groupBox12.Controls.Add(this.label28);
			this.groupBox12.Controls.Add(this.label27);
			this.groupBox12.Controls.Add(this.pictureBox_image8);
			this.groupBox12.Controls.Add(this.pictureBox_image7);
			this.groupBox12.Controls.Add(this.pictureBox_image6);
			this.groupBox12.Controls.Add(this.pictureBox_image5);
			this.groupBox12.Controls.Add(this.pictureBox_image4);
			this.groupBox12.Controls.Add(this.pictureBox_image3);
			this.groupBox12.Controls.Add(this.pictureBox_image2);
			this.groupBox12.Controls.Add(this.pictureBox_image1);
			componentResourceManager.ApplyResources(this.groupBox12, "groupBox12");
			this.groupBox12.Name = "groupBox12";
			this.groupBox12.TabStop = false;
			this.comboBox_output_type.FormattingEnabled = true;
			this.comboBox_output_type.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_output_type.Items"),
				componentResourceManager.GetString("comboBox_output_type.Items1")
			});
			componentResourceManager.ApplyResources(this.comboBox_output_type, "comboBox_output_type");
			this.comboBox_output_type.Name = "comboBox_output_type";
			componentResourceManager.ApplyResources(this.label81, "label81");
			this.label81.Name = "label81";
			this.comboBox_convert_pattern.FormattingEnabled = true;
			this.comboBox_convert_pattern.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_convert_pattern.Items"),
				componentResourceManager.GetString("comboBox_convert_pattern.Items1"),
				componentResourceManager.GetString("comboBox_convert_pattern.Items2")
			});
			componentResourceManager.ApplyResources(this.comboBox_convert_pattern, "comboBox_convert_pattern");
			this.comboBox_convert_pattern.Name = "comboBox_convert_pattern";
			componentResourceManager.ApplyResources(this.label65, "label65");
			this.label65.Name = "label65";
			componentResourceManager.ApplyResources(this.button_image_update, "button_image_update");
			this.button_image_update.Name = "button_image_update";
			this.button_image_update.UseVisualStyleBackColor = true;
			this.button_image_update.Click += new global::System.EventHandler(this.button_image_update_Click);
			componentResourceManager.ApplyResources(this.button_image_del, "button_image_del");
			this.button_image_del.Name = "button_image_del";
			this.button_image_del.UseVisualStyleBackColor = true;
			this.button_image_del.Click += new global::System.EventHandler(this.button_image_del_Click);
			componentResourceManager.ApplyResources(this.label34, "label34");
			this.label34.Name = "label34";
			componentResourceManager.ApplyResources(this.label33, "label33");
			this.label33.Name = "label33";
			componentResourceManager.ApplyResources(this.label32, "label32");
			this.label32.Name = "label32";
			componentResourceManager.ApplyResources(this.label31, "label31");
			this.label31.Name = "label31";
			componentResourceManager.ApplyResources(this.button_image_referring, "button_image_referring");
			this.button_image_referring.Name = "button_image_referring";
			this.button_image_referring.UseVisualStyleBackColor = true;
			this.button_image_referring.Click += new global::System.EventHandler(this.button_image_referring_Click);
			componentResourceManager.ApplyResources(this.label30, "label30");
			this.label30.Name = "label30";
			this.textBox_image_name.BackColor = global::System.Drawing.SystemColors.Window;
			componentResourceManager.ApplyResources(this.textBox_image_name, "textBox_image_name");
			this.textBox_image_name.Name = "textBox_image_name";
			this.textBox_image_name.ReadOnly = true;
			this.textBox_image_name.TabStop = false;
			componentResourceManager.ApplyResources(this.label35, "label35");
			this.label35.Name = "label35";
			componentResourceManager.ApplyResources(this.label29, "label29");
			this.label29.Name = "label29";
			componentResourceManager.ApplyResources(this.label28, "label28");
			this.label28.Name = "label28";
			componentResourceManager.ApplyResources(this.label27, "label27");
			this.label27.Name = "label27";
			this.pictureBox_image8.BackColor = global::System.Drawing.Color.White;
			componentResourceManager.ApplyResources(this.pictureBox_image8, "pictureBox_image8");
			this.pictureBox_image8.Name = "pictureBox_image8";
			this.pictureBox_image8.TabStop = false;
			this.pictureBox_image8.Click += new global::System.EventHandler(this.pictureBox_image8_Click);
			this.pictureBox_image7.BackColor = global::System.Drawing.Color.White;
			componentResourceManager.ApplyResources(this.pictureBox_image7, "pictureBox_image7");
			this.pictureBox_image7.Name = "pictureBox_image7";
			this.pictureBox_image7.TabStop = false;
			this.pictureBox_image7.Click += new global::System.EventHandler(this.pictureBox_image7_Click);
			this.pictureBox_image6.BackColor = global::System.Drawing.Color.White;
			componentResourceManager.ApplyResources(this.pictureBox_image6, "pictureBox_image6");
			this.pictureBox_image6.Name = "pictureBox_image6";
			this.pictureBox_image6.TabStop = false;
			this.pictureBox_image6.Click += new global::System.EventHandler(this.pictureBox_image6_Click);
			this.pictureBox_image5.BackColor = global::System.Drawing.Color.White;
			componentResourceManager.ApplyResources(this.pictureBox_image5, "pictureBox_image5");
			this.pictureBox_image5.Name = "pictureBox_image5";
			this.pictureBox_image5.TabStop = false;
			this.pictureBox_image5.Click += new global::System.EventHandler(this.pictureBox_image5_Click);
			this.pictureBox_image4.BackColor = global::System.Drawing.Color.White;
			componentResourceManager.ApplyResources(this.pictureBox_image4, "pictureBox_image4");
			this.pictureBox_image4.Name = "pictureBox_image4";
			this.pictureBox_image4.TabStop = false;
			this.pictureBox_image4.Click += new global::System.EventHandler(this.pictureBox_image4_Click);
			this.pictureBox_image3.BackColor = global::System.Drawing.Color.White;
			componentResourceManager.ApplyResources(this.pictureBox_image3, "pictureBox_image3");
			this.pictureBox_image3.Name = "pictureBox_image3";
			this.pictureBox_image3.TabStop = false;
			this.pictureBox_image3.Click += new global::System.EventHandler(this.pictureBox_image3_Click);
			this.pictureBox_image2.BackColor = global::System.Drawing.Color.White;
			componentResourceManager.ApplyResources(this.pictureBox_image2, "pictureBox_image2");
			this.pictureBox_image2.Name = "pictureBox_image2";
			this.pictureBox_image2.TabStop = false;
			this.pictureBox_image2.Click += new global::System.EventHandler(this.pictureBox_image2_Click);
			this.pictureBox_image1.BackColor = global::System.Drawing.Color.White;
			this.pictureBox_image1.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			componentResourceManager.ApplyResources(this.pictureBox_image1, "pictureBox_image1");
			this.pictureBox_image1.Name = "pictureBox_image1";
			this.pictureBox_image1.TabStop = false;
			this.pictureBox_image1.Click += new global::System.EventHandler(this.pictureBox_image1_Click);
			this.tabPageExchange.Controls.Add(this.button_exchange_close);
			this.tabPageExchange.Controls.Add(this.groupBox28);
			componentResourceManager.ApplyResources(this.tabPageExchange, "tabPageExchange");
			this.tabPageExchange.Name = "tabPageExchange";
			this.tabPageExchange.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.button_exchange_close, "button_exchange_close");
			this.button_exchange_close.Name = "button_exchange_close";
			this.button_exchange_close.UseVisualStyleBackColor = true;
			this.button_exchange_close.Click += new global::System.EventHandler(this.button_Close_Click);
			this.groupBox28.Controls.Add(this.comboBox_exchange_cut);
			this.groupBox28.Controls.Add(this.label74);
			this.groupBox28.Controls.Add(this.textBox_exchange_count);
			this.groupBox28.Controls.Add(this.label73);
			this.groupBox28.Controls.Add(this.textBox_exchange_url);
			this.groupBox28.Controls.Add(this.label72);
			this.groupBox28.Controls.Add(this.textBox_exchange_message);
			this.groupBox28.Controls.Add(this.label71);
			this.groupBox28.Controls.Add(this.comboBox_exchange_enable);
			this.groupBox28.Controls.Add(this.label70);
			this.groupBox28.Controls.Add(this.button_exchange_write);
			this.groupBox28.Controls.Add(this.label69);
			this.groupBox28.Controls.Add(this.textBox_exchange_distance);
			this.groupBox28.Controls.Add(this.label68);
			componentResourceManager.ApplyResources(this.groupBox28, "groupBox28");
			this.groupBox28.Name = "groupBox28";
			this.groupBox28.TabStop = false;
			this.comboBox_exchange_cut.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_exchange_cut.FormattingEnabled = true;
			this.comboBox_exchange_cut.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_exchange_cut.Items"),
				componentResourceManager.GetString("comboBox_exchange_cut.Items1"),
				componentResourceManager.GetString("comboBox_exchange_cut.Items2")
			});
			componentResourceManager.ApplyResources(this.comboBox_exchange_cut, "comboBox_exchange_cut");
			this.comboBox_exchange_cut.Name = "comboBox_exchange_cut";
			componentResourceManager.ApplyResources(this.label74, "label74");
			this.label74.Name = "label74";
			componentResourceManager.ApplyResources(this.textBox_exchange_count, "textBox_exchange_count");
			this.textBox_exchange_count.Name = "textBox_exchange_count";
			componentResourceManager.ApplyResources(this.label73, "label73");
			this.label73.Name = "label73";
			componentResourceManager.ApplyResources(this.textBox_exchange_url, "textBox_exchange_url");
			this.textBox_exchange_url.Name = "textBox_exchange_url";
			componentResourceManager.ApplyResources(this.label72, "label72");
			this.label72.Name = "label72";
			this.textBox_exchange_message.AcceptsReturn = true;
			componentResourceManager.ApplyResources(this.textBox_exchange_message, "textBox_exchange_message");
			this.textBox_exchange_message.Name = "textBox_exchange_message";
			componentResourceManager.ApplyResources(this.label71, "label71");
			this.label71.Name = "label71";
			this.comboBox_exchange_enable.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_exchange_enable.FormattingEnabled = true;
			this.comboBox_exchange_enable.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBox_exchange_enable.Items"),
				componentResourceManager.GetString("comboBox_exchange_enable.Items1")
			});
			componentResourceManager.ApplyResources(this.comboBox_exchange_enable, "comboBox_exchange_enable");
			this.comboBox_exchange_enable.Name = "comboBox_exchange_enable";
			componentResourceManager.ApplyResources(this.label70, "label70");
			this.label70.Name = "label70";
			componentResourceManager.ApplyResources(this.button_exchange_write, "button_exchange_write");
			this.button_exchange_write.Name = "button_exchange_write";
			this.button_exchange_write.UseVisualStyleBackColor = true;
			this.button_exchange_write.Click += new global::System.EventHandler(this.button_exchange_write_Click);
			componentResourceManager.ApplyResources(this.label69, "label69");
			this.label69.Name = "label69";
			componentResourceManager.ApplyResources(this.textBox_exchange_distance, "textBox_exchange_distance");
			this.textBox_exchange_distance.Name = "textBox_exchange_distance";
			componentResourceManager.ApplyResources(this.label68, "label68");
			this.label68.Name = "label68";
			this.tabPageTools.Controls.Add(this.groupBox29);
			this.tabPageTools.Controls.Add(this.groupBox27);
			this.tabPageTools.Controls.Add(this.groupBox26);
			this.tabPageTools.Controls.Add(this.groupBox25);
			this.tabPageTools.Controls.Add(this.groupBox24);
			this.tabPageTools.Controls.Add(this.groupBox23);
			this.tabPageTools.Controls.Add(this.groupBox21);
			this.tabPageTools.Controls.Add(this.groupBox5);
			this.tabPageTools.Controls.Add(this.groupBox4);
			this.tabPageTools.Controls.Add(this.button_tool_close);
			this.tabPageTools.Controls.Add(this.groupBox16);
			this.tabPageTools.Controls.Add(this.groupBox15);
			this.tabPageTools.Controls.Add(this.groupBox14);
			this.tabPageTools.Controls.Add(this.groupBox13);
			componentResourceManager.ApplyResources(this.tabPageTools, "tabPageTools");
			this.tabPageTools.Name = "tabPageTools";
			this.tabPageTools.UseVisualStyleBackColor = true;
			this.groupBox29.Controls.Add(this.button_memsw_print);
			componentResourceManager.ApplyResources(this.groupBox29, "groupBox29");
			this.groupBox29.Name = "groupBox29";
			this.groupBox29.TabStop = false;
			componentResourceManager.ApplyResources(this.button_memsw_print, "button_memsw_print");
			this.button_memsw_print.Name = "button_memsw_print";
			this.button_memsw_print.UseVisualStyleBackColor = true;
			this.button_memsw_print.Click += new global::System.EventHandler(this.button_memsw_print_Click);
			this.groupBox27.Controls.Add(this.button_ether);
			componentResourceManager.ApplyResources(this.groupBox27, "groupBox27");
			this.groupBox27.Name = "groupBox27";
			this.groupBox27.TabStop = false;
			componentResourceManager.ApplyResources(this.button_ether, "button_ether");
			this.button_ether.Name = "button_ether";
			this.button_ether.UseVisualStyleBackColor = true;
			this.button_ether.Click += new global::System.EventHandler(this.button_ether_Click);
			this.groupBox26.Controls.Add(this.button_ble_save);
			this.groupBox26.Controls.Add(this.textBox_ble_name);
			this.groupBox26.Controls.Add(this.label48);
			componentResourceManager.ApplyResources(this.groupBox26, "groupBox26");
			this.groupBox26.Name = "groupBox26";
			this.groupBox26.TabStop = false;
			componentResourceManager.ApplyResources(this.button_ble_save, "button_ble_save");
			this.button_ble_save.Name = "button_ble_save";
			this.button_ble_save.UseVisualStyleBackColor = true;
			this.button_ble_save.Click += new global::System.EventHandler(this.button_ble_save_Click);
			componentResourceManager.ApplyResources(this.textBox_ble_name, "textBox_ble_name");
			this.textBox_ble_name.Name = "textBox_ble_name";
			componentResourceManager.ApplyResources(this.label48, "label48");
			this.label48.Name = "label48";
			this.groupBox25.Controls.Add(this.button_wifi);
			componentResourceManager.ApplyResources(this.groupBox25, "groupBox25");
			this.groupBox25.Name = "groupBox25";
			this.groupBox25.TabStop = false;
			componentResourceManager.ApplyResources(this.button_wifi, "button_wifi");
			this.button_wifi.Name = "button_wifi";
			this.button_wifi.UseVisualStyleBackColor = true;
			this.button_wifi.Click += new global::System.EventHandler(this.button_wifi_Click);
			this.groupBox24.Controls.Add(this.button_unique_save);
			this.groupBox24.Controls.Add(this.textBox_unique_name);
			this.groupBox24.Controls.Add(this.label47);
			componentResourceManager.ApplyResources(this.groupBox24, "groupBox24");
			this.groupBox24.Name = "groupBox24";
			this.groupBox24.TabStop = false;
			componentResourceManager.ApplyResources(this.button_unique_save, "button_unique_save");
			this.button_unique_save.Name = "button_unique_save";
			this.button_unique_save.UseVisualStyleBackColor = true;
			this.button_unique_save.Click += new global::System.EventHandler(this.button2_Click);
			this.textBox_unique_name.BackColor = global::System.Drawing.SystemColors.Window;
			componentResourceManager.ApplyResources(this.textBox_unique_name, "textBox_unique_name");
			this.textBox_unique_name.Name = "textBox_unique_name";
			this.textBox_unique_name.TabStop = false;
			this.textBox_unique_name.KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress_alphanum);
			componentResourceManager.ApplyResources(this.label47, "label47");
			this.label47.Name = "label47";
			this.groupBox23.Controls.Add(this.button_service);
			componentResourceManager.ApplyResources(this.groupBox23, "groupBox23");
			this.groupBox23.Name = "groupBox23";
			this.groupBox23.TabStop = false;
			componentResourceManager.ApplyResources(this.button_service, "button_service");
			this.button_service.Name = "button_service";
			this.button_service.UseVisualStyleBackColor = true;
			this.button_service.Click += new global::System.EventHandler(this.button_service_Click);
			this.groupBox21.Controls.Add(this.button_fonteditor);
			componentResourceManager.ApplyResources(this.groupBox21, "groupBox21");
			this.groupBox21.Name = "groupBox21";
			this.groupBox21.TabStop = false;
			componentResourceManager.ApplyResources(this.button_fonteditor, "button_fonteditor");
			this.button_fonteditor.Name = "button_fonteditor";
			this.button_fonteditor.UseVisualStyleBackColor = true;
			this.button_fonteditor.Click += new global::System.EventHandler(this.button_fonteditor_Click);
			this.groupBox5.Controls.Add(this.button_reset);
			componentResourceManager.ApplyResources(this.groupBox5, "groupBox5");
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.TabStop = false;
			componentResourceManager.ApplyResources(this.button_reset, "button_reset");
			this.button_reset.Name = "button_reset";
			this.button_reset.UseVisualStyleBackColor = true;
			this.button_reset.Click += new global::System.EventHandler(this.button_reset_Click);
			this.groupBox4.Controls.Add(this.button_test);
			componentResourceManager.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			componentResourceManager.ApplyResources(this.button_test, "button_test");
			this.button_test.Name = "button_test";
			this.button_test.UseVisualStyleBackColor = true;
			this.button_test.Click += new global::System.EventHandler(this.button_test_print_Click);
			componentResourceManager.ApplyResources(this.button_tool_close, "button_tool_close");
			this.button_tool_close.Name = "button_tool_close";
			this.button_tool_close.UseVisualStyleBackColor = true;
			this.button_tool_close.Click += new global::System.EventHandler(this.button_Close_Click);
			this.groupBox16.Controls.Add(this.button_file_send);
			this.groupBox16.Controls.Add(this.button_file_referring);
			this.groupBox16.Controls.Add(this.textBox_file_name);
			this.groupBox16.Controls.Add(this.label38);
			componentResourceManager.ApplyResources(this.groupBox16, "groupBox16");
			this.groupBox16.Name = "groupBox16";
			this.groupBox16.TabStop = false;
			componentResourceManager.ApplyResources(this.button_file_send, "button_file_send");
			this.button_file_send.Name = "button_file_send";
			this.button_file_send.UseVisualStyleBackColor = true;
			this.button_file_send.Click += new global::System.EventHandler(this.button_file_send_Click);
			componentResourceManager.ApplyResources(this.button_file_referring, "button_file_referring");
			this.button_file_referring.Name = "button_file_referring";
			this.button_file_referring.UseVisualStyleBackColor = true;
			this.button_file_referring.Click += new global::System.EventHandler(this.button_file_referring_Click);
			this.textBox_file_name.BackColor = global::System.Drawing.SystemColors.Window;
			componentResourceManager.ApplyResources(this.textBox_file_name, "textBox_file_name");
			this.textBox_file_name.Name = "textBox_file_name";
			this.textBox_file_name.ReadOnly = true;
			this.textBox_file_name.TabStop = false;
			componentResourceManager.ApplyResources(this.label38, "label38");
			this.label38.Name = "label38";
			this.groupBox15.Controls.Add(this.button_journal);
			componentResourceManager.ApplyResources(this.groupBox15, "groupBox15");
			this.groupBox15.Name = "groupBox15";
			this.groupBox15.TabStop = false;
			componentResourceManager.ApplyResources(this.button_journal, "button_journal");
			this.button_journal.Name = "button_journal";
			this.button_journal.UseVisualStyleBackColor = true;
			this.button_journal.Click += new global::System.EventHandler(this.button_journal_Click);
			this.groupBox14.Controls.Add(this.button_memory_sw);
			componentResourceManager.ApplyResources(this.groupBox14, "groupBox14");
			this.groupBox14.Name = "groupBox14";
			this.groupBox14.TabStop = false;
			componentResourceManager.ApplyResources(this.button_memory_sw, "button_memory_sw");
			this.button_memory_sw.Name = "button_memory_sw";
			this.button_memory_sw.UseVisualStyleBackColor = true;
			this.button_memory_sw.Click += new global::System.EventHandler(this.button_memory_sw_Click);
			this.groupBox13.Controls.Add(this.button_reprint);
			componentResourceManager.ApplyResources(this.groupBox13, "groupBox13");
			this.groupBox13.Name = "groupBox13";
			this.groupBox13.TabStop = false;
			componentResourceManager.ApplyResources(this.button_reprint, "button_reprint");
			this.button_reprint.Name = "button_reprint";
			this.button_reprint.UseVisualStyleBackColor = true;
			this.button_reprint.Click += new global::System.EventHandler(this.button_reprint_Click);
			this.openFileDialog1.FileName = "openFileDialog1";
			this.backgroundWorker_realtime_status.DoWork += new global::System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_realtime_status_DoWork);
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.tabControl1);
			this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			base.Name = "Form1";
			base.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
			base.Load += new global::System.EventHandler(this.Form1_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPageTop.ResumeLayout(false);
			this.tabPageTop.PerformLayout();
			this.groupBox18.ResumeLayout(false);
			this.groupBox18.PerformLayout();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_printer_image).EndInit();
			this.tabPageStatus.ResumeLayout(false);
			this.tabPageStatus.PerformLayout();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_status_fore).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_status_back).EndInit();
			this.tabPageSetting.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.tabPageSetting2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox20.ResumeLayout(false);
			this.groupBox20.PerformLayout();
			this.groupBox8.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.tabPageNetwork.ResumeLayout(false);
			this.groupBox19.ResumeLayout(false);
			this.groupBox19.PerformLayout();
			this.groupBox22.ResumeLayout(false);
			this.groupBox17.ResumeLayout(false);
			this.groupBox17.PerformLayout();
			this.tabPageMacro.ResumeLayout(false);
			this.groupBox10.ResumeLayout(false);
			this.groupBox10.PerformLayout();
			this.groupBox9.ResumeLayout(false);
			this.groupBox9.PerformLayout();
			this.tabPageLabel.ResumeLayout(false);
			this.groupBox11.ResumeLayout(false);
			this.groupBox11.PerformLayout();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_label).EndInit();
			this.tabPageImage.ResumeLayout(false);
			this.groupBox12.ResumeLayout(false);
			this.groupBox12.PerformLayout();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image8).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image7).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image6).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image5).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image4).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image3).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image2).EndInit();
			((global::System.ComponentModel.ISupportInitialize)this.pictureBox_image1).EndInit();
			this.tabPageExchange.ResumeLayout(false);
			this.groupBox28.ResumeLayout(false);
			this.groupBox28.PerformLayout();
			this.tabPageTools.ResumeLayout(false);
			this.groupBox29.ResumeLayout(false);
			this.groupBox27.ResumeLayout(false);
			this.groupBox26.ResumeLayout(false);
			this.groupBox26.PerformLayout();
			this.groupBox25.ResumeLayout(false);
			this.groupBox24.ResumeLayout(false);
			this.groupBox24.PerformLayout();
			this.groupBox23.ResumeLayout(false);
			this.groupBox21.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox16.ResumeLayout(false);
			this.groupBox16.PerformLayout();
			this.groupBox15.ResumeLayout(false);
			this.groupBox14.ResumeLayout(false);
			this.groupBox13.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Created in InitializeComponent; toolTip1 is registered with it, so disposing this
		/// container also releases the tooltip.
		/// </summary>
		private IContainer components = null;

		private TabControl tabControl1;

		private TabPage tabPageTop;

		private GroupBox groupBox18;

		private TextBox textBox_ticketing;

		private Label label78;

		private TextBox textBox_retract;

		private Label label75;

		private TextBox textBox_board;

		private Label label67;

		private TextBox textBox_power;

		private Label label66;

		private Label label54;

		private Label label53;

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

		private Button button_top_close;

		private Label label_version;

		private Label label_printer_name;

		private Label label43;

		private Label label42;

		private PictureBox pictureBox_printer_image;

		private TabPage tabPageStatus;

		private TextBox textBox_memory;

		private Label label80;

		private TextBox textBox_comport;

		private Label label79;

		private TextBox textBox_selectsw;

		private TextBox textBox_feedsw;

		private Label label77;

		private Label label76;

		private PictureBox pictureBox_status_fore;

		private GroupBox groupBox2;

		private TextBox textBox_rom_version;

		private Label label4;

		private TextBox textBox_driver_version;

		private Label label37;

		private TextBox textBox_port_name;

		private TextBox textBox_printer_name;

		private Label label3;

		private Label label2;

		private Button button_status_close;

		private GroupBox groupBox1;

		private Label label_status;

		private PictureBox pictureBox_status_back;

		private TabPage tabPageSetting;

		private Button button_setting_close;

		private Button button_setting_apply;

		private GroupBox groupBox6;

		private TextBox textBox_customwidth;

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

		private ComboBox comboBox_drawer;

		private Label label5;

		private Label label1;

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

		private TabPage tabPageSetting2;

		private GroupBox groupBox3;

		private Button button_setting2_clear;

		private Button button_setting2_image_referring;

		private TextBox textBox_setting2_file;

		private Label label61;

		private GroupBox groupBox20;

		private ComboBox comboBox_threshold;

		private Label label56;

		private ComboBox comboBox_halftone;

		private Label label55;

		private Button button_setting2_close;

		/// <summary>
		/// Shares button_setting_apply_Click with button_setting_apply, so both settings tabs apply
		/// through one handler.
		/// </summary>
		private Button button_setting2_apply;

		private GroupBox groupBox8;

		private Button button_factory;

		private GroupBox groupBox7;

		private Button button_retract;

		private ComboBox comboBox_mode;

		private Label label19;

		private TextBox textBox_timeout;

		private Label label18;

		private TabPage tabPageNetwork;

		/// <summary>
		/// Unlike the other tabs' close buttons, which share button_Close_Click, this one has its
		/// own handler, button_network_close_Click.
		/// </summary>
		private Button button_network_close;

		private GroupBox groupBox19;

		private TextBox textBox_mail_pass;

		private Label label64;

		private TextBox textBox_mail_id;

		private Label label63;

		private GroupBox groupBox22;

		private CheckBox checkBox_normal;

		private CheckBox checkBox_online;

		private CheckBox checkBox_offline;

		private CheckBox checkBox_output_bin_full;

		private CheckBox checkBox_user_intervention;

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

		/// <summary>
		/// Its key filter is textBox_KeyPress_alphanum, while textBox_remote_command uses
		/// textBox_KeyPress.
		/// </summary>
		private TextBox textBox_remote_timeout;

		private Label label49;

		private Button button_remote_apply;

		private TextBox textBox_remote_command;

		private Label label40;

		private TabPage tabPageMacro;

		private Button button_macro_close;

		private Button button_macro_apply;

		private GroupBox groupBox10;

		private Button button_macro_down;

		private Button button_macro_up;

		private Button button_macro_del;

		private Button button_macro_chg;

		private Button button_macro_add;

		private TextBox textBox_macro_param;

		private ListBox MacroRight;

		private ListBox MacroLeft;

		private Label label22;

		private Label label21;

		private Label label20;

		private GroupBox groupBox9;

		private RadioButton radioButton_JobEnd;

		private RadioButton radioButton_JobStart;

		private RadioButton radioButton_DocEnd;

		/// <summary>
		/// Checked is set to true before its CheckedChanged handler is attached, so that handler
		/// does not run while the form is being built.
		/// </summary>
		private RadioButton radioButton_DocStart;

		private TabPage tabPageLabel;

		private Button button_label_close;

		private Button button_label_apply;

		private GroupBox groupBox11;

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

		private PictureBox pictureBox_label;

		private TabPage tabPageImage;

		private Button button_image_close;

		private GroupBox groupBox12;

		/// <summary>
		/// Unlike the other combo boxes, this one and comboBox_convert_pattern keep the default
		/// editable style, so the user can type text that is not in the item list.
		/// </summary>
		private ComboBox comboBox_output_type;

		private Label label81;

		private ComboBox comboBox_convert_pattern;

		private Label label65;

		private Button button_image_update;

		private Button button_image_del;

		private Label label34;

		private Label label33;

		private Label label32;

		private Label label31;

		private Button button_image_referring;

		private Label label30;

		private TextBox textBox_image_name;

		private Label label35;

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

		private TabPage tabPageExchange;

		private Button button_exchange_close;

		private GroupBox groupBox28;

		private ComboBox comboBox_exchange_cut;

		private Label label74;

		private TextBox textBox_exchange_count;

		private Label label73;

		private TextBox textBox_exchange_url;

		private Label label72;

		/// <summary>
		/// AcceptsReturn lets Enter insert a line break here rather than activate a default button.
		/// </summary>
		private TextBox textBox_exchange_message;

		private Label label71;

		private ComboBox comboBox_exchange_enable;

		private Label label70;

		private Button button_exchange_write;

		private Label label69;

		private TextBox textBox_exchange_distance;

		private Label label68;

		private TabPage tabPageTools;

		private GroupBox groupBox29;

		private Button button_memsw_print;

		private GroupBox groupBox27;

		private Button button_ether;

		private GroupBox groupBox26;

		private Button button_ble_save;

		private TextBox textBox_ble_name;

		private Label label48;

		private GroupBox groupBox25;

		private Button button_wifi;

		private GroupBox groupBox24;

		/// <summary>
		/// Wired to button2_Click, not to a handler named after the button.
		/// </summary>
		private Button button_unique_save;

		private TextBox textBox_unique_name;

		private Label label47;

		private GroupBox groupBox23;

		private Button button_service;

		private GroupBox groupBox21;

		private Button button_fonteditor;

		private GroupBox groupBox5;

		private Button button_reset;

		private GroupBox groupBox4;

		private Button button_test;

		private Button button_tool_close;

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

		private OpenFileDialog openFileDialog1;

		private SaveFileDialog saveFileDialog1;

		/// <summary>
		/// Only DoWork is attached in InitializeComponent. DoWork runs off the UI thread, so it
		/// must not touch controls directly.
		/// </summary>
		private BackgroundWorker backgroundWorker_realtime_status;

		private ToolTip toolTip1;
	}
}
