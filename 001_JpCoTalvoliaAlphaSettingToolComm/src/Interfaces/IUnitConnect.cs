/*
 * Defines a disposable connection contract: CreateConnector takes a ConnectorType and Initialize
 * takes an IP address. Open and Close bracket use, Request sends CommandRequestBox items and
 * returns strings, and Connected reports the connection state.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.Common.Interfaces
{
    using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
    using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
    using System;
    using System.Collections.Generic;

    public interface IUnitConnect : IDisposable
    {
        void CreateConnector(Constant.ConnectorType connectorType);

        void Initialize(string ipAddress);

        void Open();

        void Close();

        IEnumerable<string> Request(IEnumerable<CommandRequestBox> commands);

        bool Connected();
    }
}
