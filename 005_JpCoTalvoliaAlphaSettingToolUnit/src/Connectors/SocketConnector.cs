/*
 * Talks to a unit over one TCP connection. Initialize builds the endpoint and the response list.
 * Open connects within a one-second limit, and Request sends each command in turn and reads one
 * reply for it. Initialize must run before Open and Request, because both the endpoint and the
 * response list are created there. Before sending, Request discards bytes already waiting on the
 * socket, and every reply text goes into a shared list that Request returns. Socket errors while
 * receiving or draining close and dispose the socket before the exception leaves, so Open has to
 * run again before further use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Logger;
using Jp.Co.Talvolia.Alpha.SettingTool.UnitConnect.Setting;

namespace Jp.Co.Talvolia.Alpha.SettingTool.UnitConnect.Connectors
{
    /// <summary>
    /// ソケット通信クラス
    /// </summary>
    internal class SocketConnector : IConnector
    {
        /// <summary>
        /// ソケット
        /// </summary>
        internal Socket _socket;
        /// <summary>
        /// ソケット通信のEncoding
        /// </summary>
        private Encoding Encoding { get; set; }
        /// <summary>
        /// リモートの接続情報
        /// </summary>
        private IPEndPoint _remoteEndPoint;
        /// <summary>
        /// Milliseconds a blocking Receive waits, 60 seconds; when it runs out the socket throws
        /// SocketException, which Receive handles by tearing the socket down.
        /// </summary>
        private static readonly int _receiveTimeout = 60000;

        /// <summary>
        /// Reply texts of the current Request in send order; cleared at the start of each Request
        /// and returned as is, so a caller holding the result sees it emptied by the next call.
        /// </summary>
        private List<string> _responses;

        /// <summary>
        /// 設定情報初期化
        /// </summary>
        /// <param name="settings">設定情報</param>
        public void Initialize(ConnectSettings settings)
        {
            // レスポンスを初期化
            _responses = new List<string>();

            // 初期設定情報を設定する
            try
            {
                Encoding = settings.Encoding;
                // A malformed address, a port text such as "abc", or a port outside the range
                // IPEndPoint accepts all end in the catch below.
                var ipAddress = IPAddress.Parse(settings.IpAddress);
                var portNumber = Convert.ToInt32(settings.PortNumber);

                // ソケットの接続情報を設定
                _remoteEndPoint = new IPEndPoint(ipAddress, portNumber);
            }
            catch
            {
                // Only this message reaches the caller; the exception that caused it is not
                // attached.
                throw new SettingToolSystemException("ソケット通信の初期設定に失敗しました。");
            }
        }

        /// <summary>
        /// 接続確立
        /// </summary>
        public void Open()
        {
            // ソケット通信の接続設定
            _socket = new Socket(
                AddressFamily.InterNetwork,
                SocketType.Stream, ProtocolType.Tcp)
            {
                ReceiveTimeout = _receiveTimeout
            };

            // Each Open makes a new socket, replacing any earlier one in _socket, and bounds the
            // connect by waiting on the asynchronous handle.
            try {
                // 接続処理　1秒応答待ち
                // 1秒待っても接続できない場合は、エラーとする
                var connecting = _socket.BeginConnect(_remoteEndPoint, null, null);
                // WaitOne returns false when the second passes without the connect completing; the
                // socket is then closed and the caller gets a business exception, while a refused
                // connection surfaces as a SocketException from EndConnect.
                if (!connecting.AsyncWaitHandle.WaitOne(1000, true))
                {
                    _socket.Close();
                    _socket.Dispose();
                    throw new SettingToolBusinessException("", new SocketException());
                }
                // 接続拒否（待受なし）はここでSocketExceptionとなる
                _socket.EndConnect(connecting);
            }
            catch {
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
                // Shutdown, Close and Dispose run only while the socket reports Connected; a
                // socket that never connected or has already dropped is left as is.
                if (_socket != null)
                {
                    if (_socket.Connected)
                    {
                        _socket.Shutdown(SocketShutdown.Both);
                        _socket.Close();
                        _socket.Dispose();
                    }

                }
            }
            catch (Exception e)
            {
                // Errors from closing are only logged as a warning and do not reach the caller.
                Common.Logger.Logger.Warn($"SocketClosingFail:{e.Message}");
            }
        }

        /// <summary>
        /// ユニットへの情報リクエスト
        /// </summary>
        /// <param name="commandBoxes"></param>
        /// <returns>実行結果レスポンス</returns>
        public IEnumerable<string> Request(IEnumerable<CommandRequestBox> commandBoxes)
        {

            // Becomes false once a reply reports an error that is not ignored; this stops the
            // inner loop at once and the outer loop before the next box.
            var isRunning = true;

            // Requestの実行前にはレスポンスをクリアしておく
            _responses.Clear();

            // 受信データのクリーニング
            CleanReceiveData();

            // 対象ユニットに順次命令を送信する
            foreach (var commandBox in commandBoxes)
            {
                if (!isRunning)
                {
                    break;
                }

                // 各ユニットに対して指令を投げる
                foreach (string command in commandBox.Commands)
                {
                    // Send returns without sending when the socket is not connected, but Receive
                    // is still called for that command.
                    Send(command);

                    // Each command is paired with exactly one Receive call, which reads the whole
                    // reply packet.
                    isRunning = Receive(commandBox.IgnoreError);

                    if (!isRunning)
                    {
                        break;
                    }
                }

            }
            // Example: two boxes of two commands each, where the second reply of the first box
            // contains NAK and IgnoreError is false, yield two responses, and the second box is
            // never sent.
            return _responses;
        }
   

        /// <summary>
        /// 接続状態を取得
        /// </summary>
        /// <returns></returns>
        public bool Connected()
        {
            // False when Open has never been called, since no socket exists yet.
            var result = false;
            if(_socket != null)
            {
                result = _socket.Connected;
            }
            return result;
        }

        /// <summary>
        /// 送信処理
        /// </summary>
        /// <param name="data"></param>
        /// <exception cref="SocketException"></exception>
        private void Send(string data)
        {
            // 送信は接続しているときにのみ実行する
            if (_socket == null || !_socket.Connected)
            {
                // Skipping here sends nothing and raises no exception.
                return;
            }

            // ログにユニット送信情報を記録
            Logger.Debug($"UnitConnect Send Data : {data}");

            // The text becomes bytes in the configured encoding, which is Shift-JIS when set up by
            // UnitConnect; one Send call is made and its returned count is discarded.
            byte[] postBytes = Encoding.GetBytes(data);
            try
            {
                // リモートホストに送る
                _ = _socket.Send(postBytes, postBytes.Length, SocketFlags.None);
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// 結果待ち取得処理
        /// </summary>
        /// <param name="ignoreError"></param>
        /// <returns></returns>
        /// <exception cref="SocketException"></exception>
        private bool Receive(bool ignoreError)
        {
            // バイトとして読み込んで
            // バイト => 文字列

            byte[] buff = new byte[1024];
            var size = 0;
            try
            {
                // The first read blocks for up to the receive timeout and may return fewer bytes
                // than the reply holds; 0 means the peer closed the connection.
                size = _socket.Receive(buff); // 受信する
                // A reply may arrive in several reads. Its header, "IW" and four hex digits, gives
                // the byte count of the whole packet, so reading goes on until all of it is in.
                var packetSize = 0;
                // Reading goes on while fewer than six bytes are in, or while the four characters
                // after the first two parse as hex and exceed the bytes received; if they do not
                // parse, the first read counts as the whole reply. Example: a length field of 0800
                // gives packetSize 2048, so after a first read of 1024 bytes the buffer grows to
                // 2048 and the next read may fill the remaining 1024.
                while (size > 0 && (size < 6 || (int.TryParse(Encoding.GetString(buff, 2, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out packetSize) && size < packetSize)))
                {
                    // The buffer only grows. A packetSize below 1024 keeps the 1024-byte buffer,
                    // and while fewer than six bytes are in, packetSize is still 0.
                    Array.Resize(ref buff, Math.Max(buff.Length, packetSize));
                    var read = _socket.Receive(buff, size, buff.Length - size, SocketFlags.None);
                    // The peer closed mid-reply; what was read so far is kept as the reply.
                    if (read == 0)
                    {
                        break;
                    }
                    size += read;
                }
            }
            catch (SocketException)
            {
                // Any socket error, the receive timeout included, tears the socket down before
                // rethrowing, so a new Open is needed.
                _socket?.Shutdown(SocketShutdown.Both);
                _socket?.Close();
                _socket?.Dispose();
                throw;
            }

            // データがあれば
            if (size > 0)
            {
                try
                {
                    // リプライをのデータを文字列にして
                    var receiveData = Encoding.GetString(buff, 0, size);
                    // Each reply is logged and stored before the error check, so a failing reply
                    // is still part of the returned list.
                    Logger.Debug($"UnitConnect Read Data : {receiveData}");

                    // 結果を取っておく
                    _responses.Add(receiveData);

                    // エラー解析
                    if (receiveData.Contains("NAK") || receiveData.Contains("ERR"))
                    {
                        // With ignoreError set, a reply containing NAK or ERR is kept and the
                        // sequence goes on as if it had succeeded.
                        if (!ignoreError)
                        {
                            return false;
                        }
                    }
                }
                catch 
                {
                    throw;
                }
            }

            // Also reached when nothing was received, so an empty read counts as success and adds
            // no response.
            return true;
        }

        /// <summary>
        /// 予期せぬ情報を受信し削除しておく
        /// </summary>
        /// <exception cref="SocketException"></exception>
        private void CleanReceiveData()
        {
            // Only bytes that Available already reports are read, so draining ends once no data is
            // pending and does not wait for more; the bytes are dropped after their count is
            // logged.
            byte[] buff = new byte[1024];
            var size = 0;

            // タイムアウトキャンセルトークン作成
            var cancelTokenSource = new CancellationTokenSource();

            // The one-second limit starts here and covers both the task's start and its draining
            // loop.
            cancelTokenSource.CancelAfter(1000);

            // 非同期Taskを作る。
            // NOTE: this.socket.ReceiveはTokenキャンセルが効かないので独自に制御する
            var task = Task.Factory.StartNew(() =>
            {
                try
                {
                    while (_socket.Available > 0)
                    {
                        size = _socket.Receive(buff); // 受信する
                        if (size > 0)
                        {
                            Logger.Debug(string.Format("SocketConnector: throw away {0}byte data", size));
                        }
                    }
                }
                catch (SocketException)
                {
                    _socket?.Shutdown(SocketShutdown.Both);
                    _socket?.Close();
                    _socket?.Dispose();
                    throw;
                }
                catch
                {
                    throw;
                }
            }, cancelTokenSource.Token);

            try
            {
                // キャンセルが発生したら、ソケットを閉じる
                // キャンセルが発生しなければ、関数処理は正常終了
                task.Wait(cancelTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                _socket?.Shutdown(SocketShutdown.Both);
                _socket?.Close();
                _socket?.Dispose();
                // On timeout the socket is closed and disposed, and the caller gets a business
                // exception instead of the cancellation.
                throw new SettingToolBusinessException("", new SocketException());
            }
            catch
            {
                throw;
            }
        }

    }

}
