namespace Jp.Co.Talvolia.Alpha.SettingToolControl.Dto {
    /// <summary>
    /// 処理結果のイベント引数
    /// </summary>
    public class ActionResult: BaseActionData {
        /// 処理に成功した場合はtrue
        public bool Result { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="result">処理結果</param>
        /// <param name="contents">処理結果として渡すデータ</param>
        public ActionResult(bool result, dynamic contents = null) {
            // The payload is kept as a reference, so later changes to that object show up through
            // this result.
            this.Result = result;
            this.Contents = contents;
        }
    }
}
