/*
 * Prints the SDK's API version, then, for the printer named in args[0], its port and online state.
 * It sends that printer one ASCII line of text and shows the status call's result with the status
 * word it fills in, in hex.
 */
using System;
using System.Text;
using PrinterSdk;

// Calls the SDK on the printer named on the command line: SdkExample "<printer>"
class Program
{
    static void Main(string[] args)
    {
        string printer = args[0];
        Console.WriteLine("API version: " + PrinterApi.GetApiVersion());
        Console.WriteLine("Port: " + PrinterApi.GetPrinterPort(printer));
        Console.WriteLine("Online: " + PrinterApi.CheckOnline(printer));
        byte[] text = Encoding.ASCII.GetBytes("Hello from the SDK\n");
        Console.WriteLine("Sent: " + PrinterApi.WriteRawData(printer, text, text.Length));
        int status = 0;
        Console.WriteLine("Status: " + PrinterApi.GetPrinterStatus(printer, ref status) + " 0x" + status.ToString("X"));
    }
}
