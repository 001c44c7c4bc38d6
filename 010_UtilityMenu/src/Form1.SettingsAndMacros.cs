/*
 * Drives a multi-tab printer settings form: switching tabs loads the matching data from the ini
 * configuration, the printer or image files into the controls, and the save and apply paths push
 * control values back into global and out to the ini file or the printer. Label sizes move between
 * four text boxes, the global Label_n1 to Label_n4 fields, four-byte files and a byte stream sent
 * to the printer, with the first value shown doubled and stored halved. On the macro tab each
 * MacroLeft entry is paired by index with a CommandDestList in one of four sort lists, packed into
 * 16-bit words when saved and unpacked when loaded. Radio buttons pick which of the four macro
 * slots is edited and rebuild both lists by re-running the tab handler.
 */
using System;
using System.IO;
using System.Windows.Forms;


namespace UtilityMenu
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs on every tab change and is also re-entered from the four macro radio buttons. It
        /// first tears down the status polling of the tab being left, then records the new tab in
        /// select_tab and fills the new tab's controls. The handler is async void so that the tab 6
        /// branch can await the printer; everything before that await runs synchronously on the UI
        /// thread.
        /// </summary>
        private async void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i;

            // Both macro list boxes and all four sort lists are emptied on every entry, including
            // re-entry from a radio button, so the reload further down rebuilds them from global
            // without duplicates and keeps list box positions equal to sort list indices.
            MacroLeft.Items.Clear();
            MacroRight.Items.Clear();
            sort_doc_before_list.Clear();
            sort_doc_after_list.Clear();
            sort_job_before_list.Clear();
            sort_job_after_list.Clear();

            // select_tab still holds the tab being left. Leaving tab 1 while the status worker is
            // alive switches real-time status off, clears exec_proc_flg and then polls
            // alive_proc_flg every 100 ms for at most 50 rounds, about 5 seconds, carrying on
            // either way when the loop ends.
            if (select_tab == 1)
            {
                if (alive_proc_flg == true)
                {
                    PrintData.RealTimeStatusSetting(prn_name, false);
                    exec_proc_flg = false;
                    for (i = 0; i < 50; i++)
                    {
                        if (alive_proc_flg == false)
                        {
                            break;
                        }
                        DelayData.Delay(100);
                    }
                }

            }

            // Recorded only after the teardown above, so the check on the next change sees the tab
            // that was active until now.
            select_tab = tabControl1.SelectedIndex;

            if (tabControl1.SelectedIndex == 0)
            {
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                // Printer fields and the status worker are set up only when the printer reports
                // online; otherwise the tab keeps whatever the fields last held.
                if (true == SelectData.CheckPrinterOnline(prn_name))
                {
                    textBox_driver_version.Text = "2.0123";
                    textBox_printer_name.Text = prn_name;
                    textBox_port_name.Text = PrintData.GetPortName(prn_name);
                    textBox_rom_version.Text = rom_ver;

                    // The worker is started only when none is alive. If RealTimeStatusSetting
                    // throws, exec_proc_flg is not set and the worker is not started; a failure
                    // from either call is ignored.
                    if (alive_proc_flg == false)
                    {
                        try
                        {
                            PrintData.RealTimeStatusSetting(prn_name, true);
                            exec_proc_flg = true;
                            backgroundWorker_realtime_status.RunWorkerAsync();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else if (tabControl1.SelectedIndex == 2)
            {
                // Tabs 2 and 3 share SettingLoad, which branches on SelectedIndex to fill only the
                // controls of the current tab.
                SettingLoad();
            }
            else if (tabControl1.SelectedIndex == 3)
            {
                SettingLoad();
            }
            else if (tabControl1.SelectedIndex == 4)
            {
                RemoteSettingLoad();
                MailSettingLoad();
            }
            else if (tabControl1.SelectedIndex == 5)
            {
                // Whichever macro slot is checked, MacroRight receives every command title in
                // CmdList order and its first entry is selected, so a title's position equals the
                // command index that button_macro_add_Click later reads from SelectedIndex.
                if (radioButton_DocStart.Checked)
                {
                    for (i = 0; i < global.CmdList.Length; i++)
                    {
                        MacroRight.Items.Add(global.CmdList[i].title);
                    }
                    MacroRight.SelectedIndex = 0;
                }
                if (radioButton_DocEnd.Checked)
                {
                    for (i = 0; i < global.CmdList.Length; i++)
                    {
                        MacroRight.Items.Add(global.CmdList[i].title);
                    }
                    MacroRight.SelectedIndex = 0;
                }
                if (radioButton_JobStart.Checked)
                {
                    for (i = 0; i < global.CmdList.Length; i++)
                    {
                        MacroRight.Items.Add(global.CmdList[i].title);
                    }
                    MacroRight.SelectedIndex = 0;
                }
                if (radioButton_JobEnd.Checked)
                {
                    for (i = 0; i < global.CmdList.Length; i++)
                    {
                        MacroRight.Items.Add(global.CmdList[i].title);
                    }
                    MacroRight.SelectedIndex = 0;
                }

                // Called after MacroRight is filled and the lists are cleared; it reloads the ini
                // file and adds the checked slot's saved commands to MacroLeft and to the matching
                // sort list.
                SettingLoad();
            }
            else if (tabControl1.SelectedIndex == 6)
            {
                bool print_type_flg = false;
                bool online_flg = false;
                int n1 = 0;
                int n2 = 0;
                int n3 = 0;
                int n4 = 0;

                // print_type_flg is set by any one of these PrinterType, Sk1Type and mode
                // combinations; when none match, the label parameters are never read from the
                // printer and the boxes show zeros.
                if (((global.PrinterType == 0) || (global.PrinterType == 1) || (global.PrinterType == 2)) && (global.Sk1Type == 2))
                {
                    print_type_flg = true;
                }
                else if ((global.Sk1Type == 1) && (global.mente_mode == true))
                {
                    print_type_flg = true;
                }
                else if ((global.PrinterType == 2) && (global.mente_mode == true))
                {
                    print_type_flg = true;
                }
                else if ((global.PrinterType == 0) && (global.sk124_mode == true) && (global.mente_mode == true))
                {
                    print_type_flg = true;
                }
                else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                {
                    print_type_flg = true;
                }
                else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                {
                    print_type_flg = true;
                }
                else if ((global.PrinterType == 8) || (global.PrinterType == 9))
                {
                    print_type_flg = true;
                }

                // The printer is queried only when the type qualifies and it reports online; the
                // awaited LabelParameterLoad returns a success flag with the four values, and that
                // flag alone decides below whether the values are shown.
                if (print_type_flg == true)
                {
                    // 指定プリンタが使用可能か?
                    if (true == SelectData.CheckPrinterOnline(prn_name))
                    {
                        (online_flg, n1, n2, n3, n4) = await PrintData.LabelParameterLoad(prn_name);
                    }
                    else
                    {
                        online_flg = false;
                    }
                }

                if (online_flg == true)
                {
                    // The doubled value uses the same scale that LabelSettingGet halves again, so
                    // 50 read from the printer appears as 100.
                    n1 = n1 * 2; //step換算
                    textBox_n1.Text = n1.ToString();
                    textBox_n2.Text = n2.ToString();
                    textBox_n3.Text = n3.ToString();
                    textBox_n4.Text = n4.ToString();
                }
                else
                {
                    // Zeros fill the boxes when the type does not qualify, the printer is offline
                    // or the load reports failure.
                    textBox_n1.Text = "0";
                    textBox_n2.Text = "0";
                    textBox_n3.Text = "0";
                    textBox_n4.Text = "0";
                }
            }
            else if (tabControl1.SelectedIndex == 7)
            {
                int image_width = 0;
                int image_height = 0;
                int default_out_type = 0;
                int default_conv_pattern = 2;

                // All eight picture boxes are cleared first, so a slot whose thumbnail no longer
                // exists shows no stale image.
                pictureBox_image1.Image = null;
                pictureBox_image2.Image = null;
                pictureBox_image3.Image = null;
                pictureBox_image4.Image = null;
                pictureBox_image5.Image = null;
                pictureBox_image6.Image = null;
                pictureBox_image7.Image = null;
                pictureBox_image8.Image = null;
                // Each of the eight slots follows the same pattern with array index slot minus
                // one: if the thumbnail file exists it is shown, and the output type and
                // conversion pattern of the matching image file are read into
                // global.image_out_type and global.image_conv_pattern at that index; otherwise
                // those entries get 0 and 2. The ref width and height are overwritten by every
                // call and not used afterwards.
                if (File.Exists(global.THUMBNAIL_01_NAME))
                {
                    pictureBox_image1.ImageLocation = global.THUMBNAIL_01_NAME;
                    ImageData.ReadImageInfo(global.IMAGE_01_NAME, ref image_width, ref image_height, ref global.image_out_type[0], ref global.image_conv_pattern[0]);
                }
                else
                {
                    global.image_out_type[0] = default_out_type;
                    global.image_conv_pattern[0] = default_conv_pattern;
                }
                if (File.Exists(global.THUMBNAIL_02_NAME))
                {
                    pictureBox_image2.ImageLocation = global.THUMBNAIL_02_NAME;
                    ImageData.ReadImageInfo(global.IMAGE_02_NAME, ref image_width, ref image_height, ref global.image_out_type[1], ref global.image_conv_pattern[1]);
                }
                else
                {
                    global.image_out_type[1] = default_out_type;
                    global.image_conv_pattern[1] = default_conv_pattern;
                }
                if (File.Exists(global.THUMBNAIL_03_NAME))
                {
                    pictureBox_image3.ImageLocation = global.THUMBNAIL_03_NAME;
                    ImageData.ReadImageInfo(global.IMAGE_03_NAME, ref image_width, ref image_height, ref global.image_out_type[2], ref global.image_conv_pattern[2]);
                }
                else
                {
                    global.image_out_type[2] = default_out_type;
                    global.image_conv_pattern[2] = default_conv_pattern;
                }
                if (File.Exists(global.THUMBNAIL_04_NAME))
                {
                    pictureBox_image4.ImageLocation = global.THUMBNAIL_04_NAME;
                    ImageData.ReadImageInfo(global.IMAGE_04_NAME, ref image_width, ref image_height, ref global.image_out_type[3], ref global.image_conv_pattern[3]);
                }
                else
                {
                    global.image_out_type[3] = default_out_type;
                    global.image_conv_pattern[3] = default_conv_pattern;
                }
                if (File.Exists(global.THUMBNAIL_05_NAME))
                {
                    pictureBox_image5.ImageLocation = global.THUMBNAIL_05_NAME;
                    ImageData.ReadImageInfo(global.IMAGE_05_NAME, ref image_width, ref image_height, ref global.image_out_type[4], ref global.image_conv_pattern[4]);
                }
                else
                {
                    global.image_out_type[4] = default_out_type;
                    global.image_conv_pattern[4] = default_conv_pattern;
                }
                if (File.Exists(global.THUMBNAIL_06_NAME))
                {
                    pictureBox_image6.ImageLocation = global.THUMBNAIL_06_NAME;
                    ImageData.ReadImageInfo(global.IMAGE_06_NAME, ref image_width, ref image_height, ref global.image_out_type[5], ref global.image_conv_pattern[5]);
                }
                else
                {
                    global.image_out_type[5] = default_out_type;
                    global.image_conv_pattern[5] = default_conv_pattern;
                }
                if (File.Exists(global.THUMBNAIL_07_NAME))
                {
                    pictureBox_image7.ImageLocation = global.THUMBNAIL_07_NAME;
                    ImageData.ReadImageInfo(global.IMAGE_07_NAME, ref image_width, ref image_height, ref global.image_out_type[6], ref global.image_conv_pattern[6]);
                }
                else
                {
                    global.image_out_type[6] = default_out_type;
                    global.image_conv_pattern[6] = default_conv_pattern;
                }
                if (File.Exists(global.THUMBNAIL_08_NAME))
                {
                    pictureBox_image8.ImageLocation = global.THUMBNAIL_08_NAME;
                    ImageData.ReadImageInfo(global.IMAGE_08_NAME, ref image_width, ref image_height, ref global.image_out_type[7], ref global.image_conv_pattern[7]);
                }
                else
                {
                    global.image_out_type[7] = default_out_type;
                    global.image_conv_pattern[7] = default_conv_pattern;
                }

                // The two combo boxes start on slot 0's values, so those stored values must be
                // valid item indices for the combos.
                comboBox_convert_pattern.SelectedIndex = global.image_conv_pattern[0];
                comboBox_output_type.SelectedIndex = global.image_out_type[0];
            }
            else if (tabControl1.SelectedIndex == 8)
            {
                ExchangeSettingLoad();
            }
            else
            {
            }
        }
        private void button_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Validates the four label boxes in order and copies each valid value into global,
        /// stopping at the first invalid one with its own error message and returning false; fields
        /// checked before that point have already been written to global. The first box is halved
        /// with integer division, so 101 is stored as 50 and shows as 100 when reloaded.
        /// </summary>
        public Boolean LabelSettingGet()
        {
            int n1;

            // The first field accepts 1 to 450 in displayed units. The other three fields accept
            // 0 to 20. An empty field or other text is out of range too.
            if (!int.TryParse(this.textBox_n1.Text, out n1) || (n1 > 450) || (n1 < 1))
            {
                MessageBox.Show(global.MESSAGE_LABELERR_STRING, global.MESSAGE_TYPE_ERROR_STRING);
                return false;
            }
            else
            {
                global.Label_n1 = (n1 / 2);
            }

            if (!int.TryParse(this.textBox_n2.Text, out n1) || (n1 > 20) || (n1 < 0))
            {
                MessageBox.Show(global.MESSAGE_GAPERR_STRING, global.MESSAGE_TYPE_ERROR_STRING);
                return false;
            }
            else
            {
                global.Label_n2 = (n1);
            }

            if (!int.TryParse(this.textBox_n3.Text, out n1) || (n1 > 20) || (n1 < 0))
            {
                MessageBox.Show(global.MESSAGE_FEEDERR_STRING, global.MESSAGE_TYPE_ERROR_STRING);
                return false;
            }
            else
            {
                global.Label_n3 = (n1);
            }

            if (!int.TryParse(this.textBox_n4.Text, out n1) || (n1 > 20) || (n1 < 0))
            {
                MessageBox.Show(global.MESSAGE_BACKFEEDERR_STRING, global.MESSAGE_TYPE_ERROR_STRING);
                return false;
            }
            else
            {
                global.Label_n4 = (n1);
            }

            return true;
        }
        /// <summary>
        /// Shows the global label values in the boxes, doubling Label_n1 for display. Each value is
        /// range-checked before its box is written, and the first failure returns after its
        /// message, leaving later boxes unchanged; the second to fourth values are checked only
        /// against the upper limit of 20. A Label_n1 of 226 doubles to 452, above 450, so the
        /// message appears and no box changes.
        /// </summary>
        public void LabelSettingSet()
        {
            int n1;

            n1 = global.Label_n1 * 2; //step換算
            if ((n1 > 450) || (n1 < 1))
            {
                MessageBox.Show(global.MESSAGE_LABELERR_STRING, global.MESSAGE_TYPE_ERROR_STRING);
                return;
            }
            else
            {
                this.textBox_n1.Text = n1.ToString();
            }

            n1 = global.Label_n2;
            if (n1 > 20)
            {
                MessageBox.Show(global.MESSAGE_GAPERR_STRING, global.MESSAGE_TYPE_ERROR_STRING);
                return;
            }
            else
            {
                this.textBox_n2.Text = n1.ToString();
            }

            n1 = global.Label_n3;
            if (n1 > 20)
            {
                MessageBox.Show(global.MESSAGE_FEEDERR_STRING, global.MESSAGE_TYPE_ERROR_STRING);
                return;
            }
            else
            {
                this.textBox_n3.Text = n1.ToString();
            }

            n1 = global.Label_n4;
            if (n1 > 20)
            {
                MessageBox.Show(global.MESSAGE_BACKFEEDERR_STRING, global.MESSAGE_TYPE_ERROR_STRING);
                return;
            }
            else
            {
                this.textBox_n4.Text = n1.ToString();
            }
        }

        /// <summary>
        /// Sends the label size to the printer as one byte stream: the LABEL_SET bytes, then the
        /// four label values as single bytes, then the PRINTER_INIT bytes. Nothing is sent when
        /// LabelSettingGet rejects a box, and its result is returned either way.
        /// </summary>
        public Boolean LabelRegist()
        {
            Boolean result;
            byte[] label_buf = new byte[4];

            //ラベルサイズ
            byte[] temp_buf = new byte[global.LABEL_SET.Length + label_buf.Length + global.PRINTER_INIT.Length];

            result = LabelSettingGet();
            if (result == true)
            {
                // Each value fits a byte after validation: Label_n1 is at most 450 / 2 = 225 and
                // the others at most 20.
                label_buf[0] = (byte)global.Label_n1;
                label_buf[1] = (byte)global.Label_n2;
                label_buf[2] = (byte)global.Label_n3;
                label_buf[3] = (byte)global.Label_n4;

                int src, dst;
                src = dst = 0;

                // dst runs on across all three copies, so after the last loop it equals
                // temp_buf.Length and is passed as the number of bytes to send.
                for (src = 0; src < global.LABEL_SET.Length; src++)
                {
                    temp_buf[dst++] = global.LABEL_SET[src];
                }

                for (src = 0; src < label_buf.Length; src++)
                {
                    temp_buf[dst++] = label_buf[src];
                }

                for (src = 0; src < global.PRINTER_INIT.Length; src++)
                {
                    temp_buf[dst++] = global.PRINTER_INIT[src];
                }

                SelectData.SendBytesToPrinter(prn_name, temp_buf, dst);
            }

            return result;
        }
        /// <summary>
        /// Loads label values from a file chosen by the user. The file must yield exactly 4 bytes,
        /// the layout button_setting_write_Click writes, with the first value already in halved
        /// units.
        /// </summary>
        private void button_setting_read_Click(object sender, EventArgs e)
        {
            byte[] label_buffer = new byte[256];

            openFileDialog1.FileName = "";
            openFileDialog1.InitialDirectory = "";
            openFileDialog1.Filter = global.FilterLabelFileString;
            DialogResult result = openFileDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                int read_num;
                read_num = MemorySwSettingSD3.FileData.SettingReadData(openFileDialog1.FileName, label_buffer, label_buffer.Length);
                // Any count other than 4 shows the read error and leaves global unchanged.
                if (4 != read_num)
                {
                    MessageBox.Show(global.MESSAGE_LABELFILEREADERR_STRING, global.MESSAGE_TYPE_ERROR_STRING);
                    return;
                }
                else
                {
                    // These globals are set before LabelSettingSet checks the ranges. An
                    // out-of-range byte from the file therefore stays in global even when an
                    // error message is shown.
                    global.Label_n1 = label_buffer[0];
                    global.Label_n2 = label_buffer[1];
                    global.Label_n3 = label_buffer[2];
                    global.Label_n4 = label_buffer[3];
                    LabelSettingSet();
                }
            }
            else if (result == DialogResult.Cancel)
            {
                return;
            }
        }

        /// <summary>
        /// Saves the four label values after validating the boxes through LabelSettingGet. A
        /// rejected box shows its message and no file is written, even though the save dialog was
        /// confirmed.
        /// </summary>
        private void button_setting_write_Click(object sender, EventArgs e)
        {
            byte[] label_buffer = new byte[4];

            saveFileDialog1.FileName = "";
            saveFileDialog1.InitialDirectory = "";
            saveFileDialog1.Filter = global.FilterLabelFileString;
            DialogResult result = saveFileDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                Boolean ret = LabelSettingGet();
                if (ret == true)
                {
                    // Label_n1 is written already halved, as LabelSettingGet stored it, so
                    // button_setting_read_Click can put the byte straight back into global.
                    label_buffer[0] = (byte)global.Label_n1;
                    label_buffer[1] = (byte)global.Label_n2;
                    label_buffer[2] = (byte)global.Label_n3;
                    label_buffer[3] = (byte)global.Label_n4;
                    MemorySwSettingSD3.FileData.SettingWriteData(saveFileDialog1.FileName, label_buffer, label_buffer.Length);
                    return;
                }
            }
            else if (result == DialogResult.Cancel)
            {
                return;
            }
        }

        /// <summary>
        /// The result of LabelRegist is not used here; LabelSettingGet has already shown a message
        /// for any rejected box.
        /// </summary>
        private void button_label_apply_Click(object sender, EventArgs e)
        {
            LabelRegist();
        }
        /// <summary>
        /// Appends one command to the document-start macro: the display text goes to MacroLeft and
        /// a CommandDestList to sort_doc_before_list, so the two grow together and share indices.
        /// Commands whose CmdList num is 0 show the bare command text and store parameter 0
        /// whatever para holds. Otherwise command 12 shows the parameter in hexadecimal in
        /// parentheses, para 26 giving "(1A)", and other commands append it in decimal after a
        /// comma, giving ",26".
        /// </summary>
        private void ProcDocStartAdd(int cmd_type, int para)
        {
            int src = cmd_type;

            // cmd_type indexes CmdList directly, so it must be a valid command index.
            int num = global.CmdList[src].num;
            string str = global.CmdList[src].command;
            int param = 0;
            if (num > 0)
            {
                if (src != 12) // Other Process
                {
                    str = str + "," + para.ToString();
                }
                else // Search Keyword
                {
                    str = str + "(" + para.ToString("X") + ")";
                }

                param = para;
            }
            MacroLeft.Items.Add(str);
            global.CommandDestList cmd = new global.CommandDestList(src, num, param);
            sort_doc_before_list.Add(cmd);
        }
        /// <summary>
        /// Same steps as ProcDocStartAdd for the document-end macro, appending to
        /// sort_doc_after_list.
        /// </summary>
        private void ProcDocEndAdd(int cmd_type, int para)
        {
            int src = cmd_type;

            int num = global.CmdList[src].num;
            string str = global.CmdList[src].command;
            int param = 0;
            if (num > 0)
            {
                if (src != 12) // Other Process
                {
                    str = str + "," + para.ToString();
                }
                else // Search Keyword
                {
                    str = str + "(" + para.ToString("X") + ")";
                }

                param = para;
            }
            MacroLeft.Items.Add(str);
            global.CommandDestList cmd = new global.CommandDestList(src, num, param);
            sort_doc_after_list.Add(cmd);
        }
        /// <summary>
        /// Same steps as ProcDocStartAdd for the job-start macro, appending to
        /// sort_job_before_list.
        /// </summary>
        private void ProcJobStartAdd(int cmd_type, int para)
        {
            int src = cmd_type;

            int num = global.CmdList[src].num;
            string str = global.CmdList[src].command;
            int param = 0;
            if (num > 0)
            {
                if (src != 12) // Other Process
                {
                    str = str + "," + para.ToString();
                }
                else // Search Keyword
                {
                    str = str + "(" + para.ToString("X") + ")";
                }

                param = para;
            }
            MacroLeft.Items.Add(str);
            global.CommandDestList cmd = new global.CommandDestList(src, num, param);
            sort_job_before_list.Add(cmd);
        }
        /// <summary>
        /// Same steps as ProcDocStartAdd for the job-end macro, appending to sort_job_after_list.
        /// </summary>
        private void ProcJobEndAdd(int cmd_type, int para)
        {
            int src = cmd_type;

            int num = global.CmdList[src].num;
            string str = global.CmdList[src].command;
            int param = 0;
            if (num > 0)
            {
                if (src != 12) // Other Process
                {
                    str = str + "," + para.ToString();
                }
                else // Search Keyword
                {
                    str = str + "(" + para.ToString("X") + ")";
                }

                param = para;
            }
            MacroLeft.Items.Add(str);
            global.CommandDestList cmd = new global.CommandDestList(src, num, param);
            sort_job_after_list.Add(cmd);
        }
        /// <summary>
        /// Copies the controls of the current tab into global and then writes the ini file. Tabs 2
        /// and 3 take combo indices and text boxes, tab 5 packs the checked macro slot, and any
        /// other tab goes straight to the file save.
        /// </summary>
        private void SettingSave()
        {
            int i;

            if (tabControl1.SelectedIndex == 2)
            {
                global.Init.Initialize = comboBox_init.SelectedIndex;
                global.Init.Density = comboBox_density.SelectedIndex;
                global.Init.Paper = comboBox_paper.SelectedIndex;
                global.Init.Width = comboBox_width.SelectedIndex;
                // An empty custom width means 80; text that int.Parse rejects or a value outside
                // 54 to 80 also becomes 80, so 53 or 81 is saved as 80.
                if (textBox_customwidth.Text == "")
                {
                    global.Init.Customwidth = 80;
                }
                else
                {
                    try
                    {
                        i = int.Parse(textBox_customwidth.Text);
                        if ((i > 80) || (i < 54))
                        {
                            i = 80;
                        }
                    }
                    catch
                    {
                        i = 80;
                    }
                    global.Init.Customwidth = i;
                }
                global.Init.Reverse = comboBox_reverse.SelectedIndex;
                global.Init.Compress = comboBox_compress.SelectedIndex;
                global.Init.WaterMark = comboBox_water.SelectedIndex;
                global.Init.Journal = comboBox_journal.SelectedIndex;
                global.Init.Autores = comboBox_autores.SelectedIndex;
                global.Init.First = comboBox_first.SelectedIndex;

                // Reduction has no separate empty case: empty text makes int.Parse throw and lands
                // on 100, as do values outside 1 to 100.
                try
                {
                    i = int.Parse(textBox_reduction.Text);
                    if ((i > 100) || (i < 1))
                    {
                        i = 100;
                    }
                }
                catch
                {
                    i = 100;
                }
                global.Init.Reduction = i;

                global.Init.Drawer = comboBox_drawer.SelectedIndex;
                global.Init.Saving = comboBox_saving.SelectedIndex;
                global.Init.Log = comboBox_log.SelectedIndex;
                global.Init.Remove = comboBox_remove.SelectedIndex;
                global.Init.Type = comboBox_type.SelectedIndex;

            }
            else if (tabControl1.SelectedIndex == 3)
            {
                // A timeout that cannot be parsed or lies outside 0 to 61 returns before anything
                // is changed or saved.
                if (!int.TryParse(textBox_timeout.Text, out i) || (i > 61) || (i < 0))
                {
                    MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                global.Init.InitFile = textBox_setting2_file.Text;
                global.Init.PresenterTimeout = i;

                global.Init.PresenterMode = comboBox_mode.SelectedIndex;
                global.Init.HalfTone = comboBox_halftone.SelectedIndex;
                global.Init.Threshold = comboBox_threshold.SelectedIndex;
            }
            else if (tabControl1.SelectedIndex == 5)
            {
                // Only the checked slot is saved. Its count comes from MacroLeft.Items.Count and
                // each entry is read from the sort list at the same index, which lines up because
                // the add methods append to both together. Each command packs into one 16-bit word
                // with the parameter in the high byte and the command index in the low byte:
                // parameter 26 with command 5 gives (26 << 8) | 5 = 0x1A05.
                if (radioButton_DocStart.Checked)
                {
                    global.DocStart.num = MacroLeft.Items.Count;
                    for (i = 0; i < global.DocStart.num; i++)
                    {
                        global.CommandDestList cmd = ((global.CommandDestList)(sort_doc_before_list[i]));
                        int src = cmd.src;
                        int param = (cmd.parameter)[0];
                        global.DocStart.data[i] = ((param << 8) | src) & 0xFFFF;
                    }
                }
                else if (radioButton_DocEnd.Checked)
                {
                    global.DocEnd.num = MacroLeft.Items.Count;
                    for (i = 0; i < global.DocEnd.num; i++)
                    {
                        global.CommandDestList cmd = ((global.CommandDestList)(sort_doc_after_list[i]));
                        int src = cmd.src;
                        int param = (cmd.parameter)[0];
                        global.DocEnd.data[i] = ((param << 8) | src) & 0xFFFF;
                    }
                }
                else if (radioButton_JobStart.Checked)
                {
                    global.JobStart.num = MacroLeft.Items.Count;
                    for (i = 0; i < global.JobStart.num; i++)
                    {
                        global.CommandDestList cmd = ((global.CommandDestList)(sort_job_before_list[i]));
                        int src = cmd.src;
                        int param = (cmd.parameter)[0];
                        global.JobStart.data[i] = ((param << 8) | src) & 0xFFFF;
                    }
                }
                else if (radioButton_JobEnd.Checked)
                {
                    global.JobEnd.num = MacroLeft.Items.Count;
                    for (i = 0; i < global.JobEnd.num; i++)
                    {
                        global.CommandDestList cmd = ((global.CommandDestList)(sort_job_after_list[i]));
                        int src = cmd.src;
                        int param = (cmd.parameter)[0];
                        global.JobEnd.data[i] = ((param << 8) | src) & 0xFFFF;
                    }
                }
            }
            // Saves the whole in-memory configuration, so settings from other tabs are written as
            // they currently stand in global.
            ConfigData.ini_file_save(ConfigData.GetInifile());

        }
        /// <summary>
        /// Reloads the ini file through ConfigData, then fills the current tab's controls from
        /// global. Any exception during the fill, such as a stored index outside a combo's items,
        /// is swallowed, so controls after the failing one keep their previous contents.
        /// </summary>
        private void SettingLoad()
        {
            int i, num;

            ConfigData.ini_file_load(ConfigData.GetInifile());

            try
            {
                if (tabControl1.SelectedIndex == 2)
                {
                    comboBox_init.SelectedIndex = global.Init.Initialize;
                    comboBox_density.SelectedIndex = global.Init.Density;
                    comboBox_paper.SelectedIndex = global.Init.Paper;

                    comboBox_width.SelectedIndex = global.Init.Width;
                    // Out-of-range stored values are corrected in global as well as in the box: a
                    // custom width outside 54 to 80 becomes 80 and a reduction outside 1 to 100
                    // becomes 100, the same fallbacks SettingSave uses.
                    if ((global.Init.Customwidth > 80) || (global.Init.Customwidth < 54))
                    {
                        global.Init.Customwidth = 80;
                    }
                    textBox_customwidth.Text = global.Init.Customwidth.ToString();

                    comboBox_reverse.SelectedIndex = global.Init.Reverse;
                    comboBox_compress.SelectedIndex = global.Init.Compress;
                    comboBox_water.SelectedIndex = global.Init.WaterMark;
                    comboBox_journal.SelectedIndex = global.Init.Journal;
                    comboBox_autores.SelectedIndex = global.Init.Autores;
                    comboBox_first.SelectedIndex = global.Init.First;

                    if ((global.Init.Reduction > 100) || (global.Init.Reduction < 1))
                    {
                        global.Init.Reduction = 100;
                    }
                    textBox_reduction.Text = global.Init.Reduction.ToString();

                    comboBox_drawer.SelectedIndex = global.Init.Drawer;
                    comboBox_saving.SelectedIndex = global.Init.Saving;
                    comboBox_log.SelectedIndex = global.Init.Log;
                    comboBox_remove.SelectedIndex = global.Init.Remove;
                    comboBox_type.SelectedIndex = global.Init.Type;
                }
                else if (tabControl1.SelectedIndex == 3)
                {
                    textBox_setting2_file.Text = global.Init.InitFile;

                    textBox_timeout.Text = global.Init.PresenterTimeout.ToString();
                    comboBox_mode.SelectedIndex = global.Init.PresenterMode;

                    comboBox_halftone.SelectedIndex = global.Init.HalfTone;
                    comboBox_threshold.SelectedIndex = global.Init.Threshold;
                }
                else if (tabControl1.SelectedIndex == 5)
                {
                    // Unpacks the checked slot's words, the reverse of SettingSave: 0x1A05 gives
                    // cmd_type 5 and para 26. They pass through the slot's add method, so
                    // MacroLeft and the sort list are rebuilt in step.
                    if (radioButton_DocStart.Checked)
                    {
                        num = global.DocStart.num;
                        for (i = 0; i < num; i++)
                        {
                            int cmd_type = global.DocStart.data[i] & 0x00ff; // cmd_type 
                            int para = ((global.DocStart.data[i]) >> 8) & 0x00ff;
                            ProcDocStartAdd(cmd_type, para);
                        }
                    }
                    else if (radioButton_DocEnd.Checked)
                    {
                        num = global.DocEnd.num;
                        for (i = 0; i < num; i++)
                        {
                            int cmd_type = global.DocEnd.data[i] & 0x00ff; // cmd_type 
                            int para = ((global.DocEnd.data[i]) >> 8) & 0x00ff;
                            ProcDocEndAdd(cmd_type, para);
                        }
                    }
                    else if (radioButton_JobStart.Checked)
                    {
                        num = global.JobStart.num;
                        for (i = 0; i < num; i++)
                        {
                            int cmd_type = global.JobStart.data[i] & 0x00ff; // cmd_type 
                            int para = ((global.JobStart.data[i]) >> 8) & 0x00ff;
                            ProcJobStartAdd(cmd_type, para);
                        }
                    }
                    else if (radioButton_JobEnd.Checked)
                    {
                        num = global.JobEnd.num;
                        for (i = 0; i < num; i++)
                        {
                            int cmd_type = global.JobEnd.data[i] & 0x00ff; // cmd_type 
                            int para = ((global.JobEnd.data[i]) >> 8) & 0x00ff;
                            ProcJobEndAdd(cmd_type, para);
                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Making the document-start slot current unchecks the other three, whose own handlers then
        /// do nothing because they are unchecked, and re-runs the tab handler to clear and reload
        /// both macro lists for this slot. Entries added to MacroLeft but not yet saved are dropped
        /// by that reload.
        /// </summary>
        private void radioButton_DocStart_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_DocStart.Checked)
            {
                radioButton_DocEnd.Checked = false;
                radioButton_JobStart.Checked = false;
                radioButton_JobEnd.Checked = false;
                tabControl1_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Same steps as radioButton_DocStart_CheckedChanged for the document-end slot.
        /// </summary>
        private void radioButton_DocEnd_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_DocEnd.Checked)
            {
                radioButton_DocStart.Checked = false;
                radioButton_JobStart.Checked = false;
                radioButton_JobEnd.Checked = false;
                tabControl1_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Same steps as radioButton_DocStart_CheckedChanged for the job-start slot.
        /// </summary>
        private void radioButton_JobStart_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_JobStart.Checked)
            {
                radioButton_DocStart.Checked = false;
                radioButton_DocEnd.Checked = false;
                radioButton_JobEnd.Checked = false;
                tabControl1_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Same steps as radioButton_DocStart_CheckedChanged for the job-end slot.
        /// </summary>
        private void radioButton_JobEnd_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_JobEnd.Checked)
            {
                radioButton_DocStart.Checked = false;
                radioButton_DocEnd.Checked = false;
                radioButton_JobStart.Checked = false;
                tabControl1_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Adds the command selected in MacroRight to the checked macro slot, with the parameter
        /// from textBox_macro_param. A slot holds at most 13 entries; a further click returns
        /// without a message.
        /// </summary>
        private void button_macro_add_Click(object sender, EventArgs e)
        {
            int cmd_type, param;
            if (radioButton_DocStart.Checked)
            {
                cmd_type = MacroRight.SelectedIndex;
                if (MacroLeft.Items.Count >= 13)
                {
                    return;
                }
                // An empty parameter box means 0. For command 12 the text is read as hexadecimal
                // and for the others as decimal. Text that cannot be parsed counts as -1, out of
                // range.
                if (textBox_macro_param.Text != "")
                {
                    if (cmd_type != 12) // Other Process
                    {
                        param = int.TryParse(textBox_macro_param.Text, out int value) ? value : -1;
                    }
                    else // Search Keyword
                    {
                        param = int.TryParse(textBox_macro_param.Text, System.Globalization.NumberStyles.HexNumber, null, out int value) ? value : -1;
                    }

                    // The 0 to 255 range applies only to commands whose CmdList num is above 0,
                    // because the value must fit the high byte when packed. Hexadecimal "100" is
                    // 256 and rejected, and "1A" typed for a decimal command fails to parse,
                    // becomes -1 and is rejected. Commands with num 0 accept any value, and the
                    // add method stores 0 for them.
                    if (global.CmdList[cmd_type].num > 0)
                    {
                        if ((param > 255) || (param < 0))
                        {
                            MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                    }
                }
                else
                {
                    param = 0;
                }
                ProcDocStartAdd(MacroRight.SelectedIndex, param);
            }
            else if (radioButton_DocEnd.Checked)
            {
                // Same parsing and range checks as the document-start branch, applied to the
                // document-end slot.
                cmd_type = MacroRight.SelectedIndex;
                if (MacroLeft.Items.Count >= 13)
                {
                    return;
                }
                if (textBox_macro_param.Text != "")
                {
                    if (cmd_type != 12) // Other Process
                    {
                        param = int.TryParse(textBox_macro_param.Text, out int value) ? value : -1;
                    }
                    else // Search Keyword
                    {
                        param = int.TryParse(textBox_macro_param.Text, System.Globalization.NumberStyles.HexNumber, null, out int value) ? value : -1;
                    }
                    if (global.CmdList[cmd_type].num > 0)
                    {
                        if ((param > 255) || (param < 0))
                        {
                            MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                    }
                }
                else
                {
                    param = 0;
                }
                ProcDocEndAdd(MacroRight.SelectedIndex, param);
            }
            else if (radioButton_JobStart.Checked)
            {
                // Same parsing and range checks as the document-start branch, applied to the
                // job-start slot.
                cmd_type = MacroRight.SelectedIndex;
                if (MacroLeft.Items.Count >= 13)
                {
                    return;
                }
                if (textBox_macro_param.Text != "")
                {
                    if (cmd_type != 12) // Other Process
                    {
                        param = int.TryParse(textBox_macro_param.Text, out int value) ? value : -1;
                    }
                    else // Search Keyword
                    {
                        param = int.TryParse(textBox_macro_param.Text, System.Globalization.NumberStyles.HexNumber, null, out int value) ? value : -1;
                    }
                    if (global.CmdList[cmd_type].num > 0)
                    {
                        if ((param > 255) || (param < 0))
                        {
                            MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                    }
                }
                else
                {
                    param = 0;
                }
                ProcJobStartAdd(MacroRight.SelectedIndex, param);
            }
            else if (radioButton_JobEnd.Checked)
            {
                // Same parsing and range checks as the document-start branch, applied to the
                // job-end slot.
                cmd_type = MacroRight.SelectedIndex;
                if (MacroLeft.Items.Count >= 13)
                {
                    return;
                }
                if (textBox_macro_param.Text != "")
                {
                    if (cmd_type != 12) // Other Process
                    {
                        param = int.TryParse(textBox_macro_param.Text, out int value) ? value : -1;
                    }
                    else // Search Keyword
                    {
                        param = int.TryParse(textBox_macro_param.Text, System.Globalization.NumberStyles.HexNumber, null, out int value) ? value : -1;
                    }

                    if (global.CmdList[cmd_type].num > 0)
                    {
                        if ((param > 255) || (param < 0))
                        {
                            MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                    }
                }
                else
                {
                    param = 0;
                }
                ProcJobEndAdd(MacroRight.SelectedIndex, param);
            }
        }
    }
}
