namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Pages
{
    partial class PageControl1130
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox ExtensionNumber;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox Password;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox Message;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.RadioButton SendRadio;
        private System.Windows.Forms.RadioButton DoNotSendRadio;
        private System.Windows.Forms.ListBox SendPossibleTerminalText;
        private System.Windows.Forms.ListBox DestinationTerminalText;
        private System.Windows.Forms.ListBox SendPossibleTerminalGroupText;
        private System.Windows.Forms.ListBox DestinationTerminalGroupText;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button TerminalAddButton;
        private System.Windows.Forms.Button TerminalOmitButton;
        private System.Windows.Forms.Button GroupOmitButton;
        private System.Windows.Forms.Button GroupAddButton;
        private System.Windows.Forms.Panel SendSettingPanel;
        private readonly int TEXT_MAX_SIZE = 200;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ExtensionNumber = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Password = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.Message = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.SendRadio = new System.Windows.Forms.RadioButton();
            this.DoNotSendRadio = new System.Windows.Forms.RadioButton();
            this.SendPossibleTerminalText = new System.Windows.Forms.ListBox();
            this.DestinationTerminalText = new System.Windows.Forms.ListBox();
            this.SendPossibleTerminalGroupText = new System.Windows.Forms.ListBox();
            this.DestinationTerminalGroupText = new System.Windows.Forms.ListBox();
            this.label11 = new System.Windows.Forms.Label();
            this.TerminalAddButton = new System.Windows.Forms.Button();
            this.TerminalOmitButton = new System.Windows.Forms.Button();
            this.GroupOmitButton = new System.Windows.Forms.Button();
            this.GroupAddButton = new System.Windows.Forms.Button();
            this.SendSettingPanel = new System.Windows.Forms.Panel();
            this.SendSettingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 16F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label1.Location = new System.Drawing.Point(40, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(378, 27);
            this.label1.TabIndex = 0;
            this.label1.Text = "1-13．インスタントメッセージ設定";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.label2.Location = new System.Drawing.Point(41, 114);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 24);
            this.label2.TabIndex = 1;
            this.label2.Text = "内線番号";
            // 
            // ExtensionNumber
            // 
            this.ExtensionNumber.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.ExtensionNumber.Location = new System.Drawing.Point(160, 110);
            this.ExtensionNumber.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ExtensionNumber.MaxLength = 4;
            this.ExtensionNumber.Name = "ExtensionNumber";
            this.ExtensionNumber.Size = new System.Drawing.Size(127, 31);
            this.ExtensionNumber.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.label3.Location = new System.Drawing.Point(344, 114);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 24);
            this.label3.TabIndex = 3;
            this.label3.Text = "暗証番号";
            // 
            // Password
            // 
            this.Password.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.Password.Location = new System.Drawing.Point(463, 110);
            this.Password.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Password.Name = "Password";
            this.Password.Size = new System.Drawing.Size(140, 31);
            this.Password.TabIndex = 1;
            this.Password.UseSystemPasswordChar = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.label4.Location = new System.Drawing.Point(40, 190);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 24);
            this.label4.TabIndex = 5;
            this.label4.Text = "メッセージ";
            // 
            // Message
            // 
            this.Message.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.Message.Location = new System.Drawing.Point(160, 190);
            this.Message.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Message.Multiline = true;
            this.Message.Name = "Message";
            this.Message.ReadOnly = true;
            this.Message.Size = new System.Drawing.Size(932, 123);
            this.Message.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.label5.Location = new System.Drawing.Point(1113, 194);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(106, 24);
            this.label5.TabIndex = 7;
            this.label5.Text = "即時送信";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.label6.Location = new System.Drawing.Point(155, 324);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(465, 96);
            this.label6.TabIndex = 8;
            this.label6.Text = "最大 全角100文字 半角200文字\r\n改行は書込時に削除されます。\r\n書込時の内容確認には読込が必要となります。\r\n半角カ" +
    "ンマ(,)および制御文字は入力できません。";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.label7.Location = new System.Drawing.Point(41, 476);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(130, 24);
            this.label7.TabIndex = 9;
            this.label7.Text = "送信先設定";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.label8.Location = new System.Drawing.Point(56, 512);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(154, 24);
            this.label8.TabIndex = 10;
            this.label8.Text = "送信可能端末";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.label9.Location = new System.Drawing.Point(352, 512);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(130, 24);
            this.label9.TabIndex = 11;
            this.label9.Text = "送信先端末";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.label10.Location = new System.Drawing.Point(677, 512);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(254, 24);
            this.label10.TabIndex = 12;
            this.label10.Text = "送信先可能端末グループ";
            // 
            // SendRadio
            // 
            this.SendRadio.AutoSize = true;
            this.SendRadio.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SendRadio.Enabled = false;
            this.SendRadio.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.SendRadio.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SendRadio.Location = new System.Drawing.Point(1137, 240);
            this.SendRadio.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.SendRadio.Name = "SendRadio";
            this.SendRadio.Size = new System.Drawing.Size(69, 28);
            this.SendRadio.TabIndex = 3;
            this.SendRadio.Text = "する";
            this.SendRadio.UseVisualStyleBackColor = true;
            // 
            // DoNotSendRadio
            // 
            this.DoNotSendRadio.AutoSize = true;
            this.DoNotSendRadio.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.DoNotSendRadio.Checked = true;
            this.DoNotSendRadio.Enabled = false;
            this.DoNotSendRadio.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.DoNotSendRadio.Location = new System.Drawing.Point(1116, 274);
            this.DoNotSendRadio.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.DoNotSendRadio.Name = "DoNotSendRadio";
            this.DoNotSendRadio.Size = new System.Drawing.Size(89, 28);
            this.DoNotSendRadio.TabIndex = 4;
            this.DoNotSendRadio.TabStop = true;
            this.DoNotSendRadio.Text = "しない";
            this.DoNotSendRadio.UseVisualStyleBackColor = true;
            // 
            // SendPossibleTerminalText
            // 
            this.SendPossibleTerminalText.BackColor = System.Drawing.SystemColors.ControlLight;
            this.SendPossibleTerminalText.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.SendPossibleTerminalText.ItemHeight = 23;
            this.SendPossibleTerminalText.Location = new System.Drawing.Point(15, 10);
            this.SendPossibleTerminalText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.SendPossibleTerminalText.Name = "SendPossibleTerminalText";
            this.SendPossibleTerminalText.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.SendPossibleTerminalText.Size = new System.Drawing.Size(228, 303);
            this.SendPossibleTerminalText.TabIndex = 5;
            // 
            // DestinationTerminalText
            // 
            this.DestinationTerminalText.BackColor = System.Drawing.SystemColors.ControlLight;
            this.DestinationTerminalText.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.DestinationTerminalText.ItemHeight = 23;
            this.DestinationTerminalText.Location = new System.Drawing.Point(311, 10);
            this.DestinationTerminalText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.DestinationTerminalText.Name = "DestinationTerminalText";
            this.DestinationTerminalText.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.DestinationTerminalText.Size = new System.Drawing.Size(228, 303);
            this.DestinationTerminalText.TabIndex = 8;
            // 
            // SendPossibleTerminalGroupText
            // 
            this.SendPossibleTerminalGroupText.BackColor = System.Drawing.SystemColors.ControlLight;
            this.SendPossibleTerminalGroupText.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.SendPossibleTerminalGroupText.ItemHeight = 23;
            this.SendPossibleTerminalGroupText.Location = new System.Drawing.Point(743, 10);
            this.SendPossibleTerminalGroupText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.SendPossibleTerminalGroupText.Name = "SendPossibleTerminalGroupText";
            this.SendPossibleTerminalGroupText.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.SendPossibleTerminalGroupText.Size = new System.Drawing.Size(53, 303);
            this.SendPossibleTerminalGroupText.TabIndex = 9;
            // 
            // DestinationTerminalGroupText
            // 
            this.DestinationTerminalGroupText.BackColor = System.Drawing.SystemColors.ControlLight;
            this.DestinationTerminalGroupText.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.DestinationTerminalGroupText.ItemHeight = 23;
            this.DestinationTerminalGroupText.Location = new System.Drawing.Point(1072, 10);
            this.DestinationTerminalGroupText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.DestinationTerminalGroupText.Name = "DestinationTerminalGroupText";
            this.DestinationTerminalGroupText.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.DestinationTerminalGroupText.Size = new System.Drawing.Size(53, 303);
            this.DestinationTerminalGroupText.TabIndex = 12;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.label11.Location = new System.Drawing.Point(1032, 512);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(206, 24);
            this.label11.TabIndex = 19;
            this.label11.Text = "送信先端末グループ";
            // 
            // TerminalAddButton
            // 
            this.TerminalAddButton.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TerminalAddButton.Font = new System.Drawing.Font("Meiryo UI", 13.8F, System.Drawing.FontStyle.Bold);
            this.TerminalAddButton.Location = new System.Drawing.Point(257, 100);
            this.TerminalAddButton.Margin = new System.Windows.Forms.Padding(4);
            this.TerminalAddButton.Name = "TerminalAddButton";
            this.TerminalAddButton.Size = new System.Drawing.Size(41, 42);
            this.TerminalAddButton.TabIndex = 6;
            this.TerminalAddButton.Text = "→";
            this.TerminalAddButton.UseVisualStyleBackColor = false;
            this.TerminalAddButton.Click += new System.EventHandler(this.Button1_Click);
            // 
            // TerminalOmitButton
            // 
            this.TerminalOmitButton.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TerminalOmitButton.Font = new System.Drawing.Font("Meiryo UI", 13.8F, System.Drawing.FontStyle.Bold);
            this.TerminalOmitButton.Location = new System.Drawing.Point(257, 200);
            this.TerminalOmitButton.Margin = new System.Windows.Forms.Padding(4);
            this.TerminalOmitButton.Name = "TerminalOmitButton";
            this.TerminalOmitButton.Size = new System.Drawing.Size(41, 42);
            this.TerminalOmitButton.TabIndex = 7;
            this.TerminalOmitButton.Text = "←";
            this.TerminalOmitButton.UseVisualStyleBackColor = false;
            this.TerminalOmitButton.Click += new System.EventHandler(this.Button2_Click);
            // 
            // GroupOmitButton
            // 
            this.GroupOmitButton.BackColor = System.Drawing.Color.WhiteSmoke;
            this.GroupOmitButton.Font = new System.Drawing.Font("Meiryo UI", 13.8F, System.Drawing.FontStyle.Bold);
            this.GroupOmitButton.Location = new System.Drawing.Point(921, 200);
            this.GroupOmitButton.Margin = new System.Windows.Forms.Padding(4);
            this.GroupOmitButton.Name = "GroupOmitButton";
            this.GroupOmitButton.Size = new System.Drawing.Size(41, 42);
            this.GroupOmitButton.TabIndex = 11;
            this.GroupOmitButton.Text = "←";
            this.GroupOmitButton.UseVisualStyleBackColor = false;
            this.GroupOmitButton.Click += new System.EventHandler(this.Button4_Click);
            // 
            // GroupAddButton
            // 
            this.GroupAddButton.BackColor = System.Drawing.Color.WhiteSmoke;
            this.GroupAddButton.Font = new System.Drawing.Font("Meiryo UI", 13.8F, System.Drawing.FontStyle.Bold);
            this.GroupAddButton.Location = new System.Drawing.Point(921, 100);
            this.GroupAddButton.Margin = new System.Windows.Forms.Padding(4);
            this.GroupAddButton.Name = "GroupAddButton";
            this.GroupAddButton.Size = new System.Drawing.Size(41, 42);
            this.GroupAddButton.TabIndex = 10;
            this.GroupAddButton.Text = "→";
            this.GroupAddButton.UseVisualStyleBackColor = false;
            this.GroupAddButton.Click += new System.EventHandler(this.Button3_Click);
            // 
            // SendSettingPanel
            // 
            this.SendSettingPanel.Controls.Add(this.GroupOmitButton);
            this.SendSettingPanel.Controls.Add(this.GroupAddButton);
            this.SendSettingPanel.Controls.Add(this.TerminalOmitButton);
            this.SendSettingPanel.Controls.Add(this.TerminalAddButton);
            this.SendSettingPanel.Controls.Add(this.DestinationTerminalGroupText);
            this.SendSettingPanel.Controls.Add(this.SendPossibleTerminalGroupText);
            this.SendSettingPanel.Controls.Add(this.DestinationTerminalText);
            this.SendSettingPanel.Controls.Add(this.SendPossibleTerminalText);
            this.SendSettingPanel.Enabled = false;
            this.SendSettingPanel.Location = new System.Drawing.Point(44, 539);
            this.SendSettingPanel.Name = "SendSettingPanel";
            this.SendSettingPanel.Size = new System.Drawing.Size(1161, 325);
            this.SendSettingPanel.TabIndex = 20;
            // 
            // PageControl1130
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.Controls.Add(this.SendSettingPanel);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.DoNotSendRadio);
            this.Controls.Add(this.SendRadio);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.Message);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Password);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ExtensionNumber);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "PageControl1130";
            this.Size = new System.Drawing.Size(1317, 911);
            this.SendSettingPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
