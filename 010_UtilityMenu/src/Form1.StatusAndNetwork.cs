/*
 * Polls one printer on a background worker and shows its state on the form. The loop reads the
 * online flag and, when a job check passes, reads a status word. It sends each change, and each
 * half-second blink phase flip, to FormDrawing on the UI thread through FormDelegate. FormDrawing
 * turns the status bits into a label, images chosen by global.PrinterType, and switch and port
 * text boxes. exec_proc_flg asks the loop to stop and alive_proc_flg reports whether it is still
 * running; FormClosed uses both to wait for the loop before it calls PssEnable. The remaining
 * handlers send a 16-byte ID command, save a BLE name, launch Wi-Fi or Ethernet setting tools,
 * read Bluetooth and board data, and stop or start a Windows service.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace UtilityMenu
{
    /// <summary>
    /// Its signature matches FormDrawing, so Control.Invoke can call FormDrawing with it. func
    /// picks the kind of drawing (FormDrawing handles only 0), data is the status word, and timing
    /// is the blink phase that picks between the _0 and _1 image of each pair.
    /// </summary>
    public delegate void FormDelegate(int func, uint data, bool timing);

    public partial class Form1 : Form
    {
        /// <summary>
        /// Loops until exec_proc_flg is cleared, about every 50 ms plus the time the printer calls
        /// take. old_status and old_timing hold what was last drawn, so FormDrawing runs only when
        /// the status word or the blink phase differs from that.
        /// </summary>
        private async void backgroundWorker_realtime_status_DoWork(object sender, DoWorkEventArgs e)
        {
            uint new_status;
            uint old_status = 0;
            // Stays true for the whole loop and is cleared only after it exits. FormClosed polls
            // it to tell whether the loop has ended.
            alive_proc_flg = true;
            bool old_timing = true;
            bool timing = true;
            // Counts passes for the blink phase. It is never reset on a status change, so the
            // first phase after a change can be shorter than ten passes.
            int loop = 0;

            // The flag is checked again after each blocking call, so a stop request ends the loop
            // at the next step and skips the remaining printer calls and redraws.
            while (exec_proc_flg)
            {
                bool online = SelectData.CheckPrinterOnline(prn_name);
                if (!exec_proc_flg) break;

                if (online)
                {
                    // If the job check fails, nothing is read or drawn on this pass, but the blink
                    // counter below still advances.
                    if (PrintData.CheckPrinterJob(prn_name))
                    {
                        if (!exec_proc_flg) break;

                        bool status_result = false;
                        // Types 10, 11 and 12 use PrinterRealStatusRead and all other types use
                        // PrinterStatusRead. Both return a success flag and the status word.
                        if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12)) (status_result, new_status) = await PrintData.PrinterRealStatusRead(prn_name);
                        else (status_result, new_status) = await PrintData.PrinterStatusRead(prn_name);

                        // A failed read leaves the display as it is until a later pass succeeds.
                        if (status_result)
                        {
                            if (!exec_proc_flg) break;

                            // A first reading of 0 equals the initial old_status, and both timing
                            // values start true. In that case nothing is drawn until the blink
                            // phase first flips about ten passes later; that redraw then shows
                            // NORMAL.
                            if (new_status != old_status)
                            {
                                try
                                {
                                    // Sets both phases to the first frame, so each new status
                                    // starts its blink on the _0 image.
                                    old_timing = timing = true;
                                    // Invoke runs FormDrawing on the UI thread and waits for it,
                                    // because the controls may only be changed on the thread that
                                    // created them. If it throws, old_status is still updated
                                    // below, so the same status is not redrawn until the phase
                                    // flips.
                                    this.Invoke(new FormDelegate(FormDrawing), 0, new_status, timing);
                                }
                                catch
                                {

                                }
                                old_status = new_status;
                            }
                            else if (timing != old_timing)
                            {
                                this.Invoke(new FormDelegate(FormDrawing), 0, new_status, timing);
                                old_timing = timing;
                            }
                        }
                    }
                }
                else
                {
                    // uint.MaxValue marks the offline state in old_status. A later real status
                    // read then differs from it and is drawn.
                    new_status = uint.MaxValue;
                    if (new_status != old_status)
                    {
                        old_timing = timing = true;
                        // Only bit 0x80000000 is passed, so FormDrawing takes only its OFFLINE
                        // branch and draws the blinking offline images.
                        this.Invoke(new FormDelegate(FormDrawing), 0, 0x80000000u, timing);
                        PrintData.CheckPrinterJob(prn_name);
                        old_status = new_status;
                    }
                    else if (timing != old_timing)
                    {
                        this.Invoke(new FormDelegate(FormDrawing), 0, 0x80000000u, timing);
                        old_timing = timing;
                    }
                }

                if (!exec_proc_flg) break;

                loop++;
                // Example: passes 1 to 9 only count. On pass 10 timing flips and loop goes back to
                // 0, so each phase lasts ten passes of at least 50 ms each, about 500 ms or
                // longer.
                if (loop == 10)
                {
                    if (timing) timing = false;
                    else timing = true;
                    loop = 0;
                }

                DelayData.Delay(50);

                if (!exec_proc_flg) break;
            }

            alive_proc_flg = false;
        }

        /// <summary>
        /// Runs only on the UI thread, through Invoke from the polling loop. Each bit is tested
        /// separately in a fixed order, and a later match overwrites the label text and the back
        /// image set by an earlier one. Example: data 0x22 sets PAPER JAM (0x20) first, then PAPER
        /// END (0x02) replaces it, so the form shows PAPER END.
        /// </summary>
        private void FormDrawing(int func, uint data, bool timing)
        {
            if (func == 0) //プリンター ステータス
            {
                // Stays empty if none of the tested bits is set and data is not 0. Example: data
                // 0x1000 changes only the feed switch box, and the label shows "STATUS : " with no
                // text after it while the images stay as before.
                string status_string = "";

                // Power supply error: hides the overlay and picks the back image pair by printer
                // type. Types 3–4, 5–7 and 10–12 share one set per group; 8 and 9 each have their
                // own; all other types use the unprefixed images.
                if ((data & 0x00000008u) != 0)
                {
                    status_string = "POWER SUPPLY ERROR";
                    pictureBox_status_fore.Visible = false;
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_err3_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_err3_1;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_err3_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_err3_1;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_err3_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_err3_1;
                    }
                    else if (global.PrinterType == 8)
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_err3_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_err3_1;
                    }
                    else if (global.PrinterType == 9)
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_err3_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_err3_1;
                    }
                    else
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.err3_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.err3_1;
                    }
                }
                // Temperature error keeps a fixed back image and blinks the canvas_head overlay
                // instead. The overlay is shown in the first phase and hidden in the second.
                if ((data & 0x00000010u) != 0)
                {
                    status_string = "TEMPERATURE ERROR";
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_err2_1;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_err2_1;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_err2_1;
                    }
                    else if (global.PrinterType == 8)
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_err2_1;
                    }
                    else if (global.PrinterType == 9)
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_err2_1;
                    }
                    else
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.err2_1;
                    }

                    if (timing)
                    {
                        pictureBox_status_fore.Image = canvas_head;
                        pictureBox_status_fore.Visible = true;
                    }
                    else pictureBox_status_fore.Visible = false;
                }
                // Cutter error: there is no branch for types 8 and 9, so they get the unprefixed
                // images.
                if ((data & 0x00000080u) != 0)
                {
                    status_string = "CUTTER ERROR";
                    pictureBox_status_fore.Visible = false;
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_err5_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_err5_1;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_err5_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_err5_1;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_err5_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_err5_1;
                    }
                    else
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.err5_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.err5_1;
                    }
                }
                // Paper jam: as with the cutter, types 8 and 9 fall through to the unprefixed
                // images.
                if ((data & 0x00000020u) != 0)
                {
                    status_string = "PAPER JAM";
                    pictureBox_status_fore.Visible = false;
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_err4_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_err4_1;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_err4_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_err4_1;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_err4_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_err4_1;
                    }
                    else {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.err4_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.err4_1;
                    }
                }
                // Head open uses the err2 images, the same set whose _1 frame is the temperature
                // error's fixed back image.
                if ((data & 0x00000004u) != 0)
                {
                    status_string = "HEAD OPEN";
                    pictureBox_status_fore.Visible = false;
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_err2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_err2_1;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_err2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_err2_1;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_err2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_err2_1;
                    }
                    else if (global.PrinterType == 8)
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_err2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_err2_1;
                    }
                    else if (global.PrinterType == 9)
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_err2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_err2_1;
                    }
                    else
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.err2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.err2_1;
                    }
                }
                // Paper end comes late in the order, so it wins over the power, temperature,
                // cutter, jam and head open bits.
                if ((data & 0x00000002u) != 0)
                {
                    status_string = "PAPER END";
                    pictureBox_status_fore.Visible = false;
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_err1_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_err1_1;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_err1_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_err1_1;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_err1_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_err1_1;
                    }
                    else if (global.PrinterType == 8)
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_err1_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_err1_1;
                    }
                    else if (global.PrinterType == 9)
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_err1_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_err1_1;
                    }
                    else
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.err1_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.err1_1;
                    }
                }
                // Presenter wait: types 3 and 4 use the unprefixed wrn2 images, the same as the
                // default branch.
                if ((data & 0x00000100u) != 0)
                {
                    status_string = "PRESENTER-WAIT";
                    pictureBox_status_fore.Visible = false;
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.wrn2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.wrn2_1;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_wrn2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_wrn2_1;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_wrn2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_wrn2_1;
                    }
                    else
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.wrn2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.wrn2_1;
                    }
                }
                // Presenter paper uses the same image pairs as presenter wait; only the label text
                // differs.
                if ((data & 0x00000200u) != 0)
                {
                    status_string = "PRESENTER-PAPER";
                    pictureBox_status_fore.Visible = false;
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.wrn2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.wrn2_1;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_wrn2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_wrn2_1;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_wrn2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_wrn2_1;
                    }
                    else
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.wrn2_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.wrn2_1;
                    }
                }
                // Near end is tested after every error bit above, so when an error bit is also set
                // it replaces that error's text and image.
                if ((data & 0x00000001u) != 0)
                {
                    status_string = "NEAR END";
                    pictureBox_status_fore.Visible = false;
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_wrn1_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_wrn1_1;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_wrn1_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_wrn1_1;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_wrn1_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_wrn1_1;
                    }
                    else
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.wrn1_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.wrn1_1;
                    }
                }
                // Only types 8 and 9 get a battery image, reusing their err3 pairs. For other
                // types only the text changes, and the back image and overlay keep whatever an
                // earlier check or an earlier call left.
                if ((data & 0x00000400u) != 0)
                {
                    status_string = "BATTERY LOW";
                    if (global.PrinterType == 8)
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_err3_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_err3_1;
                    }
                    else if (global.PrinterType == 9)
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_err3_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_err3_1;
                    }
                }
                // Other error shows the type's normal image with the canvas_another overlay
                // blinking on top. Every overlay branch below does the same steps whatever the
                // type.
                if ((data & 0x00000040u) != 0)
                {
                    status_string = "OTHER ERROR";
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_normal;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_normal;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_normal;
                    }
                    else if (global.PrinterType == 8)
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_normal;
                    }
                    else if (global.PrinterType == 9)
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_normal;
                    }
                    else
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.normal;
                    }
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        if (timing)
                        {
                            pictureBox_status_fore.Image = canvas_another;
                            pictureBox_status_fore.Visible = true;
                        }
                        else pictureBox_status_fore.Visible = false;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        if (timing)
                        {
                            pictureBox_status_fore.Image = canvas_another;
                            pictureBox_status_fore.Visible = true;
                        }
                        else pictureBox_status_fore.Visible = false;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        if (timing)
                        {
                            pictureBox_status_fore.Image = canvas_another;
                            pictureBox_status_fore.Visible = true;
                        }
                        else pictureBox_status_fore.Visible = false;
                    }
                    else if ((global.PrinterType == 8) || (global.PrinterType == 9))
                    {
                        if (timing)
                        {
                            pictureBox_status_fore.Image = canvas_another;
                            pictureBox_status_fore.Visible = true;
                        }
                        else pictureBox_status_fore.Visible = false;
                    }
                    else
                    {
                        if (timing)
                        {
                            pictureBox_status_fore.Image = canvas_another;
                            pictureBox_status_fore.Visible = true;
                        }
                        else pictureBox_status_fore.Visible = false;
                    }
                }
                // Offline is tested last among the bits, so it overrides every other status text
                // and image when bit 31 is set.
                if ((data & 0x80000000u) != 0)
                {
                    status_string = "OFFLINE";
                    pictureBox_status_fore.Visible = false;
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_off_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_off_1;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_off_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_off_1;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_off_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_off_1;
                    }
                    else if (global.PrinterType == 8)
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_off_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_off_1;
                    }
                    else if (global.PrinterType == 9)
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_off_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_off_1;
                    }
                    else
                    {
                        if (timing) pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.off_0;
                        else pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.off_1;
                    }
                }
                // Normal is drawn only when the whole word is 0. The switch and port bits below
                // also count, so any of them set keeps this branch from running.
                if (data == 0)
                {
                    status_string = "NORMAL";
                    pictureBox_status_fore.Visible = false;
                    if ((global.PrinterType == 3) || (global.PrinterType == 4))
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SD3_normal;
                    }
                    else if ((global.PrinterType == 5) || (global.PrinterType == 6) || (global.PrinterType == 7))
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK4_normal;
                    }
                    else if ((global.PrinterType == 10) || (global.PrinterType == 11) || (global.PrinterType == 12))
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SK5_normal;
                    }
                    else if (global.PrinterType == 8)
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_21_normal;
                    }
                    else if (global.PrinterType == 9)
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.SM4_31_normal;
                    }
                    else
                    {
                        pictureBox_status_back.Image = global::UtilityMenu.Properties.Resources.normal;
                    }
                }
                // The switch and port boxes are set from their own bits whatever the status text
                // is, and are cleared when the bit is off.
                if ((data & 0x00001000u) != 0) textBox_feedsw.Text = "PRESS";
                else textBox_feedsw.Text = "";
                if ((data & 0x00000800u) != 0) textBox_selectsw.Text = "PRESS";
                else textBox_selectsw.Text = "";
                if ((data & 0x00002000u) != 0) textBox_comport.Text = "ERROR";
                else textBox_comport.Text = "";
                if ((data & 0x00004000u) != 0) textBox_memory.Text = "ERROR";
                else textBox_memory.Text = "";

                label_status.Text = "STATUS : " + status_string;
            }
        }
        /// <summary>
        /// Disposes the drawing objects, then stops the polling loop and restores the state through
        /// PssEnable. PssEnable exceptions are swallowed so closing can finish.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (grf_temp != null) grf_temp.Dispose();
            if (grf_another != null) grf_another.Dispose();
            if (canvas_head != null) canvas_head.Dispose();
            if (canvas_another != null) canvas_another.Dispose();

            // If the loop is still running, clearing exec_proc_flg asks it to stop. The wait then
            // checks alive_proc_flg up to 50 times with a 100 ms delay, about 5 seconds at most,
            // and goes on even if the loop has not ended.
            if (alive_proc_flg)
            {
                exec_proc_flg = false;
                for (int i = 0; i < 50; i++)
                {
                    if (!alive_proc_flg) break;
                    DelayData.Delay(100);
                }
            }
            try
            {
                PssEnable();
            }
            catch
            {
            }
        }

        private void button_network_close_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Picks a binary file using the filter in global.FilterBinaryFileString. The path goes
        /// into the text box only when the dialog returns OK; on cancel the old text stays.
        /// </summary>
        private void button_setting2_image_referring_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = "";
            openFileDialog1.InitialDirectory = "";
            openFileDialog1.Filter = global.FilterBinaryFileString;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBox_setting2_file.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Empties the chosen file path.
        /// </summary>
        private void button_setting2_clear_Click(object sender, EventArgs e)
        {
            textBox_setting2_file.Text = "";
        }
        private async void button2_Click(object sender, EventArgs e)
        {
            // The command is always sent as exactly 16 bytes: the ID_NUMBER_SET prefix, the ASCII
            // name, one 0x00 terminator, then zero padding. The prefix length plus the name length
            // plus 1 must not exceed 16. With an n-byte prefix, the name can hold at most 15 - n
            // characters; a longer name is out of range and is not sent.
            byte[] buffer = new byte[16];
            int i, j;

            // An empty name sends nothing, but the ID is still read back below, so the button also
            // works as a plain reload.
            if ((textBox_unique_name.Text != "") && (textBox_unique_name.Text != null))
            {
                // Encoding.ASCII writes '?' for each character outside ASCII, so the byte count
                // equals the character count.
                byte[] swk_bytes = Encoding.ASCII.GetBytes(textBox_unique_name.Text);
                // Example: with a 4-byte prefix, an 11-character name needs 4 + 11 + 1 = 16 bytes
                // and fits; a 12-character name needs 17 and shows the limit message instead.
                if (global.ID_NUMBER_SET.Length + swk_bytes.Length + 1 > buffer.Length)
                {
                    MessageBox.Show(global.MESSAGE_LIMIT_STRING, global.MESSAGE_TYPE_ERROR_STRING, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // j is the running write position across all three steps. After the prefix it
                // equals the prefix length, so the name follows it directly.
                for (i = j = 0; i < global.ID_NUMBER_SET.Length; i++) buffer[j++] = global.ID_NUMBER_SET[i];
                for (i = 0; i < swk_bytes.Length; i++) buffer[j++] = swk_bytes[i];
                buffer[j++] = 0x00;

                // The full buffer length is sent, so the zero bytes after the terminator go out as
                // padding.
                SelectData.SendBytesToPrinter(prn_name, buffer, buffer.Length);
            }

            (bool result, string data) = await PrintData.IDNumberLoad(prn_name);

            if (result)
            {
                textBox_unique.Text = data;
                textBox_unique_name.Text = data;
            }
        }

        /// <summary>
        /// Passes the pairing byte and password last set by get_bth_info along with the new name.
        /// An empty name does nothing.
        /// </summary>
        private void button_ble_save_Click(object sender, EventArgs e)
        {
            if ((textBox_ble_name.Text != "") && (textBox_ble_name.Text != null))
            {
                PrintData.BLENameSet(prn_name, bth_pair, bth_pass_word, textBox_ble_name.Text);
            }
        }

        private void button_wifi_Click(object sender, EventArgs e)
        {
            // Quoting the printer name makes a name with spaces reach the tool as a single
            // argument.
            string prn = "\"" + prn_name + "\"";
            try
            {
                // Any exception from starting the tool is swallowed, so a missing tool path gives
                // no message.
                System.Diagnostics.Process.Start(global.WIFI_SETTING_PATH, prn);
            }
            catch
            {
            }
        }

        private void button_ether_Click(object sender, EventArgs e)
        {
            string prn = "\"" + prn_name + "\"";
            try
            {
                // Same as the Wi-Fi button, but starts the Ethernet setting tool.
                System.Diagnostics.Process.Start(global.ETHER_SETTING_PATH, prn);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true only when read_info_string succeeds and entries 1 to 3 of
        /// global.read_setting_str can be read. Entry 1 supplies the pairing byte, entry 2 the
        /// password and entry 3 the name.
        /// </summary>
        private async Task<bool> get_bth_info(string prn_name)
        {
            string data;
            bool result = await PrintData.read_info_string(prn_name);
            if (result)
            {
                try
                {
                    // The first character of entry 1 is cast to a byte, so a character above 255
                    // keeps only its low 8 bits. An empty entry 1 throws here and the method
                    // returns false.
                    data = global.read_setting_str[1]; bth_pair = (byte)data[0];
                    data = global.read_setting_str[2]; bth_pass_word = data;
                    data = global.read_setting_str[3]; bth_name = data;
                }
                catch
                {
                    // Fields assigned before the exception keep their new values. Example: if
                    // entry 3 is missing, bth_pair and bth_pass_word are already updated but
                    // bth_name is not.
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true and sets board_number only when the load succeeds with a non-empty string.
        /// An empty string counts as failure, and board_number keeps its old value.
        /// </summary>
        private async Task<bool> get_board_number(string prn_name)
        {
            bool result = false;
            string data;

            (result, data) = await PrintData.BoardNumberLoad(prn_name);

            if (result)
            {
                if (data != "")
                {
                    board_number = data;
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// false stops PrinterStatusService and true starts it. Each direction acts only when the
        /// service is in exactly the opposite settled state; a pending or other state is left alone
        /// and the method still returns true.
        /// </summary>
        private bool ServiceProc(bool proc_flg)
        {
            bool result = true;

            if (proc_flg == false)
            {
                try
                {
                    System.ServiceProcess.ServiceController service1 = new System.ServiceProcess.ServiceController("PrinterStatusService");
                    if (service1.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                    {
                        service1.Stop();
                        // Refreshes the status and checks it up to 600 times with a 1000 ms delay,
                        // about 10 minutes. Running out of time still returns true; only an
                        // exception returns false.
                        for (int i = 0; i < 600; i++)
                        {
                            service1.Refresh();
                            if (service1.Status == System.ServiceProcess.ServiceControllerStatus.Stopped) break;
                            DelayData.Delay(1000);
                        }
                    }
                }
                catch
                {
                    // Any exception from the service controller, such as the service not existing,
                    // gives false.
                    result = false;
                }
            }
            else
            {
                try
                {
                    System.ServiceProcess.ServiceController service1 = new System.ServiceProcess.ServiceController("PrinterStatusService");
                    if (service1.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
                    {
                        service1.Start();
                        // Same wait as the stop path, this time waiting for Running.
                        for (int i = 0; i < 600; i++)
                        {
                            service1.Refresh();
                            if (service1.Status == System.ServiceProcess.ServiceControllerStatus.Running) break;
                            DelayData.Delay(1000);
                        }
                    }
                }
                catch
                {
                    // A failed start or lookup gives false to the caller.
                    result = false;
                }
            }
            return result;
        }
    }
}
