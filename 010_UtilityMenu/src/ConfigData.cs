/*
 * Reads and writes four small key=value settings files in Shift_JIS and copies their values into
 * and out of shared static records on global: Init, the DocStart, DocEnd, JobStart and JobEnd
 * macro records, RemoteInit, MailInit and ExchangeInit. Each loader reads the whole file, splits
 * it into lines on '\n' and each line on '=', and stores the value of every key it knows. A
 * numeric value that does not parse becomes 0, and the first line that is not exactly key=value
 * ends parsing. Each saver writes its keys in a fixed order, one per line, in the layout its
 * loader reads. Two instance methods read a binary file whole, one of them writing it back
 * unchanged.
 */
using System;
using System.IO;
using System.Text;

namespace UtilityMenu
{
    /// <summary>
    /// Has no fields of its own and keeps all settings in global. A load overwrites only the fields
    /// whose keys appear before parsing stops, so the other fields keep their earlier values.
    /// ExchangeInit's Message and URL are the exception, because exchange_ini_file_load clears them
    /// first.
    /// </summary>
    class ConfigData
    {
        /// <summary>
        /// Returns the file's length in bytes on success, or -1 if the file cannot be opened, sized
        /// or read in full. The result counts bytes, not keys. A file with no usable lines still
        /// returns its length, and an empty file returns 0.
        /// </summary>
        public static int ini_file_load(string file)
        {
            FileStream fs;
            int len, lenpass;
            byte[] buff;

            try
            {
                // FileMode.Open throws if the file is missing. The catch then returns -1 before
                // any global field is touched.
                fs = new
                FileStream(file, FileMode.Open, FileAccess.Read);

                // The length is cast to int so the whole file fits in one buffer and is read with
                // one call.
                len = (int)fs.Length;

                buff = new byte[len];
            }
            catch (System.Exception)
            {
                return -1;
            }
            // A single Read is expected to fill the buffer. If it returns fewer bytes, the method
            // gives -1 before parsing and the settings stay as they were.
            lenpass = fs.Read(buff, 0, len);

            if (len != lenpass)
            {
                return -1;
            }

            int res;

            res = len;

            fs.Dispose();

            // Splits only on '\n'. With CRLF line ends, every line keeps a trailing '\r'.
            // Int32.Parse allows trailing white space, so "paper=3\r" still gives 3, but text
            // values keep the '\r'. A file that ends with '\n' yields one final empty piece.
            string[] lines = Encoding.GetEncoding("shift_jis").GetString(buff).Split('\n');
            string[] vals;
            int v;

            foreach (string line in lines)
            {
                // Splits on every '=', so "a=b=c" gives three pieces and "a" alone gives one.
                vals = line.Split('=');

                // The break leaves the whole foreach, not just this line. A blank line, a line
                // without '=', or a value that contains '=' stops parsing there, and every key
                // after it is ignored. The empty piece after the file's final '\n' ends the loop
                // cleanly in the same way.
                if (vals.Length != 2)
                {
                    break;
                }
                // Matches the whole text before '=', so a space around the key or the '=' keeps it
                // from matching. Lines whose key matches no branch are passed over without effect.
                if (vals[0].CompareTo("initialize") == 0)
                {
                    try
                    {
                        // Int32.Parse throws on text that is not an integer or is out of int
                        // range. The catch stores 0 instead, so "initialize=abc" or
                        // "initialize=99999999999" sets 0 rather than keeping the old value.
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Initialize = v;
                }
                // These first tests are separate ifs rather than else-ifs. Each key equals at most
                // one name, so at most one branch runs per line either way.
                if (vals[0].CompareTo("paper") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Paper = v;
                }

                if (vals[0].CompareTo("width") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    // Keeps only the low 8 bits of the value: 300 becomes 44 (300 - 256), -1
                    // becomes 255, and 0 to 255 pass through unchanged.
                    global.Init.Width = v & 0xFF;
                }
                // From this key on, the tests form one else-if chain.
                if (vals[0].CompareTo("custom") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    // The same 8-bit mask as width: "custom=257" stores 1.
                    global.Init.Customwidth = v & 0xFF;
                }
                else if (vals[0].CompareTo("reverse") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Reverse = v;
                }
                else if (vals[0].CompareTo("density") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Density = v;
                }
                else if (vals[0].CompareTo("compress") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Compress = v;
                }
                else if (vals[0].CompareTo("watermark") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.WaterMark = v;
                }
                else if (vals[0].CompareTo("journal") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Journal = v;
                }
                else if (vals[0].CompareTo("autores") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Autores = v;
                }
                else if (vals[0].CompareTo("first") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.First = v;
                }
                else if (vals[0].CompareTo("reduction") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Reduction = v;
                }
                else if (vals[0].CompareTo("drawer") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Drawer = v;
                }
                else if (vals[0].CompareTo("saving") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Saving = v;
                }
                else if (vals[0].CompareTo("log") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Log = v;
                }
                else if (vals[0].CompareTo("remove") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Remove = v;
                }
                else if (vals[0].CompareTo("type") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Type = v;
                }
                else if (vals[0].CompareTo("initfile") == 0)
                {
                    if (vals.Length != 2)
                    {
                        global.Init.InitFile = "";
                    }
                    else
                    {
                        global.Init.InitFile = vals[1];
                    }
                }
                else if (vals[0].CompareTo("timeout") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.PresenterTimeout = v;
                }
                else if (vals[0].CompareTo("mode") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.PresenterMode = v;
                }
                else if (vals[0].CompareTo("half") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.HalfTone = v;
                }
                else if (vals[0].CompareTo("thresh") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.Init.Threshold = v;
                }
                else if (vals[0].CompareTo("docstartmacro") == 0)
                {
                    // The value is a comma list: the first item goes to num and the rest go to
                    // data in order. For example, "docstartmacro=3,10,20,30" gives num 3 and
                    // data[0..2] = 10, 20, 30.
                    string[] doc = vals[1].Split(',');

                    // Clears num and data[0..12] before the count is checked. A rejected line
                    // therefore still leaves this record empty, with num 0 and all 13 entries 0.
                    global.DocStart.num = 0;
                    for (int i = 0; i < 13; i++)
                    {
                        global.DocStart.data[i] = 0;
                    }

                    // Split always returns at least one piece. In effect, only a list of more than
                    // 14 items (num plus more than 13 values) is rejected. The break leaves the
                    // foreach, so every later line in the file is ignored too.
                    if (doc.Length == 0 || doc.Length > 14)
                    {
                        break;
                    }
                    for (int i = 0; i < doc.Length; i++)
                    {
                        try
                        {
                            // An item that is not an integer, including an empty one from ",," or
                            // a trailing comma, is stored as 0.
                            v = Int32.Parse(doc[i]);
                        }
                        catch (System.Exception)
                        {
                            v = 0;
                        }
                        // num is taken as written, not from the count of items.
                        // "docstartmacro=5,1,2" gives num 5, data[0]=1, data[1]=2, and data[2..4]
                        // stay 0 from the clearing above.
                        if (i == 0)
                        {
                            global.DocStart.num = v;
                        }
                        else
                        {
                            global.DocStart.data[i - 1] = v;
                        }
                    }
                }
                else if (vals[0].CompareTo("docendmacro") == 0)
                {
                    // Same layout, clearing and limits as docstartmacro, applied to DocEnd.
                    string[] doc = vals[1].Split(',');

                    global.DocEnd.num = 0;
                    for (int i = 0; i < 13; i++)
                    {
                        global.DocEnd.data[i] = 0;
                    }

                    if (doc.Length == 0 || doc.Length > 14)
                    {
                        break;
                    }
                    for (int i = 0; i < doc.Length; i++)
                    {
                        try
                        {
                            v = Int32.Parse(doc[i]);
                        }
                        catch (System.Exception)
                        {
                            v = 0;
                        }
                        if (i == 0)
                        {
                            global.DocEnd.num = v;
                        }
                        else
                        {
                            global.DocEnd.data[i - 1] = v;
                        }
                    }
                }
                else if (vals[0].CompareTo("jobstartmacro") == 0)
                {
                    // Same layout, clearing and limits as docstartmacro, applied to JobStart.
                    string[] doc = vals[1].Split(',');

                    global.JobStart.num = 0;
                    for (int i = 0; i < 13; i++)
                    {
                        global.JobStart.data[i] = 0;
                    }

                    if (doc.Length == 0 || doc.Length > 14)
                    {
                        break;
                    }
                    for (int i = 0; i < doc.Length; i++)
                    {
                        try
                        {
                            v = Int32.Parse(doc[i]);
                        }
                        catch (System.Exception)
                        {
                            v = 0;
                        }
                        if (i == 0)
                        {
                            global.JobStart.num = v;
                        }
                        else
                        {
                            global.JobStart.data[i - 1] = v;
                        }
                    }
                }
                else if (vals[0].CompareTo("jobendmacro") == 0)
                {
                    // Same layout, clearing and limits as docstartmacro, applied to JobEnd.
                    string[] doc = vals[1].Split(',');

                    global.JobEnd.num = 0;
                    for (int i = 0; i < 13; i++)
                    {
                        global.JobEnd.data[i] = 0;
                    }

                    if (doc.Length == 0 || doc.Length > 14)
                    {
                        break;
                    }
                    for (int i = 0; i < doc.Length; i++)
                    {
                        try
                        {
                            v = Int32.Parse(doc[i]);
                        }
                        catch (System.Exception)
                        {
                            v = 0;
                        }
                        if (i == 0)
                        {
                            global.JobEnd.num = v;
                        }
                        else
                        {
                            global.JobEnd.data[i - 1] = v;
                        }
                    }
                }
            }

            // Returns the byte count read, even when parsing stopped early at a malformed line.
            return (res);
        }

        /// <summary>
        /// Returns true once every line is written, or false if the file can be neither created nor
        /// truncated. The global values are only read here.
        /// </summary>
        public static bool ini_file_save(string file)
        {
            FileStream fs;

            try
            {
                // CreateNew throws if the file already exists, so an existing file always goes
                // through the Truncate branch below. FileShare.None keeps other openers out while
                // the file is written.
                fs = new
                FileStream(file, FileMode.CreateNew, FileAccess.Write, FileShare.None);
            }
            catch
            {
                try
                {
                    // Truncate opens an existing file and empties it. If this also fails, for
                    // example because the path cannot be written, the method returns false and
                    // writes nothing.
                    fs = new
                    FileStream(file, FileMode.Truncate, FileAccess.Write, FileShare.None);
                }
                catch
                {
                    return false;
                }
            }

            int i;

            // Every line is encoded in Shift_JIS and ends with a single '\n' and no '\r', which
            // matches the loader's split.
            byte[] nextline = Encoding.GetEncoding("shift_jis").GetBytes("\n");
            // Each numeric field is written with int.ToString, which Int32.Parse reads back to the
            // same value.
            byte[] buff = Encoding.GetEncoding("shift_jis").GetBytes("initialize=" + global.Init.Initialize.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("paper=" + global.Init.Paper.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("width=" + global.Init.Width.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("custom=" + global.Init.Customwidth.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("reverse=" + global.Init.Reverse.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("density=" + global.Init.Density.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("compress=" + global.Init.Compress.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("watermark=" + global.Init.WaterMark.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("journal=" + global.Init.Journal.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("autores=" + global.Init.Autores.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("first=" + global.Init.First.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("reduction=" + global.Init.Reduction.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("drawer=" + global.Init.Drawer.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("saving=" + global.Init.Saving.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("log=" + global.Init.Log.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("remove=" + global.Init.Remove.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("type=" + global.Init.Type.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            // InitFile is written as text. If it is null, string concatenation gives "initfile=",
            // which loads back as "".
            buff = Encoding.GetEncoding("shift_jis").GetBytes("initfile=" + global.Init.InitFile);
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("timeout=" + global.Init.PresenterTimeout.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("mode=" + global.Init.PresenterMode.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("half=" + global.Init.HalfTone.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("thresh=" + global.Init.Threshold.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);


            // Writes the key and num, then one ",value" for each of the first num data entries.
            // For num 2 with data 10 and 20, the line is "docstartmacro=2,10,20", which loads back
            // unchanged. A num above 13 makes a line of more than 14 items, which the loader
            // rejects, and parsing stops there.
            buff = Encoding.GetEncoding("shift_jis").GetBytes("docstartmacro=" + global.DocStart.num.ToString());
            fs.Write(buff, 0, buff.Length);
            // The bound is num itself, so a num of 0 or less writes only the key and num.
            for (i = 0; i < global.DocStart.num; i++)
            {
                byte[] workbytes = Encoding.GetEncoding("shift_jis").GetBytes("," + global.DocStart.data[i].ToString());
                fs.Write(workbytes, 0, workbytes.Length);
            }
            fs.Write(nextline, 0, nextline.Length);


            // Same layout as the docstartmacro line, taken from DocEnd.
            buff = Encoding.GetEncoding("shift_jis").GetBytes("docendmacro=" + global.DocEnd.num.ToString());
            fs.Write(buff, 0, buff.Length);
            for (i = 0; i < global.DocEnd.num; i++)
            {
                byte[] workbytes = Encoding.GetEncoding("shift_jis").GetBytes("," + global.DocEnd.data[i].ToString());
                fs.Write(workbytes, 0, workbytes.Length);
            }
            fs.Write(nextline, 0, nextline.Length);


            // Same layout as the docstartmacro line, taken from JobStart.
            buff = Encoding.GetEncoding("shift_jis").GetBytes("jobstartmacro=" + global.JobStart.num.ToString());
            fs.Write(buff, 0, buff.Length);
            for (i = 0; i < global.JobStart.num; i++)
            {
                byte[] workbytes = Encoding.GetEncoding("shift_jis").GetBytes("," + global.JobStart.data[i].ToString());
                fs.Write(workbytes, 0, workbytes.Length);
            }
            fs.Write(nextline, 0, nextline.Length);


            // Same layout as the docstartmacro line, taken from JobEnd.
            buff = Encoding.GetEncoding("shift_jis").GetBytes("jobendmacro=" + global.JobEnd.num.ToString());
            fs.Write(buff, 0, buff.Length);
            for (i = 0; i < global.JobEnd.num; i++)
            {
                byte[] workbytes = Encoding.GetEncoding("shift_jis").GetBytes("," + global.JobEnd.data[i].ToString());
                fs.Write(workbytes, 0, workbytes.Length);
            }
            fs.Write(nextline, 0, nextline.Length);


            // Disposing flushes and closes the stream. The last line ends with '\n', so the loader
            // later meets an empty final piece and stops cleanly.
            fs.Dispose();

            return true;
        }

        /// <summary>
        /// Returns the name stored in global and does not touch the file system.
        /// </summary>
        public static string GetInifile()
        {
            return global.INIFILE_NAME;
        }

        /// <summary>
        /// Reads the file the same way as ini_file_load, with the same -1 results and the same stop
        /// at the first line that is not key=value. Only the command and timeout keys are used, and
        /// they go into RemoteInit. This timeout belongs to RemoteInit and is separate from Init's
        /// PresenterTimeout.
        /// </summary>
        public static int remote_ini_file_load(string file)
        {
            FileStream fs;
            int len, lenpass;
            byte[] buff;

            try
            {
                fs = new
                FileStream(file, FileMode.Open, FileAccess.Read);

                len = (int)fs.Length;

                buff = new byte[len];
            }
            catch (System.Exception)
            {
                return -1;
            }
            // A short read returns -1 before parsing, leaving RemoteInit unchanged.
            lenpass = fs.Read(buff, 0, len);

            if (len != lenpass)
            {
                return -1;
            }

            int res;

            res = len;

            fs.Dispose();

            string[] lines = Encoding.GetEncoding("shift_jis").GetString(buff).Split('\n');
            string[] vals;
            int v;

            foreach (string line in lines)
            {
                vals = line.Split('=');

                // The break ends parsing of the whole file at the first malformed line.
                if (vals.Length != 2)
                {
                    break;
                }
                if (vals[0].CompareTo("command") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    // A value that does not parse stores 0, as with the other numeric keys.
                    global.RemoteInit.Command = v;
                }
                if (vals[0].CompareTo("timeout") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.RemoteInit.Timeout = v;
                }
            }

            return (res);
        }

        /// <summary>
        /// Uses the same CreateNew-then-Truncate opening as ini_file_save and writes two lines,
        /// command then timeout.
        /// </summary>
        public static bool remote_ini_file_save(string file)
        {
            FileStream fs;

            try
            {
                fs = new
                FileStream(file, FileMode.CreateNew, FileAccess.Write, FileShare.None);
            }
            catch
            {
                try
                {
                    fs = new
                    FileStream(file, FileMode.Truncate, FileAccess.Write, FileShare.None);
                }
                catch
                {
                    return false;
                }
            }

            // Shift_JIS text with '\n' line ends, as the remote loader expects.
            byte[] nextline = Encoding.GetEncoding("shift_jis").GetBytes("\n");
            byte[] buff = Encoding.GetEncoding("shift_jis").GetBytes("command=" + global.RemoteInit.Command.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("timeout=" + global.RemoteInit.Timeout.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            fs.Dispose();

            return true;
        }

        public static string GetRemoteInifile()
        {
            return global.REMOTE_INIFILE_NAME;
        }

        /// <summary>
        /// Reads like ini_file_load into MailInit. The smtp, from, to, id and pass values are
        /// stored as text, while port and flag are parsed, with 0 for bad input. A text value that
        /// contains '=' splits into more than two pieces, so that line and every line after it are
        /// not read.
        /// </summary>
        public static int mail_ini_file_load(string file)
        {
            FileStream fs;
            int len, lenpass;
            byte[] buff;

            try
            {
                fs = new
                FileStream(file, FileMode.Open, FileAccess.Read);

                len = (int)fs.Length;

                buff = new byte[len];
            }
            catch (System.Exception)
            {
                return -1;
            }
            lenpass = fs.Read(buff, 0, len);

            if (len != lenpass)
            {
                return -1;
            }

            int res;

            res = len;

            fs.Dispose();

            string[] lines = Encoding.GetEncoding("shift_jis").GetString(buff).Split('\n');
            string[] vals;
            int v;

            foreach (string line in lines)
            {
                vals = line.Split('=');

                if (vals.Length != 2)
                {
                    break;
                }
                if (vals[0].CompareTo("smtp") == 0)
                {
                    // Text values are stored exactly as they follow the '=', with no trimming.
                    global.MailInit.Smtp = vals[1];
                }
                if (vals[0].CompareTo("port") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    // A port that does not parse is stored as 0.
                    global.MailInit.Port = v;
                }
                if (vals[0].CompareTo("from") == 0)
                {
                    global.MailInit.From = vals[1];
                }
                if (vals[0].CompareTo("to") == 0)
                {
                    global.MailInit.To = vals[1];
                }
                if (vals[0].CompareTo("id") == 0)
                {
                    global.MailInit.Id = vals[1];
                }
                if (vals[0].CompareTo("pass") == 0)
                {
                    global.MailInit.Pass = vals[1];
                }
                if (vals[0].CompareTo("flag") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.MailInit.Flag = v;
                }
            }

            return (res);
        }

        /// <summary>
        /// Writes the seven mail keys in the order smtp, port, from, to, id, pass, flag. It opens
        /// the file the same way as the other savers and returns false if the file cannot be
        /// opened.
        /// </summary>
        public static bool mail_ini_file_save(string file)
        {
            FileStream fs;

            try
            {
                fs = new
                FileStream(file, FileMode.CreateNew, FileAccess.Write, FileShare.None);
            }
            catch
            {
                try
                {
                    fs = new
                    FileStream(file, FileMode.Truncate, FileAccess.Write, FileShare.None);
                }
                catch
                {
                    return false;
                }
            }

            byte[] nextline = Encoding.GetEncoding("shift_jis").GetBytes("\n");
            // A null text field is written as the key with nothing after '=', which loads back as
            // an empty string.
            byte[] buff = Encoding.GetEncoding("shift_jis").GetBytes("smtp=" + global.MailInit.Smtp);
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("port=" + global.MailInit.Port.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("from=" + global.MailInit.From);
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("to=" + global.MailInit.To);
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("id=" + global.MailInit.Id);
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("pass=" + global.MailInit.Pass);
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("flag=" + global.MailInit.Flag.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            fs.Dispose();

            return true;
        }

        public static string GetMailInifile()
        {
            return global.MAIL_INIFILE_NAME;
        }

        /// <summary>
        /// Reads like ini_file_load into ExchangeInit. Repeated message lines join into one
        /// multi-line text, and the other keys take the last value given.
        /// </summary>
        public static int exchange_ini_file_load(string file)
        {
            FileStream fs;
            int len, lenpass;
            byte[] buff;

            try
            {
                fs = new
                FileStream(file, FileMode.Open, FileAccess.Read);

                len = (int)fs.Length;

                buff = new byte[len];
            }
            catch (System.Exception)
            {
                return -1;
            }
            lenpass = fs.Read(buff, 0, len);

            if (len != lenpass)
            {
                return -1;
            }

            int res;

            res = len;

            fs.Dispose();

            // Cleared only after the file has been read in full, so a failed read leaves the old
            // Message and URL. Cleared before parsing because message lines append. Enable,
            // Distance, Count and Cut are not reset and keep earlier values when absent.
            global.ExchangeInit.Message = "";
            global.ExchangeInit.URL = "";

            string[] lines = Encoding.GetEncoding("shift_jis").GetString(buff).Split('\n');
            string[] vals;
            int v;

            foreach (string line in lines)
            {
                vals = line.Split('=');

                if (vals.Length != 2)
                {
                    break;
                }
                if (vals[0].CompareTo("enable") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.ExchangeInit.Enable = v;
                }
                if (vals[0].CompareTo("distance") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.ExchangeInit.Distance = v;
                }
                if (vals[0].CompareTo("count") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.ExchangeInit.Count = v;
                }
                if (vals[0].CompareTo("message") == 0)
                {
                    // Each message line adds its value plus CRLF. "message=Hello" followed by
                    // "message=World" gives "Hello\r\nWorld\r\n".
                    global.ExchangeInit.Message += vals[1] + "\r\n";
                }
                if (vals[0].CompareTo("url") == 0)
                {
                    // When url appears more than once, the last one read is kept.
                    global.ExchangeInit.URL = vals[1];
                }
                if (vals[0].CompareTo("cut") == 0)
                {
                    try
                    {
                        v = Int32.Parse(vals[1]);
                    }
                    catch (System.Exception)
                    {
                        v = 0;
                    }
                    global.ExchangeInit.Cut = v;
                }
            }

            return (res);
        }

        /// <summary>
        /// Writes enable, distance and count, then one message line per line of Message, then url
        /// and cut. It uses the same open-then-truncate rule as the other savers.
        /// </summary>
        public static bool exchange_ini_file_save(string file)
        {
            FileStream fs;

            try
            {
                fs = new
                FileStream(file, FileMode.CreateNew, FileAccess.Write, FileShare.None);
            }
            catch
            {
                try
                {
                    fs = new
                    FileStream(file, FileMode.Truncate, FileAccess.Write, FileShare.None);
                }
                catch
                {
                    return false;
                }
            }

            byte[] nextline = Encoding.GetEncoding("shift_jis").GetBytes("\n");
            byte[] buff = Encoding.GetEncoding("shift_jis").GetBytes("enable=" + global.ExchangeInit.Enable.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("distance=" + global.ExchangeInit.Distance.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("count=" + global.ExchangeInit.Count.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            // Undoes the loader's join. "Hello\r\nWorld\r\n" splits into "Hello", "World" and "",
            // so two message lines are written. An empty Message splits into one empty piece, so
            // no message line is written.
            string[] message = global.ExchangeInit.Message.Split(new[] { "\r\n" }, StringSplitOptions.None);
            for (int i = 0; i < message.Length; i++)
            {
                // The CRLF that ends the last line leaves an empty piece, which is not a line.
                if (i == message.Length - 1 && message[i] == "") break;
                buff = Encoding.GetEncoding("shift_jis").GetBytes("message=" + message[i]);
                fs.Write(buff, 0, buff.Length);
                fs.Write(nextline, 0, nextline.Length);
            }

            // URL is written as text, and a null URL gives "url=".
            buff = Encoding.GetEncoding("shift_jis").GetBytes("url=" + global.ExchangeInit.URL);
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            buff = Encoding.GetEncoding("shift_jis").GetBytes("cut=" + global.ExchangeInit.Cut.ToString());
            fs.Write(buff, 0, buff.Length);
            fs.Write(nextline, 0, nextline.Length);

            fs.Dispose();

            return true;
        }

        public static string GetExchangeInifile()
        {
            return global.EXCHANGE_INIFILE_NAME;
        }

        /// <summary>
        /// A private instance method that ignores printer and always returns "initial.bin".
        /// </summary>
        string GetInitialFile(string printer)
        {
            return ("initial.bin");
        }

        /// <summary>
        /// Reads the whole file into buff and returns its length, or -1. If opening fails, buff is
        /// null. If the read comes up short, buff is allocated but only partly filled, so the
        /// return value must be checked before buff is used.
        /// </summary>
        public int initial_file_load(string file, out byte[] buff)
        {
            FileStream fs;
            int len;

            try
            {
                fs = new
                FileStream(file, FileMode.Open, FileAccess.Read);

                len = (int)fs.Length;

                buff = new byte[len];
            }
            catch (System.Exception)
            {
                // An out parameter must be assigned on every return path, so buff is set here
                // before the early exit.
                buff = null;
                return -1;
            }
            int lenpass = fs.Read(buff, 0, len);

            if (len != lenpass)
            {
                return -1;
            }

            int res;

            res = len;

            fs.Dispose();

            return (res);
        }

        /// <summary>
        /// Reads the whole file, then writes the same bytes back to the same path, so the content
        /// ends as it began. Every failure simply returns, with nothing to tell the caller whether
        /// the rewrite happened.
        /// </summary>
        public void initial_file_save(string file)
        {
            FileStream fs;
            int len, lenpass;
            byte[] buff;

            try
            {
                fs = new
                FileStream(file, FileMode.Open, FileAccess.Read);

                len = (int)fs.Length;

                buff = new byte[len];
            }
            catch (System.Exception)
            {
                return;
            }
            lenpass = fs.Read(buff, 0, len);

            if (len != lenpass)
            {
                return;
            }

            // The read stream is closed first because it still holds the file open for reading.
            // Opening the same path for writing while that handle is live would conflict with it.
            fs.Dispose();

            try
            {
                // FileMode.Create truncates the existing file to zero length, or creates it if it
                // has since gone, before the buffered bytes are written back.
                fs = new
                FileStream(file, FileMode.Create, FileAccess.Write);
            }
            catch (System.Exception)
            {
                return;
            }

            // Writes all len bytes read above.
            fs.Write(buff, 0, len);

            fs.Dispose();

            return;
        }
    }
}
