/*
 * Lets the user discover networked terminals in an IP range, list them with checkboxes and push a
 * chosen .bin file to the checked devices. The Load handler fills the local-address box and the
 * list columns. Search clears the list and calls DownLoad.Search, and each FreshForm event from
 * DownLoad adds rows through FreshUpList. Update checks the file, rebuilds every task's device
 * list from the checked rows and starts one Down_Thread per terminal; FreshMessage events then
 * rewrite each row's status cell through Echo. Shared state sits in Globel (FilePath, HostIP,
 * TerminalIndex, Language), so a file must be chosen and a search run before updating.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;



namespace NetMassUpdate

{
    public partial class ExtendUpdata : System.Windows.Forms.Form
    {
        //定义一个委托，用来在子线程中更新ui界面
        public delegate void MyInvoke(ListViewItem lvi);
        /// <summary>
        /// Same signature as Echo, so Echo can hand itself to Invoke when it is called off the UI
        /// thread.
        /// </summary>
        public delegate void EchoInvoke(int index,String str);

        /// <summary>
        /// The one ClassDown used for both search and update; its UpdataTask array is indexed by
        /// terminal number, and the same number is passed to each update thread.
        /// </summary>
        ClassDown DownLoad = new ClassDown();
        /// <summary>
        /// One slot per terminal index, so Globel.TerminalIndex has to stay at or below 20 when
        /// updating starts.
        /// </summary>
        Thread[] t=new Thread[20];
        private ListView lvUpdataList;
        private Button btnUpdata;
        private Label label1;
        private TextBox txtFilePath;
        private Button btnView;
        private Label label2;
        private MaskedTextBox mtxtSIP1;
        private MaskedTextBox mtxtSIP2;
        private MaskedTextBox mtxtSIP3;
        private MaskedTextBox mtxtSIP4;
        private Label label3;
        private MaskedTextBox mtxtEIP1;
        private MaskedTextBox mtxtEIP2;
        private MaskedTextBox mtxtEIP3;
        private MaskedTextBox mtxtEIP4;
        private Button btnSearch;
        private Label label4;
        private ComboBox cbLocalIP;
        private Button btnSelAll;
        private Button BtnSelOp;
        private Button btnExit;
        private OpenFileDialog SelectFile;
        /// <summary>
        /// Filled in MainForm_Load; cbLocalIP items are added in AddressList order, so the combo's
        /// SelectedIndex indexes straight into AddressList.
        /// </summary>
        private IPHostEntry Ipe;

        private PictureBox pictureBox1;
        /// <summary>
        /// Set by a left-button press and cleared on release or by any other button; the form has
        /// no border, so these handlers are what let it be moved.
        /// </summary>
        private bool dragging;
        /// <summary>
        /// Cursor position in client coordinates at the moment of the press.
        /// </summary>
        private Point pointClicked;

        private void MainForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.dragging = true;
                this.pointClicked = new Point(e.X, e.Y);
            }
            else
            {
                this.dragging = false;
            }
        }

        private void MainForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.dragging)
            {
                // Worked example: pressed at client (10,5) and the cursor is now at screen
                // (300,200), so the form moves to (290,195) and the grab point stays under the
                // cursor.
                Point point = base.PointToScreen(new Point(e.X, e.Y));
                point.Offset(-this.pointClicked.X, -this.pointClicked.Y);
                base.Location = point;
            }
        }

        private void MainForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.dragging = false;
        }


        //添加实时显示升级状态的方法
        //一些控件的实时操作必须在UI线程中，但是当发送升级请求后，有的线程长时间等待代码应答，需要实时刷新显示升级状态
        //所有必须在响应函数中调用另一个线程里的代码操作控件，比较笨重,下面实现这种调用
        //方法就是在调用代码时候，判断控件的属性，如果可以直接操作（不需实时变化），则直接操作引用，不需要代理（委托）
        //如果控件当前被其他线程需要立刻操作，则通过"委托"到UI线程中进行操作该控件的引用
        public void AddDevice(ListViewItem lvi)
        {
            // When called from a worker thread, the call is re-sent to the UI thread and this
            // invocation ends; Invoke blocks until the row is added.
            if (lvUpdataList.InvokeRequired)
            {
                MyInvoke mi = new MyInvoke(AddDevice);
                this.Invoke(mi, new object[] { lvi });
                return;
            }
            lvUpdataList.Items.Add(lvi);
        }

        public void FreshUpList(object sender, FreshEventArgs e)
        {
               // UpList holds three bytes per device: address, major version, minor version. For
               // example the bytes 16,1,2 give the row "Dual intercom controller", the target IP,
               // "16", "V1.2".
               for (int j = 0; j < DownLoad.UpdataTask[e.Index].DeviceCount; j++)
                {
                    //实例化了一个子项.
                    ListViewItem lvi = new ListViewItem();
                    lvi.Text = GetDeviceName(DownLoad.UpdataTask[e.Index].UpList[j * 3]);
                    lvi.SubItems.Add(DownLoad.UpdataTask[e.Index].Target.ToString());
                    // Column 2 takes the address byte as decimal text, which btnUpdata_Click later
                    // parses back with Convert.ToByte.
                    lvi.SubItems.Add(DownLoad.UpdataTask[e.Index].UpList[j * 3].ToString());
                    lvi.SubItems.Add("V" + DownLoad.UpdataTask[e.Index].UpList[j * 3 + 1].ToString() + "." + DownLoad.UpdataTask[e.Index].UpList[j * 3 + 2].ToString());
                    // The status cell is the fifth column that Echo writes to; only these two
                    // language branches add it.
                    if (Globel.Language == (int)SysLanage.Chinese)
                    {
                        lvi.SubItems.Add("未升级");
                    }
                    else if (Globel.Language == (int)SysLanage.English)
                    {
                        lvi.SubItems.Add("non-updated");
                    }

                    // Goes through AddDevice so the row is added on the UI thread whichever thread
                    // raised the event.
                    AddDevice(lvi);
                }

        }

        /// <summary>
        /// index is a row position in lvUpdataList, taken from the IndexList built in
        /// btnUpdata_Click, and column 4 is the status cell, so rows must not be reordered while an
        /// update runs.
        /// </summary>
        public void Echo(int index,String str)
        {
            if (lvUpdataList.InvokeRequired) //在其他线程里修改控件的属性
            {
                EchoInvoke ei = new EchoInvoke(Echo);
                this.Invoke(ei,new object[]{index,str});
                return;

            }
            lvUpdataList.Items[index].SubItems[4].Text = str;
        }

        public void EchoMessage_Proc(object sender, ProcessEventArgs e)
        {
            Echo(e.Index,e.Message);
        }

        /// <summary>
        /// The English labels replace the designer's Chinese text; both handlers are subscribed
        /// here so they are in place before any search or update.
        /// </summary>
        public ExtendUpdata()
        {
            InitializeComponent();
            if (Globel.Language == (int)SysLanage.English)
            {
                btnExit.Text = "Exit";

                btnSearch.Text = "Search";
                btnSelAll.Text = "Select All";
                btnUpdata.Text = "Update";
                BtnSelOp.Text = "Reverse";
                btnView.Text = "View";
                label1.Text = "Target:";
                label2.Text = "IP Range:";
                label4.Text = "Local IP:";
            }

            //将窗体属性置为无边框
            this.FormBorderStyle = FormBorderStyle.None;

            //在构造函数中进行register
            DownLoad.FreshForm += new FreshEventHandler(FreshUpList);
            DownLoad.FreshMessage += new ProcessEventHandler(EchoMessage_Proc);

            
        }

        /// <summary>
        /// Chooses the name by address range: 0–15, 16–31 and 32–47 each give a controller type,
        /// and a few codes from 0xf9 to 0xfd are matched one by one. Example: 20 gives the dual
        /// intercom controller and 0xfa the alarm terminal. Any other address is an unknown device,
        /// and a language other than the two handled gives "Error!".
        /// </summary>
        private string GetDeviceName(byte addr)
        {
            if (Globel.Language == (int)SysLanage.Chinese)
            {
                if ((addr >= 0) && (addr <= 15))
                {
                    return "求助对讲扩展控制器";
                }
                else if ((addr >= 16) && (addr <= 31))
                {
                    return "两用对讲扩展控制器";
                }
                else if ((addr >= 32) && (addr <= 47))
                {
                    return "无线遥控控制器";
                }
                else
                {
                    switch (addr)
                    {
                        case 0xfd:
                            return "工业求助对讲终端";
                        case 0xfc:
                            return "工业电话对讲终端";
                        case 0xfb:
                            return "网络化点播面板";
                        case 0xfa:
                            return "网络化报警终端";
                        case 0xf9:
                            return "DSP-IAP";
                        default:
                            return "未知设备";
                    }
                }


            }
            else if (Globel.Language == (int)SysLanage.English)
            {
                if ((addr >= 0) && (addr <= 15))
                {
                    return "Help intercom Controller";
                }
                else if ((addr >= 16) && (addr <= 31))
                {
                    return "Dual intercom controller";
                }
                else if ((addr >= 32) && (addr <= 47))
                {
                    return "Wireless Terminal";
                }
                else
                {
                    switch (addr)
                    {
                        case 0xfd:
                            return "Help intercom Controller";
                        case 0xfc:
                            return "Intercom terminal";
                        case 0xfb:
                            return "On-demand panel";
                        case 0xfa:
                            return "Alarm terminal";
                        case 0xf9:
                            return "DSP-IAP";
                        default:
                            return "Unknown Device";
                    }
                }

            }

            return "Error!";
        }

        #region 窗体函数，关联控件的处理


        /// <summary>
        /// Assumes the host has at least one address, since item 0 is selected and copied into
        /// Globel.HostIP at once.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Ipe = Dns.GetHostEntry(Dns.GetHostName());
            for (int i = 0; i < Ipe.AddressList.Length; i++)
            {
                cbLocalIP.Items.Add(Ipe.AddressList[i]);
            }
            cbLocalIP.SelectedIndex = 0;
            Globel.HostIP = Ipe.AddressList[cbLocalIP.SelectedIndex];
            //初始化下载升级列表

            lvUpdataList.BeginUpdate();
            // ListView.Clear removes the columns as well as the items, which is why all five
            // columns are added again below.
            lvUpdataList.Clear();
            if (Globel.Language == (int)SysLanage.Chinese)
            {
                lvUpdataList.Columns.Add("终端型号", 80, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("IP地址", 110, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("扩展地址", 80, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("当前版本号", 88, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("升级状态", 110, HorizontalAlignment.Center);
            }
            else if (Globel.Language == (int)SysLanage.English)
            {
                lvUpdataList.Columns.Add("Model", 80, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("IP Address", 110, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("Ext Address", 86, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("Version", 88, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("Status", 110, HorizontalAlignment.Center);
            }
            
            lvUpdataList.EndUpdate();
            
            

            
        }

        /// <summary>
        /// Checks that Globel.FilePath opens for reading, then rebuilds each terminal's device list
        /// from the checked rows and starts the update threads.
        /// </summary>
        private void btnUpdata_Click(object sender, EventArgs e)
        {
            //判断要升级的文件是否存在并可用
            FileStream fs;
            try
            {
                // Only the path set by btnView_Click is tried; text typed into txtFilePath is
                // never read.
                fs = new FileStream(Globel.FilePath, FileMode.Open,FileAccess.Read);
                BinaryReader br = new BinaryReader(fs); 
                br.Close();
            }
            catch
            {
                if (Globel.Language == (int)SysLanage.Chinese)
                {
                    MessageBox.Show("目标文件不存在或者打开失败", "提示");
                }
                else if (Globel.Language == (int)SysLanage.English)
                {
                    MessageBox.Show("File not exist or Failed to open file", "Tips");
                }
                return;
            }
            

            
           //统计下载升级子项下列表选中的项
            int num = 0;
            // Counts start again from zero so that only the current selection is sent, not devices
            // left over from a previous run.
            for (int i = 0; i < Globel.TerminalIndex; i++)
            {
                DownLoad.UpdataTask[i].DeviceCount = 0;
            }
            for (int i = 0; i <lvUpdataList.Items.Count; i++)
            {
                if(lvUpdataList.Items[i].Checked==true)
                {
                     
                    num++;
                    for (int j = 0; j < Globel.TerminalIndex; j++)
                    {
                        // Matches a row to its terminal by comparing the parsed IP text in column
                        // 1 with each task's Target.
                        if (IPAddress.Parse(lvUpdataList.Items[i].SubItems[1].Text.Trim()).Equals(DownLoad.UpdataTask[j].Target))
                        {
                            // From here on UpList holds one address byte per selected device, not
                            // the address/version triples read in FreshUpList, and IndexList
                            // records the list row so progress can be echoed to the right line.
                            DownLoad.UpdataTask[j].UpList[DownLoad.UpdataTask[j].DeviceCount]=Convert .ToByte(lvUpdataList.Items[i].SubItems[2].Text.Trim());
                            DownLoad.UpdataTask[j].IndexList[DownLoad.UpdataTask[j].DeviceCount] =i ;
                            DownLoad.UpdataTask[j].DeviceCount++;
                            break;
                        }
                    }
                }
            }
            // One thread is started for every terminal found, including ones with no checked
            // device; each gets its task index, and none is joined, so the form stays responsive
            // while they run.
            if (num > 0)
            {
                for (int i = 0; i < Globel.TerminalIndex; i++)
                {
                    t[i]=new Thread(new ParameterizedThreadStart(DownLoad.Down_Thread));
                    t[i].Name = "升级线程" + i.ToString();
                    t[i].Start(i);
                }
                
            }
            else
            {
                if (Globel.Language == (int)SysLanage.Chinese)
                {
                    MessageBox.Show("请先选择需要升级的终端", "提示");
                }
                else if (Globel.Language == (int)SysLanage.English)
                {

                    MessageBox.Show("Please select your target to update", "Tips");
                }
            }
        }

        /// <summary>
        /// Globel.FilePath is the value btnUpdata_Click opens; the text box only shows it.
        /// </summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            SelectFile.AddExtension = true;
            SelectFile.DefaultExt = "bin";
            SelectFile.FileName = "";
            SelectFile.Filter = "二进制文件(*.bin)|*.bin";
            if (SelectFile.ShowDialog() != DialogResult.OK) return;
            txtFilePath.Text = SelectFile.FileName;
            Globel.FilePath = SelectFile.FileName;
        }

        private void mtxtSIP1_TextChanged(object sender, EventArgs e)
        {
            // An empty box is skipped because Convert.ToInt16 cannot parse "". Text is trimmed first:
            // under Mono an empty box still holds its prompt spaces.
            if (mtxtSIP1.Text.Trim() == "")  return;
            // The "999" mask allows at most three digits, so Int16 always fits; anything above 255
            // is clamped, e.g. "300" becomes "255". The other seven octet handlers follow the same
            // rule.
            if (Convert.ToInt16(mtxtSIP1.Text.Trim()) > 255) mtxtSIP1.Text = "255";
        }

        private void mtxtSIP2_TextChanged(object sender, EventArgs e)
        {
            if (mtxtSIP2.Text.Trim() == "") return;
            if (Convert.ToInt16(mtxtSIP2.Text.Trim()) > 255) mtxtSIP2.Text = "255";
        }

        private void mtxtSIP3_TextChanged(object sender, EventArgs e)
        {
            if (mtxtSIP3.Text.Trim() == "") return;
            if (Convert.ToInt16(mtxtSIP3.Text.Trim()) > 255) mtxtSIP3.Text = "255";
        }

        private void mtxtSIP4_TextChanged(object sender, EventArgs e)
        {
            if (mtxtSIP4.Text.Trim() == "") return;
            if (Convert.ToInt16(mtxtSIP4.Text.Trim()) > 255) mtxtSIP4.Text = "255";
        }

        private void mtxtEIP1_TextChanged(object sender, EventArgs e)
        {
            if (mtxtEIP1.Text.Trim() == "")  return;
            if (Convert.ToInt16(mtxtEIP1.Text.Trim()) > 255) mtxtEIP1.Text = "255";
        }

        private void mtxtEIP2_TextChanged(object sender, EventArgs e)
        {
            if (mtxtEIP2.Text.Trim() == "") return;
            if (Convert.ToInt16(mtxtEIP2.Text.Trim()) > 255) mtxtEIP2.Text = "255";
        }

        private void mtxtEIP3_TextChanged(object sender, EventArgs e)
        {
            if (mtxtEIP3.Text.Trim() == "") return;
            if (Convert.ToInt16(mtxtEIP3.Text.Trim()) > 255) mtxtEIP3.Text = "255";
        }

        private void mtxtEIP4_TextChanged(object sender, EventArgs e)
        {
            if (mtxtEIP4.Text.Trim() == "") return;
            if (Convert.ToInt16(mtxtEIP4.Text.Trim()) > 255) mtxtEIP4.Text = "255";
        }

        /// <summary>
        /// Only sets check marks; nothing is sent until btnUpdata_Click reads them.
        /// </summary>
        private void btnSelAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lvUpdataList.Items.Count; i++)
            {
                lvUpdataList.Items[i].Checked = true;
            }
        }

        /// <summary>
        /// Flips each row's check mark, so checked rows become unchecked and the rest become
        /// checked.
        /// </summary>
        private void BtnSelOp_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lvUpdataList.Items.Count; i++)
            {
                lvUpdataList.Items[i].Checked = !lvUpdataList.Items[i].Checked ;
            }
        }

        /// <summary>
        /// Relies on the combo items being in AddressList order, as set up in MainForm_Load.
        /// </summary>
        private void cbLocalIP_SelectedIndexChanged(object sender, EventArgs e)
        {
            Globel.HostIP = Ipe.AddressList[cbLocalIP.SelectedIndex];
        }

        /// <summary>
        /// The form is disabled while DownLoad.Search runs on the UI thread, which blocks clicks
        /// such as Update during a search; the list and its columns are rebuilt and TerminalIndex
        /// is set to zero first.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            lvUpdataList.BeginUpdate();
            lvUpdataList.Clear();
            if (Globel.Language == (int)SysLanage.Chinese)
            {
                lvUpdataList.Columns.Add("终端型号", 80, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("IP地址", 110, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("扩展地址", 80, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("当前版本号", 88, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("升级状态", 110, HorizontalAlignment.Center);
            }
            else if (Globel.Language == (int)SysLanage.English)
            {
                lvUpdataList.Columns.Add("Model", 80, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("IP Address", 110, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("Ext Address", 86, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("Version", 88, HorizontalAlignment.Center);
                lvUpdataList.Columns.Add("Status", 110, HorizontalAlignment.Center);
            }
            
            lvUpdataList.EndUpdate();
            Globel.TerminalIndex = 0;
            string sIP, eIP;
            IPAddress startIP, endIP;
            // An empty box gives text such as "192..40.1", which is no address: nothing is searched.
            sIP = mtxtSIP1.Text.Trim() + "." + mtxtSIP2.Text.Trim() + "." + mtxtSIP3.Text.Trim() + "." + mtxtSIP4.Text.Trim();
            eIP = mtxtEIP1.Text.Trim() + "." + mtxtEIP2.Text.Trim() + "." + mtxtEIP3.Text.Trim() + "." + mtxtEIP4.Text.Trim();
            // Both ends must parse as addresses, otherwise Search is not called and the list stays
            // empty; the order of start and end is not checked here.
            if (IPAddress.TryParse(sIP, out startIP) && IPAddress.TryParse(eIP, out endIP))
            {
                DownLoad.Search(startIP, endIP);
            }
            this.Enabled = true;

        }

        /// <summary>
        /// Also wired to pictureBox1's click, which serves as the close button on the borderless
        /// form.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        #endregion
    }
}
