namespace GroupTarget01
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonMoveBall = new System.Windows.Forms.Button();
            this.receivedVotes = new System.Windows.Forms.ListBox();
            this.currentChannel = new System.Windows.Forms.TextBox();
            this.buttonChannel = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonStart = new System.Windows.Forms.Button();
            this.channelLabel = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(192, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 573);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonMoveBall);
            this.panel2.Controls.Add(this.receivedVotes);
            this.panel2.Controls.Add(this.currentChannel);
            this.panel2.Controls.Add(this.buttonChannel);
            this.panel2.Controls.Add(this.buttonStop);
            this.panel2.Controls.Add(this.buttonStart);
            this.panel2.Controls.Add(this.channelLabel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(192, 573);
            this.panel2.TabIndex = 1;
            // 
            // buttonMoveBall
            // 
            this.buttonMoveBall.Location = new System.Drawing.Point(17, 538);
            this.buttonMoveBall.Name = "buttonMoveBall";
            this.buttonMoveBall.Size = new System.Drawing.Size(154, 23);
            this.buttonMoveBall.TabIndex = 12;
            this.buttonMoveBall.Text = "Randomly Move Ball";
            this.buttonMoveBall.UseVisualStyleBackColor = true;
            this.buttonMoveBall.Click += new System.EventHandler(this.buttonMoveBall_Click);
            // 
            // receivedVotes
            // 
            this.receivedVotes.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.receivedVotes.FormattingEnabled = true;
            this.receivedVotes.ItemHeight = 14;
            this.receivedVotes.Location = new System.Drawing.Point(17, 196);
            this.receivedVotes.Name = "receivedVotes";
            this.receivedVotes.Size = new System.Drawing.Size(154, 326);
            this.receivedVotes.TabIndex = 11;
            // 
            // currentChannel
            // 
            this.currentChannel.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.currentChannel.Location = new System.Drawing.Point(38, 34);
            this.currentChannel.Name = "currentChannel";
            this.currentChannel.Size = new System.Drawing.Size(54, 39);
            this.currentChannel.TabIndex = 10;
            this.currentChannel.WordWrap = false;
            // 
            // buttonChannel
            // 
            this.buttonChannel.Location = new System.Drawing.Point(98, 46);
            this.buttonChannel.Name = "buttonChannel";
            this.buttonChannel.Size = new System.Drawing.Size(75, 23);
            this.buttonChannel.TabIndex = 9;
            this.buttonChannel.Text = "Update";
            this.buttonChannel.UseVisualStyleBackColor = true;
            this.buttonChannel.Click += new System.EventHandler(this.buttonChannel_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Enabled = false;
            this.buttonStop.Location = new System.Drawing.Point(17, 153);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(75, 23);
            this.buttonStop.TabIndex = 8;
            this.buttonStop.Text = "Stop Polling";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new System.Drawing.Point(17, 111);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(75, 23);
            this.buttonStart.TabIndex = 7;
            this.buttonStart.Text = "Start Polling";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // channelLabel
            // 
            this.channelLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.channelLabel.AutoSize = true;
            this.channelLabel.Location = new System.Drawing.Point(6, 18);
            this.channelLabel.Name = "channelLabel";
            this.channelLabel.Size = new System.Drawing.Size(86, 13);
            this.channelLabel.TabIndex = 6;
            this.channelLabel.Text = "Current Channel:";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "Hit the Target by Sample Author";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox currentChannel;
        private System.Windows.Forms.Button buttonChannel;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.Label channelLabel;
        private System.Windows.Forms.ListBox receivedVotes;
        private System.Windows.Forms.Button buttonMoveBall;
    }
}
