namespace LoRa
{
    partial class Form_dut_ctrl
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.NUM_DUT_MON_FSIZE = new System.Windows.Forms.NumericUpDown();
            this.CK_SHOW_TIME = new System.Windows.Forms.CheckBox();
            this.BT_SAVE_LOG = new System.Windows.Forms.Button();
            this.BT_CLR_LOG = new System.Windows.Forms.Button();
            this.LB_BAUDRATE = new System.Windows.Forms.Label();
            this.LB_COMPORT = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.LB_BAUD = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.TB_POPUP_DUT_CTRL_CMD = new System.Windows.Forms.TextBox();
            this.timer_cmd_shell = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUM_DUT_MON_FSIZE)).BeginInit();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox1.ForeColor = System.Drawing.Color.Maroon;
            this.richTextBox1.Location = new System.Drawing.Point(1, 31);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(664, 403);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.LB_BAUDRATE);
            this.panel1.Controls.Add(this.LB_COMPORT);
            this.panel1.Controls.Add(this.LB_BAUD);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(664, 28);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.NUM_DUT_MON_FSIZE);
            this.panel2.Controls.Add(this.CK_SHOW_TIME);
            this.panel2.Controls.Add(this.BT_SAVE_LOG);
            this.panel2.Controls.Add(this.BT_CLR_LOG);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Location = new System.Drawing.Point(305, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(357, 22);
            this.panel2.TabIndex = 4;
            // 
            // NUM_DUT_MON_FSIZE
            // 
            this.NUM_DUT_MON_FSIZE.DecimalPlaces = 1;
            this.NUM_DUT_MON_FSIZE.Font = new System.Drawing.Font("Calibri", 9F);
            this.NUM_DUT_MON_FSIZE.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.NUM_DUT_MON_FSIZE.Location = new System.Drawing.Point(142, 0);
            this.NUM_DUT_MON_FSIZE.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.NUM_DUT_MON_FSIZE.Minimum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.NUM_DUT_MON_FSIZE.Name = "NUM_DUT_MON_FSIZE";
            this.NUM_DUT_MON_FSIZE.Size = new System.Drawing.Size(42, 22);
            this.NUM_DUT_MON_FSIZE.TabIndex = 3;
            this.NUM_DUT_MON_FSIZE.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.NUM_DUT_MON_FSIZE.Value = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.NUM_DUT_MON_FSIZE.ValueChanged += new System.EventHandler(this.NUM_DUT_MON_FSIZE_ValueChanged);
            // 
            // CK_SHOW_TIME
            // 
            this.CK_SHOW_TIME.AutoSize = true;
            this.CK_SHOW_TIME.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.CK_SHOW_TIME.Location = new System.Drawing.Point(6, 3);
            this.CK_SHOW_TIME.Name = "CK_SHOW_TIME";
            this.CK_SHOW_TIME.Size = new System.Drawing.Size(79, 18);
            this.CK_SHOW_TIME.TabIndex = 2;
            this.CK_SHOW_TIME.Text = "Show time";
            this.CK_SHOW_TIME.UseVisualStyleBackColor = true;
            // 
            // BT_SAVE_LOG
            // 
            this.BT_SAVE_LOG.BackColor = System.Drawing.Color.White;
            this.BT_SAVE_LOG.Font = new System.Drawing.Font("Calibri", 9F);
            this.BT_SAVE_LOG.Location = new System.Drawing.Point(198, 0);
            this.BT_SAVE_LOG.Name = "BT_SAVE_LOG";
            this.BT_SAVE_LOG.Size = new System.Drawing.Size(75, 22);
            this.BT_SAVE_LOG.TabIndex = 1;
            this.BT_SAVE_LOG.Text = "SAVE";
            this.BT_SAVE_LOG.UseVisualStyleBackColor = false;
            this.BT_SAVE_LOG.Click += new System.EventHandler(this.BT_SAVE_LOG_Click);
            // 
            // BT_CLR_LOG
            // 
            this.BT_CLR_LOG.BackColor = System.Drawing.Color.White;
            this.BT_CLR_LOG.Font = new System.Drawing.Font("Calibri", 9F);
            this.BT_CLR_LOG.Location = new System.Drawing.Point(277, 0);
            this.BT_CLR_LOG.Name = "BT_CLR_LOG";
            this.BT_CLR_LOG.Size = new System.Drawing.Size(75, 22);
            this.BT_CLR_LOG.TabIndex = 1;
            this.BT_CLR_LOG.Text = "CLEAR";
            this.BT_CLR_LOG.UseVisualStyleBackColor = false;
            this.BT_CLR_LOG.Click += new System.EventHandler(this.BT_CLR_LOG_Click);
            // 
            // LB_BAUDRATE
            // 
            this.LB_BAUDRATE.AutoSize = true;
            this.LB_BAUDRATE.Font = new System.Drawing.Font("Calibri", 9F);
            this.LB_BAUDRATE.ForeColor = System.Drawing.Color.Blue;
            this.LB_BAUDRATE.Location = new System.Drawing.Point(201, 7);
            this.LB_BAUDRATE.Name = "LB_BAUDRATE";
            this.LB_BAUDRATE.Size = new System.Drawing.Size(10, 14);
            this.LB_BAUDRATE.TabIndex = 0;
            this.LB_BAUDRATE.Text = ":";
            // 
            // LB_COMPORT
            // 
            this.LB_COMPORT.AutoSize = true;
            this.LB_COMPORT.Font = new System.Drawing.Font("Calibri", 9F);
            this.LB_COMPORT.ForeColor = System.Drawing.Color.Blue;
            this.LB_COMPORT.Location = new System.Drawing.Point(66, 7);
            this.LB_COMPORT.Name = "LB_COMPORT";
            this.LB_COMPORT.Size = new System.Drawing.Size(10, 14);
            this.LB_COMPORT.TabIndex = 0;
            this.LB_COMPORT.Text = ":";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(90, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "Font Size";
            // 
            // LB_BAUD
            // 
            this.LB_BAUD.AutoSize = true;
            this.LB_BAUD.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.LB_BAUD.Location = new System.Drawing.Point(136, 7);
            this.LB_BAUD.Name = "LB_BAUD";
            this.LB_BAUD.Size = new System.Drawing.Size(65, 14);
            this.LB_BAUD.TabIndex = 0;
            this.LB_BAUD.Text = "BAUD RATE";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(9, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "COMPORT";
            // 
            // TB_POPUP_DUT_CTRL_CMD
            // 
            this.TB_POPUP_DUT_CTRL_CMD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_POPUP_DUT_CTRL_CMD.Font = new System.Drawing.Font("Calibri", 9F);
            this.TB_POPUP_DUT_CTRL_CMD.Location = new System.Drawing.Point(2, 444);
            this.TB_POPUP_DUT_CTRL_CMD.Name = "TB_POPUP_DUT_CTRL_CMD";
            this.TB_POPUP_DUT_CTRL_CMD.Size = new System.Drawing.Size(664, 22);
            this.TB_POPUP_DUT_CTRL_CMD.TabIndex = 2;
            this.TB_POPUP_DUT_CTRL_CMD.Visible = false;
            this.TB_POPUP_DUT_CTRL_CMD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TB_POPUP_DUT_CTRL_CMD_KeyDown);
            // 
            // timer_cmd_shell
            // 
            this.timer_cmd_shell.Enabled = true;
            this.timer_cmd_shell.Interval = 250;
            this.timer_cmd_shell.Tick += new System.EventHandler(this.timer_cmd_shell_Tick);
            // 
            // Form_dut_ctrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.RoyalBlue;
            this.ClientSize = new System.Drawing.Size(668, 436);
            this.Controls.Add(this.TB_POPUP_DUT_CTRL_CMD);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.richTextBox1);
            this.Name = "Form_dut_ctrl";
            this.Text = "RWC5020x DUT CONTROLLER (COMP)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_dut_ctrl_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUM_DUT_MON_FSIZE)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TB_POPUP_DUT_CTRL_CMD;
        private System.Windows.Forms.Label LB_BAUD;
        private System.Windows.Forms.Timer timer_cmd_shell;
        private System.Windows.Forms.Label LB_BAUDRATE;
        private System.Windows.Forms.Label LB_COMPORT;
        private System.Windows.Forms.Button BT_CLR_LOG;
        private System.Windows.Forms.CheckBox CK_SHOW_TIME;
        private System.Windows.Forms.NumericUpDown NUM_DUT_MON_FSIZE;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button BT_SAVE_LOG;
        private System.Windows.Forms.Panel panel2;
    }
}
