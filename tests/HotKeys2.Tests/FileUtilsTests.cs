using System;
using System.IO;
using Xunit;

namespace HotKeys2.Tests
{
    // FileUtils logs to "C:\SDKB\things.log" and creates "C:\SDKB": on Linux these are relative names,
    // so each test runs in a temporary working directory.
    public class FileUtilsTests : IDisposable
    {
        private readonly string oldDirectory = Directory.GetCurrentDirectory();
        private readonly string tempDirectory = Directory.CreateTempSubdirectory("hotkeys2-").FullName;

        public FileUtilsTests()
        {
            Directory.SetCurrentDirectory(tempDirectory);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(oldDirectory);
            Directory.Delete(tempDirectory, true);
        }

        private static string[] Defaults(string line0)
        {
            return new[] { line0, FileUtils.textline1, FileUtils.textline2, FileUtils.textline3, FileUtils.textline4, FileUtils.textline5 };
        }

        [Fact]
        public void MissingFileIsWrittenWithItsLayerDefaults()
        {
            string path = Path.Combine(tempDirectory, "Keysconfig3.txt");

            FileUtils.InitializeFile(path);

            Assert.Equal(Defaults("0,C,1,0,L3,L3"), File.ReadAllLines(path));
        }

        [Theory]
        [InlineData("0,C,1,0,L1,L1\n1,H,^c,67,Copy, ")]
        [InlineData("0,C,1,0,L1,L1\n1,H,^c,67,Copy, \n3,H,^v,86,Paste, \n2,A,x,0,X, \n4,T,y,0,Y, \n5,T,z,0,Z, ")]
        public void BrokenFileIsRewrittenWithDefaults(string content)
        {
            string path = Path.Combine(tempDirectory, "Keysconfig.txt");
            File.WriteAllText(path, content);

            FileUtils.InitializeFile(path);

            Assert.Equal(Defaults("0,C,1,0,L1,L1"), File.ReadAllLines(path));
        }

        [Fact]
        public void WellFormedFileIsLeftAsItWas()
        {
            string path = Path.Combine(tempDirectory, "Keysconfig2.txt");
            string content = "0,C,1,0,L2,L2\n1,W,https://example.org/,0,Site, \n2,A,C:\\Tools\\app.exe,0,App, \n3,H,#^a,65,All,Select\n4,T,Hello{COMMA} world,0,Hi, \n5,H,{F5},116,Reload, \n";
            File.WriteAllText(path, content);

            FileUtils.InitializeFile(path);

            Assert.Equal(content, File.ReadAllText(path));
        }
    }
}
