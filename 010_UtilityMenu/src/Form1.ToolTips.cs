/*
 * Sets the hover text on every control of the main form to match the chosen interface language.
 * The method reads one shared setting, global.SelectLang, and branches once: an exact "ja-JP"
 * value gets Japanese captions, and every other value gets English ones. Both branches name the
 * same controls in the same order, so whichever branch runs, every listed control ends up with
 * text in that language. Because the work is all calls on the form's single toolTip1 component,
 * the form's controls must already exist before it runs.
 */
using System.Windows.Forms;


namespace UtilityMenu
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Attaches a caption to each control through the form's single ToolTip component and
        /// returns nothing. ToolTip.SetToolTip replaces any text already registered for a control,
        /// so calling this again after global.SelectLang changes relabels every control in place
        /// without first clearing the old captions. Nothing else on the form is touched: values,
        /// enabled states and layout stay as they were. A control that appeared in only one branch
        /// would keep the other language's caption after a switch, which is why the two lists must
        /// be kept in step.
        /// </summary>
        public void ToolTipSet()
        {
            // The whole choice rests on this single comparison against the literal "ja-JP". Only
            // that exact culture string takes the Japanese branch. A different code such as
            // "en-US", a plain "ja", or a differently cased "JA-JP" all fall through to the else
            // branch. An unset language therefore shows English rather than no captions at all.
            if( global.SelectLang == "ja-JP" )
            {
                // The Japanese branch begins with the read-only status fields: board number,
                // registered name, feed and cut totals, head temperature, voltage and usage
                // counters. Each entry here pairs with the entry for the same control in the else
                // branch, so a control added or removed on one side needs the same change on the
                // other.
                this.toolTip1.SetToolTip( this.textBox_board, "ボード番号を表示します。" );
                this.toolTip1.SetToolTip( this.textBox_unique, "固有登録名を表示します。" );
                this.toolTip1.SetToolTip( this.textBox_total_feed, "総紙送り量を表示します。" );
                this.toolTip1.SetToolTip( this.textBox_total_cut, "総用紙カット回数を表示します。" );
                this.toolTip1.SetToolTip( this.textBox_temp, "ヘッド温度を表示します。" );
                this.toolTip1.SetToolTip( this.textBox_volt, "電源電圧を表示します。" );
                this.toolTip1.SetToolTip( this.textBox_power, "電源投入回数を表示します。" );
                this.toolTip1.SetToolTip( this.textBox_ticketing, "発券回数を表示します。" );
                this.toolTip1.SetToolTip( this.textBox_retract, "リトラクト回数を表示します。" );
                this.toolTip1.SetToolTip( this.textBox_printer_name, "プリンタ名を表示します。" );
                this.toolTip1.SetToolTip( this.textBox_port_name, "プリンタとの接続ポート名を表示します。" );
                this.toolTip1.SetToolTip( this.textBox_driver_version, "プリンタドライバのバージョンを表示します。" );
                this.toolTip1.SetToolTip( this.textBox_rom_version, "プリンタFWのバージョンを表示します。" );
                // Two controls report status. label_status carries the printer status text, while
                // pictureBox_status_back is the image whose caption says the cause of a status is
                // marked in red. Both get a caption so that hovering over either part of the
                // status area shows help.
                this.toolTip1.SetToolTip( this.label_status, "プリンタステータスを表示します。" );
                this.toolTip1.SetToolTip( this.pictureBox_status_back, "プリンタステータスの要因を赤色で表示します。" );
                // From here the combo boxes cover driver settings such as initialization, paper
                // width, density, length, reversal, compression, watermark, journal, automatic
                // status, logo pre-printing, drawer kick, blank-area saving, logging and data
                // removal. The reduction ratio is the one text box among them, so the caption sits
                // on a TextBox, not a ComboBox.
                this.toolTip1.SetToolTip( this.comboBox_init, "プリンタオンライン時の初期化動作を選択します。" );
                this.toolTip1.SetToolTip( this.comboBox_width, "用紙幅を選択します。" );
                this.toolTip1.SetToolTip( this.comboBox_density, "印字濃度を選択します。" );
                this.toolTip1.SetToolTip( this.comboBox_paper, "用紙長の選択をします。" );
                this.toolTip1.SetToolTip( this.comboBox_reverse, "印刷の上下反転動作を選択します。" );
                this.toolTip1.SetToolTip( this.comboBox_compress, "圧縮印字動作の選択をします。" );
                this.toolTip1.SetToolTip( this.comboBox_water, "透かし印字（ウォーターマーク）動作の選択をします。" );
                this.toolTip1.SetToolTip( this.comboBox_journal, "電子ジャーナル動作の選択をします。" );
                this.toolTip1.SetToolTip( this.comboBox_autores, "自動ステータス応答動作の選択をします。" );
                this.toolTip1.SetToolTip( this.comboBox_first, "ロゴ先打ち動作の選択をします。" );
                this.toolTip1.SetToolTip( this.textBox_reduction, "縮小率の設定をします。" );
                this.toolTip1.SetToolTip( this.comboBox_drawer, "印字開始時のドロワーキック動作を選択します。" );
                this.toolTip1.SetToolTip( this.comboBox_saving, "用紙空白部分の圧縮動作を選択します。" );
                this.toolTip1.SetToolTip( this.comboBox_log, "ステータスログ出力の動作を選択します。" );
                this.toolTip1.SetToolTip( this.comboBox_remove, "ジャーナルやログの削除タイミングを設定します。" );
                this.toolTip1.SetToolTip( this.comboBox_type, "この機能は実装されていません。" );
                // button_setting_apply and button_setting2_apply carry the same caption in each
                // language, one for each settings page. The two buttons are separate controls, so
                // each needs its own SetToolTip call even though the text is identical.
                this.toolTip1.SetToolTip( this.button_setting_apply, "設定内容を登録します。" );
                // The initialization-file controls form a group of three: a text box that shows
                // the chosen file, a browse button and a clear button. Each gets its own caption
                // so the user can tell the display field from the two actions.
                this.toolTip1.SetToolTip( this.textBox_setting2_file, "選択した初期化ファイルを表示します。" );
                this.toolTip1.SetToolTip( this.button_setting2_image_referring, "初期化ファイルを選択します。" );
                this.toolTip1.SetToolTip( this.button_setting2_clear, "初期化ファイルの設定をクリアします。" );
                // The presenter settings follow: the removal-wait timeout entered as text and the
                // operation mode chosen from a list. The halftone method and its threshold come
                // next, along with the button that restores the driver's install-time settings.
                this.toolTip1.SetToolTip( this.textBox_timeout, "プレゼンタの抜き取り待ちタイムアウトを設定します。" );
                this.toolTip1.SetToolTip( this.comboBox_mode, "プレゼンタの動作モードを設定する。" );
                this.toolTip1.SetToolTip( this.button_retract, "回収動作を行います。" );
                this.toolTip1.SetToolTip( this.comboBox_halftone, "ハーフトーン（２値化）処理を選択します。" );
                this.toolTip1.SetToolTip( this.comboBox_threshold, "ディザと単純２値化の閾値を設定します。" );
                this.toolTip1.SetToolTip( this.button_factory, "ドライバの設定をインストール時に戻します。" );
                this.toolTip1.SetToolTip( this.button_setting2_apply, "設定内容を登録します。" );
                // Remote communication takes a port number and a timeout, both typed into text
                // boxes, and has its own apply button. That button is separate from the mail and
                // settings apply buttons, each with its own caption.
                this.toolTip1.SetToolTip( this.textBox_remote_command, "リモート通信に使用するポート番号を入力します。" );
                this.toolTip1.SetToolTip( this.textBox_remote_timeout, "リモート通信のタイムアウト値を入力します。" );
                this.toolTip1.SetToolTip( this.button_remote_apply, "リモート設定を登録します。" );
                // Each e-mail condition check box gets its own caption naming the printer event it
                // adds to the notification triggers. In this order they are paper out, near end,
                // jam, cover open, waiting for paper removal, hardware error, offline, online and
                // normal. Adding a new condition box means adding a caption in both branches.
                this.toolTip1.SetToolTip( this.checkBox_paper_out, "メール送信条件に用紙切れを加えます。" );
                this.toolTip1.SetToolTip( this.checkBox_paper_problem, "メール送信条件に用紙ニアエンドを加えます。" );
                this.toolTip1.SetToolTip( this.checkBox_paper_jam, "メール送信条件に用紙ジャムを加えます。" );
                this.toolTip1.SetToolTip( this.checkBox_cover_open, "メール送信条件にカバーオープンを加えます。" );
                this.toolTip1.SetToolTip( this.checkBox_output_bin_full, "メール送信条件に用紙抜き取り待ちを加えます。" );
                this.toolTip1.SetToolTip( this.checkBox_user_intervention, "メール送信条件にハードウェアエラーを加えます。" );
                this.toolTip1.SetToolTip( this.checkBox_offline, "メール送信条件にオフラインを加えます。" );
                this.toolTip1.SetToolTip( this.checkBox_online, "メール送信条件にオンラインを加えます。" );
                this.toolTip1.SetToolTip( this.checkBox_normal, "メール送信条件に正常を加えます。" );
                // The mail account fields come next: SMTP server, port, sender, recipient, account
                // ID and password. Only captions are set here; the password box's masking and any
                // checks on its input are left as they are.
                this.toolTip1.SetToolTip( this.textBox_mail_smtp, "メールサーバーのアドレスを設定します。" );
                this.toolTip1.SetToolTip( this.textBox_mail_port, "メールサーバーのポート番号を設定します。" );
                this.toolTip1.SetToolTip( this.textBox_mail_from, "送信元のメールアドレスを設定します。" );
                this.toolTip1.SetToolTip( this.textBox_mail_to, "送信先のメールアドレスを設定します。" );
                this.toolTip1.SetToolTip( this.textBox_mail_id, "送信元メールアカウントのＩＤを設定します。" );
                this.toolTip1.SetToolTip( this.textBox_mail_pass, "送信元メールアカウントのパスワードを設定します。" );
                this.toolTip1.SetToolTip( this.button_mail_apply, "メール設定を登録します。" );
                // The macro editor has two lists: MacroLeft shows the commands already selected
                // and MacroRight shows those still available. A parameter field and four radio
                // buttons pick which macro set is being edited: document start or end, and job
                // start or end.
                this.toolTip1.SetToolTip( this.MacroLeft, "選択されたマクロコマンドを表示します。" );
                this.toolTip1.SetToolTip( this.MacroRight, "選択するマクロコマンドを表示します。" );
                this.toolTip1.SetToolTip( this.textBox_macro_param, "マクロコマンドのパラメーターを入力します。" );
                this.toolTip1.SetToolTip( this.radioButton_DocStart, "ドキュメントスタートマクロを選択します。" );
                this.toolTip1.SetToolTip( this.radioButton_DocEnd, "ドキュメントエンドマクロを選択します。" );
                this.toolTip1.SetToolTip( this.radioButton_JobStart, "ジョブスタートマクロを選択します。" );
                this.toolTip1.SetToolTip( this.radioButton_JobEnd, "ジョブエンドマクロを選択します。" );
                // The macro action buttons: add, change parameter, delete, move up, move down in
                // priority, then apply. Up and down have opposite captions, so swapping the two
                // controls in the designer would also mean swapping these texts.
                this.toolTip1.SetToolTip( this.button_macro_add, "マクロを追加します。" );
                this.toolTip1.SetToolTip( this.button_macro_chg, "選択したマクロのパラメーターを変更します。" );
                this.toolTip1.SetToolTip( this.button_macro_del, "選択したマクロを削除します。" );
                this.toolTip1.SetToolTip( this.button_macro_up, "選択したマクロの優先順位を上げます。" );
                this.toolTip1.SetToolTip( this.button_macro_down, "選択したマクロの優先順位を下げます。" );
                this.toolTip1.SetToolTip( this.button_macro_apply, "マクロを登録します。" );
                // The unnamed-looking fields textBox_n1 to textBox_n4 are the label geometry
                // inputs. Their captions call them, in order, label length, gap length, feed after
                // mark detection and back-feed before printing. These captions are the only place
                // in this method where that meaning is attached to the generic names.
                this.toolTip1.SetToolTip( this.textBox_n1, "ラベル長を入力します。" );
                this.toolTip1.SetToolTip( this.textBox_n2, "ギャップ長を入力します。" );
                this.toolTip1.SetToolTip( this.textBox_n3, "マーク検知後のラベル送り量を入力します。" );
                this.toolTip1.SetToolTip( this.textBox_n4, "印字開始前のラベル戻し量を入力します。" );
                this.toolTip1.SetToolTip( this.button_setting_read, "ラベル設定値をファイルから読み出します。" );
                this.toolTip1.SetToolTip( this.button_setting_write, "ラベル設定値をファイルへ書き込みます。" );
                this.toolTip1.SetToolTip( this.button_label_apply, "ラベル設定値をプリンタに送ります。" );
                // The eight image slots pictureBox_image1 to pictureBox_image8 share one caption.
                // A ninth slot would need its own call in each branch, since the slots are
                // addressed one by one rather than in a loop.
                this.toolTip1.SetToolTip( this.pictureBox_image1, "登録済みのイメージを表示します。" );
                this.toolTip1.SetToolTip( this.pictureBox_image2, "登録済みのイメージを表示します。" );
                this.toolTip1.SetToolTip( this.pictureBox_image3, "登録済みのイメージを表示します。" );
                this.toolTip1.SetToolTip( this.pictureBox_image4, "登録済みのイメージを表示します。" );
                this.toolTip1.SetToolTip( this.pictureBox_image5, "登録済みのイメージを表示します。" );
                this.toolTip1.SetToolTip( this.pictureBox_image6, "登録済みのイメージを表示します。" );
                this.toolTip1.SetToolTip( this.pictureBox_image7, "登録済みのイメージを表示します。" );
                this.toolTip1.SetToolTip( this.pictureBox_image8, "登録済みのイメージを表示します。" );
                // The image registration controls follow: the chosen file name, browse, delete and
                // register buttons, the colour-conversion pattern used when a colour image is
                // chosen, and the output command type.
                this.toolTip1.SetToolTip( this.textBox_image_name, "選択されたイメージファイルを表示します。" );
                this.toolTip1.SetToolTip( this.button_image_referring, "イメージファイルの選択をします。" );
                this.toolTip1.SetToolTip( this.button_image_del, "選択したイメージを削除します。" );
                this.toolTip1.SetToolTip( this.button_image_update, "選択したイメージファイルを登録します。" );
                this.toolTip1.SetToolTip( this.comboBox_convert_pattern, "選択イメージがカラー画像だった場合の変換パターンを選択します。" );
                this.toolTip1.SetToolTip( this.comboBox_output_type, "イメージ出力のコマンドを選択します。" );
                // The paper-exchange notice settings: whether the feature is on, the feed distance
                // before the notice, how many times it is issued, the message text, a guide URL
                // and the cut behaviour, plus a write button that registers them.
                this.toolTip1.SetToolTip( this.comboBox_exchange_enable, "用紙交換お知らせ機能の動作を選択します。" );
                this.toolTip1.SetToolTip( this.textBox_exchange_distance, "お知らせメッセージを発行するまでの距離を入力します。" );
                this.toolTip1.SetToolTip( this.textBox_exchange_count, "お知らせメッセージの発行回数を入力します。" );
                this.toolTip1.SetToolTip( this.textBox_exchange_message, "お知らせメッセージを入力します。" );
                this.toolTip1.SetToolTip( this.textBox_exchange_url, "案内したいURLを入力します。" );
                this.toolTip1.SetToolTip( this.comboBox_exchange_cut, "お知らせメッセージを発行する時のカット動作を選択します。" );
                this.toolTip1.SetToolTip( this.button_exchange_write, "お知らせメッセージの設定を登録します。" );
                // The raw file transfer group has three controls: the chosen file name, a browse
                // button and a send button that passes the file's contents to the printer.
                this.toolTip1.SetToolTip( this.textBox_file_name, "選択された送信ファイルを表示します。" );
                this.toolTip1.SetToolTip( this.button_file_referring, "送信ファイルの選択を行います。" );
                this.toolTip1.SetToolTip( this.button_file_send, "送信ファイルの内容をプリンタに送ります。" );
                // The "\n" in this caption becomes a line break in the tooltip, putting the
                // character limit on its own line. The limits of 10 characters here and 32 for the
                // BLE name below exist only as caption text; this method does not limit or check
                // what is typed.
                this.toolTip1.SetToolTip( this.textBox_unique_name, "固有登録名を入力します。\n英数字を最大10文字まで入力できます。" );
                this.toolTip1.SetToolTip( this.button_unique_save, "固有登録名をプリンタに送ります。" );
                // The BLE name field and its save button mirror the unique-name pair just above: a
                // text box with a two-line caption stating its limit, followed by a button that
                // sends the value to the printer.
                this.toolTip1.SetToolTip( this.textBox_ble_name, "BLE名を入力します。\n英数字を最大32文字まで入力できます。" );
                this.toolTip1.SetToolTip( this.button_ble_save, "BLE名をプリンタに送ります。" );
                // The tool-page buttons follow: reprint, memory switch tool, journal manager, font
                // editor, test print, reset command, service menu, wireless and wired LAN tools,
                // and memory switch printing. Each caption only names the action; the click
                // handlers decide what actually runs.
                this.toolTip1.SetToolTip( this.button_reprint, "再印刷を行います。" );
                this.toolTip1.SetToolTip( this.button_memory_sw, "メモリSWツールを呼び出します。" );
                this.toolTip1.SetToolTip( this.button_journal, "ジャーナルマネージャーを呼び出します。" );
                this.toolTip1.SetToolTip( this.button_fonteditor, "フォントエディタを呼び出します。" );
                this.toolTip1.SetToolTip( this.button_test, "テスト印刷を行います。" );
                this.toolTip1.SetToolTip( this.button_reset, "プリンタにリセットコマンドを送ります。" );
                this.toolTip1.SetToolTip( this.button_service, "プリンタサービスメニューを呼び出します。" );
                this.toolTip1.SetToolTip( this.button_wifi, "無線LAN設定ツールを呼び出します。" );
                this.toolTip1.SetToolTip( this.button_ether, "有線LAN設定ツールを呼び出します。" );
                this.toolTip1.SetToolTip( this.button_memsw_print, "メモリSWを印刷します。" );
                // There are ten close buttons, one for each tab page, and they share a single
                // caption. Each is a separate control, so a new page with its own close button
                // needs a call added in both branches.
                this.toolTip1.SetToolTip( this.button_top_close, "本メニューを終了します。" );
                this.toolTip1.SetToolTip( this.button_status_close, "本メニューを終了します。" );
                this.toolTip1.SetToolTip( this.button_setting_close, "本メニューを終了します。" );
                this.toolTip1.SetToolTip( this.button_setting2_close, "本メニューを終了します。" );
                this.toolTip1.SetToolTip( this.button_network_close, "本メニューを終了します。" );
                this.toolTip1.SetToolTip( this.button_macro_close, "本メニューを終了します。" );
                this.toolTip1.SetToolTip( this.button_label_close, "本メニューを終了します。" );
                this.toolTip1.SetToolTip( this.button_image_close, "本メニューを終了します。" );
                this.toolTip1.SetToolTip( this.button_exchange_close, "本メニューを終了します。" );
                this.toolTip1.SetToolTip( this.button_tool_close, "本メニューを終了します。" );

            }
            else
            {
                // The English branch starts here, with the same read-only status fields in the
                // same order as the Japanese branch. Any other language value lands here, so this
                // branch is the fallback for every value but "ja-JP" and should never be shorter
                // than the Japanese list.
                this.toolTip1.SetToolTip( this.textBox_board, "Display board number." );
                this.toolTip1.SetToolTip( this.textBox_unique, "Display the unique name registered to this printer." );
                this.toolTip1.SetToolTip( this.textBox_total_feed, "Display total paper feed amount." );
                this.toolTip1.SetToolTip( this.textBox_total_cut, "Display number of total paper cuts." );
                this.toolTip1.SetToolTip( this.textBox_temp, "Display current print head temperature." );
                this.toolTip1.SetToolTip( this.textBox_volt, "Display power supply voltage." );
                this.toolTip1.SetToolTip( this.textBox_power, "Displays the number of times the power is turned on." );
                this.toolTip1.SetToolTip( this.textBox_ticketing, "Displays the number of tickets." );
                this.toolTip1.SetToolTip( this.textBox_retract, "Displays the number of retracts." );
                this.toolTip1.SetToolTip( this.textBox_printer_name, "Display printer name." );
                this.toolTip1.SetToolTip( this.textBox_port_name, "Display port name connected to this printer." );
                this.toolTip1.SetToolTip( this.textBox_driver_version, "Display printer driver version." );
                this.toolTip1.SetToolTip( this.textBox_rom_version, "Display printer firmware version." );
                this.toolTip1.SetToolTip( this.label_status, "Display printer status." );
                this.toolTip1.SetToolTip( this.pictureBox_status_back, "Display printer status detail in red." );
                this.toolTip1.SetToolTip( this.comboBox_init, "Select initialization mode when printer is online." );
                this.toolTip1.SetToolTip( this.comboBox_width, "Set print width." );
                this.toolTip1.SetToolTip( this.comboBox_density, "Set print density." );
                this.toolTip1.SetToolTip( this.comboBox_paper, "Set paper length." );
                this.toolTip1.SetToolTip( this.comboBox_reverse, "Set upside down printing." );
                this.toolTip1.SetToolTip( this.comboBox_compress, "Select compressed printing operation." );
                this.toolTip1.SetToolTip( this.comboBox_water, "Select watermark print operation." );
                this.toolTip1.SetToolTip( this.comboBox_journal, "Select ON to enable electrical journal." );
                this.toolTip1.SetToolTip( this.comboBox_autores, "Select ON to enable automatic status response." );
                this.toolTip1.SetToolTip( this.comboBox_first, "Select function of logo pre-printing." );
                this.toolTip1.SetToolTip( this.textBox_reduction, "Set ratio of reduction printing." );
                this.toolTip1.SetToolTip( this.comboBox_drawer, "Select ON to enable drawer kick out when print starting.t." );
                this.toolTip1.SetToolTip( this.comboBox_saving, "Select compression mode in print blank area." );
                this.toolTip1.SetToolTip( this.comboBox_log, "Select ON to enable printer status log." );
                this.toolTip1.SetToolTip( this.comboBox_remove, "Select period to keep journal and log data." );
                // In both languages comboBox_type still gets a caption, unlike a control that is
                // left out. Hovering over it therefore always shows text, whichever branch ran.
                this.toolTip1.SetToolTip( this.comboBox_type, "This function is not available at this moment." );
                this.toolTip1.SetToolTip( this.button_setting_apply, "Apply changes." );
                this.toolTip1.SetToolTip( this.textBox_setting2_file, "Display file name for initialization." );
                this.toolTip1.SetToolTip( this.button_setting2_image_referring, "Select file for initialization." );
                this.toolTip1.SetToolTip( this.button_setting2_clear, "Clear setting." );
                this.toolTip1.SetToolTip( this.textBox_timeout, "Set timeout period of presenter's sampling wait." );
                this.toolTip1.SetToolTip( this.comboBox_mode, "Set the presenter operation mode." );
                this.toolTip1.SetToolTip( this.button_retract, "Execute retracting paper." );
                this.toolTip1.SetToolTip( this.comboBox_halftone, "Select type for halftone (binarization) process." );
                this.toolTip1.SetToolTip( this.comboBox_threshold, "Set threshold for dither and simple binarization." );
                this.toolTip1.SetToolTip( this.button_factory, "Recover factory initial setting." );
                this.toolTip1.SetToolTip( this.button_setting2_apply, "Apply changes." );
                this.toolTip1.SetToolTip( this.textBox_remote_command, "Set port number for remote transmission." );
                this.toolTip1.SetToolTip( this.textBox_remote_timeout, "Set timeout value for remote transmission." );
                this.toolTip1.SetToolTip( this.button_remote_apply, "Apply setting." );
                // The mail trigger captions start with "Select to add" so each one reads as
                // joining the check box's event to the set that sends a notification. The Japanese
                // branch uses the matching phrasing for the same nine boxes.
                this.toolTip1.SetToolTip( this.checkBox_paper_out, "Select to add paper out error in e-mail notification." );
                this.toolTip1.SetToolTip( this.checkBox_paper_problem, "Select to add paper nearend error in e-mail notification." );
                this.toolTip1.SetToolTip( this.checkBox_paper_jam, "Select to add paper jam error in e-mail notification." );
                this.toolTip1.SetToolTip( this.checkBox_cover_open, "Select to add head cover open error in e-mail notification." );
                this.toolTip1.SetToolTip( this.checkBox_output_bin_full, "Select to add paper retraction error in e-mail notification." );
                this.toolTip1.SetToolTip( this.checkBox_user_intervention, "Select to add hardware error kin e-mail notification." );
                this.toolTip1.SetToolTip( this.checkBox_offline, "Select to add offline status in e-mail notification." );
                this.toolTip1.SetToolTip( this.checkBox_online, "Select to add online status in e-mail notification." );
                this.toolTip1.SetToolTip( this.checkBox_normal, "Select to add normal status in e-mail notification." );
                this.toolTip1.SetToolTip( this.textBox_mail_smtp, "Set e-mail server address." );
                this.toolTip1.SetToolTip( this.textBox_mail_port, "Set port number of e-mail server." );
                this.toolTip1.SetToolTip( this.textBox_mail_from, "Set e-mail address of sender." );
                this.toolTip1.SetToolTip( this.textBox_mail_to, "Set e-mail address of reciptant." );
                this.toolTip1.SetToolTip( this.textBox_mail_id, "Set the ID of the sender's account." );
                this.toolTip1.SetToolTip( this.textBox_mail_pass, "Set password for sender's account." );
                this.toolTip1.SetToolTip( this.button_mail_apply, "Apply settings." );
                this.toolTip1.SetToolTip( this.MacroLeft, "Display selected macro command." );
                this.toolTip1.SetToolTip( this.MacroRight, "Display macro command to select." );
                this.toolTip1.SetToolTip( this.textBox_macro_param, "Input parameter of macro command." );
                this.toolTip1.SetToolTip( this.radioButton_DocStart, "Select document start macro." );
                this.toolTip1.SetToolTip( this.radioButton_DocEnd, "Select document end macro." );
                this.toolTip1.SetToolTip( this.radioButton_JobStart, "Select job start macro." );
                this.toolTip1.SetToolTip( this.radioButton_JobEnd, "Select job end macro." );
                this.toolTip1.SetToolTip( this.button_macro_add, "Add macro." );
                this.toolTip1.SetToolTip( this.button_macro_chg, "Change parameter for selected macro." );
                this.toolTip1.SetToolTip( this.button_macro_del, "Delete selected macro." );
                this.toolTip1.SetToolTip( this.button_macro_up, "Set higher priority to selected macro." );
                this.toolTip1.SetToolTip( this.button_macro_down, "Set lower priority to selected macro." );
                this.toolTip1.SetToolTip( this.button_macro_apply, "Apply settings." );
                // The label geometry inputs come in the same n1 to n4 order as the Japanese
                // branch: length, gap, feed after mark, back-feed before printing. The read and
                // write buttons that follow move these values to and from a file, and the apply
                // button sends them to the printer.
                this.toolTip1.SetToolTip( this.textBox_n1, "Set label length." );
                this.toolTip1.SetToolTip( this.textBox_n2, "Set label gap length." );
                this.toolTip1.SetToolTip( this.textBox_n3, "Set label feed length after detecting marking." );
                this.toolTip1.SetToolTip( this.textBox_n4, "Set label reverse length before starting printing." );
                this.toolTip1.SetToolTip( this.button_setting_read, "Read file for label setting value." );
                this.toolTip1.SetToolTip( this.button_setting_write, "Save label setting value to file." );
                this.toolTip1.SetToolTip( this.button_label_apply, "Send label setting value to printer." );
                // All eight image slots share one caption in this branch too, so the per-slot help
                // cannot tell the slots apart.
                this.toolTip1.SetToolTip( this.pictureBox_image1, "Display registered images." );
                this.toolTip1.SetToolTip( this.pictureBox_image2, "Display registered images." );
                this.toolTip1.SetToolTip( this.pictureBox_image3, "Display registered images." );
                this.toolTip1.SetToolTip( this.pictureBox_image4, "Display registered images." );
                this.toolTip1.SetToolTip( this.pictureBox_image5, "Display registered images." );
                this.toolTip1.SetToolTip( this.pictureBox_image6, "Display registered images." );
                this.toolTip1.SetToolTip( this.pictureBox_image7, "Display registered images." );
                this.toolTip1.SetToolTip( this.pictureBox_image8, "Display registered images." );
                this.toolTip1.SetToolTip( this.textBox_image_name, "Display file name of image file." );
                this.toolTip1.SetToolTip( this.button_image_referring, "Select image file." );
                this.toolTip1.SetToolTip( this.button_image_del, "Delete image file." );
                this.toolTip1.SetToolTip( this.button_image_update, "Register image file." );
                this.toolTip1.SetToolTip( this.comboBox_convert_pattern, "Select color conversion pattern when colour image is selected." );
                this.toolTip1.SetToolTip( this.comboBox_output_type, "Select the command for image output." );
                this.toolTip1.SetToolTip( this.comboBox_exchange_enable, "Select the operation of the paper change notification function." );
                this.toolTip1.SetToolTip( this.textBox_exchange_distance, "Enter the distance to issue the notification message." );
                this.toolTip1.SetToolTip( this.textBox_exchange_count, "Enter the number of times the notification message will be issued." );
                this.toolTip1.SetToolTip( this.textBox_exchange_message, "Enter the notification message." );
                this.toolTip1.SetToolTip( this.textBox_exchange_url, "Enter the URL you want to guide." );
                this.toolTip1.SetToolTip( this.comboBox_exchange_cut, "Select the cut operation when issuing a notification message." );
                this.toolTip1.SetToolTip( this.button_exchange_write, "Register the notification message settings." );
                this.toolTip1.SetToolTip( this.textBox_file_name, "Display name of file to transfer." );
                this.toolTip1.SetToolTip( this.button_file_referring, "Select file to transfer." );
                this.toolTip1.SetToolTip( this.button_file_send, "Transfer the file to printer." );
                // Like its Japanese counterpart, this caption uses "\n" to put the 10-character
                // limit on a second tooltip line, and the BLE caption below does the same for 32
                // characters.
                this.toolTip1.SetToolTip( this.textBox_unique_name, "Set unique registered name.\nUp to 10 alphanumeric characters can be used." );
                this.toolTip1.SetToolTip( this.button_unique_save, "Send the unique registered name to printer." );
                this.toolTip1.SetToolTip( this.textBox_ble_name, "Set ble name.\nUp to 32 alphanumeric characters can be used." );
                this.toolTip1.SetToolTip( this.button_ble_save, "Send the ble name to printer." );
                this.toolTip1.SetToolTip( this.button_reprint, "Re-print." );
                this.toolTip1.SetToolTip( this.button_memory_sw, "Open memory SW tool." );
                this.toolTip1.SetToolTip( this.button_journal, "Open electrical journal manager." );
                this.toolTip1.SetToolTip( this.button_fonteditor, "Open font editor." );
                this.toolTip1.SetToolTip( this.button_test, "Execute test printing." );
                this.toolTip1.SetToolTip( this.button_reset, "Send reset command to printer." );
                this.toolTip1.SetToolTip( this.button_service, "Open printer service menu." );
                this.toolTip1.SetToolTip( this.button_wifi, "Open WLAN setting tool." );
                this.toolTip1.SetToolTip( this.button_ether, "Open LAN setting tool." );
                this.toolTip1.SetToolTip( this.button_memsw_print, "Print memory switch." );
                // These last ten calls give every tab's close button the same short caption,
                // finishing the English list in the same order as the Japanese one so that both
                // branches cover the same controls.
                this.toolTip1.SetToolTip( this.button_top_close, "Exit menu." );
                this.toolTip1.SetToolTip( this.button_status_close, "Exit menu." );
                this.toolTip1.SetToolTip( this.button_setting_close, "Exit menu." );
                this.toolTip1.SetToolTip( this.button_setting2_close, "Exit menu." );
                this.toolTip1.SetToolTip( this.button_network_close, "Exit menu." );
                this.toolTip1.SetToolTip( this.button_macro_close, "Exit menu." );
                this.toolTip1.SetToolTip( this.button_label_close, "Exit menu." );
                this.toolTip1.SetToolTip( this.button_image_close, "Exit menu." );
                this.toolTip1.SetToolTip( this.button_exchange_close, "Exit menu." );
                this.toolTip1.SetToolTip( this.button_tool_close, "Exit menu." );
            }
        }


}

}
