namespace Jp.Co.Talvolia.Alpha.SettingToolControl.Dto {
    /// <summary>
    /// 処理要求時のイベント引数
    /// </summary>
    public class ActionArgs: BaseActionData {
        /// ユーザ操作、シーケンスのイベントを管理する一意のキー
        public string Id { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">イベントを一意に特定するためのID</param>
        /// <param name="contents">各シーケンスに渡すイベント引数</param>
        public ActionArgs(string id, dynamic contents = null) {
            // The ID is stored as given, with no null or duplicate check, so uniqueness is left to
            // whoever creates the event.
            this.Id = id;
            this.Contents = contents;
        }
    }
}
