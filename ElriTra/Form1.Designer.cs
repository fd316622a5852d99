namespace ElriTra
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.cExit = new System.Windows.Forms.Button();
            this.cStop = new System.Windows.Forms.Button();
            this.cStart = new System.Windows.Forms.Button();
            this.cText1 = new System.Windows.Forms.Label();
            this.cText2 = new System.Windows.Forms.Label();
            this.cText3 = new System.Windows.Forms.Label();
            this.cTime = new System.Windows.Forms.Label();
            this.AmpTime = new System.Windows.Forms.Timer(this.components);
            this.AmpTime2 = new System.Windows.Forms.Timer(this.components);
            this.cSound = new System.Windows.Forms.CheckBox();
            this.cView = new System.Windows.Forms.Button();
            this.cSyntax = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cExit
            // 
            this.cExit.Location = new System.Drawing.Point(524, 133);
            this.cExit.Name = "cExit";
            this.cExit.Size = new System.Drawing.Size(75, 32);
            this.cExit.TabIndex = 0;
            this.cExit.Text = "EXIT";
            this.cExit.UseVisualStyleBackColor = true;
            this.cExit.Click += new System.EventHandler(this.cExit_Click);
            // 
            // cStop
            // 
            this.cStop.Location = new System.Drawing.Point(446, 133);
            this.cStop.Name = "cStop";
            this.cStop.Size = new System.Drawing.Size(75, 32);
            this.cStop.TabIndex = 1;
            this.cStop.Text = "STOP";
            this.cStop.UseVisualStyleBackColor = true;
            this.cStop.Click += new System.EventHandler(this.cStop_Click);
            // 
            // cStart
            // 
            this.cStart.Location = new System.Drawing.Point(368, 133);
            this.cStart.Name = "cStart";
            this.cStart.Size = new System.Drawing.Size(75, 32);
            this.cStart.TabIndex = 2;
            this.cStart.Text = "START";
            this.cStart.UseVisualStyleBackColor = true;
            this.cStart.Click += new System.EventHandler(this.cStart_Click);
            // 
            // cText1
            // 
            this.cText1.AutoSize = true;
            this.cText1.Location = new System.Drawing.Point(3, 12);
            this.cText1.Name = "cText1";
            this.cText1.Size = new System.Drawing.Size(59, 18);
            this.cText1.TabIndex = 3;
            this.cText1.Text = "cText1";
            // 
            // cText2
            // 
            this.cText2.AutoSize = true;
            this.cText2.Location = new System.Drawing.Point(3, 36);
            this.cText2.Name = "cText2";
            this.cText2.Size = new System.Drawing.Size(59, 18);
            this.cText2.TabIndex = 4;
            this.cText2.Text = "cText2";
            // 
            // cText3
            // 
            this.cText3.AutoSize = true;
            this.cText3.Location = new System.Drawing.Point(3, 62);
            this.cText3.Name = "cText3";
            this.cText3.Size = new System.Drawing.Size(59, 18);
            this.cText3.TabIndex = 5;
            this.cText3.Text = "cText3";
            // 
            // cTime
            // 
            this.cTime.AutoSize = true;
            this.cTime.ForeColor = System.Drawing.Color.Red;
            this.cTime.Location = new System.Drawing.Point(3, 88);
            this.cTime.Name = "cTime";
            this.cTime.Size = new System.Drawing.Size(52, 18);
            this.cTime.TabIndex = 6;
            this.cTime.Text = "cTime";
            // 
            // AmpTime
            // 
            this.AmpTime.Tick += new System.EventHandler(this.AmpTime_Tick);
            // 
            // AmpTime2
            // 
            this.AmpTime2.Tick += new System.EventHandler(this.AmpTime2_Tick);
            // 
            // cSound
            // 
            this.cSound.AutoSize = true;
            this.cSound.Checked = true;
            this.cSound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cSound.Location = new System.Drawing.Point(225, 139);
            this.cSound.Name = "cSound";
            this.cSound.Size = new System.Drawing.Size(60, 22);
            this.cSound.TabIndex = 7;
            this.cSound.Text = "เสียง";
            this.cSound.UseVisualStyleBackColor = true;
            this.cSound.CheckedChanged += new System.EventHandler(this.cSound_CheckedChanged);
            // 
            // cView
            // 
            this.cView.Location = new System.Drawing.Point(289, 133);
            this.cView.Name = "cView";
            this.cView.Size = new System.Drawing.Size(75, 32);
            this.cView.TabIndex = 8;
            this.cView.Text = "VIEW";
            this.cView.UseVisualStyleBackColor = true;
            this.cView.Click += new System.EventHandler(this.cView_Click);
            // 
            // cSyntax
            // 
            this.cSyntax.AutoSize = true;
            this.cSyntax.Location = new System.Drawing.Point(8, 137);
            this.cSyntax.Name = "cSyntax";
            this.cSyntax.Size = new System.Drawing.Size(68, 18);
            this.cSyntax.TabIndex = 9;
            this.cSyntax.Text = "cSyntax";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 170);
            this.Controls.Add(this.cSyntax);
            this.Controls.Add(this.cView);
            this.Controls.Add(this.cSound);
            this.Controls.Add(this.cTime);
            this.Controls.Add(this.cText3);
            this.Controls.Add(this.cText2);
            this.Controls.Add(this.cText1);
            this.Controls.Add(this.cStart);
            this.Controls.Add(this.cStop);
            this.Controls.Add(this.cExit);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ระบบควบคุม เปิด/ปิดไฟ";
            this.TransparencyKey = System.Drawing.Color.Black;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cExit;
        private System.Windows.Forms.Button cStop;
        private System.Windows.Forms.Button cStart;
        private System.Windows.Forms.Label cText1;
        private System.Windows.Forms.Label cText2;
        private System.Windows.Forms.Label cText3;
        private System.Windows.Forms.Label cTime;
        private System.Windows.Forms.Timer AmpTime;
        private System.Windows.Forms.Timer AmpTime2;
        private System.Windows.Forms.CheckBox cSound;
        private System.Windows.Forms.Button cView;
        private System.Windows.Forms.Label cSyntax;

    }
}
