namespace NetMassUpdate
{
    partial class ExtendUpdata
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtendUpdata));
            this.lvUpdataList = new System.Windows.Forms.ListView();
            this.btnUpdata = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.btnView = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.mtxtSIP1 = new System.Windows.Forms.MaskedTextBox();
            this.mtxtSIP2 = new System.Windows.Forms.MaskedTextBox();
            this.mtxtSIP3 = new System.Windows.Forms.MaskedTextBox();
            this.mtxtSIP4 = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.mtxtEIP1 = new System.Windows.Forms.MaskedTextBox();
            this.mtxtEIP2 = new System.Windows.Forms.MaskedTextBox();
            this.mtxtEIP3 = new System.Windows.Forms.MaskedTextBox();
            this.mtxtEIP4 = new System.Windows.Forms.MaskedTextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.cbLocalIP = new System.Windows.Forms.ComboBox();
            this.btnSelAll = new System.Windows.Forms.Button();
            this.BtnSelOp = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SelectFile = new System.Windows.Forms.OpenFileDialog();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lvUpdataList
            // 
            this.lvUpdataList.CheckBoxes = true;
            this.lvUpdataList.FullRowSelect = true;
            this.lvUpdataList.GridLines = true;
            this.lvUpdataList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvUpdataList.Location = new System.Drawing.Point(25, 154);
            this.lvUpdataList.Name = "lvUpdataList";
            this.lvUpdataList.Size = new System.Drawing.Size(517, 210);
            this.lvUpdataList.TabIndex = 0;
            this.lvUpdataList.UseCompatibleStateImageBehavior = false;
            this.lvUpdataList.View = System.Windows.Forms.View.Details;
            // 
            // btnUpdata
            // 
            this.btnUpdata.Location = new System.Drawing.Point(94, 375);
            this.btnUpdata.Name = "btnUpdata";
            this.btnUpdata.Size = new System.Drawing.Size(156, 33);
            this.btnUpdata.TabIndex = 1;
            this.btnUpdata.Text = "开始升级";
            this.btnUpdata.UseVisualStyleBackColor = true;
            this.btnUpdata.Click += new System.EventHandler(this.btnUpdata_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(44, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "目标文件：";
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(111, 49);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(316, 21);
            this.txtFilePath.TabIndex = 3;
            // 
            // btnView
            // 
            this.btnView.Location = new System.Drawing.Point(451, 47);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(72, 25);
            this.btnView.TabIndex = 4;
            this.btnView.Text = "浏览";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(47, 94);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "IP范围  ：";
            // 
            // mtxtSIP1
            // 
            this.mtxtSIP1.Location = new System.Drawing.Point(114, 85);
            this.mtxtSIP1.Mask = "999";
            this.mtxtSIP1.Name = "mtxtSIP1";
            this.mtxtSIP1.PromptChar = ' ';
            this.mtxtSIP1.Size = new System.Drawing.Size(27, 21);
            this.mtxtSIP1.TabIndex = 5;
            this.mtxtSIP1.Text = "192";
            this.mtxtSIP1.TextChanged += new System.EventHandler(this.mtxtSIP1_TextChanged);
            // 
            // mtxtSIP2
            // 
            this.mtxtSIP2.Location = new System.Drawing.Point(147, 85);
            this.mtxtSIP2.Mask = "999";
            this.mtxtSIP2.Name = "mtxtSIP2";
            this.mtxtSIP2.PromptChar = ' ';
            this.mtxtSIP2.Size = new System.Drawing.Size(27, 21);
            this.mtxtSIP2.TabIndex = 5;
            this.mtxtSIP2.Text = "168";
            this.mtxtSIP2.TextChanged += new System.EventHandler(this.mtxtSIP2_TextChanged);
            // 
            // mtxtSIP3
            // 
            this.mtxtSIP3.Location = new System.Drawing.Point(180, 85);
            this.mtxtSIP3.Mask = "999";
            this.mtxtSIP3.Name = "mtxtSIP3";
            this.mtxtSIP3.PromptChar = ' ';
            this.mtxtSIP3.Size = new System.Drawing.Size(27, 21);
            this.mtxtSIP3.TabIndex = 5;
            this.mtxtSIP3.Text = "40";
            this.mtxtSIP3.TextChanged += new System.EventHandler(this.mtxtSIP3_TextChanged);
            // 
            // mtxtSIP4
            // 
            this.mtxtSIP4.Location = new System.Drawing.Point(213, 85);
            this.mtxtSIP4.Mask = "999";
            this.mtxtSIP4.Name = "mtxtSIP4";
            this.mtxtSIP4.PromptChar = ' ';
            this.mtxtSIP4.Size = new System.Drawing.Size(27, 21);
            this.mtxtSIP4.TabIndex = 5;
            this.mtxtSIP4.Text = "1";
            this.mtxtSIP4.TextChanged += new System.EventHandler(this.mtxtSIP4_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(246, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "————";
            // 
            // mtxtEIP1
            // 
            this.mtxtEIP1.Location = new System.Drawing.Point(305, 85);
            this.mtxtEIP1.Mask = "999";
            this.mtxtEIP1.Name = "mtxtEIP1";
            this.mtxtEIP1.PromptChar = ' ';
            this.mtxtEIP1.Size = new System.Drawing.Size(27, 21);
            this.mtxtEIP1.TabIndex = 5;
            this.mtxtEIP1.Text = "192";
            this.mtxtEIP1.TextChanged += new System.EventHandler(this.mtxtEIP1_TextChanged);
            // 
            // mtxtEIP2
            // 
            this.mtxtEIP2.Location = new System.Drawing.Point(338, 85);
            this.mtxtEIP2.Mask = "999";
            this.mtxtEIP2.Name = "mtxtEIP2";
            this.mtxtEIP2.PromptChar = ' ';
            this.mtxtEIP2.Size = new System.Drawing.Size(27, 21);
            this.mtxtEIP2.TabIndex = 5;
            this.mtxtEIP2.Text = "168";
            this.mtxtEIP2.TextChanged += new System.EventHandler(this.mtxtEIP2_TextChanged);
            // 
            // mtxtEIP3
            // 
            this.mtxtEIP3.Location = new System.Drawing.Point(371, 85);
            this.mtxtEIP3.Mask = "999";
            this.mtxtEIP3.Name = "mtxtEIP3";
            this.mtxtEIP3.PromptChar = ' ';
            this.mtxtEIP3.Size = new System.Drawing.Size(27, 21);
            this.mtxtEIP3.TabIndex = 5;
            this.mtxtEIP3.Text = "40";
            this.mtxtEIP3.TextChanged += new System.EventHandler(this.mtxtEIP3_TextChanged);
            // 
            // mtxtEIP4
            // 
            this.mtxtEIP4.Location = new System.Drawing.Point(403, 85);
            this.mtxtEIP4.Mask = "999";
            this.mtxtEIP4.Name = "mtxtEIP4";
            this.mtxtEIP4.PromptChar = ' ';
            this.mtxtEIP4.Size = new System.Drawing.Size(27, 21);
            this.mtxtEIP4.TabIndex = 5;
            this.mtxtEIP4.Text = "110";
            this.mtxtEIP4.TextChanged += new System.EventHandler(this.mtxtEIP4_TextChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(451, 82);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(72, 25);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "搜索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(47, 122);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "本机IP：";
            // 
            // cbLocalIP
            // 
            this.cbLocalIP.FormattingEnabled = true;
            this.cbLocalIP.Location = new System.Drawing.Point(114, 118);
            this.cbLocalIP.Name = "cbLocalIP";
            this.cbLocalIP.Size = new System.Drawing.Size(215, 20);
            this.cbLocalIP.TabIndex = 7;
            this.cbLocalIP.SelectedIndexChanged += new System.EventHandler(this.cbLocalIP_SelectedIndexChanged);
            // 
            // btnSelAll
            // 
            this.btnSelAll.Location = new System.Drawing.Point(409, 122);
            this.btnSelAll.Name = "btnSelAll";
            this.btnSelAll.Size = new System.Drawing.Size(51, 21);
            this.btnSelAll.TabIndex = 8;
            this.btnSelAll.Text = "全选";
            this.btnSelAll.UseVisualStyleBackColor = true;
            this.btnSelAll.Click += new System.EventHandler(this.btnSelAll_Click);
            // 
            // BtnSelOp
            // 
            this.BtnSelOp.Location = new System.Drawing.Point(466, 122);
            this.BtnSelOp.Name = "BtnSelOp";
            this.BtnSelOp.Size = new System.Drawing.Size(51, 21);
            this.BtnSelOp.TabIndex = 8;
            this.BtnSelOp.Text = "反选";
            this.BtnSelOp.UseVisualStyleBackColor = true;
            this.BtnSelOp.Click += new System.EventHandler(this.BtnSelOp_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(318, 375);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(156, 33);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // SelectFile
            // 
            this.SelectFile.FileName = "openFileDialog1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Location = new System.Drawing.Point(528, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(26, 29);
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // ExtendUpdata
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(565, 429);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.BtnSelOp);
            this.Controls.Add(this.btnSelAll);
            this.Controls.Add(this.cbLocalIP);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.mtxtEIP4);
            this.Controls.Add(this.mtxtEIP3);
            this.Controls.Add(this.mtxtEIP2);
            this.Controls.Add(this.mtxtEIP1);
            this.Controls.Add(this.mtxtSIP4);
            this.Controls.Add(this.mtxtSIP3);
            this.Controls.Add(this.mtxtSIP2);
            this.Controls.Add(this.mtxtSIP1);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.btnView);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnUpdata);
            this.Controls.Add(this.lvUpdataList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "ExtendUpdata";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "扩展终端远程升级工具--V1.0";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
