namespace Jp.Co.Talvolia.Alpha.SettingTool
{
    partial class MainForm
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("1-13．インスタントメッセージ設定");
            this.LoginPanel = new System.Windows.Forms.Panel();
            this.LabelIpAddress = new System.Windows.Forms.Label();
            this.TextBoxIpAddress = new System.Windows.Forms.TextBox();
            this.LabelLoginUser = new System.Windows.Forms.Label();
            this.TextBoxLoginUser = new System.Windows.Forms.TextBox();
            this.LoginButton = new System.Windows.Forms.Button();
            this.LogoutButton = new System.Windows.Forms.Button();
            this.LabelLoginMessage = new System.Windows.Forms.Label();
            this.MenuControl = new System.Windows.Forms.UserControl();
            this.MenuTreeView = new System.Windows.Forms.TreeView();
            this.PagePanel = new System.Windows.Forms.Panel();
            this.LoginPanel.SuspendLayout();
            this.MenuControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoginPanel
            // 
            this.LoginPanel.Controls.Add(this.LabelIpAddress);
            this.LoginPanel.Controls.Add(this.TextBoxIpAddress);
            this.LoginPanel.Controls.Add(this.LabelLoginUser);
            this.LoginPanel.Controls.Add(this.TextBoxLoginUser);
            this.LoginPanel.Controls.Add(this.LoginButton);
            this.LoginPanel.Controls.Add(this.LogoutButton);
            this.LoginPanel.Controls.Add(this.LabelLoginMessage);
            this.LoginPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.LoginPanel.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.LoginPanel.Location = new System.Drawing.Point(0, 0);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new System.Drawing.Size(1640, 50);
            this.LoginPanel.TabIndex = 0;
            // 
            // LabelIpAddress
            // 
            this.LabelIpAddress.AutoSize = true;
            this.LabelIpAddress.Location = new System.Drawing.Point(15, 16);
            this.LabelIpAddress.Name = "LabelIpAddress";
            this.LabelIpAddress.Size = new System.Drawing.Size(80, 16);
            this.LabelIpAddress.TabIndex = 0;
            this.LabelIpAddress.Text = "IPアドレス";
            // 
            // TextBoxIpAddress
            // 
            this.TextBoxIpAddress.Location = new System.Drawing.Point(105, 12);
            this.TextBoxIpAddress.MaxLength = 15;
            this.TextBoxIpAddress.Name = "TextBoxIpAddress";
            this.TextBoxIpAddress.Size = new System.Drawing.Size(150, 23);
            this.TextBoxIpAddress.TabIndex = 1;
            // 
            // LabelLoginUser
            // 
            this.LabelLoginUser.AutoSize = true;
            this.LabelLoginUser.Location = new System.Drawing.Point(275, 16);
            this.LabelLoginUser.Name = "LabelLoginUser";
            this.LabelLoginUser.Size = new System.Drawing.Size(72, 16);
            this.LabelLoginUser.TabIndex = 2;
            this.LabelLoginUser.Text = "ユーザー";
            // 
            // TextBoxLoginUser
            // 
            this.TextBoxLoginUser.Location = new System.Drawing.Point(355, 12);
            this.TextBoxLoginUser.Name = "TextBoxLoginUser";
            this.TextBoxLoginUser.Size = new System.Drawing.Size(150, 23);
            this.TextBoxLoginUser.TabIndex = 3;
            // 
            // LoginButton
            // 
            this.LoginButton.Location = new System.Drawing.Point(525, 8);
            this.LoginButton.Name = "LoginButton";
            this.LoginButton.Size = new System.Drawing.Size(100, 32);
            this.LoginButton.TabIndex = 4;
            this.LoginButton.Text = "ログイン";
            this.LoginButton.UseVisualStyleBackColor = true;
            this.LoginButton.Click += new System.EventHandler(this.LoginButton_Click);
            // 
            // LogoutButton
            // 
            this.LogoutButton.Location = new System.Drawing.Point(635, 8);
            this.LogoutButton.Name = "LogoutButton";
            this.LogoutButton.Size = new System.Drawing.Size(100, 32);
            this.LogoutButton.TabIndex = 5;
            this.LogoutButton.Text = "ログアウト";
            this.LogoutButton.UseVisualStyleBackColor = true;
            this.LogoutButton.Click += new System.EventHandler(this.LogoutButton_Click);
            // 
            // LabelLoginMessage
            // 
            this.LabelLoginMessage.AutoSize = true;
            this.LabelLoginMessage.Location = new System.Drawing.Point(755, 16);
            this.LabelLoginMessage.Name = "LabelLoginMessage";
            this.LabelLoginMessage.Size = new System.Drawing.Size(0, 16);
            this.LabelLoginMessage.TabIndex = 6;
            // 
            // MenuControl
            // 
            this.MenuControl.Controls.Add(this.MenuTreeView);
            this.MenuControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.MenuControl.Location = new System.Drawing.Point(0, 50);
            this.MenuControl.Name = "MenuControl";
            this.MenuControl.Size = new System.Drawing.Size(320, 1040);
            this.MenuControl.TabIndex = 1;
            // 
            // MenuTreeView
            // 
            this.MenuTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MenuTreeView.HideSelection = false;
            this.MenuTreeView.Location = new System.Drawing.Point(0, 0);
            this.MenuTreeView.Name = "MenuTreeView";
            treeNode1.Name = "Node1130";
            treeNode1.Tag = "1130";
            treeNode1.Text = "1-13．インスタントメッセージ設定";
            this.MenuTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.MenuTreeView.Size = new System.Drawing.Size(320, 1040);
            this.MenuTreeView.TabIndex = 0;
            // 
            // PagePanel
            // 
            this.PagePanel.AutoScroll = true;
            this.PagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PagePanel.Location = new System.Drawing.Point(320, 50);
            this.PagePanel.Name = "PagePanel";
            this.PagePanel.Size = new System.Drawing.Size(1320, 1040);
            this.PagePanel.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1640, 1090);
            this.Controls.Add(this.PagePanel);
            this.Controls.Add(this.MenuControl);
            this.Controls.Add(this.LoginPanel);
            this.Name = "MainForm";
            this.Text = "設定ツール";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.LoginPanel.ResumeLayout(false);
            this.LoginPanel.PerformLayout();
            this.MenuControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel LoginPanel;
        private System.Windows.Forms.Label LabelIpAddress;
        private System.Windows.Forms.TextBox TextBoxIpAddress;
        private System.Windows.Forms.Label LabelLoginUser;
        private System.Windows.Forms.TextBox TextBoxLoginUser;
        private System.Windows.Forms.Button LoginButton;
        private System.Windows.Forms.Button LogoutButton;
        private System.Windows.Forms.Label LabelLoginMessage;
        private System.Windows.Forms.UserControl MenuControl;
        private System.Windows.Forms.TreeView MenuTreeView;
        private System.Windows.Forms.Panel PagePanel;
    }
}
