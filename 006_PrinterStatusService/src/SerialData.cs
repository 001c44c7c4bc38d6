/*
 * Manages one SerialPort per record in global.serial_port, configured from global.serial_port_list
 * and global.baud_rate_list. Open, close, read and write each report a failure as false instead of
 * throwing.
 */
using System;
using System.IO.Ports;


namespace PrinterStatusService
{
    public static class SerialData
    {
        /// <summary>
        /// Opens the record's port with 8 data bits, no parity, one stop bit and RTS handshaking. A
        /// null or empty port name creates nothing but still returns true, so true does not prove a
        /// port is open.
        /// </summary>
        public static bool serial_port_open( int rec_no)
        {
            bool ret = false;
            try
            {
                if (global.serial_port_list[rec_no] != "" && global.serial_port_list[rec_no] != null )
                {
                    global.serial_port[rec_no] = new SerialPort();
                    global.serial_port[rec_no].PortName = global.serial_port_list[rec_no];
                    global.serial_port[rec_no].BaudRate = global.baud_rate_list[rec_no];
                    global.serial_port[rec_no].DataBits = 8;
                    global.serial_port[rec_no].Parity = Parity.None;
                    global.serial_port[rec_no].StopBits = StopBits.One;
                    // With a 10 ms read timeout, Read throws a TimeoutException when no data
                    // arrives in time, and serial_port_read turns that into false.
                    global.serial_port[rec_no].ReadTimeout = 10;
                    global.serial_port[rec_no].Handshake = Handshake.RequestToSend;
                    global.serial_port[rec_no].DtrEnable = true;
                    global.serial_port[rec_no].RtsEnable = true;
                    global.serial_port[rec_no].Open();
                }
                ret = true;
            }
            catch
            {
                ret = false;
            }

            return ret;
        }
        /// <summary>
        /// Closes and disposes the port only when it is open; a closed port is left as is and true
        /// is returned. A record that never got a SerialPort throws inside the try and returns
        /// false.
        /// </summary>
        public static bool serial_port_close( int rec_no)
        {
            bool ret = false;
            try
            {
                if ( global.serial_port[rec_no].IsOpen == true )
                {
                    global.serial_port[rec_no].Close();
                    global.serial_port[rec_no].Dispose();
                }

                ret = true;
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// length goes in as the most bytes to read and, on success, comes back as the count
        /// SerialPort.Read actually returned, which may be smaller; on failure it is left
        /// unchanged.
        /// </summary>
        public static bool serial_port_read( int rec_no, Byte[] buffer, ref int length)
        {
            bool ret = false;
            try
            {
                if (global.serial_port[rec_no].IsOpen == true)
                {
                    int readlen = global.serial_port[rec_no].Read(buffer, 0, length);
                    length = readlen;
                    ret = true;
                }
            }
            catch (Exception e)
            {
                string s = e.Message;
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Returns false when the port is not open or when Write throws, for example on a write
        /// timeout.
        /// </summary>
        public static bool serial_port_write( int rec_no, Byte[] buffer, int length)
        {
            bool ret = false;
            try
            {
                if (global.serial_port[rec_no].IsOpen == true)
                {
                    global.serial_port[rec_no].Write(buffer, 0, length);
                    ret = true;
                }
            }
            catch (Exception e)
            {
                string s = e.Message;
                ret = false;
            }

            return ret;
        }

    }
}
