/*
 * Text cell whose editing control takes a unit, a maximum input length and a first-row vertical
 * offset from a DataGridViewTextWithUnitColumn, falling back to the cell's own Unit for any other
 * column type. InitializeEditingControl copies these settings before the text, and Clone carries
 * Unit over so template cells keep it.
 */
using System;
using System.Windows.Forms;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Utils
{
    /// <summary>
    /// DataGridView に単位つきテキストを表示・編集するセルの実装です。
    /// </summary>
    /// <remarks>
    /// 編集時は DataGridViewTextWithUnitCellEditingControl を使い、列（DataGridViewTextWithUnitColumn）の
    /// 単位・最大入力文字数・1行目のY座標補正値を編集コントロールに渡します。
    /// </remarks>
    public class DataGridViewTextWithUnitCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// テキスト用の単位の文字列
        /// </summary>
        public string Unit { get; set; } = string.Empty;

        /// <summary>
        /// 編集コントロールの型
        /// </summary>
        public override Type EditType => typeof(DataGridViewTextWithUnitCellEditingControl);

        /// <summary>
        /// セルの値の型
        /// </summary>
        public override Type ValueType => typeof(string);

        /// <summary>
        /// 編集コントロールに列の設定とセルの値を渡します。
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            if (DataGridView.EditingControl is DataGridViewTextWithUnitCellEditingControl control)
            {
                // Text の変更通知が DataGridView を参照するため、値より先に設定する
                control.EditingControlDataGridView = DataGridView;
                // A column of another type yields null, which leaves MaxInputLength unchanged, the
                // offset at zero and the cell's own Unit in use.
                var column = OwningColumn as DataGridViewTextWithUnitColumn;
                control.Unit = column?.Unit ?? Unit;
                control.MaxInputLength = column?.MaxInputLength ?? control.MaxInputLength;
                // Only row 0 moves; for example, a FirstRowAdjustY of 4 takes Top from 0 to -4.
                if (rowIndex == 0)
                {
                    // 1行目で見切れる場合に、設定値だけ上にずらす
                    control.Top -= column?.FirstRowAdjustY ?? 0;
                }
                // A non-string formatted value, including null, starts the editor empty.
                control.Text = initialFormattedValue as string ?? string.Empty;
            }
        }

        /// <summary>
        /// Unit を含めてセルを複製します。
        /// </summary>
        public override object Clone()
        {
            // The base clone does not copy this subclass's property, so Unit is set here.
            var clone = base.Clone() as DataGridViewTextWithUnitCell;
            clone.Unit = this.Unit;
            return clone;
        }
    }
}
