using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.Communication
{
    /// <summary>
    /// Each request runs one action against the device and reports its outcome as an ActionResult.
    /// </summary>
    public interface ICommunicationSequencer
    {
        /// <summary>
        /// 機器からデータの読み出し
        /// </summary>
        /// <param name="actionArgs">現在のアクション情報</param>
        /// <returns>受信データ</returns>
        ActionResult ReadRequest(ActionArgs actionArgs);

        /// <summary>
        /// 機器へデータの書き込み
        /// </summary>
        /// <param name="actionArgs">現在のアクション情報</param>
        /// <returns>書き込み成功／失敗</returns>
        ActionResult WriteRequest(ActionArgs actionArgs);

        /// <summary>
        /// 機器データのコピー
        /// </summary>
        /// <param name="actionArgs">現在のアクション情報</param>
        /// <returns>書き込み成功／失敗</returns>
        ActionResult CopyRequest(ActionArgs actionArgs);
    }
}
