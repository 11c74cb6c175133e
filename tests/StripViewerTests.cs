using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Windows.Forms;
using Microsoft.Win32;
using PeldaTro.Client;
using PeldaTro.Client.DailyDilbertWS;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PeldaTro.Client.Tests
{
    // The stand-in service on a free loopback port, serving one GIF strip; every HTTP call of
    // the program goes to it as its proxy.
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// The served folder holds only this file, so the service's newest-file lookup always
        /// returns it.
        /// </summary>
        public readonly string StripPath;
        public readonly byte[] StripBytes;
        public readonly int Port;
        private readonly HttpListener listener;

        public ServiceFixture()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            StripPath = Path.Combine(folder, "strip.gif");
            StripBytes = StripViewerTests.Gif(64, 24);
            File.WriteAllBytes(StripPath, StripBytes);
            // Port 0 lets the system pick a free port, which is read and released so the service
            // can bind it.
            var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            listener = DailyDilbertService.Program.Start(Port, folder);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Port);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public class StripViewerTests : IClassFixture<ServiceFixture>, IDisposable
    {
        private readonly ServiceFixture service;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and
        /// remembers the directory to restore.
        /// </summary>
        private readonly string workingFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly string startFolder = Directory.GetCurrentDirectory();

        public StripViewerTests(ServiceFixture service)
        {
            this.service = service;
            // ArchiveViewer reads the current directory when it is constructed, so this must run
            // before any viewer is created.
            Directory.SetCurrentDirectory(workingFolder);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(startFolder);
            // The recursive delete also removes the Strip\Dilbert tree that a test wrote.
            Directory.Delete(workingFolder, true);
        }

        /// <summary>
        /// The result is a blank GIF of the given size. Tests tell images apart only by their size,
        /// and Bitmap reads the format from the bytes even though the file is named dil.jpg.
        /// </summary>
        internal static byte[] Gif(int width, int height)
        {
            using (var image = new Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Gif);
                return stream.ToArray();
            }
        }

        private static void WaitFor(Func<bool> condition)
        {
            // The loop polls for up to 20 seconds and pumps the message queue so that form events
            // and calls marshalled to this thread can run. The final assert checks the condition
            // one more time.
            for (DateTime end = DateTime.Now.AddSeconds(20); !condition() && DateTime.Now < end; )
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// DoEvents handles the messages queued by Show before a test clicks a button.
        /// </summary>
        private static StripViewer ShowViewer()
        {
            var viewer = new StripViewer();
            viewer.Show();
            Application.DoEvents();
            return viewer;
        }

        [Fact]
        public void GetStripShowsTheServedStripAndSavesItInTheDatedFolder()
        {
            StripViewer viewer = ShowViewer();
            // Controls[name] finds a control by its Name, so the test relies on the names set in
            // the form's designer code.
            var pictureBox = (PictureBox)viewer.Controls["stripPictureBox"];
            int cursorChanges = 0;
            bool offFormThread = false;
            // The asserts below expect exactly two cursor changes, with the cursor back to
            // Default, and no cursor or size change raised off the form's thread.
            viewer.CursorChanged += (sender, e) => { cursorChanges++; offFormThread |= viewer.InvokeRequired; };
            pictureBox.SizeChanged += (sender, e) => offFormThread |= viewer.InvokeRequired;
            ((Button)viewer.Controls["btn_GetStrip"]).PerformClick();

            WaitFor(() => pictureBox.Image != null);
            Assert.Equal(new Size(64, 24), pictureBox.Image.Size);
            Assert.Equal(2, cursorChanges);
            Assert.False(offFormThread);
            Assert.Equal(Cursors.Default, viewer.Cursor);
            // The folder is today's date as MMddyyyy, e.g. 1 December 2026 gives "12012026". The
            // saved bytes must equal the served GIF exactly, so the strip is written unconverted.
            string saved = Path.Combine(workingFolder, "Strip", "Dilbert", DateTime.Now.ToString("MMddyyyy"), "dil.jpg");
            Assert.Equal(service.StripBytes, File.ReadAllBytes(saved));
            viewer.Dispose();
        }

        [Fact]
        public void OpenArchiveViewerShowsTheStripOfEachPickedDate()
        {
            // The two dates get different widths, so the image size shows which date's file was
            // loaded.
            foreach (var day in new[] { new { Name = "12012026", Width = 30 }, new { Name = "12022026", Width = 50 } })
            {
                Directory.CreateDirectory(Path.Combine(workingFolder, "Strip", "Dilbert", day.Name));
                File.WriteAllBytes(Path.Combine(workingFolder, "Strip", "Dilbert", day.Name, "dil.jpg"), Gif(day.Width, 10));
            }
            StripViewer viewer = ShowViewer();
            ((Button)viewer.Controls["cmd_Open"]).PerformClick();

            // PerformClick has returned with the archive window open, so that window is shown
            // without blocking this thread.
            ArchiveViewer archive = Application.OpenForms.OfType<ArchiveViewer>().Single();
            Assert.False(viewer.Visible);
            var dates = (ListBox)archive.Controls["lst_Dates"];
            var pictureBox = (PictureBox)archive.Controls["archivePictureBox"];
            Assert.Equal(new object[] { "12012026", "12022026" }, dates.Items.Cast<object>());
            // Setting SelectedItem raises SelectedIndexChanged at once, so the image is loaded
            // before the next assert.
            dates.SelectedItem = "12022026";
            Assert.Equal(new Size(50, 10), pictureBox.Image.Size);
            dates.SelectedItem = "12012026";
            Assert.Equal(new Size(30, 10), pictureBox.Image.Size);

            // Close raises FormClosed, which shows the hidden StripViewer again.
            archive.Close();
            Assert.True(viewer.Visible);
            viewer.Dispose();
        }

        [Fact]
        public void ExitWithTheAnswerStoredEndsWithoutAsking()
        {
            const string key = @"Software\PricklySoft\TestMsgBoxCheck";
            using (RegistryKey stored = Registry.CurrentUser.CreateSubKey(key))
                stored.SetValue("DontShowAgain", 1);
            try
            {
                StripViewer viewer = ShowViewer();
                ((Button)viewer.Controls["cmdExit"]).PerformClick();
                Assert.True(viewer.IsDisposed);
            }
            finally
            {
                // The key must be opened writable for DeleteValue. Only the value is removed, so
                // later runs are asked again.
                using (RegistryKey stored = Registry.CurrentUser.OpenSubKey(key, true))
                    stored.DeleteValue("DontShowAgain");
            }
        }

        [Fact]
        public void DailyDilbertImagePathReturnsTheServedFilesPath()
        {
            Assert.Equal(service.StripPath, new DailyDilbert().DailyDilbertImagePath());
        }

        [Fact]
        public void WcfContractGetsTheImageBytesAndPath()
        {
            var factory = new ChannelFactory<DailyDilbertSoap>(new BasicHttpBinding(), "http://127.0.0.1:" + service.Port + "/");
            DailyDilbertSoap client = factory.CreateChannel();
            Assert.Equal(service.StripBytes, client.DailyDilbertImage(new DailyDilbertImageRequest()).DailyDilbertImageResult);
            Assert.Equal(service.StripPath, client.DailyDilbertImagePath(new DailyDilbertImagePathRequest()).DailyDilbertImagePathResult);
            factory.Close();
        }

        [Fact]
        public void SettingsSetThroughOneHelperAreReadBackByANewOne()
        {
            // Under dotnet test, Application.StartupPath is the test host's folder: the shipped files go there for this test.
            string[] files = { "settings.ini", "smstats.ini" };
            foreach (string file in files)
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(Application.StartupPath, file), true);
            try
            {
                // Two separate instances make sure the value passes through the settings files,
                // not through state held in memory.
                new SettingsHelper().SmartPath = workingFolder;
                Assert.Equal(workingFolder, new SettingsHelper().SmartPath);
            }
            finally
            {
                // The copied files are deleted even when the assert fails, so no test host files
                // are left behind.
                foreach (string file in files)
                    File.Delete(Path.Combine(Application.StartupPath, file));
            }
        }
    }
}
