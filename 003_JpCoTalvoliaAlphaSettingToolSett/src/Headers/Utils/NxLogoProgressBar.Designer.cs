namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Headers.Utils
{
    partial class NxLogoProgressBar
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
            this.components = new System.ComponentModel.Container();
            this.PicBase = new System.Windows.Forms.PictureBox();
            this.UpdateTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.PicBase)).BeginInit();
            this.SuspendLayout();
            // 
            // PicBase
            // 
            this.PicBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PicBase.Location = new System.Drawing.Point(0, 0);
            this.PicBase.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.PicBase.Name = "PicBase";
            this.PicBase.Size = new System.Drawing.Size(226, 68);
            this.PicBase.TabIndex = 0;
            this.PicBase.TabStop = false;
            this.PicBase.Paint += new System.Windows.Forms.PaintEventHandler(this.PicBase_Paint);
            // 
            // UpdateTimer
            // 
            this.UpdateTimer.Interval = 200;
            this.UpdateTimer.Tick += new System.EventHandler(this.UpdateTimer_Tick);
            // 
            // NxLogoProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PicBase);
            this.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.Name = "NxLogoProgressBar";
            this.Size = new System.Drawing.Size(226, 68);
            ((System.ComponentModel.ISupportInitialize)(this.PicBase)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox PicBase;
        private System.Windows.Forms.Timer UpdateTimer;
    }
}
