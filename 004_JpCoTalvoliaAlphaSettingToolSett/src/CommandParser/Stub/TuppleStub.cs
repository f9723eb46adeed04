/*
 * Generic holders with positional values Item1 to Item4, placed in a namespace other than that of
 * the Parts result classes. TuppleStub1, 2 and 3 have the same single-value shape but are distinct
 * types, and reading Item1 by name gives the same kind of value from any of them.
 */
namespace Jp.Co.Talvolia.Alpha.SettingToolControl.Extend
{
    /// <summary>
    /// 仮実装の処理結果（値1つ）です（Stub 1030、1040）。
    /// </summary>
    internal class TuppleStub1<T>
    {
        /// <summary>
        /// Stores the value as given; null is allowed when T is a reference type.
        /// </summary>
        public TuppleStub1(T item1)
        {
            Item1 = item1;
        }

        /// <summary>値1。</summary>
        public T Item1 { get; }
    }

    /// <summary>
    /// 仮実装の処理結果（値1つ）です（Stub 1030、1040）。
    /// </summary>
    internal class TuppleStub2<T>
    {
        public TuppleStub2(T item1)
        {
            Item1 = item1;
        }

        /// <summary>値1。</summary>
        public T Item1 { get; }
    }

    /// <summary>
    /// 仮実装の処理結果（値1つ）です（Stub 1030、1040）。
    /// </summary>
    internal class TuppleStub3<T>
    {
        public TuppleStub3(T item1)
        {
            Item1 = item1;
        }

        /// <summary>値1。</summary>
        public T Item1 { get; }
    }

    /// <summary>
    /// 仮実装の処理結果（値2つ）です（Stub 1030、1040）。
    /// </summary>
    internal class TuppleStub4<T1, T2>
    {
        /// <summary>
        /// Values are kept by position only, and Item1 and Item2 carry no names that say what they
        /// hold.
        /// </summary>
        public TuppleStub4(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        /// <summary>値1。</summary>
        public T1 Item1 { get; }

        /// <summary>値2。</summary>
        public T2 Item2 { get; }
    }

    /// <summary>
    /// 仮実装の処理結果（値4つ）です（Stub 1051）。
    /// </summary>
    internal class TuppleStub5<T1, T2, T3, T4>
    {
        /// <summary>
        /// Four values are stored in argument order, each set once and never changed.
        /// </summary>
        public TuppleStub5(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
        }

        /// <summary>値1。</summary>
        public T1 Item1 { get; }

        /// <summary>値2。</summary>
        public T2 Item2 { get; }

        /// <summary>値3。</summary>
        public T3 Item3 { get; }

        /// <summary>値4。</summary>
        public T4 Item4 { get; }
    }
}
