using System;
using System.Windows.Forms;

/**
 * ＤａｔａＧｒｉｄＶｉｅｗＴｅｘｔＢｏｘ（単位付き）のセルを定義する DataGridViewColumn を提供します。
 * 参考文献：http：／／ｍｓｄｎ．ｍｉｃｒｏｓｏｆｔ．ｃｏｍ／ｆｒ－ｆｒ／ｌｉｂｒａｒｙ／ｓｙｓｔｅｍ．ｗｉｎｄｏｗｓ．ｆｏｒｍｓ．ｄａｔａｇｒｉｄｖｉｅｗｔｅｘｔｂｏｘｃｅｌｌ（ｖ＝ｖｓ．９０）．ａｓｐｘ
 **/
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Utils
{
    /// <summary>
    /// DataGridView 列に入力制御セル（DataGridViewTextWithUnitCell）を格納するクラスの実装です。
    /// </summary>
    public class DataGridViewTextWithUnitColumn : DataGridViewColumn
    {
        /// <summary>
        /// テキスト用の単位の文字列
        /// </summary>
        /// <remarks>
        /// ＤａｔａＧｒｉｄＶｉｅｗＴｅｘｔＢｏｘ（単位付き）のセルに設定で表示する接尾辞を設定する場合に指定を行います。
        /// DataGridViewTextWithUnitCell の Unit プロパティの値をメソッド Clone がコピーするようにします。
        /// </remarks>
        public string Unit { get; set; } = string.Empty;

        /// <summary>
        /// テキスト入力として入力可能な文字数の数 [通常は32767] 
        /// </summary>
        /// <remarks>
        /// ＤａｔａＧｒｉｄＶｉｅｗＴｅｘｔＢｏｘ（単位付き）のセルに設定で配置される入力文字列コントロールの
        /// 最大文字数を設定する場合に指定を行います。
        /// </remarks>
        public int MaxInputLength { get; set; } = 32767;

        /// <summary>
        /// DataGridViewTextWithUnit 列の 1 番目の行のセル（ヘッダーを除く）のセルに用意された
        /// テキスト入力領域のY座標の補正をする値
        /// </summary>
        /// <remarks>
        /// あるデータセットを設定で表示する場合に、 DataGridView内で１番目の行で単位テキスト付き入力文字列が
        /// 下にスクロールをして見切れる事象が発生する場合があります。
        /// その際に単位テキスト付き入力文字列を、通常の表示の行はみ出さない位置にずらす場合に設定を行います。
        /// 
        /// 単位テキスト付き入力文字列の既定の位置を設定した値だけ上にずらすような表示になります。
        /// 見切れないように入力文字列の表示の位置がずれますが、EditingControl扱いになり、
        /// DatagridViewの仕様により、ヘッダ部を除く2番目以降の行のDataGridViewTextWithUnitの入力文字列の表示の位置と
        /// ずれてしまうので、このパラメータの値は大きく設定しないようにしてください。
        /// </remarks>
        public int FirstRowAdjustY { get; set; } = 0;

        /// <value>
        /// セルテンプレートセルのテンプレートとして使用されます。
        /// クラスは、DataGridViewTextWithUnitCell 種類である必要があります。
        /// </value>
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Any other cell type is rejected, so every cell created from this column's
                // template is a DataGridViewTextWithUnitCell.
                if (!(value is DataGridViewTextWithUnitCell))
                {
                    throw new InvalidCastException("DataGridViewTextWithUnitCellオブジェクトを指定してください。");
                }
                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="unit">テキスト用の単位の文字列。未設定時は空文字列</param>
        public DataGridViewTextWithUnitColumn(string unit = "") : base(new DataGridViewTextWithUnitCell())
        {
            // Unit is stored on the column; the cells are expected to read it from here.
            Unit = unit;
        }

        /// <summary>
        /// DataGridViewTextWithUnitColumn列で追加定義を行ったオブジェクトをコピーします。
        /// </summary>
        public override object Clone()
        {
            // 同じクラスのオブジェクト形式に変換して応答
            var clone = base.Clone() as DataGridViewTextWithUnitColumn;
            // base.Clone copies only the standard column settings. The three custom properties
            // must be copied by hand, or grids that clone columns, such as the designer, lose
            // them. Any new property added to this column needs a line here too.
            clone.Unit = this.Unit;
            clone.MaxInputLength = this.MaxInputLength;
            clone.FirstRowAdjustY = this.FirstRowAdjustY;

            return clone;
        }
    }
}
