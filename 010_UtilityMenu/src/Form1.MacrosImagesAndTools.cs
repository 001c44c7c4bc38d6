/*
 * Handles the form's macro, image, output-setting and tool buttons. The macro list on the left is
 * kept row for row in step with one of four backing lists, chosen by the DocStart, DocEnd,
 * JobStart or JobEnd radio button, while the right list indexes global.CmdList. Image handlers
 * share select_image, set by ImageBoxInit, to pick one of eight slots whose converted image and
 * thumbnail are written to files and passed on for prn_name. Save methods fill global structures
 * before ConfigData writes them; load methods read first, then fill controls; apply buttons then
 * restart the status service.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace UtilityMenu
{
	public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// 登録ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_macro_chg_Click(object sender, System.EventArgs e)
        {
            // Nothing happens without a selected row. num then indexes both MacroLeft.Items and
            // the backing list of the checked radio button, which hold their rows in the same
            // order.
            if (this.MacroLeft.SelectedIndex != -1)
            {
                int num = this.MacroLeft.SelectedIndex;

                // A command without a parameter leaves the box empty. Text that cannot be parsed
                // counts as -1, out of range.
                int param = (this.textBox_macro_param.Text != "") ? (int.TryParse(this.textBox_macro_param.Text, out int value) ? value : -1) : 0;

                // Only the branch of the checked radio button runs. All four branches do the same
                // steps on their own list, so a change to one branch has to be made to the other
                // three.
                if (this.radioButton_DocStart.Checked == true)
                {
                    // The cast requires every element of sort_doc_before_list to be a
                    // global.CommandDestList.
                    global.CommandDestList doc_list = (global.CommandDestList)this.sort_doc_before_list[num];
                    
                    // An entry whose num is zero or below takes no change: the handler ends
                    // without a message and the row stays as it was.
                    if (doc_list.num > 0)
                    {
                        // The row text is the command name, a comma and the number, for example a
                        // parameter of 12 gives "<command>,12". It is built here but only shown
                        // once the value has passed the check below.
                        string param_message = global.CmdList[doc_list.src].command + "," + param.ToString();

                        // The 0 to 255 range applies only when the command that src points to in
                        // global.CmdList has a num above zero. There, 300 or unparsable text (-1)
                        // shows the limit message and nothing is stored. If that num is zero, the
                        // value is stored unchecked.
                        if (global.CmdList[doc_list.src].num > 0)
                        {
                            if ((param > 255) || (param < 0))
                            {
                                MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        // Only parameter[0] is written. MacroLeft_SelectedIndexChanged reads this
                        // same slot back into the text box.
                        doc_list.parameter[0] = param;
                        // The edited entry is put back at the same index, and the row text is
                        // replaced at that index too, so list box and backing list stay aligned.
                        this.sort_doc_before_list[num] = doc_list;
                        this.MacroLeft.Items[num] = param_message;
                        return;
                    }
                }

                else if (this.radioButton_DocEnd.Checked == true)
                {
                    // Same steps as the DocStart branch, on sort_doc_after_list.
                    global.CommandDestList doc_list = (global.CommandDestList)this.sort_doc_after_list[num];

                    if (doc_list.num > 0)
                    {
                        string param_message = global.CmdList[doc_list.src].command + "," + param.ToString();

                        if (global.CmdList[doc_list.src].num > 0)
                        {
                            if ((param > 255) || (param < 0))
                            {
                                MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        doc_list.parameter[0] = param;
                        this.sort_doc_after_list[num] = doc_list;
                        this.MacroLeft.Items[num] = param_message;
                        return;
                    }
                }

                else if (this.radioButton_JobStart.Checked == true)
                {
                    // Same steps as the DocStart branch, on sort_job_before_list.
                    global.CommandDestList job_list = (global.CommandDestList)this.sort_job_before_list[num];

                    if (job_list.num > 0)
                    {
                        string param_message = global.CmdList[job_list.src].command + "," + param.ToString();

                        if (global.CmdList[job_list.src].num > 0)
                        {
                            if ((param > 255) || (param < 0))
                            {
                                MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        job_list.parameter[0] = param;
                        this.sort_job_before_list[num] = job_list;
                        this.MacroLeft.Items[num] = param_message;
                        return;
                    }
                }

                else if (this.radioButton_JobEnd.Checked == true)
                {
                    // Same steps as the DocStart branch, on sort_job_after_list.
                    global.CommandDestList job_list = (global.CommandDestList)this.sort_job_after_list[num];

                    if (job_list.num > 0)
                    {
                        string param_message = global.CmdList[job_list.src].command + "," + param.ToString();

                        if (global.CmdList[job_list.src].num > 0)
                        {
                            if ((param > 255) || (param < 0))
                            {
                                MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        job_list.parameter[0] = param;
                        this.sort_job_after_list[num] = job_list;
                        this.MacroLeft.Items[num] = param_message;
                        return;
                    }
                }

            }

        }
        /// <summary>
        /// 削除ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_macro_del_Click(object sender, System.EventArgs e)
        {
            // Each branch removes the same index from MacroLeft.Items and from its backing list.
            // Removing from only one would shift every later row out of step with its entry.
            if (this.MacroLeft.SelectedIndex != -1)
            {
                if (this.radioButton_DocStart.Checked == true)
                {
                    int num = this.MacroLeft.SelectedIndex;
                    global.CommandDestList doc_list = (global.CommandDestList)this.sort_doc_before_list[num];
                    this.MacroLeft.Items.RemoveAt(num);
                    this.sort_doc_before_list.RemoveAt(num);
                }
                else if (this.radioButton_DocEnd.Checked == true)
                {
                    int num = this.MacroLeft.SelectedIndex;
                    global.CommandDestList doc_list = (global.CommandDestList)this.sort_doc_after_list[num];
                    this.MacroLeft.Items.RemoveAt(num);
                    this.sort_doc_after_list.RemoveAt(num);
                }
                else if (this.radioButton_JobStart.Checked == true)
                {
                    int num = this.MacroLeft.SelectedIndex;
                    global.CommandDestList job_list = (global.CommandDestList)this.sort_job_before_list[num];
                    this.MacroLeft.Items.RemoveAt(num);
                    this.sort_job_before_list.RemoveAt(num);
                }
                else if (this.radioButton_JobEnd.Checked == true)
                {
                    int num = this.MacroLeft.SelectedIndex;
                    global.CommandDestList job_list = (global.CommandDestList)this.sort_job_after_list[num];
                    this.MacroLeft.Items.RemoveAt(num);
                    this.sort_job_after_list.RemoveAt(num);
                }
            }
        }
        /// <summary>
        /// 上移動ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_macro_up_Click(object sender, System.EventArgs e)
        {
			// Moves the selected row up one place by swapping it with the row above in both the
			// list box and the backing list, so the pair stays aligned. Row 0 and no selection
			// (-1) are left as they are.
			int target = this.MacroLeft.SelectedIndex;

			if (target > 0)
            {
                int target1 = target - 1;

				// obj_Item first holds the list box row and is then reused as the swap temporary
				// for the backing list.
				object obj_Item = this.MacroLeft.Items[target1];
                this.MacroLeft.Items[target1] = this.MacroLeft.Items[target];
                this.MacroLeft.Items[target] = obj_Item;

                if (this.radioButton_DocStart.Checked == true)
                {
                    obj_Item = this.sort_doc_before_list[target1];
                    this.sort_doc_before_list[target1] = this.sort_doc_before_list[target];
                    this.sort_doc_before_list[target] = obj_Item;
                }
                else if (this.radioButton_DocEnd.Checked == true)
                {
                    obj_Item = this.sort_doc_after_list[target1];
                    this.sort_doc_after_list[target1] = this.sort_doc_after_list[target];
                    this.sort_doc_after_list[target] = obj_Item;
                }
                else if (this.radioButton_JobStart.Checked == true)
                {
                    obj_Item = this.sort_job_before_list[target1];
                    this.sort_job_before_list[target1] = this.sort_job_before_list[target];
                    this.sort_job_before_list[target] = obj_Item;
                }
                else if (this.radioButton_JobEnd.Checked == true)
                {
                    obj_Item = this.sort_job_after_list[target1];
                    this.sort_job_after_list[target1] = this.sort_job_after_list[target];
                    this.sort_job_after_list[target] = obj_Item;
                }

                // The selection follows the moved row, so pressing again keeps moving it upward.
                // Setting SelectedIndex raises MacroLeft_SelectedIndexChanged, which refreshes the
                // parameter box.
                this.MacroLeft.SelectedIndex = target1;
            }
        }

        /// <summary>
        /// 下移動ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_macro_down_Click(object sender, System.EventArgs e)
        {
            int target = this.MacroLeft.SelectedIndex;
            // The last row cannot move down. With 3 rows, indexes 0 and 1 pass, index 2 fails
            // against Count - 1 = 2, and -1 means no selection.
            if (target > -1 && target < this.MacroLeft.Items.Count - 1)
            {
                int target1 = target + 1;

                object obj_Item = this.MacroLeft.Items[target1];
                this.MacroLeft.Items[target1] = this.MacroLeft.Items[target];
                this.MacroLeft.Items[target] = obj_Item;

                if (this.radioButton_DocStart.Checked == true)
                {
                    obj_Item = this.sort_doc_before_list[target1];
                    this.sort_doc_before_list[target1] = this.sort_doc_before_list[target];
                    this.sort_doc_before_list[target] = obj_Item;
                }
                else if (this.radioButton_DocEnd.Checked == true)
                {
                    obj_Item = this.sort_doc_after_list[target1];
                    this.sort_doc_after_list[target1] = this.sort_doc_after_list[target];
                    this.sort_doc_after_list[target] = obj_Item;
                }
                else if (this.radioButton_JobStart.Checked == true)
                {
                    obj_Item = this.sort_job_before_list[target1];
                    this.sort_job_before_list[target1] = this.sort_job_before_list[target];
                    this.sort_job_before_list[target] = obj_Item;
                }
                else if (this.radioButton_JobEnd.Checked == true)
                {
                    obj_Item = this.sort_job_after_list[target1];
                    this.sort_job_after_list[target1] = this.sort_job_after_list[target];
                    this.sort_job_after_list[target] = obj_Item;
                }

                // The selection follows the row, as in the upward move.
                this.MacroLeft.SelectedIndex = target1;
            }
        }

        /// <summary>
        /// マクロ（左側）選択変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void MacroLeft_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // These defaults apply when no radio button is checked: num 0 leads to a disabled,
            // empty parameter box.
            string param_str = "";
            int num = 0;

            // With no selection the text box is left as it was, but the buttons below are still
            // switched.
            if (this.MacroLeft.SelectedIndex != -1)
            {
                if (this.radioButton_DocStart.Checked == true)
                {
                    global.CommandDestList left = (global.CommandDestList)this.sort_doc_before_list[this.MacroLeft.SelectedIndex];
                    param_str = left.parameter[0].ToString();
                    num = left.num;
                }
                else if (this.radioButton_DocEnd.Checked == true)
                {
                    global.CommandDestList left = (global.CommandDestList)this.sort_doc_after_list[this.MacroLeft.SelectedIndex];
                    param_str = left.parameter[0].ToString();
                    num = left.num;
                }
                else if (this.radioButton_JobStart.Checked == true)
                {
                    global.CommandDestList left = (global.CommandDestList)this.sort_job_before_list[this.MacroLeft.SelectedIndex];
                    param_str = left.parameter[0].ToString();
                    num = left.num;
                }
                else if (this.radioButton_JobEnd.Checked == true)
                {
                    global.CommandDestList left = (global.CommandDestList)this.sort_job_after_list[this.MacroLeft.SelectedIndex];
                    param_str = left.parameter[0].ToString();
                    num = left.num;
                }

                // The parameter box can be edited only for entries whose num is above zero. This
                // is the same test button_macro_chg_Click makes before it stores a value.
                if (num > 0)
                {
                    textBox_macro_param.Enabled = true;
                    textBox_macro_param.Text = param_str;
                }
                else
                {
                    textBox_macro_param.Enabled = false;
                    textBox_macro_param.Text = "";
                }
            }
            // A row on the left can be changed, deleted or moved but not added.
            // MacroRight_SelectedIndexChanged sets the opposite state, so the list clicked last
            // decides which buttons work.
            this.button_macro_add.Enabled = false;
            this.button_macro_chg.Enabled = true;
            this.button_macro_del.Enabled = true;
            this.button_macro_up.Enabled = true;
            this.button_macro_down.Enabled = true;
        }


        /// <summary>
        /// マクロ（右側）選択変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MacroRight_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The right list's index picks a command straight from global.CmdList, so its rows
            // follow that array's order. The text box shows that command's parameter[0].
            string param_str = global.CmdList[this.MacroRight.SelectedIndex].parameter[0].ToString();

            // A command whose num is zero takes no parameter, so the box is cleared and locked.
            if (global.CmdList[this.MacroRight.SelectedIndex].num > 0)
            {
                textBox_macro_param.Enabled = true;
                textBox_macro_param.Text = param_str;
            }
            else
            {
                textBox_macro_param.Enabled = false;
                textBox_macro_param.Text = "";
            }
            this.button_macro_add.Enabled = true;
            this.button_macro_chg.Enabled = false;
            this.button_macro_del.Enabled = false;
            this.button_macro_up.Enabled = false;
            this.button_macro_down.Enabled = false;
        }

        /// <summary>
        /// マクロ設定保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_macro_apply_Click(object sender, System.EventArgs e)
        {
            // Saves the settings without restarting the status service, unlike
            // button_setting_apply_Click.
            SettingSave();
        }

        /// <summary>
        /// リトラクトボタン押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

		private void button_retract_Click(object sender, System.EventArgs e)
		{
            // The retract bytes are sent only for printer types 0, 1, 2, 10, 11 and 12, and only
            // when PresenterMode is 1 or 2. Any other combination does nothing and shows no
            // message.
            if ((global.PrinterType == 0)
                || (global.PrinterType == 1)
                || (global.PrinterType == 2)
                || (global.PrinterType == 10)
                || (global.PrinterType == 11)
                || (global.PrinterType == 12))
            {
                if((global.Init.PresenterMode == 1) 
                    || (global.Init.PresenterMode == 2))
                {
                    //リトラクト
                    SelectData.SendBytesToPrinter(prn_name, global.retract_command, global.retract_command.Length);
                }
            }
		}


        /// <summary>
        /// 工場出荷完了ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_factory_Click(object sender, System.EventArgs e)
        {
            // A missing initialization file shows the file error and leaves the settings
            // untouched.
            if (File.Exists(global.INITIALIZE_INIFILE_NAME))
            {
                // The initialization file is loaded and then saved under the path GetInifile
                // returns. SettingLoad and the status service restart come only after that save.
                ConfigData.ini_file_load(global.INITIALIZE_INIFILE_NAME);
                ConfigData.ini_file_save(ConfigData.GetInifile());
                SettingLoad();
		        PrinterStatusService_Restart();
            }
            else
            {
                MessageBox.Show(global.MESSAGE_FILE_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 設定反映ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_setting_apply_Click(object sender, System.EventArgs e)
        {
            // The restart comes after SettingSave, so the service starts once the save has run.
            SettingSave();
		    PrinterStatusService_Restart();
        }

        
        /// <summary>
        /// イメージボックス初期化
        /// </summary>
        private void ImageBoxInit(int image_no)
        {
            // All eight borders are cleared first, so at most one box shows a frame. An image_no
            // outside 1 to 8 leaves no box framed but is still stored in select_image.
            this.pictureBox_image1.BorderStyle = BorderStyle.None;
            this.pictureBox_image2.BorderStyle = BorderStyle.None;
            this.pictureBox_image3.BorderStyle = BorderStyle.None;
            this.pictureBox_image4.BorderStyle = BorderStyle.None;
            this.pictureBox_image5.BorderStyle = BorderStyle.None;
            this.pictureBox_image6.BorderStyle = BorderStyle.None;
            this.pictureBox_image7.BorderStyle = BorderStyle.None;
            this.pictureBox_image8.BorderStyle = BorderStyle.None;

            if (image_no == 1)
            {
                this.pictureBox_image1.BorderStyle = BorderStyle.FixedSingle;
            }
            else if (image_no == 2)
            {
                this.pictureBox_image2.BorderStyle = BorderStyle.FixedSingle;
            }
            else if (image_no == 3)
            {
                this.pictureBox_image3.BorderStyle = BorderStyle.FixedSingle;
            }
            else if (image_no == 4)
            {
                this.pictureBox_image4.BorderStyle = BorderStyle.FixedSingle;
            }
            else if (image_no == 5)
            {
                this.pictureBox_image5.BorderStyle = BorderStyle.FixedSingle;
            }
            else if (image_no == 6)
            {
                this.pictureBox_image6.BorderStyle = BorderStyle.FixedSingle;
            }
            else if (image_no == 7)
            {
                this.pictureBox_image7.BorderStyle = BorderStyle.FixedSingle;
            }
            else if (image_no == 8)
            {
                this.pictureBox_image8.BorderStyle = BorderStyle.FixedSingle;
            }
            // select_image is the 1-based slot that select_image_name_get and
            // button_image_update_Click use. The update stores the slot's settings at index
            // select_image - 1.
            this.select_image = image_no;
        }

        /// <summary>
        /// Each box click selects its slot and restores that slot's last applied conversion pattern
        /// and output type from the 0-based global arrays. For example, box 3 reads index 2.
        /// </summary>
        private void pictureBox_image1_Click(object sender, System.EventArgs e)
        {
            this.ImageBoxInit(1);
            this.comboBox_convert_pattern.SelectedIndex = global.image_conv_pattern[0];
            this.comboBox_output_type.SelectedIndex = global.image_out_type[0];
        }

        private void pictureBox_image2_Click(object sender, System.EventArgs e)
        {
            this.ImageBoxInit(2);
            this.comboBox_convert_pattern.SelectedIndex = global.image_conv_pattern[1];
            this.comboBox_output_type.SelectedIndex = global.image_out_type[1];
        }

        private void pictureBox_image3_Click(object sender, System.EventArgs e)
        {
            this.ImageBoxInit(3);
            this.comboBox_convert_pattern.SelectedIndex = global.image_conv_pattern[2];
            this.comboBox_output_type.SelectedIndex = global.image_out_type[2];
        }

        private void pictureBox_image4_Click(object sender, System.EventArgs e)
        {
            this.ImageBoxInit(4);
            this.comboBox_convert_pattern.SelectedIndex = global.image_conv_pattern[3];
            this.comboBox_output_type.SelectedIndex = global.image_out_type[3];
        }

        private void pictureBox_image5_Click(object sender, System.EventArgs e)
        {
            this.ImageBoxInit(5);
            this.comboBox_convert_pattern.SelectedIndex = global.image_conv_pattern[4];
            this.comboBox_output_type.SelectedIndex = global.image_out_type[4];
        }

        private void pictureBox_image6_Click(object sender, System.EventArgs e)
        {
            this.ImageBoxInit(6);
            this.comboBox_convert_pattern.SelectedIndex = global.image_conv_pattern[5];
            this.comboBox_output_type.SelectedIndex = global.image_out_type[5];
        }

        private void pictureBox_image7_Click(object sender, System.EventArgs e)
        {
            this.ImageBoxInit(7);
            this.comboBox_convert_pattern.SelectedIndex = global.image_conv_pattern[6];
            this.comboBox_output_type.SelectedIndex = global.image_out_type[6];
        }

        private void pictureBox_image8_Click(object sender, System.EventArgs e)
        {
            this.ImageBoxInit(8);
            this.comboBox_convert_pattern.SelectedIndex = global.image_conv_pattern[7];
            this.comboBox_output_type.SelectedIndex = global.image_out_type[7];
        }

        /// <summary>
        /// ファイル指定ボタンイベント
        /// </summary>
        private void button_file_referring_Click(object sender, System.EventArgs e)
        {
            // openFileDialog1 is shared with button_image_referring_Click, so each handler clears
            // the previous name and directory and sets its own filter before showing it.
            this.openFileDialog1.FileName = "";
            this.openFileDialog1.InitialDirectory = "";
            this.openFileDialog1.Filter = global.FilterBinaryFileString;
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Only OK copies the path. Cancelling leaves the text box unchanged.
                this.textBox_file_name.Text = this.openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// ファイル送りボタンイベント
        /// </summary>
        private void button_file_send_Click(object sender, System.EventArgs e)
        {
            // With no printer name the click does nothing. With a printer but no file chosen, the
            // error message appears and nothing is sent.
            if (prn_name == null) return;
            if (this.textBox_file_name.Text == "")
            {
                MessageBox.Show(global.MESSAGE_NONSELECT_FILE_STRING, global.MESSAGE_TYPE_ERROR_STRING);
            }
            else
            {
                PrintData.SendFileToPrinter(prn_name, this.textBox_file_name.Text);
            }
        }

        /// <summary>
        /// イメージ指定ボタンイベント
        /// </summary>
        private void button_image_referring_Click(object sender, System.EventArgs e)
        {
            this.openFileDialog1.FileName = "";
            this.openFileDialog1.InitialDirectory = "";
            this.openFileDialog1.Filter = global.FilterImageFileString;
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.textBox_image_name.Text = this.openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// 選択画像名称取得
        /// </summary>
        private void select_image_name_get(ref string image_name, ref string thumbnail_name, ref PictureBox select_picture)
        {
            // Maps select_image to its image file, thumbnail file and picture box. Any value other
            // than 1 to 7, including 0 before a box was clicked, falls to slot 8.
            if (this.select_image == 1)
            {
                image_name = global.IMAGE_01_NAME;
                thumbnail_name = global.THUMBNAIL_01_NAME;
                select_picture = this.pictureBox_image1;
            }
            else if (this.select_image == 2)
            {
                image_name = global.IMAGE_02_NAME;
                thumbnail_name = global.THUMBNAIL_02_NAME;
                select_picture = this.pictureBox_image2;
            }
            else if (this.select_image == 3)
            {
                image_name = global.IMAGE_03_NAME;
                thumbnail_name = global.THUMBNAIL_03_NAME;
                select_picture = this.pictureBox_image3;
            }
            else if (this.select_image == 4)
            {
                image_name = global.IMAGE_04_NAME;
                thumbnail_name = global.THUMBNAIL_04_NAME;
                select_picture = this.pictureBox_image4;
            }
            else if (this.select_image == 5)
            {
                image_name = global.IMAGE_05_NAME;
                thumbnail_name = global.THUMBNAIL_05_NAME;
                select_picture = this.pictureBox_image5;
            }
            else if (this.select_image == 6)
            {
                image_name = global.IMAGE_06_NAME;
                thumbnail_name = global.THUMBNAIL_06_NAME;
                select_picture = this.pictureBox_image6;
            }
            else if (this.select_image == 7)
            {
                image_name = global.IMAGE_07_NAME;
                thumbnail_name = global.THUMBNAIL_07_NAME;
                select_picture = this.pictureBox_image7;
            }
            else
            {
                image_name = global.IMAGE_08_NAME;
                thumbnail_name = global.THUMBNAIL_08_NAME;
                select_picture = this.pictureBox_image8;
            }
        }

        /// <summary>
        /// 画像削除ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_image_del_Click(object sender, System.EventArgs e)
        {
            // The three refs start null and are always filled by select_image_name_get, because
            // its else branch covers every remaining value.
            string image_name = null;
            string thumbnail_name = null;
            PictureBox select_picture = null;

            select_image_name_get(ref image_name, ref thumbnail_name, ref select_picture);

            // File.Delete does not throw when the file is absent, so deleting an empty slot only
            // clears the picture box.
            File.Delete(image_name);
            File.Delete(thumbnail_name);
            select_picture.Image = null;
        }

        /// <summary>
        /// 画像更新ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_image_update_Click(object sender, System.EventArgs e)
        {
            string image_name = null;
            string thumbnail_name = null;
            int thumbnail_width;
            int thumbnail_height;
            // The combo box choices are read first. They are stored into the per-slot global
            // arrays only after the write and registration have run.
            int output_type = this.comboBox_output_type.SelectedIndex;
            int conv_pattern = this.comboBox_convert_pattern.SelectedIndex;

            // An empty path returns before any file is opened.
            if(this.textBox_image_name.Text == "")
            {
                return;
            }

            // Any exception from reading, copying, converting, saving or registering ends the
            // handler with no message, and the slot's stored choices stay unchanged.
            try
            {

                // img stays open until the end because its palette is read again further down.
                // org_img holds the pixels that are actually converted.
                Image img = Image.FromFile(this.textBox_image_name.Text);
                Image org_img = null;
                // A source palette with two entries leads to TrueToMono below. Any other count,
                // such as 16 or 256, takes the ami10_convert route.
                int color_count = img.Palette.Entries.Length;
                // Copies keep the image's pixel format, but an indexed one, which Graphics cannot
                // draw on, is copied as 32-bit.
                System.Drawing.Imaging.PixelFormat copy_format = (img.PixelFormat & System.Drawing.Imaging.PixelFormat.Indexed) != 0 ? System.Drawing.Imaging.PixelFormat.Format32bppArgb : img.PixelFormat;
                // rev_flag is passed on to WriteImageToFile, and bit32_flg picks the converter.
                // Both are set only from color_count and output_type.
                bool rev_flag = false;
                bool bit32_flg = false;

                // 出力タイプ1で高さ200ピクセルを超える場合は上部200ピクセルのみ取り込む
                if ((output_type == 1) && (img.Height > 200))
                {
                    // Graphics.FromImage cannot draw onto an indexed pixel format such as 1bpp, so
                    // one-bit images are cut by the ImageData helper instead of by drawing, and
                    // 16 or 256 colour images are drawn onto a 32-bit copy.
                    if(img.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
                    {
                        // The helper gets a Bitmap copy of the one-bit source and a row limit of
                        // 200.
                        org_img = ImageData.Create1bppImage(new Bitmap(img), 200);
                    }
                    else
                    {
                        // The source is copied into a new bitmap of the copy format, so all later
                        // steps work on org_img rather than on the image read from the file.
                        org_img = new Bitmap(img.Width, 200, copy_format);
                        // The same rectangle is used as source and target, so the top 200 rows are
                        // copied at 1:1 with no scaling. For example, a 640x480 image becomes
                        // 640x200.
                        Graphics g = Graphics.FromImage(org_img);
                        Rectangle rect = new Rectangle(0, 0, img.Width, 200);
                        g.DrawImage(img, rect, rect, GraphicsUnit.Pixel);
                        // The Graphics is disposed before org_img is read again.
                        g.Dispose();
                    }
                }
                else
                {
                    if (img.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
                    {
                        // Without the height cap the full height is passed, so every row is kept.
                        org_img = ImageData.Create1bppImage(new Bitmap(img), img.Height);
                    }
                    else
                    {
                        // Same copy as above at full size, for example 640x480 stays 640x480.
                        org_img = new Bitmap(img.Width, img.Height, copy_format);
                        Graphics g = Graphics.FromImage(org_img);
                        Rectangle rect = new Rectangle(0, 0, img.Width, img.Height );
                        g.DrawImage(img, rect, rect, GraphicsUnit.Pixel);
                        g.Dispose();
                    }
                }

                // For two-colour images rev_flag depends on which palette entry is brighter and on
                // output_type. If entry 0 is darker than entry 1, output type 1 sets the flag and
                // other types clear it. If entry 0 is as bright or brighter, the choice flips, and
                // equal brightness counts as that case.
                if (color_count == 2)
                {
                    float f1= img.Palette.Entries[0].GetBrightness();
                    float f2 = img.Palette.Entries[1].GetBrightness();
                    if (f1 < f2)
                    {
                        if (output_type == 1)
                        {
                            rev_flag = true;
                        }
                        else
                        {
                            rev_flag = false;
                        }
                    }
                    else
                    {
                        if (output_type == 1)
                        {
                            rev_flag = false;
                        }
                        else
                        {
                            rev_flag = true;
                        }
                    }
                }
                else
                {
                    // All other images get rev_flag set for every output type except 1, and they
                    // are converted with the chosen pattern.
                    if (output_type == 1)
                    {
                        rev_flag = false;
                    }
                    else
                    {
                        rev_flag = true;
                    }
                    bit32_flg = true;
                }

 
                // The thumbnail keeps the aspect ratio with its longer side at 100 pixels. 400x200
                // gives tmp 4 and 100x50, and 150x300 gives tmp 3 and 50x100. A square goes to the
                // else branch and becomes 100x100. The cast truncates, so 333x100 gives 100x30.
                if (org_img.Width > org_img.Height)
                {
                    double tmp = org_img.Width / 100.0;
                    thumbnail_width = 100;
                    thumbnail_height = (int)(org_img.Height / tmp);
                }
                else
                {
                    double tmp = org_img.Height / 100.0;
                    thumbnail_width = (int)(org_img.Width / tmp);
                    thumbnail_height = 100;
                }
                if (org_img != null)
                {
                    PictureBox select_picture = null;
                    // bitmap_trans is a new Bitmap copy of org_img handed to the converter. It is
                    // disposed with the converted image and the thumbnail.
                    Bitmap bitmap_trans = new Bitmap(org_img);
                    Bitmap converted = null;
                    // bit32_flg is false only for two-entry palettes, which use TrueToMono.
                    // Otherwise ami10_convert applies conv_pattern.
                    if (bit32_flg == false)
                    { 
                        converted = ImageData.TrueToMono(bitmap_trans);
                    }
                    else
                    {
                        converted = ImageData.ami10_convert(bitmap_trans, conv_pattern);
                    }
                    // The thumbnail is made from the converted image, so the picture box shows the
                    // converted result rather than the source. The abort callback never cancels.
                    Image thumbnail = converted.GetThumbnailImage(thumbnail_width, thumbnail_height, new Image.GetThumbnailImageAbort(() => false), IntPtr.Zero);
                    // Slot names are fetched only here, after conversion, from select_image.
                    select_image_name_get(ref image_name, ref thumbnail_name, ref select_picture);
                    thumbnail.Save(thumbnail_name);
                    // ImageLocation makes the box load the thumbnail file saved just above, so the
                    // save has to come first.
                    select_picture.ImageLocation = thumbnail_name;
                    // The full image is written to the slot file with rev_flag, output type and
                    // pattern before RegistImageToPrinter is called for prn_name.
                    ImageData.WriteImageToFile(image_name, converted, rev_flag, output_type, conv_pattern);
                    ImageData.RegistImageToPrinter(prn_name);

                    bitmap_trans.Dispose();
                    converted.Dispose();
                    thumbnail.Dispose();
                    // These run only after the write and registration, so the box click handlers
                    // later restore what was last applied to this slot.
                    global.image_conv_pattern[select_image - 1] = conv_pattern;
                    global.image_out_type[select_image - 1] = output_type;
                }
                img.Dispose();
                org_img.Dispose();
            }
            catch
            {
            }

        }

        /// <summary>
        /// 再印刷ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_reprint_Click(object sender, System.EventArgs e)
        {
            // Resends the saved print data. A missing or zero-length PRINT_TEMP_NAME file sends
            // nothing, and any other file goes to prn_name as it is.
            FileInfo Fi = new FileInfo(global.PRINT_TEMP_NAME);
            if (Fi.Exists == true)
            {
                if (Fi.Length == 0)
                {
                    return;
                }
                else
                {
                    PrintData.SendFileToPrinter(prn_name, global.PRINT_TEMP_NAME);
                }
            }
        }
        #region リモート出力

        /// <summary>
        /// リモート出力　設定保存
        /// </summary>
        private void RemoteSettingSave()
        {
            // The values go into the shared global.RemoteInit first, and the file is then written
            // from those values. Text that is no number is out of range, and nothing is saved.
            if (!int.TryParse(textBox_remote_command.Text, out int command) || !int.TryParse(textBox_remote_timeout.Text, out int timeout))
            {
                MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Both values are stored together, and only after both have parsed.
            global.RemoteInit.Command = command;
            global.RemoteInit.Timeout = timeout;

            ConfigData.remote_ini_file_save(ConfigData.GetRemoteInifile());
        }

        /// <summary>
        /// リモート出力　設定ロード
        /// </summary>
        private void RemoteSettingLoad()
        {
            // The file is read into global.RemoteInit first, and the controls are then filled from
            // it.
            ConfigData.remote_ini_file_load(ConfigData.GetRemoteInifile());

            // Numbers are shown as plain integer text, the same form RemoteSettingSave parses
            // back.
            textBox_remote_command.Text = global.RemoteInit.Command.ToString();
            textBox_remote_timeout.Text = global.RemoteInit.Timeout.ToString();
        }
        #endregion

        #region メール出力
        /// <summary>
        /// メール出力　設定保存
        /// </summary>
        private void MailSettingSave()
        {
            // A port that is no number is out of range, and nothing is saved.
            if (!int.TryParse(textBox_mail_port.Text, out int port))
            {
                MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The text fields are stored as typed, with no checks. Only the port is parsed.
            global.MailInit.Smtp = textBox_mail_smtp.Text;
            global.MailInit.Port = port;
            global.MailInit.From = textBox_mail_from.Text;
            global.MailInit.To = textBox_mail_to.Text;
            global.MailInit.Id = textBox_mail_id.Text;
            global.MailInit.Pass = textBox_mail_pass.Text;
            // Flag is cleared before the checks so that an unchecked box drops its bit. Each box
            // adds one bit, for example paper out and cover open give 0x01 | 0x08 = 0x09, and all
            // nine boxes give 0x1FF.
            global.MailInit.Flag = 0;

            if (checkBox_paper_out.Checked == true)
            {
                global.MailInit.Flag |= 0x01;
            }
            if(checkBox_paper_problem.Checked == true)
            {
                global.MailInit.Flag |= 0x02;
            }
            if (checkBox_paper_jam.Checked == true)
            {
                global.MailInit.Flag |= 0x04;
            }
            if (checkBox_cover_open.Checked == true)
            {
                global.MailInit.Flag |= 0x08;
            }
            if (checkBox_output_bin_full.Checked == true)
            {
                global.MailInit.Flag |= 0x10;
            }
            if (checkBox_user_intervention.Checked == true)
            {
                global.MailInit.Flag |= 0x20;
            }
            if (checkBox_offline.Checked == true)
            {
                global.MailInit.Flag |= 0x40;
            }
            if (checkBox_online.Checked == true)
            {
                global.MailInit.Flag |= 0x80;
            }
            if (checkBox_normal.Checked == true)
            {
                global.MailInit.Flag |= 0x100;
            }

            ConfigData.mail_ini_file_save(ConfigData.GetMailInifile());
        }

        /// <summary>
        /// メール出力　設定ロード
        /// </summary>
        private void MailSettingLoad()
        {
            // The file is read into global.MailInit first, and the controls are then filled from
            // it, the password included as stored.
            ConfigData.mail_ini_file_load(ConfigData.GetMailInifile());

            textBox_mail_smtp.Text = global.MailInit.Smtp;
            textBox_mail_port.Text = global.MailInit.Port.ToString();
            textBox_mail_from.Text = global.MailInit.From;
            textBox_mail_to.Text = global.MailInit.To;
            textBox_mail_id.Text = global.MailInit.Id;
            textBox_mail_pass.Text = global.MailInit.Pass;

            // Each checkbox follows its own bit, the same bit MailSettingSave writes. For example,
            // Flag 0x09 checks only paper out and cover open, and bits above 0x100 are not looked
            // at.
            if ((global.MailInit.Flag & 0x01) == 0x00)
            {
                checkBox_paper_out.Checked = false;
            }
            else
            {
                checkBox_paper_out.Checked = true;
            }
            if ((global.MailInit.Flag & 0x02) == 0x00)
            {
                checkBox_paper_problem.Checked = false;
            }
            else
            {
                checkBox_paper_problem.Checked = true;
            }
            if ((global.MailInit.Flag & 0x04) == 0x00)
            {
                checkBox_paper_jam.Checked = false;
            }
            else
            {
                checkBox_paper_jam.Checked = true;
            }
            if ((global.MailInit.Flag & 0x08) == 0x00)
            {
                checkBox_cover_open.Checked = false;
            }
            else
            {
                checkBox_cover_open.Checked = true;
            }
            if ((global.MailInit.Flag & 0x10) == 0x00)
            {
                checkBox_output_bin_full.Checked = false;
            }
            else
            {
                checkBox_output_bin_full.Checked = true;
            }
            if ((global.MailInit.Flag & 0x20) == 0x00)
            {
                checkBox_user_intervention.Checked = false;
            }
            else
            {
                checkBox_user_intervention.Checked = true;
            }
            if ((global.MailInit.Flag & 0x40) == 0x00)
            {
                checkBox_offline.Checked = false;
            }
            else
            {
                checkBox_offline.Checked = true;
            }
            if ((global.MailInit.Flag & 0x80) == 0x00)
            {
                checkBox_online.Checked = false;
            }
            else
            {
                checkBox_online.Checked = true;
            }
            if ((global.MailInit.Flag & 0x100) == 0x00)
            {
                checkBox_normal.Checked = false;
            }
            else
            {
                checkBox_normal.Checked = true;
            }
        }
        #endregion

        private void button_remote_apply_Click(object sender, System.EventArgs e)
        {
            // The restart runs after the save, and it also runs when the save returned early on a
            // parse error.
            RemoteSettingSave();
			PrinterStatusService_Restart();
        }

        private void button_mail_apply_Click(object sender, System.EventArgs e)
        {
            // As with the remote button, the restart follows the save whether or not the port
            // parsed.
            MailSettingSave();
			PrinterStatusService_Restart();
        }

        #region 入替出力
        /// <summary>
        /// 入替出力　設定保存
        /// </summary>
        private void ExchangeSettingSave()
        {
            // The combo box index is stored as the value, so the order of the combo items defines
            // what gets saved. A distance or count that is no number is out of range, and nothing
            // is saved.
            if (!int.TryParse(textBox_exchange_distance.Text, out int distance) || !int.TryParse(textBox_exchange_count.Text, out int count))
            {
                MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            global.ExchangeInit.Enable = comboBox_exchange_enable.SelectedIndex;
            global.ExchangeInit.Distance = distance;
            global.ExchangeInit.Count = count;
            // Message and URL are stored as typed, with no checks.
            global.ExchangeInit.Message = textBox_exchange_message.Text;
            global.ExchangeInit.URL = textBox_exchange_url.Text;
            global.ExchangeInit.Cut = comboBox_exchange_cut.SelectedIndex;

            ConfigData.exchange_ini_file_save(ConfigData.GetExchangeInifile());
        }

        /// <summary>
        /// 入替出力　設定ロード
        /// </summary>
        private void ExchangeSettingLoad()
        {

            // The file is read into global.ExchangeInit first, and the controls are then filled
            // from it.
            ConfigData.exchange_ini_file_load(ConfigData.GetExchangeInifile());

            // SelectedIndex is set straight from the stored number, so that number has to be a
            // valid item index of the combo box. The same holds for Cut below.
            comboBox_exchange_enable.SelectedIndex = global.ExchangeInit.Enable;
            textBox_exchange_distance.Text = global.ExchangeInit.Distance.ToString();
            textBox_exchange_count.Text = global.ExchangeInit.Count.ToString();
            textBox_exchange_message.Text = global.ExchangeInit.Message;
            textBox_exchange_url.Text = global.ExchangeInit.URL;
            comboBox_exchange_cut.SelectedIndex = global.ExchangeInit.Cut;
        }
        #endregion

        /// <summary>
        /// メモリスイッチボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_memory_sw_Click(object sender, System.EventArgs e)
        {
            // The printer name is wrapped in double quotes so that a name with spaces reaches the
            // tool as one argument. The journal and font tools do the same.
            string prn_str = "\"" + prn_name + "\"";
			// A tool that fails to start, for example because its executable is missing, is
			// ignored with no message.
			try
			{
	            // Tool by PrinterType: types 3 and 4 use the SD3W path when version is 200 or more
	            // and the SD3 path below that. Types 5 to 7 use SK4, 10 to 12 use SK5, and 8 and 9
	            // use SM4. Any other type uses MEMORY_SW_SETTING_PATH.
	            if ((global.PrinterType == 3) || (global.PrinterType == 4))
                {
                    if (version >= 200)
                    {
                        Process.Start(global.MEMORY_SW_SETTING_SD3W_PATH, prn_str);
                    }
                    else
                    {
                        Process.Start(global.MEMORY_SW_SETTING_SD3_PATH, prn_str);
                    }
                }
                else if ((global.PrinterType == 5) 
                        || (global.PrinterType == 6) 
                        || (global.PrinterType == 7))
                {
                    Process.Start(global.MEMORY_SW_SETTING_SK4_PATH, prn_str);
                }
                else if ((global.PrinterType == 10)
                    || (global.PrinterType == 11)
                    || (global.PrinterType == 12))
                {
                    Process.Start(global.MEMORY_SW_SETTING_SK5_PATH, prn_str);
                }
                else if ((global.PrinterType == 8) || (global.PrinterType == 9))
                {
                    Process.Start(global.MEMORY_SW_SETTING_SM4_PATH, prn_str);
                }
                else
                {
	                Process.Start(global.MEMORY_SW_SETTING_PATH, prn_str);
                }
            }
			catch
			{
			}
		}

        /// <summary>
        /// ジャーナルマネージャ起動ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_journal_Click(object sender, System.EventArgs e)
        {
            // Same quoting and silent start failure as the memory switch tool.
            string prn_str = "\"" + prn_name + "\"";
			try
			{
				Process.Start(global.JOURNAL_MANAGER_PATH, prn_str);
			}
			catch
			{
			}
		}

        /// <summary>
        /// フォントエディタボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_fonteditor_Click(object sender, System.EventArgs e)
        {
            // Same quoting and silent start failure as the memory switch tool.
            string prn_str = "\"" + prn_name + "\"";
			try
			{
				Process.Start(global.FONT_EDITOR_PATH, prn_str);
			}
			catch
			{
			}
		}

        /// <summary>
        /// テストプリントボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_test_print_Click(object sender, System.EventArgs e)
        {
			PrintData.TestPrint (prn_name);
        }

        /// <summary>
        /// リセットボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_reset_Click(object sender, System.EventArgs e)
        {
            PrintData.SoftReset(prn_name);
        }

        /// <summary>
        /// プリンタサービス起動ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_service_Click(object sender, System.EventArgs e)
        {
			try
			{
				// The service menu starts without arguments, and a failure to start it is ignored.
				Process.Start(global.PS_MENU_PATH);
			}
			catch
			{
			}
        }

    }
}
