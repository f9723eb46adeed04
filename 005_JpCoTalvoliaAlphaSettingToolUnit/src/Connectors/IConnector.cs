using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.UnitConnect.Setting;

namespace Jp.Co.Talvolia.Alpha.SettingTool.UnitConnect.Connectors
{
    /// <summary>
    /// Connectorインターフェース
    /// </summary>
    public interface IConnector
    {

        /// <summary>
        /// 設定情報の初期化
        /// </summary>
        /// <param name="settings">設定情報</param>
        void Initialize(ConnectSettings settings);
        /// <summary>
        /// 接続確立
        /// </summary>
        void Open();
        /// <summary>
        /// 接続を閉じる
        /// </summary>
        void Close();

        /// <summary>
        /// ユニットへの情報リクエスト
        /// </summary>
        /// <param name="commands">送信命令内容</param>
        IEnumerable<string> Request(IEnumerable<CommandRequestBox> commands);

        /// <summary>
        /// 接続状態を取得
        /// </summary>
        /// <returns></returns>
        bool Connected();
    }
  
}
