/*
 * Saves the paper exchange settings, sends the enable flag, distance and count to printer
 * prn_name, then restarts the printer status service; a second button prints a detail page for
 * prn_name, and Dispose releases form components.
 */
using System;
using System.Windows.Forms;

namespace UtilityMenu
{
    public partial class Form1:Form
    {

        /// <summary>
        /// プリンター用紙交換回数書き込みボタン
        /// </summary>
        private void button_exchange_write_Click(object sender, EventArgs e)
        {
            ExchangeSettingSave();
            bool result;
            // Only an Enable value of exactly 1 sends true; any other value, including 0, sends
            // false.
            if (global.ExchangeInit.Enable == 1)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            PrintData.PaperExchangeSet(prn_name, result, global.ExchangeInit.Distance, global.ExchangeInit.Count);
            PrinterStatusService_Restart();
        }
        /// <summary>
        /// プリンター使用状態確認詳細印刷ボタン
        /// </summary>
        private void button_memsw_print_Click(object sender, EventArgs e)
        {
            PrintData.MemswPrint(prn_name);
        }

        protected override void Dispose(bool disposing)
        {
            // components can be null, so the check avoids a NullReferenceException.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
