/*
 * Holds one memory entry: number, name, furigana, group number, and four dial strings, each paired
 * with an icon string and an int send attribute. An entry can be built from an all-string tuple,
 * which parses the numeric fields, or as a blank entry carrying only a memory number.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts {
    public class MemoryInfo {
        public string MemoryNumber { get; set; }
        public string Name { get; set; }
        public string Furigana { get; set; }
        public int GroupNumber { get; set; }
        public string Dial1 { get; set; }
        public string Dial2 { get; set; }
        public string Dial3 { get; set; }
        public string Dial4 { get; set; }
        public string Icon1 { get; set; }
        public string Icon2 { get; set; }
        public string Icon3 { get; set; }
        public string Icon4 { get; set; }
        public int SendAttribute1 { get; set; }
        public int SendAttribute2 { get; set; }
        public int SendAttribute3 { get; set; }
        public int SendAttribute4 { get; set; }

        /// <summary>
        /// In the tuple, the send attributes come before the icons, unlike the property order, so
        /// callers must pass them in that order. Only the group number and the four send attributes
        /// are parsed. For example, "03" becomes 3, while a non-numeric, null or out-of-range
        /// string makes int.Parse throw. Every other field is copied as given, including null.
        /// </summary>
        public MemoryInfo((
            string memoryNumber, string name, string furigana, string groupNumber, string dial1, string dial2, string dial3,
            string dial4, string sendAttribute1, string sendAttribute2, string sendAttribute3, string sendAttribute4,
                string icon1, string icon2, string icon3, string icon4) memoryInfo) {
            MemoryNumber = memoryInfo.memoryNumber;
            Name = memoryInfo.name;
            Furigana = memoryInfo.furigana;
            GroupNumber = int.Parse(memoryInfo.groupNumber);
            Dial1 = memoryInfo.dial1;
            Dial2 = memoryInfo.dial2;
            Dial3 = memoryInfo.dial3;
            Dial4 = memoryInfo.dial4;
            Icon1 = memoryInfo.icon1;
            Icon2 = memoryInfo.icon2;
            Icon3 = memoryInfo.icon3;
            Icon4 = memoryInfo.icon4;
            SendAttribute1 = int.Parse(memoryInfo.sendAttribute1);
            SendAttribute2 = int.Parse(memoryInfo.sendAttribute2);
            SendAttribute3 = int.Parse(memoryInfo.sendAttribute3);
            SendAttribute4 = int.Parse(memoryInfo.sendAttribute4);
        }

        /// <summary>
        /// A null memoryNumber becomes an empty string. The icons default to "1", while the group
        /// number and send attributes default to 0.
        /// </summary>
        public MemoryInfo(string memoryNumber = null) {
            MemoryNumber = memoryNumber ?? string.Empty;
            Name = string.Empty;
            Furigana = string.Empty;
            GroupNumber = 0;
            Dial1 = string.Empty;
            Dial2 = string.Empty;
            Dial3 = string.Empty;
            Dial4 = string.Empty;
            Icon1 = "1";
            Icon2 = "1";
            Icon3 = "1";
            Icon4 = "1";
            SendAttribute1 = 0;
            SendAttribute2 = 0;
            SendAttribute3 = 0;
            SendAttribute4 = 0;
        }
    }
}
