/*
 * Holds the encoding, address text and port text that SocketConnector parses into its endpoint.
 */
using System.Text;

namespace Jp.Co.Talvolia.Alpha.SettingTool.UnitConnect.Setting
{
    public class ConnectSettings
    {
        internal Encoding Encoding { get; set; }
        internal string IpAddress { get; set; }
        internal string PortNumber { get; set; }

    }
}
