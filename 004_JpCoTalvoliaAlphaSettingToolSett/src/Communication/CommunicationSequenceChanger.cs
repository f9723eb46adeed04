/*
 * Maps a business ID to a command sequencer. It builds a type name by appending the ID to a fixed
 * prefix, looks that type up by reflection, and creates it with constructor arguments taken from a
 * per-ID table. IDs with no matching type get a plain DefaultSequencer. IDs with a type but no
 * table entry have that type created through its parameterless constructor.
 */
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.Communication
{
    /// <summary>
    ///     コマンドシーケンサーインスタンス生成クラスです。
    /// </summary>
    internal static class CommunicationSequenceChanger
    {
        /// <summary>
        ///     シーケンサーのクラスフルパス
        /// </summary>
        private static readonly string SEQUENCE_CLASS_FULL_NAME;

        /// <summary>
        ///     パラメータ無しの時に空で返すメソット
        /// </summary>
        private static readonly Func<object[]> MAKE_NON_PARAMETERS = () => null;

        /// <summary>
        ///     パラメータテーブル。
        /// </summary>
        private static readonly IDictionary<string, Func<object[]>> _makeParametersTable =
            new Dictionary<string, Func<object[]>>
            {
                //PGC-808マイコンシーケンサ
                [@"1052"] = () => new object[] {new Sequencers.DefaultSequencer()},
                //マイコンMC-100AMシーケンサ
                [@"1080"] = () => new object[] {new Sequencers.DefaultSequencer()},
                //UP-F6データ入力モジュールシーケンサ
                [@"2042"] = () => new object[] {new Sequencers.DefaultSequencer()}
            };

        /// <summary>
        /// The prefix ends in "Sequencer" with no separator, so GetCommunicationSequencer only has
        /// to concatenate the ID: "1052" yields "...Sequencers.Sequencer1052".
        /// </summary>
        static CommunicationSequenceChanger()
        {
            SEQUENCE_CLASS_FULL_NAME = "Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.Communication.Sequencers.Sequencer";
        }

        /// <summary>
        ///     対象業務毎のコマンドシーケンサインスタンスを取得します。
        /// </summary>
        /// <param name="id">対象業務ID</param>
        /// <returns>対象業務のシーケンサクラスインスタンス。</returns>
        public static ICommunicationSequencer GetCommunicationSequencer(string id)
        {
            try
            {
                //------------------------------
                // イメージ
                //シーケンスのクラスのフルネーム=”Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.Communication.Sequencers.Sequencer1001
                //------------------------------
                var sequenceType = Type.GetType(SEQUENCE_CLASS_FULL_NAME + id);

                // Type.GetType with a name that is not assembly-qualified searches only the
                // calling assembly and the core library, so the sequencer classes must live in
                // this assembly. A null or unknown ID ends here.
                if (sequenceType == null)
                {
                    return new Sequencers.DefaultSequencer();
                }

                // For "1052" the table supplies a DefaultSequencer, which Activator passes to
                // Sequencer1052's constructor as the wrapped sequencer. For "1010" GetParams
                // returns null and the parameterless constructor is used. The as cast yields null
                // if the created type does not implement ICommunicationSequencer.
                return Activator.CreateInstance(sequenceType, GetParams(id)) as ICommunicationSequencer;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 対象業務毎のシーケンサのコンストラクタの引数を取得します。
        /// </summary>
        /// <param name="id">対象業務ID</param>
        /// <returns>対象業務のシーケンサのコンストラクタの引数。無い場合はnull。</returns>
        private static object[] GetParams(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return MAKE_NON_PARAMETERS();
            }

            if (!_makeParametersTable.ContainsKey(id) || !_makeParametersTable.TryGetValue(id, out var value))
            {
                return MAKE_NON_PARAMETERS();
            }

            // Each call of the table's delegate builds a new DefaultSequencer, so wrapped
            // instances are never shared between created sequencers.
            return value();
        }
    }
}
