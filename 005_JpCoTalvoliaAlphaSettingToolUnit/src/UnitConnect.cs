/*
 * Gives callers one entry point to a unit. CreateConnector obtains the connector, and Initialize
 * sets Shift-JIS, the given address and a port read from a file. Open, Request, Close and
 * Connected forward to that connector. ConnectorManager maps a connector type to a class and keeps
 * the first instance it creates in a static field, so every UnitConnect in the process shares one
 * connector. Calls must follow the order CreateConnector, Initialize, Open, then Request; Dispose
 * closes the connection once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Interfaces;
using Jp.Co.Talvolia.Alpha.SettingTool.UnitConnect.Connectors;
using Jp.Co.Talvolia.Alpha.SettingTool.UnitConnect.Setting;

namespace Jp.Co.Talvolia.Alpha.SettingTool.UnitConnect
{
    /// <summary>
    /// コネクター 生成テーブル
    /// </summary>
    public static class ConnectorManager
    {
        /// <summary>対象のConnector</summary>
        private static IConnector _instance;

        /// <summary>
        /// コネクター生成テーブル
        /// </summary>
        private static readonly IDictionary<Constant.ConnectorType, Type> _connectorTable = new Dictionary<Constant.ConnectorType, Type>
        {
            { Constant.ConnectorType.Socket, typeof(SocketConnector) }
        };

        /// <summary>
        /// Connectorインスタンスの取得
        /// </summary>
        /// <param name="connectorType"></param>
        /// <returns></returns>
        /// <exception cref="SettingToolSystemException"></exception>
        public static IConnector GetConnector(Constant.ConnectorType connectorType)
        {
            // 既に後続先が存在する場合、存在するインスタンスを返却する
            if (_instance != null)
            {
                // The cached instance is returned whatever connectorType is passed, so the type
                // given on the first successful call decides the connector for the process.
                return _instance;
            }

            // コネクター生成テーブルの申し分なしているかチェック
            try
            {
                // The indexer throws KeyNotFoundException for a type missing from the table, which
                // the catch passes on, so TryGetValue below always finds the entry.
                _ = _connectorTable[connectorType];

                _ = _connectorTable.TryGetValue(connectorType, out Type targetType);
                // Activator calls the parameterless constructor; the table holds only
                // SocketConnector, so the cast result here is not null.
                _instance = Activator.CreateInstance(targetType) as IConnector;
                return _instance;
            }
            catch
            {
                throw;
            }
        }
    }

    /// <summary>
    /// 接続監視クラス
    /// </summary>
    public class UnitConnect : Common.Interfaces.IUnitConnect, IDisposable
    {
        /// <summary>
        /// 無通信監視の対象Connector
        /// </summary>
        private IConnector _connector;

        /// <summary>
        /// Set by the first Dispose, so later calls do nothing.
        /// </summary>
        private bool _disposedValue;

        /// <summary>
        /// Port used when port_setting.json cannot be read or gives no PortNumber.
        /// </summary>
        private static readonly string _defaultPortNumber = "51003";

        /// <summary>
        /// コネクターの作成
        /// </summary>
        /// <param name="connectorType">取引先のConnetorタイプ</param>
        /// <exception cref="SettingToolSystemException"></exception>
        public void CreateConnector(Constant.ConnectorType connectorType)
        {
            try
            {
                _connector = ConnectorManager.GetConnector(connectorType);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// ConnectorをｐIPアドレスを初期化する
        /// </summary>
        /// <param name="ipAddress">IPアドレス</param>
        public void Initialize(string ipAddress)
        {
            var settings = new ConnectSettings
            {
                Encoding = Encoding.GetEncoding("Shift-JIS"), // エンコードをShift-JISに設定
                IpAddress = ipAddress
            };
            // port_setting.json is looked up in the folder of this assembly, not in the working
            // directory.
            var assemblyPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            dynamic portJson = null;
            try
            {
                var fileContent = File.ReadAllText($"{assemblyPath}\\port_setting.json");
                portJson = Newtonsoft.Json.Linq.JObject.Parse(fileContent);
            }
            catch
            {
                settings.PortNumber = _defaultPortNumber;
            }
            // The default set in the catch is overwritten here either way. When reading or parsing
            // failed, portJson is still null, and when the file lacks PortNumber the dynamic
            // lookup yields null; both give 51003.
            settings.PortNumber = portJson?.PortNumber ?? _defaultPortNumber;

            // Needs CreateConnector to have run first. The port text is turned into a number only
            // inside the connector, so a non-numeric value in the file fails there.
            _connector.Initialize(settings);
        }

        /// <summary>
        /// 接続の確立
        /// </summary>
        public void Open()
        {
            try
            {
                _connector.Open();
            }
            catch (System.Net.Sockets.SocketException)
            {
                // The business exception Open raises on a connect timeout is not caught here and
                // passes through unchanged as well.
                throw;
            }
        }

        /// <summary>
        /// 接続を閉じる
        /// </summary>
        public void Close()
        {
            try
            {
                // The null check lets Close and Dispose run before CreateConnector without error.
                _connector?.Close();
            }
            catch (System.Net.Sockets.SocketException)
            {
                throw;
            }
        }

        /// <summary>
        /// ユニット動作リクエスト
        /// </summary>
        /// <param name="commands">リクエスト内容</param>
        /// <returns></returns>
        public IEnumerable<string> Request(IEnumerable<Common.Dto.CommandRequestBox> commands)
        {
            try
            {
                // The returned sequence is the connector's own response list, which the next
                // Request clears.
                return _connector.Request(commands);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// 接続状態を取得
        /// </summary>
        /// <returns></returns>
        public bool Connected()
        {
            var result = false;
            if (_connector != null)
            {
                // False before CreateConnector, and also when the connector has no live socket.
                result = _connector.Connected();
            }
            return result;
        }


        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // Close acts on the shared connector, so every other UnitConnect using it
                    // loses the connection too.
                    Close();
                }
                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを 'Dispose(disposing As Boolean)' メソッドに記述します
            Dispose(disposing: true);
        }
    }
}
