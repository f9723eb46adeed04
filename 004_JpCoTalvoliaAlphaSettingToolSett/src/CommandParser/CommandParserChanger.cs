/*
 * Builds a command parser by reflection: the id is appended to a fixed type-name prefix, the type
 * is resolved, created through its parameterless constructor and returned as a BaseCommandParser.
 * The static constructor sets the prefix before any call.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser
{           
    static class CommandParserChanger
    {
        //クラスのフル名称
        private static readonly string PARSER_CLASS_FULL_NAME;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        static CommandParserChanger() 
        {
            PARSER_CLASS_FULL_NAME = "Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts.CommandParser";
        }

        /// <summary>
        /// コマンドパーサー取出し
        /// </summary>
        /// <param name="id">コマンドパーサー名称</param>
        /// <returns></returns>
        public static ICommandParser GetCommandParser(string id)
        {
            try
            {
                // For example, id "2010" resolves to the type named by the prefix plus "2010"; if
                // the type is found but is not a BaseCommandParser, `as` yields null.
                return Activator.CreateInstance(Type.GetType(PARSER_CLASS_FULL_NAME + id)) as  BaseCommandParser;                                
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
