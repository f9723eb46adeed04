/*
 * A WinForms user control that pairs a borderless, centred TextBox with a unit Label. The Text,
 * MaxInputLength and Unit properties pass straight through to the two child controls. The inner
 * box's TextChanged event is re-raised as this control's own. AdjustLayoutControls places and
 * sizes both children from the control's current Width and Height.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Utils
{
    /// <summary>コントロール - 測定値単位付テキストボックス</summary>
    public class TextWithUnitControl : UserControl
    {
        private IContainer components;
        protected internal TextBox TxtValue;

        protected Label LblUnit;

        /// <summary>UserControl内TextBoxの入力テキスト</summary>
        public override string Text
        {
            get
            {
                return this.TxtValue.Text;
            }
            set
            {
                this.TxtValue.Text = value;
            }
        }
        /// <summary>入力可能文字数 (<see cref="TextBox.MaxLength"/>に連携)</summary>
        public int MaxInputLength
        {
            get
            {
                return this.TxtValue.MaxLength;
            }
            set
            {
                this.TxtValue.MaxLength = value;
            }
        }
        /// <summary>コントロールに表示する単位テキスト</summary>
        public string Unit
        {
            get
            {
                return this.LblUnit.Text;
            }
            set
            {
                this.LblUnit.Text = value;
            }
        }

        /// <summary>コンストラクタ</summary>
        public TextWithUnitControl()
        {
            InitializeComponent();
            // The Text override never calls the base property, so without this relay the control's
            // TextChanged would not fire when the user edits the box.
            this.TxtValue.TextChanged += (sender, e) =>
            {
                this.OnTextChanged(e);
            };
        }

        /// <summary>データグリッドビューのカスタムセルに格納されているコントロールの配置処理
        /// <para>引　数: int adjustX = 0 - カスタムセル内コントロールの横方向配置変更用値(px)</para>
        /// <para>引　数: int adjustY = 0 - カスタムセル内コントロールの縦方向配置変更用値(px)</para>
        /// <para>戻り値: なし</para>
        /// </summary>
        public void AdjustLayoutControls(int adjustX = 0, int adjustY = 0)
        {
            //単位テキストボックスの左端から3/4をテキストボックス部分に割り当て
            this.TxtValue.Location = new Point(0, 3);
            // Integer division: with the designer width of 129, the box gets 387 / 4 = 96 px and
            // the label 129 / 4 = 32 px, leaving 1 px unassigned.
            this.TxtValue.Width = this.Width * 3 / 4;
            this.TxtValue.Height = this.Height;

            // The label starts where the box's client area ends. adjustY is an absolute top
            // position, unlike the fixed 3 px offset used for the box.
            this.LblUnit.Location = new Point(this.TxtValue.ClientSize.Width + adjustX, adjustY);
            this.LblUnit.Width = this.Width / 4;
            this.LblUnit.Height = this.Height;
            return;
        }

        /// <summary>リソースを破棄する。</summary>
        /// <param name="disposing">マネージリソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// Layout is suspended while properties are set, so the control does not re-layout after
        /// every assignment.
        /// </summary>
        private void InitializeComponent()
        {
            this.TxtValue = new System.Windows.Forms.TextBox();
            this.LblUnit = new Label();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.TxtValue.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)
                        );
            this.TxtValue.BackColor = System.Drawing.Color.White;
            this.TxtValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TxtValue.Location = new System.Drawing.Point(0, 0);
            this.TxtValue.Margin = new System.Windows.Forms.Padding(1);
            this.TxtValue.Name = "textBox1";
            this.TxtValue.Size = new Size(85, 12);
            this.TxtValue.TabIndex = 0;
            this.TxtValue.TextAlign = HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.LblUnit.AutoSize = true;
            this.LblUnit.BackColor = Color.White;
            this.LblUnit.Location = new System.Drawing.Point(97, 3);
            this.LblUnit.Name = "label1";
            this.LblUnit.Size = new System.Drawing.Size(13, 12);
            this.LblUnit.TabIndex = 1;
            this.LblUnit.Text = "@";
            this.LblUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DataGridViewCustomInputCell
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.LblUnit);
            this.Controls.Add(this.TxtValue);
            this.Name = "DataGridViewCustomInputCell";
            this.Size = new System.Drawing.Size(129, 30);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
