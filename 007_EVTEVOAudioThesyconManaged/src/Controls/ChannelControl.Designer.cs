using EVTEVO.Audio.ThesyconManaged.Controls;

namespace EVTEVO.Audio.ThesyconManaged.Controls
{
    partial class ChannelControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tmpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblChannelLabel = new System.Windows.Forms.Label();
            this.tbGain = new System.Windows.Forms.TrackBar();
            this.lblGain = new System.Windows.Forms.Label();
            this.btnMute = new System.Windows.Forms.Button();
            this.tmpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbGain)).BeginInit();
            this.SuspendLayout();
            // 
            // tmpMain
            // 
            this.tmpMain.AutoSize = true;
            this.tmpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tmpMain.ColumnCount = 1;
            this.tmpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tmpMain.Controls.Add(this.lblChannelLabel, 0, 0);
            this.tmpMain.Controls.Add(this.tbGain, 0, 1);
            this.tmpMain.Controls.Add(this.lblGain, 0, 2);
            this.tmpMain.Controls.Add(this.btnMute, 0, 3);
            this.tmpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tmpMain.Location = new System.Drawing.Point(0, 0);
            this.tmpMain.Name = "tmpMain";
            this.tmpMain.RowCount = 4;
            this.tmpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tmpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tmpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tmpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tmpMain.Size = new System.Drawing.Size(71, 165);
            this.tmpMain.TabIndex = 0;
            // 
            // lblChannelLabel
            // 
            this.lblChannelLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblChannelLabel.AutoSize = true;
            this.lblChannelLabel.Location = new System.Drawing.Point(12, 0);
            this.lblChannelLabel.Name = "lblChannelLabel";
            this.lblChannelLabel.Size = new System.Drawing.Size(46, 13);
            this.lblChannelLabel.TabIndex = 0;
            this.lblChannelLabel.Text = "Channel";
            this.lblChannelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbGain
            // 
            this.tbGain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.tbGain.Enabled = false;
            this.tbGain.Location = new System.Drawing.Point(13, 16);
            this.tbGain.Name = "tbGain";
            this.tbGain.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbGain.Size = new System.Drawing.Size(45, 104);
            this.tbGain.TabIndex = 1;
            this.tbGain.TickFrequency = 8;
            this.tbGain.ValueChanged += new System.EventHandler(tbGain_ValueChanged);
            // 
            // lblGain
            // 
            this.lblGain.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblGain.AutoSize = true;
            this.lblGain.Location = new System.Drawing.Point(29, 123);
            this.lblGain.Name = "lblGain";
            this.lblGain.Size = new System.Drawing.Size(13, 13);
            this.lblGain.TabIndex = 2;
            this.lblGain.Text = "0";
            this.lblGain.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnMute
            // 
            this.btnMute.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMute.AutoSize = true;
            this.btnMute.Enabled = false;
            this.btnMute.Location = new System.Drawing.Point(3, 139);
            this.btnMute.Name = "btnMute";
            this.btnMute.Size = new System.Drawing.Size(65, 23);
            this.btnMute.TabIndex = 3;
            this.btnMute.Text = "Mute";
            this.btnMute.UseVisualStyleBackColor = true;
            this.btnMute.Click += new System.EventHandler(btnMute_Click);
            // 
            // ChannelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tmpMain);
            this.Name = "ChannelControl";
            this.Size = new System.Drawing.Size(71, 165);
            this.tmpMain.ResumeLayout(false);
            this.tmpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbGain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tmpMain;
        private System.Windows.Forms.Label lblChannelLabel;
        private System.Windows.Forms.TrackBar tbGain;
        private System.Windows.Forms.Label lblGain;
        private System.Windows.Forms.Button btnMute;
    }
}
