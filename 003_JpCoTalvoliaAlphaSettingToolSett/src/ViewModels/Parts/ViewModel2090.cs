/*
 * Keeps four string lists for a wiring table and passes them to the controller to read or write a
 * settings CSV. Both actions wrap the lists in an anonymous object keyed by ACTION_KEY_ID. A
 * successful read replaces the lists with those returned. A failed read or write stores the
 * returned validation message in ValidationError.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts
{
	/// <summary>
	/// 配線情報テーブル
	/// </summary>
	internal class ViewModel2090 : BaseViewModel
	{
		/// <summary>端末種別リスト</summary>
		public List<string> TerminalTypes { get; set; }

		/// <summary>内線番号リスト</summary>
		public List<string> ExtensionNumbers { get; set; }

		/// <summary>端末名称リスト</summary>
		public List<string> TerminalNames { get; set; }

		/// <summary>IPアドレスリスト</summary>
		public List<string> IPAddresses { get; set; }

		/// <summary>
		/// インスタンス生成
		/// </summary>
		/// <param name="controller">入力値チェックとAPIコール処理を行うクラス</param>
		internal ViewModel2090(Controller controller) : base("2090", controller)
		{
			// The lists start empty rather than null, so a write before any read still sends four
			// empty lists.
			ExtensionNumbers = new List<string>();
			TerminalNames = new List<string>();
			TerminalTypes = new List<string>();
			IPAddresses = new List<string>();
		}

		/// <summary>
		/// 設定CSV読出しイベント
		/// </summary>
		/// <returns>処理実行結果</returns>
		protected override async Task<bool> ReadAction()
		{
			var args = new ActionArgs(ACTION_KEY_ID)
			{
				Contents = new { ExtensionNumbers, TerminalNames, TerminalTypes, IPAddresses }
			};

			// The continuation reads task.Result, so a faulted Read surfaces here as an
			// AggregateException instead of a false result.
			return await _controller.Read(args).ContinueWith((task) =>
			{
				var actionResult = task.Result.Result;
				if (!actionResult)
				{
					// 失敗の場合は、戻り値の「Contents」に validation結果判定クラスがセットするメッセージを格納しています
					if (task.Result.Contents != null)
					{
						ValidationError = task.Result.GetValue<string>(nameof(ValidationError));
					}
				}
				else
				{
					if (task.Result.Contents != null)
					{
						try
						{
							// The "as" cast yields null when a returned value is missing or not a
							// List<string>, so a property can become null after a successful read.
							ExtensionNumbers = task.Result.GetValue(nameof(ExtensionNumbers)) as List<string>;
							TerminalNames = task.Result.GetValue(nameof(TerminalNames)) as List<string>;
							TerminalTypes = task.Result.GetValue(nameof(TerminalTypes)) as List<string>;
							IPAddresses = task.Result.GetValue(nameof(IPAddresses)) as List<string>;
						}
						catch
						{
							throw;
						}
					}
				}
				return actionResult;
			});
		}

		/// <summary>
		/// 設定CSV書込みイベント
		/// </summary>
		/// <returns>処理実行結果</returns>
		protected override async Task<bool> WriteAction()
		{
			var args = new ActionArgs(ACTION_KEY_ID)
			{
				Contents = new { ExtensionNumbers, TerminalNames, TerminalTypes, IPAddresses }
			};

			return await _controller.Write(args).ContinueWith((task) =>
			{
				var actionResult = task.Result.Result;
				if (!actionResult)
				{
					// 失敗の場合は、戻り値の「Contents」に validation結果判定クラスがセットするメッセージを格納しています
					if (task.Result.Contents != null)
					{
						// Only the message is taken on failure; the lists keep the values that
						// were sent.
						ValidationError = task.Result.GetValue<string>(nameof(ValidationError));
					}

				}
				return actionResult;
			});
		}
	}
}
