/*
 * Locates and caches the one IUnitConnect implementation that all sequencers use. For the socket
 * connector it searches the directory of the running assembly for a file whose path contains
 * "UnitConnect.dll". It picks the first public, non-abstract class that implements IUnitConnect
 * and creates it by name. Failures to find or load it become SettingToolBusinessException.
 */
using System;
using System.IO;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Interfaces;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.PlugIn
{
    /// <summary>
    ///     外部プラグインクラスを見つけるクラスです。
    /// </summary>
    internal class ConnectionFinder
    {
        /// <summary>
        /// Static and shared by all callers. Once set, it is returned for any connector type.
        /// </summary>
        private static IUnitConnect _instance;

        /// <summary>
        ///     外部プラグインインスタンスを取得を取得します。
        /// </summary>
        /// <param name="connectorType">接続線種別。</param>
        /// <returns>外部プラグインインスタンス。</returns>
        public static IUnitConnect GetConnection(Constant.ConnectorType connectorType)
        {
            // The cache check comes before the switch, so after the first success the argument is
            // ignored.
            if (_instance != null)
            {
                return _instance;
            }

            switch (connectorType)
            {
                case Constant.ConnectorType.Socket:
                    var unitConnectInterfaceName = typeof(IUnitConnect).FullName;
                    var executablePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

                    string unitConnectAssemblyPath = null;
                    string unitConnectClassName = null;
                    // SingleOrDefault throws if more than one file matches. That exception is
                    // raised outside the try, so it is not converted into a business exception.
                    var unitConnectDllFileName = Directory.GetFiles(executablePath, "*.dll")
                        .Where(x => x.Contains("UnitConnect.dll")).SingleOrDefault();
                    if (unitConnectDllFileName != null)
                    {
                        System.Console.WriteLine(unitConnectDllFileName);
                        try
                        {
                            foreach (var type in System.Reflection.Assembly.LoadFrom(unitConnectDllFileName).GetTypes())
                            {
                                // The interface is matched by its full name, and the first
                                // qualifying class in GetTypes order wins.
                                if (!type.IsClass || !type.IsPublic || type.IsAbstract || type.GetInterface(unitConnectInterfaceName) == null)
                                {
                                    continue;
                                }

                                Common.Logger.Logger.Debug("PlugIn Found!:" + unitConnectDllFileName + "/アセンブル名:" + type.FullName);
                                unitConnectAssemblyPath = unitConnectDllFileName;
                                unitConnectClassName = type.FullName;
                                break;
                            }
                        }
                        catch
                        {
                            // Covers both a failure to load the file and GetTypes failing on types
                            // that cannot be resolved.
                            throw new SettingToolBusinessException("通信用ライブラリがありません。");
                        }
                    }

                    // Reached when no file matched or no qualifying class was found.
                    if (unitConnectAssemblyPath == null || unitConnectClassName == null)
                    {
                        throw new SettingToolBusinessException("通信用ライブラリがありません。");
                    }

                    try
                    {
                        // CreateInstance uses the class's public parameterless constructor. If the
                        // object is not an IUnitConnect, _instance stays null, null is returned,
                        // and the next call searches again.
                        _instance = System.Reflection.Assembly.LoadFrom(unitConnectAssemblyPath).CreateInstance(unitConnectClassName) as IUnitConnect;
                    }
                    catch
                    {
                        throw new SettingToolBusinessException("通信用ライブラリの読込みに失敗しました。");
                    }

                    break;

                default:
                    // Every connector type other than Socket ends up here.
                    throw new ArgumentOutOfRangeException(nameof(connectorType));
            }

            return _instance;
        }
    }
}
