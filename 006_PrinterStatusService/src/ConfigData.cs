/*
 * Fills the shared settings structs in global from the printer's key=value files, and reads the
 * service's own ini into the caller's lists and flags. Every loader first calls ReadPairs, which
 * decodes the whole file and returns its pairs up to the first malformed line. The loader then
 * matches each key and writes the value into the slot i it was given, passing numbers through Int.
 * Loaders can run in any order and again at any time: each call re-reads its file and overwrites
 * only the fields whose keys it meets, so a repeated key ends with its last value (message lines
 * add up instead).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PrinterStatusService
{
    /// <summary>
    /// Loads the settings files per printer slot. They are the files the menu's ConfigData writes,
    /// read with its keys and rules: Shift_JIS, one key=value a line, split on '\n'; the parse
    /// ends at the first line without exactly one '='; a number that does not parse reads as 0;
    /// a key missing from the file keeps its value. Each returns the file's length, or -1 when it
    /// cannot be read.
    /// </summary>
    public static class ConfigData
    {
        /// <summary>
        /// On a failed read this returns null with length -1, which every loader takes as failure;
        /// otherwise length is the file's size in bytes, not characters. An empty file decodes to
        /// one empty line with no '=', so it gives zero pairs and length 0.
        /// </summary>
        private static List<string[]> ReadPairs(string file, out int length)
        {
            byte[] buff;
            length = -1;
            try
            {
                buff = File.ReadAllBytes(file);
            }
            catch (Exception)
            {
                return null;
            }
            List<string[]> pairs = new List<string[]>();
            // Splitting on '\n' alone leaves a '\r' at the end of each line of a CRLF file.
            // Int32.Parse accepts that trailing whitespace, so numbers come through, but string
            // values such as smtp or initfile keep the '\r'.
            foreach (string line in Encoding.GetEncoding("shift_jis").GetString(buff).Split('\n'))
            {
                string[] vals = line.Split('=');
                if (vals.Length != 2)
                {
                    // Because this breaks rather than skips, a blank line, a comment or a value
                    // that itself holds '=' (a=b=c splits into three) hides every key after it.
                    break;
                }
                pairs.Add(vals);
            }
            length = buff.Length;
            return pairs;
        }

        /// <summary>
        /// Any failure gives 0, whether the text is empty, holds letters or is a number beyond
        /// Int32, so a bad value overwrites the old one with 0 rather than keeping it.
        /// </summary>
        private static int Int(string s)
        {
            try
            {
                return Int32.Parse(s);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int ini_file_load(int i, string file)
        {
            List<string[]> pairs = ReadPairs(file, out int length);
            if (pairs == null) return -1;
            foreach (string[] kv in pairs)
            {
                switch (kv[0])
                {
                    case "initialize": global.Init[i].Initialize = Int(kv[1]); break;
                    case "paper": global.Init[i].Paper = Int(kv[1]); break;
                    // Only the low byte is kept: width=300 stores 300 & 0xFF = 44.
                    case "width": global.Init[i].Width = Int(kv[1]) & 0xFF; break;
                    case "reverse": global.Init[i].Reverse = Int(kv[1]); break;
                    case "density": global.Init[i].Density = Int(kv[1]); break;
                    case "compress": global.Init[i].Compress = Int(kv[1]); break;
                    case "watermark": global.Init[i].WaterMark = Int(kv[1]); break;
                    case "journal": global.Init[i].Journal = Int(kv[1]); break;
                    case "autores": global.Init[i].Autores = Int(kv[1]); break;
                    case "first": global.Init[i].First = Int(kv[1]); break;
                    case "reduction": global.Init[i].Reduction = Int(kv[1]); break;
                    case "drawer": global.Init[i].Drawer = Int(kv[1]); break;
                    case "saving": global.Init[i].Saving = Int(kv[1]); break;
                    case "log": global.Init[i].Log = Int(kv[1]); break;
                    case "remove": global.Init[i].Remove = Int(kv[1]); break;
                    case "type": global.Init[i].Type = Int(kv[1]); break;
                    case "initfile": global.Init[i].InitFile = kv[1]; break;
                    case "timeout": global.Init[i].PresenterTimeout = Int(kv[1]); break;
                    case "mode": global.Init[i].PresenterMode = Int(kv[1]); break;
                    case "half": global.Init[i].HalfTone = Int(kv[1]); break;
                    case "thresh": global.Init[i].Threshold = Int(kv[1]); break;
                }
            }
            return length;
        }

        public static int remote_ini_file_load(string file)
        {
            List<string[]> pairs = ReadPairs(file, out int length);
            if (pairs == null) return -1;
            foreach (string[] kv in pairs)
            {
                if (kv[0] == "command") global.RemoteInit.Command = Int(kv[1]);
                if (kv[0] == "timeout") global.RemoteInit.Timeout = Int(kv[1]);
            }
            return length;
        }

        public static int mail_ini_file_load(int i, string file)
        {
            List<string[]> pairs = ReadPairs(file, out int length);
            if (pairs == null) return -1;
            foreach (string[] kv in pairs)
            {
                switch (kv[0])
                {
                    case "smtp": global.MailInit[i].Smtp = kv[1]; break;
                    case "port": global.MailInit[i].Port = Int(kv[1]); break;
                    case "from": global.MailInit[i].From = kv[1]; break;
                    case "to": global.MailInit[i].To = kv[1]; break;
                    case "id": global.MailInit[i].Id = kv[1]; break;
                    case "pass": global.MailInit[i].Pass = kv[1]; break;
                    case "flag": global.MailInit[i].Flag = Int(kv[1]); break;
                }
            }
            return length;
        }

        public static int exchange_ini_file_load(int i, string file)
        {
            List<string[]> pairs = ReadPairs(file, out int length);
            if (pairs == null) return -1;
            // Each message line is appended with CRLF, so the text starts empty.
            global.ExchangeInit[i].Message = "";
            // Unlike the other fields, Message and URL are reset before the keys are read, so a
            // file without message or url lines leaves them empty instead of keeping their earlier
            // values.
            global.ExchangeInit[i].URL = "";
            foreach (string[] kv in pairs)
            {
                switch (kv[0])
                {
                    case "enable": global.ExchangeInit[i].Enable = Int(kv[1]); break;
                    case "distance": global.ExchangeInit[i].Distance = Int(kv[1]); break;
                    case "count": global.ExchangeInit[i].Count = Int(kv[1]); break;
                    // Repeated message keys build up in file order: message=A then message=B gives
                    // "A\r\nB\r\n".
                    case "message": global.ExchangeInit[i].Message += kv[1] + "\r\n"; break;
                    case "url": global.ExchangeInit[i].URL = kv[1]; break;
                    case "cut": global.ExchangeInit[i].Cut = Int(kv[1]); break;
                }
            }
            return length;
        }

        /// <summary>
        /// Reads the service's ini (C:\VelnerixService\PrinterStatusService.ini): printer0 to
        /// printer7 and type0 to type7 per slot, and the options longstatus, multistatus,
        /// autoresponseoutput, spoolercheck and printingstatus. Slots without a printer stay null.
        /// Returns the slot count: the highest slot with a printer, plus one; 0 without the file.
        /// </summary>
        public static int pss_ini_file_load(string file, ref string[] printer_list, ref string[] type_list, ref int longstatus,
            ref int multistatus, ref int autoresponseoutput, ref int spoolercheck, ref int printingstatus)
        {
            List<string[]> pairs = ReadPairs(file, out int length);
            int num = 0;
            // An unreadable file gives 0, the same as a readable file with no printer keys.
            if (pairs == null) return num;
            foreach (string[] kv in pairs)
            {
                // Splits a key from its slot digit; a slot counts only when exactly one trailing
                // digit 0 to 7 was stripped. printer3 gives key printer and slot 3. printer12
                // strips two digits, so slot is -1 and the line is ignored. printer8 strips
                // nothing, so its key matches no case.
                string key = kv[0].TrimEnd('0', '1', '2', '3', '4', '5', '6', '7');
                int slot = (key.Length == kv[0].Length - 1) ? kv[0][key.Length] - '0' : -1;
                if (key == "printer" && slot >= 0)
                {
                    // printer_list and type_list must hold at least eight entries. num becomes the
                    // highest slot plus one, whatever lies between: printer0 and printer5 give 6,
                    // and slots 1 to 4 stay as passed in.
                    printer_list[slot] = kv[1];
                    num = Math.Max(num, slot + 1);
                }
                else if (key == "type" && slot >= 0) type_list[slot] = kv[1];
                else if (kv[0] == "longstatus") longstatus = Int(kv[1]);
                else if (kv[0] == "multistatus") multistatus = Int(kv[1]);
                else if (kv[0] == "autoresponseoutput") autoresponseoutput = Int(kv[1]);
                else if (kv[0] == "spoolercheck") spoolercheck = Int(kv[1]);
                else if (kv[0] == "printingstatus") printingstatus = Int(kv[1]);
            }
            return num;
        }
    }
}
