namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Headers
{
    partial class CommonHeader
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.ReadButton = new System.Windows.Forms.Button();
            this.WriteButton = new System.Windows.Forms.Button();
            this.LabelResult = new System.Windows.Forms.Label();
            this.LogoPanel = new System.Windows.Forms.Panel();
            this.CopyButton = new System.Windows.Forms.Button();
            this.LabelExtensionNumber = new System.Windows.Forms.Label();
            this.TextBoxExtensionNumber = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // ReadButton
            // 
            this.ReadButton.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ReadButton.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.ReadButton.Location = new System.Drawing.Point(15, 12);
            this.ReadButton.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.ReadButton.Name = "ReadButton";
            this.ReadButton.Size = new System.Drawing.Size(77, 35);
            this.ReadButton.TabIndex = 0;
            this.ReadButton.Text = "読出";
            this.ReadButton.UseVisualStyleBackColor = false;
            this.ReadButton.Click += new System.EventHandler(this.ReadButton_Click);
            // 
            // WriteButton
            // 
            this.WriteButton.BackColor = System.Drawing.SystemColors.ControlLight;
            this.WriteButton.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.WriteButton.Location = new System.Drawing.Point(105, 12);
            this.WriteButton.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.WriteButton.Name = "WriteButton";
            this.WriteButton.Size = new System.Drawing.Size(77, 35);
            this.WriteButton.TabIndex = 1;
            this.WriteButton.Text = "書込";
            this.WriteButton.UseVisualStyleBackColor = false;
            this.WriteButton.Click += new System.EventHandler(this.WriteButton_Click);
            // 
            // LabelResult
            // 
            this.LabelResult.AutoSize = true;
            this.LabelResult.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold);
            this.LabelResult.Location = new System.Drawing.Point(16, 61);
            this.LabelResult.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.LabelResult.Name = "LabelResult";
            this.LabelResult.Size = new System.Drawing.Size(0, 19);
            this.LabelResult.TabIndex = 1;
            this.LabelResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LogoPanel
            // 
            this.LogoPanel.Location = new System.Drawing.Point(15, 52);
            this.LogoPanel.Name = "LogoPanel";
            this.LogoPanel.Size = new System.Drawing.Size(668, 59);
            this.LogoPanel.TabIndex = 3;
            // 
            // CopyButton
            // 
            this.CopyButton.BackColor = System.Drawing.SystemColors.ControlLight;
            this.CopyButton.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.CopyButton.Location = new System.Drawing.Point(195, 12);
            this.CopyButton.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.CopyButton.Name = "CopyButton";
            this.CopyButton.Size = new System.Drawing.Size(77, 35);
            this.CopyButton.TabIndex = 2;
            this.CopyButton.Text = "コピー";
            this.CopyButton.UseVisualStyleBackColor = false;
            this.CopyButton.Click += new System.EventHandler(this.CopyButton_Click);
            // 
            // LabelExtensionNumber
            // 
            this.LabelExtensionNumber.AutoSize = true;
            this.LabelExtensionNumber.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.LabelExtensionNumber.Location = new System.Drawing.Point(271, 20);
            this.LabelExtensionNumber.Name = "LabelExtensionNumber";
            this.LabelExtensionNumber.Size = new System.Drawing.Size(151, 19);
            this.LabelExtensionNumber.TabIndex = 4;
            this.LabelExtensionNumber.Text = "コピー先内線番号:";
            // 
            // TextBoxExtensionNumber
            // 
            this.TextBoxExtensionNumber.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.TextBoxExtensionNumber.Location = new System.Drawing.Point(428, 17);
            this.TextBoxExtensionNumber.MaxLength = 4;
            this.TextBoxExtensionNumber.Name = "TextBoxExtensionNumber";
            this.TextBoxExtensionNumber.Size = new System.Drawing.Size(100, 26);
            this.TextBoxExtensionNumber.TabIndex = 3;
            // 
            // CommonHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.Controls.Add(this.LabelResult);
            this.Controls.Add(this.LogoPanel);
            this.Controls.Add(this.TextBoxExtensionNumber);
            this.Controls.Add(this.LabelExtensionNumber);
            this.Controls.Add(this.CopyButton);
            this.Controls.Add(this.WriteButton);
            this.Controls.Add(this.ReadButton);
            this.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.Name = "CommonHeader";
            this.Size = new System.Drawing.Size(700, 127);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button ReadButton;
        private System.Windows.Forms.Button WriteButton;
        private System.Windows.Forms.Label LabelResult;
        private System.Windows.Forms.Panel LogoPanel;
        private System.Windows.Forms.Button CopyButton;
        private System.Windows.Forms.Label LabelExtensionNumber;
        private System.Windows.Forms.TextBox TextBoxExtensionNumber;
    }
}
