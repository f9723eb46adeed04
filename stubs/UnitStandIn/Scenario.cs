// Stand-in for the telephone system unit (a device, not rebuilt): the scenario (rules file) it answers from.
// Used for the README's start and by the tests.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace UnitStandIn
{
    /// <summary>One rule: a pattern on the request key and the reply to give.</summary>
    internal sealed class Rule
    {
        /// <summary>Pattern on "&lt;MNEMONIC&gt; &lt;payload&gt;"; '*' matches any run of characters.</summary>
        public string Match { get; set; } = "";

        /// <summary>Reply data (default empty).</summary>
        public string Data { get; set; } = "";

        /// <summary>Reply status (default ACK).</summary>
        public string Status { get; set; } = "ACK";

        /// <summary>A whole reply string sent as it is (for malformed replies on purpose).</summary>
        public string Raw { get; set; }

        private Regex _regex;

        public bool Matches(string key)
        {
            _regex ??= new Regex("^" + string.Join(".*", (Match ?? "").Split('*').Select(Regex.Escape)) + "$",
                RegexOptions.Singleline);
            return _regex.IsMatch(key);
        }
    }

    /// <summary>Statuses used when no rule matches.</summary>
    internal sealed class Defaults
    {
        public string Write { get; set; } = "ACK";
        public string Read { get; set; } = "NAK";
    }

    /// <summary>A scenario file: port, ordered rules, defaults and the store switch.</summary>
    internal sealed class Scenario
    {
        public int? Port { get; set; }
        public List<Rule> Rules { get; set; } = new List<Rule>();
        public Defaults Defaults { get; set; } = new Defaults();
        public bool Store { get; set; }

        /// <summary>When above 0, each reply goes out in writes of this many bytes, 20 ms apart, as a network may deliver it.</summary>
        public int Segment { get; set; }

        public static Scenario Parse(string json)
        {
            var scenario = JsonConvert.DeserializeObject<Scenario>(json ?? "") ?? new Scenario();
            scenario.Rules ??= new List<Rule>();
            scenario.Defaults ??= new Defaults();
            return scenario;
        }
    }
}
