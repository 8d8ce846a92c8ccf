/*
 * xUnit tests drive the ExtendUpdata form through the names of its controls, with TerminalListener
 * instances on 127.0.0.x addresses as the terminals. Shown opens a form and points Globel.HostIP
 * at loopback. Search fills the eight address boxes and clicks btnSearch. Until pumps the message
 * loop while a test waits for statuses. The tests share Globel's static fields (Language, HostIP,
 * FilePath, TerminalIndex) and the terminals' UDP port, so each test restores Language and stops
 * its terminals in finally blocks.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NetMassUpdate;
using Terminal;
using Xunit;

// Globel is static and the form runs on the thread that made it: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NetMassUpdate.Tests
{
    public class ExtendUpdataTests
    {
        private static readonly string[] Boxes = { "mtxtSIP1", "mtxtSIP2", "mtxtSIP3", "mtxtSIP4", "mtxtEIP1", "mtxtEIP2", "mtxtEIP3", "mtxtEIP4" };

        /// <summary>
        /// The ControlCollection string indexer searches direct children by Name and gives null
        /// when none matches, so a control inside a container yields null here rather than an
        /// exception.
        /// </summary>
        private static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls[name];
        }

        /// <summary>
        /// Polls every 10 ms for up to 20 seconds, calling Application.DoEvents so that messages
        /// queued for this thread can run while the test waits; the final Assert.True turns a
        /// timeout into a test failure.
        /// </summary>
        private static void Until(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        /// <summary>
        /// HostIP is set after Show and DoEvents, so it replaces any value the form sets while it
        /// opens; ClassDown binds its UDP socket to HostIP, and loopback is where the terminals
        /// listen.
        /// </summary>
        private static ExtendUpdata Shown()
        {
            ExtendUpdata form = new ExtendUpdata();
            form.Show();
            Application.DoEvents();
            Globel.HostIP = IPAddress.Loopback;
            return form;
        }

        /// <summary>
        /// Start binds UDP port 6000 on ip, so every caller must Stop the terminal; otherwise a
        /// later bind to the same address would fail with a SocketException.
        /// </summary>
        private static TerminalListener Terminal(string ip, params byte[] devices)
        {
            TerminalListener terminal = new TerminalListener(IPAddress.Parse(ip), devices);
            terminal.Start();
            return terminal;
        }

        /// <summary>Searches 127.0.0.1 to 127.0.0.5, where the two stand-ins answer.</summary>
        private static ListView Search(ExtendUpdata form)
        {
            // Addresses .1, .4 and .5 have no terminal and stay silent, or report ConnectionReset,
            // which ClassDown.Search skips. The test reads the list right after PerformClick, so
            // it expects the click to finish the search before it returns.
            string[] range = { "127", "0", "0", "1", "127", "0", "0", "5" };
            for (int i = 0; i < Boxes.Length; i++) Get<MaskedTextBox>(form, Boxes[i]).Text = range[i];
            Get<Button>(form, "btnSearch").PerformClick();
            return Get<ListView>(form, "lvUpdataList");
        }

        private static string Row(ListViewItem item)
        {
            return string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
        }

        [Fact]
        public void StartShowsTheTextsAndColumnsOfTheConfiguredLanguage()
        {
            // Started from a folder without Config.ini, the program falls back to the Chinese texts.
            string dir = Environment.CurrentDirectory, empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            Environment.CurrentDirectory = empty;
            try
            {
                Globel.Language = (int)SysLanage.English;
                // Reruns Globel's static initializer while the current directory is an empty
                // folder, so Config.ini is not found; Language is set to English first so the
                // assertion below proves that the rerun wrote Chinese.
                typeof(Globel).TypeInitializer.Invoke(null, null);
            }
            finally
            {
                // The directory is restored before anything can fail, so the later tests still run
                // in their own folder.
                Environment.CurrentDirectory = dir;
                Directory.Delete(empty);
            }
            Assert.Equal((int)SysLanage.Chinese, Globel.Language);
            using (ExtendUpdata form = Shown())
            {
                Assert.Equal("搜索", Get<Button>(form, "btnSearch").Text);
                Assert.Equal("开始升级", Get<Button>(form, "btnUpdata").Text);
                Assert.Equal(new[] { "终端型号", "IP地址", "扩展地址", "当前版本号", "升级状态" },
                    Get<ListView>(form, "lvUpdataList").Columns.Cast<ColumnHeader>().Select(c => c.Text));
            }
            Globel.Language = (int)SysLanage.English;
            try
            {
                using (ExtendUpdata form = Shown())
                {
                    Assert.Equal("Search", Get<Button>(form, "btnSearch").Text);
                    Assert.Equal("Local IP:", Get<Label>(form, "label4").Text);
                    Assert.Equal(new[] { "Model", "IP Address", "Ext Address", "Version", "Status" },
                        Get<ListView>(form, "lvUpdataList").Columns.Cast<ColumnHeader>().Select(c => c.Text));
                }
            }
            finally
            {
                // Later tests compare Chinese status texts, so Chinese must be left in place even
                // if an assertion above fails.
                Globel.Language = (int)SysLanage.Chinese;
            }
        }

        [Fact]
        public void LocalIpListsTheHostAddressesAndTheChosenOneIsHostIP()
        {
            // Shown is not used here, so HostIP keeps the address selected below; later tests
            // reset it to loopback through Shown.
            using (ExtendUpdata form = new ExtendUpdata())
            {
                form.Show();
                ComboBox box = Get<ComboBox>(form, "cbLocalIP");
                // The items must match the host's address list in the same order.
                Assert.Equal(Dns.GetHostEntry(Dns.GetHostName()).AddressList, box.Items.Cast<IPAddress>());
                box.SelectedIndex = box.Items.Count - 1;
                Assert.Equal(box.SelectedItem, Globel.HostIP);
            }
        }

        [Fact]
        public void IpBoxesAreClampedTo255()
        {
            using (ExtendUpdata form = Shown())
            {
                foreach (string name in Boxes)
                {
                    MaskedTextBox box = Get<MaskedTextBox>(form, name);
                    box.Text = "";
                    Assert.Equal("", box.Text.Trim());
                    box.Text = "300";
                    // Trim tolerates any padding the mask leaves; the expectation is that a value
                    // above 255 is replaced by 255.
                    Assert.Equal("255", box.Text.Trim());
                }
            }
        }

        [Fact]
        public void SearchListsEachDeviceOfTheTerminalsThatAnswer()
        {
            // The bytes come in threes (extension address, major, minor): this terminal has device
            // 5 at V1.2 and device 18 at V2.7, and the one at .3 has device 250 at V3.0.
            TerminalListener two = Terminal("127.0.0.2", 5, 1, 2, 18, 2, 7);
            TerminalListener three = Terminal("127.0.0.3", 0xfa, 3, 0);
            try
            {
                using (ExtendUpdata form = Shown())
                {
                    ListView list = Search(form);
                    // Rows appear in the order the replies arrive, so they are sorted by IP
                    // address and then by the whole row. The ordinal sort puts 两 (U+4E24) before 求
                    // (U+6C42).
                    Assert.Equal(new[]
                    {
                        "两用对讲扩展控制器|127.0.0.2|18|V2.7|未升级",
                        "求助对讲扩展控制器|127.0.0.2|5|V1.2|未升级",
                        "网络化报警终端|127.0.0.3|250|V3.0|未升级",
                    }, list.Items.Cast<ListViewItem>().Select(Row).OrderBy(r => r.Split('|')[1] + r, StringComparer.Ordinal));
                    // The index counts answering terminals, not devices: three rows but two
                    // replies.
                    Assert.Equal(2, Globel.TerminalIndex);
                    // An empty box: no search, and the form is usable again.
                    Get<MaskedTextBox>(form, "mtxtEIP2").Text = "";
                    Get<Button>(form, "btnSearch").PerformClick();
                    Assert.True(form.Enabled);
                    Assert.Empty(list.Items);
                }
            }
            finally
            {
                two.Stop();
                three.Stop();
            }
        }

        [Fact]
        public void SelectAllChecksEveryRowAndReverseInvertsTheChecks()
        {
            TerminalListener two = Terminal("127.0.0.2", 5, 1, 2, 18, 2, 7, 0xfa, 3, 0);
            try
            {
                using (ExtendUpdata form = Shown())
                {
                    ListView list = Search(form);
                    Get<Button>(form, "btnSelAll").PerformClick();
                    Assert.All(list.Items.Cast<ListViewItem>(), item => Assert.True(item.Checked));
                    list.Items[0].Checked = false;
                    Get<Button>(form, "BtnSelOp").PerformClick();
                    // After Select All every row is checked. Unchecking row 0 gives [false, true,
                    // true], and the reverse inverts it to [true, false, false].
                    Assert.Equal(new[] { true, false, false }, list.Items.Cast<ListViewItem>().Select(item => item.Checked));
                }
            }
            finally
            {
                two.Stop();
            }
        }

        [Fact]
        public void UpdateSendsTheFileToTheCheckedDevicesAndShowsEachResult()
        {
            TerminalListener two = Terminal("127.0.0.2", 5, 1, 2, 18, 2, 7);
            TerminalListener three = Terminal("127.0.0.3", 0xfa, 3, 0);
            // With 512-byte packets, 1300 bytes go as 512, 512 and 276, so a short last packet is
            // covered; progress reads 39%, 78% and 100%.
            byte[] firmware = Enumerable.Range(0, 1300).Select(i => (byte)(i * 7)).ToArray();
            Globel.FilePath = Path.GetTempFileName();
            File.WriteAllBytes(Globel.FilePath, firmware);
            // A file left by an earlier run would make the check below pass or fail for the wrong
            // reason; File.Delete does not throw when the file is absent.
            File.Delete("127.0.0.2_5.bin");
            try
            {
                using (ExtendUpdata form = Shown())
                {
                    ListView list = Search(form);
                    ListViewItem skipped = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "5");
                    ListViewItem sent = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "18");
                    ListViewItem lost = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "250");
                    sent.Checked = true;
                    lost.Checked = true;
                    // Stopping .3 after the search leaves device 250 listed but unanswered, so
                    // each Ask gives up after three tries and its row must read 升级失败.
                    three.Stop();
                    Get<Button>(form, "btnUpdata").PerformClick();
                    // The test does not assume the statuses are set when PerformClick returns. The
                    // unanswered device needs up to three one-second timeouts, hence the polling.
                    Until(() => sent.SubItems[4].Text == "升级成功" && lost.SubItems[4].Text == "升级失败");
                    Assert.Equal("未升级", skipped.SubItems[4].Text);
                    // The terminal saves each complete image as "<ip>_<addr>.bin" in the current
                    // directory.
                    Assert.Equal(firmware, File.ReadAllBytes("127.0.0.2_18.bin"));
                    Assert.False(File.Exists("127.0.0.2_5.bin"));
                }
            }
            finally
            {
                two.Stop();
                three.Stop();
                File.Delete(Globel.FilePath);
                File.Delete("127.0.0.2_18.bin");
            }
        }

        /// <summary>
        /// The subclass gives the test access to the protected OnMouseDown, OnMouseMove and
        /// OnMouseUp, so mouse input can be sent without a real pointer.
        /// </summary>
        private class DraggedForm : ExtendUpdata
        {
            public void Mouse(Action<MouseEventArgs> handler, MouseButtons button, int x, int y)
            {
                handler(new MouseEventArgs(button, 1, x, y, 0));
            }

            public void Drag()
            {
                Point start = Location;
                // A press at (10,5) and a move to (30,25) with the left button down must move the
                // window by the difference, (20,20).
                Mouse(OnMouseDown, MouseButtons.Left, 10, 5);
                Mouse(OnMouseMove, MouseButtons.Left, 30, 25);
                Assert.Equal(new Point(start.X + 20, start.Y + 20), Location);
                Mouse(OnMouseUp, MouseButtons.Left, 30, 25);
                // After the button is released, a plain move and a right-button drag must leave
                // the window where it is.
                Mouse(OnMouseMove, MouseButtons.None, 50, 50);
                Mouse(OnMouseDown, MouseButtons.Right, 10, 5);
                Mouse(OnMouseMove, MouseButtons.Right, 60, 60);
                Assert.Equal(new Point(start.X + 20, start.Y + 20), Location);
            }
        }

        [Fact]
        public void DraggingTheClientAreaMovesTheWindowWhileTheLeftButtonIsDown()
        {
            using (DraggedForm form = new DraggedForm())
            {
                form.Show();
                Application.DoEvents();
                form.Drag();
            }
        }

        [Fact]
        public void ExitAndTheCornerPictureCloseTheWindow()
        {
            foreach (string name in new[] { "btnExit", "pictureBox1" })
            {
                ExtendUpdata form = null;
                // Application.Exit ends the message loop of its thread, so each window gets a thread of its own.
                Thread thread = new Thread(() =>
                {
                    form = Shown();
                    // Control.OnClick is protected, and PictureBox has no PerformClick, so the
                    // click is raised through reflection.
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.Controls[name], new object[] { EventArgs.Empty });
                    Application.DoEvents();
                });
                thread.Start();
                thread.Join();
                // Join waits for the window's thread to finish, so IsDisposed is read only after
                // that thread's messages have run.
                Assert.True(form.IsDisposed, name);
            }
        }
    }
}
