using System.Drawing;
using System.Windows.Forms;

/**
 * ＤａｔａＧｒｉｄＶｉｅｗＴｅｘｔＢｏｘ（単位付き）のセルのために、
 * ＴｅｘｔＷｉｔｈＵｎｉｔＣｏｎｔｒｏｌをラップしたＤａｔａＧｒｉｄＶｉｅｗＣｅｌｌとＥｄｉｔｉｎｇＣｏｎｔｒｏｌを提供します。
 * 参考文献：ｈｔｔｐｓ：／／ｍｓｄｎ．ｍｉｃｒｏｓｏｆｔ．ｃｏｍ／ｊａ－ｊｐ／ｌｉｂｒａｒｙ／ｄｄ６２９６４５（ｖ＝ｖｓ．９０）．ａｓｐｘ
 **/
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Utils
{
    /// <summary>
    /// DataGridView に存在する単位つきセル用の EditingControl クラスの実装です。
    /// </summary>
    /// <remarks>
    /// 単位つきテキストの入力処理の DataGridView 上での扱いを適切にしています。
    /// 編集コントロールの EditingControlValueChanged 状態と、EditingControlDataGridView.NotifyCurrentCellDirty の更新状態を
    /// 操作することで、 【未変更 (EditingControlValueChanged=false のまま編集コントロールが値を書き換え終了)】／
    /// 【変更済 (EditingControlValueChanged=true に編集コントロールが値を書き換え終了)】／
    /// 【キャンセル (EditingControlValueChanged=true に編集コントロールが値を書き換え発生、NotifyCurrentCellDirty で DataGridView に通知後に
    ///  変更した値を編集コントロールで元に戻す)】の3つの状態で適切に編集コントロールを扱うことができます。
    /// </remarks>
    public class DataGridViewTextWithUnitCellEditingControl : TextWithUnitControl, IDataGridViewEditingControl
    {
        /// <summary>
        /// 編集フィールド（入力文字列）への直接的な参照に従います。
        /// </summary>
        /// <value>
        /// 編集文字列を取得または設定します。
        /// </value>
        public object EditingControlFormattedValue
        {
            get
            {
                return this.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting);
            }
            set
            {
                // This cast throws if the grid supplies a value that is not a string. A null value
                // leaves Text set to null.
                this.Text = (string)value;
            }
        }

        /// <summary>
        /// 編集コントロールが、編集コントロールのスタイルに基づいて独自のデータ書式設定とスクロールの場合に
        /// true 値を取得します。
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataGridViewTextWithUnitCellEditingControl()
        {
            // TextBoxコントロールのTabStopを非表示にする
            TabStop = false;
        }

        /// <summary>
        /// DataGridViewTextWithUnitCellの編集モードで表示するコントロールに、セルの書式設定を適用します。
        /// </summary>
        /// <param name="dataGridViewCellStyle">DataGridViewTextWithUnitCellで画面として表示させるセルの書式設定</param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;

            switch (dataGridViewCellStyle.Alignment)
            {
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    // DataGridViewコントロールのセルが中央揃えの場合は、
                    // TextBoxコントロールとLabelコントロールは左揃え(中央寄せ基準で左側)にした値を中央揃えに変更する
                    TxtValue.TextAlign = HorizontalAlignment.Center;
                    // The unit label alignment always follows the text box alignment, so the value
                    // and its unit stay on the same side.
                    LblUnit.TextAlign = ContentAlignment.MiddleCenter;
                    break;
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    // DataGridViewコントロールのセルが右揃えの場合は、
                    // TextBoxコントロールとLabelコントロールは左揃え(中央寄せ基準で左側)にした値を右揃え(中央寄せ基準で右側)に変更する
                    TxtValue.TextAlign = HorizontalAlignment.Right;
                    LblUnit.TextAlign = ContentAlignment.MiddleRight;
                    break;
                // Left-aligned and NotSet alignments both fall here.
                default:
                    // DataGridViewコントロールのセルが左揃えの場合は、
                    // TextBoxコントロールとLabelコントロールは左揃え(中央寄せ基準で左側)にする
                    TxtValue.TextAlign = HorizontalAlignment.Left;
                    LblUnit.TextAlign = ContentAlignment.MiddleLeft;
                    break;
            }

            // グリッドの現在のセルをユーザー コントロールの位置およびサイズに使用します。
            var currentCell = EditingControlDataGridView.CurrentCell;
            // 現在のセルがヘッダー行・ヘッダー列・新規入力行ではない場合、
            if (currentCell.ColumnIndex > -1 && currentCell.RowIndex > -1 && currentCell.RowIndex != EditingControlDataGridView.NewRowIndex)
            {
                // 現在のセルの画面上の座標と大きさを取得します
                var cellPosition = EditingControlDataGridView.GetCellDisplayRectangle(currentCell.ColumnIndex, currentCell.RowIndex, true);
                // セルの画面上の座標を、本EditingControlの位置（プロパティLocationが左、いわゆるx軸の調整、プロパティTopが上、いわゆるy軸の調整）
                // として、DataGridViewコントロールのセルの座標のとおりに本EditingControl（自分自身）を配置します。
                this.Location = cellPosition.Location;
                // Only data cells on existing rows that are not the new row are repositioned. For
                // header cells and the new row, the grid's default placement is kept.
                this.Size = cellPosition.Size;
                // 本EditingControl（自分自身）の配置だけではなく、本ControlがTextboxとLabelの組み合わせであることから
                // 単位を表示するLabelがDataGridViewコントロールのセルとLabelの表示として足りない場合は
                // DataGridViewコントロールのセルの縦の大きさにLabelの縦に分を足した値を
                // 本EditingControl（自分自身）のデフォルトサイズとして調整をします。
                AdjustLayoutControls(-1, (currentCell.RowIndex > 0 ? 1 : 0 ) + 2);
            }
        }

        /// <summary>
        /// DataGridView コントロールが処理を行うか、
        /// または入力キーを編集コントロールの値を変更する編集コントロールで処理されているかを判断します。
        /// </summary>
        /// <param name="keyData">純粋な入力キーの判断に使用する入力キー。</param>
        /// <param name="dataGridViewWantsInputKey">入力キーを判断に使用する入力キー。</param>
        /// <returns>DataGridView コントロールの入力キーを処理する必要がある場合は true。それ以外の場合は false。</returns>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // 指定したキー値（keyData）が左右の矢印キー（Left(37) 、 Right(39)）、
            // 若しくは、HomeキーかEndキーの場合は編集コントロールで処理するため（true)、
            // それ意外であれば、DataGridView コントロールの入力キーを処理しないとき、またはデータ グリッド ビュー セルに値が
            // このコントロールから取得し、それ（値）を必要とする場合は、変更されていないことを通知した false、
            // と期待する値を編集コントロールの処理に判断します。
            var key = (keyData & Keys.KeyCode);
            // Keys.End through Keys.Left span End(35), Home(36) and Left(37). Together with
            // Right(39), these keys stay in the text box to move the caret. Up(38) is outside this
            // range, so the grid can handle it. Any other key goes to the control only when the
            // grid does not want it.
            return (key >= Keys.End && key <= Keys.Left) || (key == Keys.Right) ? 
                  true : !dataGridViewWantsInputKey;
        }

        /// <summary>
        /// TextBox、DateTimePicker、MaskedTextBoxなど、
        /// 対応するセルの値が表示されている現在のフォーマットで編集制御を行う
        /// </summary>
        /// <param name="context">指定した DataGridViewDataErrorContexts</param>
        /// <returns>セルの値表す編集制御の書式設定 Object。</returns>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // 編集コントロールから現在のセル編集文字列書式設定表示を応答する
            return Text;
        }

        /// <summary>
        /// 編集コントロールを編集処理に準備します。
        /// </summary>
        /// <param name="selectAll">編集内容はすべて選択を行う場合はtrue、編集内容の全選択は行わずに
        /// 現在の設定値を編集コントロールで表示する場合は false。
        /// </param>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // This runs when editing starts. Without selectAll, the caret goes to the end of the
            // text so the existing value is kept.
            if (selectAll)
            {
                // 編集コントロールのテキストを選択を行います。
                TxtValue.SelectAll();
            }
            else
            {
                // カーソルの位置をデータ入力文字列の一番最後に格納する
                TxtValue.SelectionStart = TxtValue.TextLength;
            }
        }


        /// <summary>
        /// DataGridViewコントロールのTextBoxControlの文字列変更イベントハンドラです。
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnTextChanged(System.EventArgs e)
        {
            // This fires on every text change, including the grid writing the initial value. From
            // that point the cell is marked dirty even if the user types nothing.
            // EditingControlDataGridView must already be set, or this line throws.
            base.OnTextChanged(e);
            // ここにコールして、Textboxの入力したテキストの変更を行ったので、
            // EditingControlValueChangedをTrueにして変更したフラグを示します。
            EditingControlValueChanged = true;
            // 変更されたテキストをNotifyCurrentCellDirtyでDataGridView側に変更を通知して、
            // 更新をするフラグを立てます。
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }

        /// <summary>
        /// 編集コントロールを含む <see cref="DataGridView"/> 取得または設定します。
        /// </summary>
        /// <value>
        /// EditingControlDataGridView 編集コントロールを含む DataGridView
        /// </value>
        public DataGridView EditingControlDataGridView { get; set; }

        /// <summary>
        /// セルの行インデックスを取得または設定します。
        /// </summary>
        /// <value>
        /// 行を取得または設定するコントロールを含むセルの行インデックス。
        /// </value>
        public int EditingControlRowIndex { get; set; }

        /// <summary>
        /// 編集コントロールの値が変更されたかどうかを示す値を取得または設定します。
        /// 編集コントロールは、値の変更を報告する EditingControlValueChanged プロパティを設定することで値が
        /// 変更されて起動します。
        /// </summary>
        /// <value>
        /// 編集コントロールの値が変更された場合は true、それ以外の場合は false。
        /// </value>
        public bool EditingControlValueChanged { get; set; }

        /// <summary>
        /// カーソルを取得します。
        /// </summary>
        /// <value>
        /// 編集コントロール上にポインタがあるときに使用する編集コントロールと、編集コントロール カーソルのが
        /// 関連付けられているDataGridViewCell 上のポインタを使用します。EditingPanelCursorは
        /// 常に、編集コントロールが表示されていないときに使用される DataGridView カーソルをと一致しなければなりません。
        /// </value>
        public Cursor EditingPanelCursor
        {
            // The pointer shown here comes from this control's own cursor.
            get
            {
                // DataGridViewコントロールのカーソルを取得する
                return base.Cursor;
            }
        }
    }
}
