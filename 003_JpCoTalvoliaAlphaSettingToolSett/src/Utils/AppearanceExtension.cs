/*
 * Static extension helpers that turn appearance constants into Color and Font objects and apply
 * them to the menu, header and page user controls. ToColor and ToFont catch their own failures and
 * fall back to Color.Empty or a fixed MS UI Gothic font, so the Init methods can call them without
 * guarding. InitAsMenu relies on the two GetAllNodes overloads, which recurse to flatten a
 * TreeView into a pre-order list. The Init methods only inspect direct children of the given
 * control and do nothing when it is null.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

/**
 * 外観制御用のユーティリティです。
 **/
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Utils
{
    /// <summary>
    /// 外観制御用のユーティリティです。
    /// </summary>
    public static class AppearanceExtension
    {
        /// <summary>
        /// 文字列から Color を生成する
        /// </summary>
        /// <param name="value">RRGGBB形式またはWindowsColor</param>
        /// <returns>#RRGGBB形式またはWindowsColor時は色で、それ以外は Color.Empty で応答する</returns>
        /// <remarks>
        /// #FFSSEE形式、または、WindowsColor指定を受け付ける
        /// </remarks>
        public static Color ToColor(this string value)
        {
            // 初期化
            Color color = default;

            // nullチェック
            if (string.IsNullOrEmpty(value))
            {
                // 早い段階で応答
                return color;
            }

            // Color変換
            try
            {
                // Only a leading '#' selects hex parsing; anything else, including a bare
                // "1A2B3C", is treated as a color name.
                if (value.StartsWith("#"))
                {
                    // TrimStart removes every leading '#', so "##1A2B3C" parses the same as
                    // "#1A2B3C".
                    string hex = value.TrimStart('#');
                    // #FFSSEE形式からColorに変換
                    int red = int.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                    // Each channel is a fixed two-character slice: for "#1A2B3C" red is 0x1A = 26,
                    // green 0x2B = 43 and blue 0x3C = 60. Characters after the sixth are ignored,
                    // and fewer than six make Substring throw, which ends in Color.Empty.
                    int green = int.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                    int blue = int.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
                    // The three-argument FromArgb gives a fully opaque color with alpha 255, and
                    // two hex digits cannot exceed 255.
                    color = Color.FromArgb(red, green, blue);
                }
                else
                {
                    // Windows知覚名から生成
                    color = Color.FromName(value);
                }
            }
            catch
            {
                // Bad hex digits (FormatException) and short strings (ArgumentOutOfRangeException)
                // land here. Color.FromName does not throw for unknown names, so those return a
                // named color with all ARGB components zero, not Color.Empty.
                color = Color.Empty;
            }

            return color;
        }

        /// <summary>
        /// 文字列から Font を生成する
        /// </summary>
        /// <param name="emSize">Emサイズ。BaseFontSize／CaptionFontSize推奨</param>
        /// <param name="familyName">書体名。既定はMS UI Gothic</param>
        /// <param name="style">文字スタイル指定。Regular／Bold推奨</param>
        /// <returns>指定された書体名で生成されたFontオブジェクト。生成に失敗した場合はMS UI Gothic、emSize=BaseFontSize、FontStyle.Regularで応答する</returns>
        public static Font ToFont(this float emSize, string familyName = "MS UI Gothic", FontStyle style = FontStyle.Regular)
        {
            // Any exception from the Font constructor, such as a size of zero or less, switches to
            // the fallback instead of propagating.
            try
            {
                return new Font(familyName, emSize, style);
            }
            catch
            {
                // The fallback ignores familyName, emSize and style alike, so a request for a bold
                // caption font gets a regular base-size font when construction fails.
                return new Font("MS UI Gothic", Constant.Appearance.BaseFontSize, FontStyle.Regular);
            }
        }

        /// <summary>
        /// メニュー部(画面遷移部)用の見た目調整を行います。
        /// </summary>
        /// <param name="menuControl">メニュー部分のUserControl</param>
        public static void InitAsMenu(this UserControl menuControl)
        {
            // メニュー部分のUserControlに配置されているTreeViewのコントロールを取得する
            TreeView treeView = menuControl?.Controls?.OfType<TreeView>()?.SingleOrDefault();
            // SingleOrDefault yields null when there is no direct TreeView child and throws
            // InvalidOperationException when there are two or more. A null menuControl also yields
            // null through the ?. chain.
            if (treeView != null)
            {
                // TreeView全体を標準の背景色に変更する
                treeView.BackColor = Constant.Appearance.MenuBackColor.ToColor();

                // TreeViewに配置されている全てのノードを取得する
                var treeNodeList = treeView.GetAllNodes();
                // Every node at any depth is restyled, not only the roots. A Tag holding a
                // non-empty string selects BaseFontSize, while a null, empty or non-string Tag
                // selects CaptionFontSize.
                foreach (var node in treeNodeList)
                {
                    // Itemの背景色を調整する
                    node.BackColor = treeView.BackColor;

                    // ノードタイプに沿って描画するフォントのStyleを切り替える
                    node.NodeFont = !string.IsNullOrEmpty(node.Tag as string) ? 
                        Constant.Appearance.BaseFontSize.ToFont("MS UI Gothic", FontStyle.Regular)
                        : Constant.Appearance.CaptionFontSize.ToFont("MS UI Gothic", FontStyle.Regular);

                    // 不要表示となるフォーカスを再描画して非表示にさせる
                    node.Text = node.Text;
                }
            }
        }

        /// <summary>
        /// ヘッダ部用の見た目調整を行います。
        /// </summary>
        /// <param name="headerControl">ヘッダ部のUserControl</param>
        public static void InitAsHeader(this UserControl headerControl)
        {
            // Only Buttons that are direct children of the header are recolored, so buttons inside
            // nested panels keep their colors.
            if (headerControl != null)
            {
                // ヘッダー全体を標準の背景色に変更する
                headerControl.BackColor = Constant.Appearance.HeaderBackColor.ToColor();

                // 全てのボタンの見た目を調整する
                headerControl?.Controls?.OfType<System.Windows.Forms.Button>()?.ToList()
                    .ForEach(button =>
                    {
                        // ボタンの上のテキストを標準色で表現する
                        button.ForeColor = SystemColors.WindowText;

                        // ボタンのBackColorの背景を元に戻す
                        button.BackColor = SystemColors.ControlLight;
                    });
            }
        }

        /// <summary>
        /// ページ部用の見た目調整を行います。
        /// </summary>
        /// <param name="pageControl">ページ部のUserControl</param>
        public static void InitAsPage(this UserControl pageControl)
        {
            if (pageControl != null)
            {
                // This catch swallows every failure. If both "label1" and "label_PageTitle" exist,
                // SingleOrDefault throws and the title stays unstyled, and a failure partway
                // through keeps the property changes already made.
                try
                {
                    // LabelコントロールでページのタイトルとなるLabelのみの見た目を調整する
                    // System.Drawing.名前空間は調整対象が重複するので、全てフルネームで呼び出す
                    Label label = pageControl?.Controls?.OfType<Label>()
                            ?.Where(control => control.Name == "label1" || control.Name == "label_PageTitle")?.SingleOrDefault();
                    if (label != null)
                    {
                        // ページのタイトルの太字をページのタイトルの色で表示する
                        label.ForeColor = Constant.Appearance.TitleTextColor.ToColor();
                        // 背景色は透明色にする
                        label.BackColor = System.Drawing.Color.Transparent;
                        // タイトルフォントを適用する
                        label.Font = Constant.Appearance.CaptionFontSize.ToFont("MS UI Gothic",
                            System.Drawing.FontStyle.Bold);

                        // 位置から調整する
                        label.Location = new System.Drawing.Point(Constant.Appearance.TitleLeft, Constant.Appearance.TitleTop);
                    }
                }
                catch
                {
                    // 適用失敗は無視する
                }
            }
        }

        /// <summary>
        /// TreeView に属する全ての TreeNode を列挙する
        /// </summary>
        /// <param name="treeView"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<TreeNode> GetAllNodes(this TreeView treeView)
        {
            System.Collections.Generic.List<TreeNode> result = new System.Collections.Generic.List<TreeNode>();
            foreach (TreeNode node in treeView.Nodes)
            {
                // For roots A (with children A1 and A2) and B, the list becomes A, A1, A2, B,
                // because each root's whole subtree is appended before the next root.
                result.AddRange(GetAllNodes(node));
            }
            return result;
        }

        /// <summary>
        /// TreeNode とその子に属する全ての TreeNode を列挙する
        /// </summary>
        /// <param name="node"></param>
        /// <remarks>
        /// 再帰呼出し
        /// </remarks>
        public static System.Collections.Generic.List<TreeNode> GetAllNodes(this TreeNode node)
        {
            // The node itself goes first, so a parent always precedes its descendants, and
            // recursion depth equals the subtree's depth.
            System.Collections.Generic.List<TreeNode> result = new System.Collections.Generic.List<TreeNode>() { node };
            foreach (TreeNode childNode in node.Nodes)
            {
                result.AddRange(GetAllNodes(childNode));
            }
            return result;
        }
    }
}
