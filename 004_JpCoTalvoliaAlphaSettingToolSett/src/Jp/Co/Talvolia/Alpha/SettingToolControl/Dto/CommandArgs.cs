namespace Jp.Co.Talvolia.Alpha.SettingToolControl.Dto {
    /// <summary>
    /// 動作モードの変更要求時のイベント引数
    /// </summary>
    public class CommandArgs: BaseActionData {

        /// 動作モードを維持する場合はfalse
        public bool Result { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="result">ユーザーの処理結果</param>
        /// <param name="contents">変更後の動作モードに渡すイベント引数</param>
        public CommandArgs(bool result, dynamic contents = null) {
            // The contents go in as passed, so null stays null and every lookup on this object
            // then returns null.
            this.Result = result;
            this.Contents = contents;
        }
    }
}
