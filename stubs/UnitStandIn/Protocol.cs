// Stand-in for the telephone system unit (a device, not rebuilt): request decoding and the reply builder.
// Used for the README's start and by the tests.
using System.Text;

namespace UnitStandIn
{
    /// <summary>A decoded request.</summary>
    internal sealed class Request
    {
        /// <summary>Operation token as sent and echoed in the reply: "IXC SDR", "IXC LGI", "LGI", ...</summary>
        public string Op = "";

        /// <summary>True for the IXC mnemonics (reply carries the 7-byte control area).</summary>
        public bool Ixc;

        /// <summary>Mnemonic of the key: "SDR", "LGI", "IXC LGI", "IXC LGO", ...</summary>
        public string Mnemonic = "";

        /// <summary>Text after the mnemonic and its space ("" when none).</summary>
        public string Payload = "";

        /// <summary>"&lt;MNEMONIC&gt; &lt;payload&gt;" without "IXC " (kept for IXC LGI / IXC LGO).</summary>
        public string Key => Payload.Length > 0 ? Mnemonic + " " + Payload : Mnemonic;
    }

    /// <summary>The unit protocol: "IW" + HHHH (total bytes) + CCCC + op + " " + body, Shift-JIS.</summary>
    internal static class Protocol
    {
        public static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");

        /// <summary>Splits a whole request string ("IW" and both length fields included).</summary>
        public static Request Decode(string text)
        {
            var request = new Request();
            var rest = text.Length > 10 ? text.Substring(10) : "";
            if (rest.StartsWith("IXC "))
            {
                request.Ixc = true;
                rest = rest.Substring(4);
            }
            var space = rest.IndexOf(' ');
            var mnemonic = space < 0 ? rest : rest.Substring(0, space);
            request.Payload = space < 0 ? "" : rest.Substring(space + 1);
            request.Op = request.Ixc ? "IXC " + mnemonic : mnemonic;
            request.Mnemonic = request.Ixc && (mnemonic == "LGI" || mnemonic == "LGO") ? request.Op : mnemonic;
            return request;
        }

        /// <summary>
        /// Builds a reply (jobs.md §2.4). IXC: body = data + status padded to 7 bytes, CCCC = bytes(body);
        /// others: body = data + status, CCCC = bytes(data). HHHH = bytes of the whole reply.
        /// </summary>
        public static string Build(Request request, string data, string status)
        {
            var body = request.Ixc ? data + status.PadRight(7) : data + status;
            var cccc = Sjis.GetByteCount(request.Ixc ? body : data);
            var rest = cccc.ToString("X4") + request.Op + " " + body;
            return "IW" + (6 + Sjis.GetByteCount(rest)).ToString("X4") + rest;
        }

        /// <summary>Write-type requests get the write default (jobs.md §6.2), all others the read default.</summary>
        public static bool IsWrite(Request request)
        {
            var fields = request.Payload.Length == 0 ? new string[0] : request.Payload.Split(',');
            switch (request.Mnemonic)
            {
                case "SDW": case "PDW": case "SPW": case "PWI": case "FDL": case "CON": case "CUT": case "LGO":
                case "IXC LGI": case "IXC LGO":
                    return true;
                case "CLK": return fields.Length > 0;
                case "DLY": return fields.Length > 0 && request.Payload != "2";
                case "LKS": return fields.Length > 2;
                case "ATE": return fields.Length > 1;
                case "TLB": return fields.Length > 1 && fields[1] == "1";
                default: return false;
            }
        }

        /// <summary>True when a reply status counts as success for the client (no NAK, no ERR).</summary>
        public static bool IsOk(string status) => !status.Contains("NAK") && !status.Contains("ERR");
    }
}
