using System.IO;
using UtilityMenu;
using Xunit;

namespace Tests
{
    public class PrinterStubTests
    {
        [Fact]
        public async System.Threading.Tasks.Task MenuSendsReadsAndQueriesThroughTheStandIn()
        {
            Mono.MenuFolder("P1");
            Mono.Printer("P1", "USB001", "1D4941 5F56312E303200", "126C 1002320A03051003");

            Assert.Equal("USB001", PrintData.GetPortName("P1"));
            Assert.True(SelectData.CheckPrinterOnline("P1"));
            Assert.True(SelectData.SendBytesToPrinter("P1", new byte[] { 0x1B, 0x40, 0x41 }, 3));
            Assert.Equal(new byte[] { 0x1B, 0x40, 0x41 }, Mono.Received("P1"));

            (bool ok, string rom, int version) = await PrintData.PrinterRomLoad("P1");
            Assert.True(ok);
            Assert.Equal("V1.02", rom);
            Assert.Equal(102, version);
            (bool read, int n1, int n2, int n3, int n4) = await PrintData.LabelParameterLoad("P1");
            Assert.Equal((true, 0x32, 0x0A, 3, 5), (read, n1, n2, n3, n4));
        }

        [Fact]
        public void OfflineQueueKeepsTheJobAndUnknownQueueFails()
        {
            Mono.MenuFolder("P2");
            string dir = Mono.Printer("P2", "USB002");
            File.WriteAllText(Path.Combine(dir, "attributes"), "0x400");

            Assert.False(SelectData.CheckPrinterOnline("P2"));
            Assert.True(PrintData.SendBytesToPrinter("P2", new byte[] { 0x0A }, 1));
            Assert.Empty(Mono.Received("P2"));
            Assert.False(PrintData.CheckPrinterJob("P2"));
            Assert.Single(Directory.GetFiles(Path.Combine(dir, "jobs")));

            Assert.Null(PrintData.GetPortName("Nowhere"));
            Assert.False(SelectData.CheckPrinterOnline("Nowhere"));
            Assert.False(SelectData.SendBytesToPrinter("Nowhere", new byte[] { 0x0A }, 1));
        }
    }
}
