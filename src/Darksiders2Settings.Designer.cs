namespace LiveSplit.Darksiders2
{
    partial class Darksiders2Settings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ds2noloadsGrp = new System.Windows.Forms.GroupBox();
            this.showBarCbx = new System.Windows.Forms.CheckBox();
            this.no_loadsCbx = new System.Windows.Forms.CheckBox();
            this.autosplitGrp = new System.Windows.Forms.GroupBox();
            this.autoresetCbx = new System.Windows.Forms.CheckBox();
            this.selectSplitsBtn = new System.Windows.Forms.Button();
            this.splitsClearBtn = new System.Windows.Forms.Button();
            this.crntActiveSplitsLabel = new System.Windows.Forms.Label();
            this.cLBxSplits = new System.Windows.Forms.CheckedListBox();
            this.autosplitCbx = new System.Windows.Forms.CheckBox();
            this.trainingModeGrp = new System.Windows.Forms.GroupBox();
            this.trainEnabled = new System.Windows.Forms.CheckBox();
            this.ds2noloadsGrp.SuspendLayout();
            this.autosplitGrp.SuspendLayout();
            this.trainingModeGrp.SuspendLayout();
            this.SuspendLayout();
            // 
            // ds2noloadsGrp
            // 
            this.ds2noloadsGrp.Controls.Add(this.showBarCbx);
            this.ds2noloadsGrp.Controls.Add(this.no_loadsCbx);
            this.ds2noloadsGrp.Location = new System.Drawing.Point(9, 3);
            this.ds2noloadsGrp.Name = "ds2noloadsGrp";
            this.ds2noloadsGrp.Size = new System.Drawing.Size(178, 49);
            this.ds2noloadsGrp.TabIndex = 0;
            this.ds2noloadsGrp.TabStop = false;
            this.ds2noloadsGrp.Text = "Darksiders 2 - No Loads";
            // 
            // showBarCbx
            // 
            this.showBarCbx.AutoSize = true;
            this.showBarCbx.Location = new System.Drawing.Point(68, 19);
            this.showBarCbx.Name = "showBarCbx";
            this.showBarCbx.Size = new System.Drawing.Size(103, 17);
            this.showBarCbx.TabIndex = 1;
            this.showBarCbx.Text = "Show Layoutbar";
            this.showBarCbx.UseVisualStyleBackColor = true;
            // 
            // no_loadsCbx
            // 
            this.no_loadsCbx.AutoSize = true;
            this.no_loadsCbx.Location = new System.Drawing.Point(6, 19);
            this.no_loadsCbx.Name = "no_loadsCbx";
            this.no_loadsCbx.Size = new System.Drawing.Size(56, 17);
            this.no_loadsCbx.TabIndex = 0;
            this.no_loadsCbx.Text = "Active";
            this.no_loadsCbx.UseVisualStyleBackColor = true;
            // 
            // autosplitGrp
            // 
            this.autosplitGrp.Controls.Add(this.autoresetCbx);
            this.autosplitGrp.Controls.Add(this.selectSplitsBtn);
            this.autosplitGrp.Controls.Add(this.splitsClearBtn);
            this.autosplitGrp.Controls.Add(this.crntActiveSplitsLabel);
            this.autosplitGrp.Controls.Add(this.cLBxSplits);
            this.autosplitGrp.Controls.Add(this.autosplitCbx);
            this.autosplitGrp.Location = new System.Drawing.Point(9, 58);
            this.autosplitGrp.Name = "autosplitGrp";
            this.autosplitGrp.Size = new System.Drawing.Size(290, 386);
            this.autosplitGrp.TabIndex = 1;
            this.autosplitGrp.TabStop = false;
            this.autosplitGrp.Text = "Darksiders 2 - Autosplit";
            // 
            // autoresetCbx
            // 
            this.autoresetCbx.AutoSize = true;
            this.autoresetCbx.Location = new System.Drawing.Point(197, 19);
            this.autoresetCbx.Name = "autoresetCbx";
            this.autoresetCbx.Size = new System.Drawing.Size(74, 17);
            this.autoresetCbx.TabIndex = 2;
            this.autoresetCbx.Text = "Auto-reset";
            this.autoresetCbx.UseVisualStyleBackColor = true;
            // 
            // selectSplitsBtn
            // 
            this.selectSplitsBtn.Location = new System.Drawing.Point(209, 356);
            this.selectSplitsBtn.Name = "selectSplitsBtn";
            this.selectSplitsBtn.Size = new System.Drawing.Size(75, 23);
            this.selectSplitsBtn.TabIndex = 2;
            this.selectSplitsBtn.Text = "Select all";
            this.selectSplitsBtn.UseVisualStyleBackColor = true;
            this.selectSplitsBtn.Click += new System.EventHandler(this.selectSplitsBtn_Click);
            // 
            // splitsClearBtn
            // 
            this.splitsClearBtn.Location = new System.Drawing.Point(9, 356);
            this.splitsClearBtn.Name = "splitsClearBtn";
            this.splitsClearBtn.Size = new System.Drawing.Size(75, 23);
            this.splitsClearBtn.TabIndex = 2;
            this.splitsClearBtn.Text = "Clear all";
            this.splitsClearBtn.UseVisualStyleBackColor = true;
            this.splitsClearBtn.Click += new System.EventHandler(this.splitsClearBtn_Click);
            // 
            // crntActiveSplitsLabel
            // 
            this.crntActiveSplitsLabel.AutoSize = true;
            this.crntActiveSplitsLabel.Location = new System.Drawing.Point(6, 45);
            this.crntActiveSplitsLabel.Name = "crntActiveSplitsLabel";
            this.crntActiveSplitsLabel.Size = new System.Drawing.Size(102, 13);
            this.crntActiveSplitsLabel.TabIndex = 2;
            this.crntActiveSplitsLabel.Text = "Current active splits:";
            // 
            // cLBxSplits
            // 
            this.cLBxSplits.FormattingEnabled = true;
            this.cLBxSplits.Location = new System.Drawing.Point(6, 61);
            this.cLBxSplits.Name = "cLBxSplits";
            this.cLBxSplits.Size = new System.Drawing.Size(278, 289);
            this.cLBxSplits.TabIndex = 1;
            this.cLBxSplits.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.cLBxSplits_ItemCheck);
            // 
            // autosplitCbx
            // 
            this.autosplitCbx.AutoSize = true;
            this.autosplitCbx.Location = new System.Drawing.Point(6, 19);
            this.autosplitCbx.Name = "autosplitCbx";
            this.autosplitCbx.Size = new System.Drawing.Size(56, 17);
            this.autosplitCbx.TabIndex = 0;
            this.autosplitCbx.Text = "Active";
            this.autosplitCbx.UseVisualStyleBackColor = true;
            // 
            // trainingModeGrp
            // 
            this.trainingModeGrp.Controls.Add(this.trainEnabled);
            this.trainingModeGrp.Location = new System.Drawing.Point(193, 3);
            this.trainingModeGrp.Name = "trainingModeGrp";
            this.trainingModeGrp.Size = new System.Drawing.Size(106, 49);
            this.trainingModeGrp.TabIndex = 0;
            this.trainingModeGrp.TabStop = false;
            this.trainingModeGrp.Text = "Training Mode";
            // 
            // trainEnabled
            // 
            this.trainEnabled.AutoSize = true;
            this.trainEnabled.Location = new System.Drawing.Point(13, 19);
            this.trainEnabled.Name = "trainEnabled";
            this.trainEnabled.Size = new System.Drawing.Size(65, 17);
            this.trainEnabled.TabIndex = 0;
            this.trainEnabled.Text = "Enabled";
            this.trainEnabled.UseVisualStyleBackColor = true;
            // 
            // Darksiders2Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.autosplitGrp);
            this.Controls.Add(this.trainingModeGrp);
            this.Controls.Add(this.ds2noloadsGrp);
            this.Name = "Darksiders2Settings";
            this.Size = new System.Drawing.Size(470, 450);
            this.ds2noloadsGrp.ResumeLayout(false);
            this.ds2noloadsGrp.PerformLayout();
            this.autosplitGrp.ResumeLayout(false);
            this.autosplitGrp.PerformLayout();
            this.trainingModeGrp.ResumeLayout(false);
            this.trainingModeGrp.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox ds2noloadsGrp;
        private System.Windows.Forms.CheckBox no_loadsCbx;
        private System.Windows.Forms.GroupBox autosplitGrp;
        private System.Windows.Forms.CheckBox autosplitCbx;
        private System.Windows.Forms.CheckBox showBarCbx;
        private System.Windows.Forms.Label crntActiveSplitsLabel;
        private System.Windows.Forms.CheckedListBox cLBxSplits;
        private System.Windows.Forms.Button selectSplitsBtn;
        private System.Windows.Forms.Button splitsClearBtn;
        private System.Windows.Forms.CheckBox autoresetCbx;
        private System.Windows.Forms.GroupBox trainingModeGrp;
        private System.Windows.Forms.CheckBox trainEnabled;
    }
}
