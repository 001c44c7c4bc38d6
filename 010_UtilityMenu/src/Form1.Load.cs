using System;
using System.Drawing;
using System.Windows.Forms;

namespace UtilityMenu
{
    public partial class Form1 : Form
    {
        // Model names by PrinterType: 0-2 SK1, 3-4 SD3, 5-7 SK4, 8 SM4-21, 9 SM4-31, 10-12 SK5.
        // A name that holds none of them is the generic type, the next number.
        private static readonly string[] printer_type_names =
        {
            "SK1-211", "SK1-231", "SK1-311", "SD3-21", "SD3-31", "SK4-21", "SK4-31", "SK4-41",
            "SM4-21", "SM4-31", "SK5-21", "SK5-31", "SK5-41"
        };

        /// <summary>
        /// Loads the remote settings, switches the service's monitoring off while the menu is
        /// open (PssEnable switches it on at close), makes the status overlays and reads the
        /// printer's type, ROM, counters and names into the Top tab.
        /// </summary>
        private async void Form1_Load(object sender, EventArgs e)
        {
            ConfigData.remote_ini_file_load(global.REMOTE_INIFILE_NAME);
            PssDisable();
            ToolTipSet();
            label_printer_name.Text = prn_name;

            canvas_head = new Bitmap(pictureBox_status_fore.Width, pictureBox_status_fore.Height);
            grf_temp = Graphics.FromImage(canvas_head);
            grf_temp.DrawRectangle(new Pen(Color.Red, 4), 2, 2, canvas_head.Width - 4, canvas_head.Height / 3);
            canvas_another = new Bitmap(pictureBox_status_fore.Width, pictureBox_status_fore.Height);
            grf_another = Graphics.FromImage(canvas_another);
            grf_another.DrawRectangle(new Pen(Color.Red, 4), 2, 2, canvas_another.Width - 4, canvas_another.Height - 4);

            if (!SelectData.CheckPrinterOnline(prn_name))
            {
                return;
            }
            (bool result, string type) = await PrintData.PrinterTypeLoad(prn_name);
            if (result)
            {
                global.PrinterType = Array.FindIndex(printer_type_names, name => type.Contains(name));
                if (global.PrinterType < 0) global.PrinterType = printer_type_names.Length;
            }
            if (global.PrinterType <= 2)
            {
                global.Sk1Type = await PrintData.GetSk1Type(prn_name);
            }
            (result, rom_ver, version) = await PrintData.PrinterRomLoad(prn_name);
            label_version.Text = rom_ver;

            if (global.PrinterType >= 10 && global.PrinterType <= 12)
            {
                (result, feed_data, cut_data, temp_data, volt_data, power_count, ticket_count, retract_count) = await PrintData.MaintenanceDataLoad_SK5(prn_name);
            }
            else
            {
                (result, feed_data, cut_data, temp_data, volt_data, _) = await PrintData.MaintenanceDataLoad(prn_name);
            }
            if (result)
            {
                textBox_total_feed.Text = feed_data;
                textBox_total_cut.Text = cut_data;
                textBox_temp.Text = temp_data;
                textBox_volt.Text = volt_data;
                textBox_power.Text = power_count;
                textBox_ticketing.Text = ticket_count;
                textBox_retract.Text = retract_count;
            }
            (result, uniq_regist_name) = await PrintData.IDNumberLoad(prn_name);
            textBox_unique.Text = uniq_regist_name;
            if (await get_board_number(prn_name)) textBox_board.Text = board_number;
            if (await get_bth_info(prn_name)) textBox_ble_name.Text = bth_name;
        }

        /// <summary>
        /// Numeric boxes take digits only; the macro parameter box takes hex digits too while
        /// command 12 (Search Keyword) is selected.
        /// </summary>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            bool hex = sender == textBox_macro_param && MacroRight.SelectedIndex == 12 && Uri.IsHexDigit(e.KeyChar);
            if (!char.IsControl(e.KeyChar) && !(e.KeyChar >= '0' && e.KeyChar <= '9') && !hex)
            {
                e.Handled = true;
            }
        }

        private void textBox_KeyPress_alphanum(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !(e.KeyChar < 0x80 && char.IsLetterOrDigit(e.KeyChar)))
            {
                e.Handled = true;
            }
        }
    }
}
