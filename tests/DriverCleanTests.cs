/*
 * Builds a scratch tree holding the suite's driver, service and program folders plus an unrelated
 * one, then runs DriverClean.exe on it. It checks that all three suite folders are gone, nested
 * files included, while the other folder stays.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class DriverCleanTests
    {
        [Fact]
        public void RemovesTheSuitesFoldersAndLeavesOthers()
        {
            string w = Mono.Folder();
            string driver = Path.Combine(w, "C:/VelnerixDriver/VELNERIX x/sub");
            string service = Path.Combine(w, "C:/VelnerixService/logs");
            string program = Path.Combine(w, "C:/Program Files (x86)/Velnerix Elec Inc/Tools");
            string other = Path.Combine(w, "C:/Other");
            foreach (string d in new[] { driver, service, program, other }) Directory.CreateDirectory(d);
            File.WriteAllText(Path.Combine(driver, "current_setting.ini"), "paper=0\n");

            // Exit code 0 is required even though the driver folder holds a settings file.
            Assert.Equal(0, Mono.Run("DriverClean.exe", "", w));

            Assert.False(Directory.Exists(Path.Combine(w, "C:/VelnerixDriver")));
            Assert.False(Directory.Exists(Path.Combine(w, "C:/VelnerixService")));
            Assert.False(Directory.Exists(Path.Combine(w, "C:/Program Files (x86)/Velnerix Elec Inc")));
            Assert.True(Directory.Exists(other));
        }
    }
}
