using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ClasslLibrary
{
	/// <summary>
	/// 目的
	/// 複数のMessageBoxを出さない
	/// ロジックとUIの分離
	/// 処理を止めずにキャンセル時は無言で処理をスルーする
	/// フォームがnullの場合にメソッド名が取得できない
	/// </summary>
	public static class ShowErrors
	{
		/// <summary>
		/// フォーム未指定時に使用する
		/// 指定時 <see cref="ShowError(Control, Exception, string, string, int)"/> 参照
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="MemberName"></param>
		/// <param name="filePath"></param>
		/// <param name="lineNumber"></param>
		public static void ShowErrorBox(Control sender, Exception e, [CallerMemberName] string MemberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = -1)
		{
			// A null exception shows nothing and returns quietly.
			if(e is null) { return; }
			ShowError(sender, e, MemberName, filePath, lineNumber);
		}

		/// <summary>
		/// <see cref="ShowError(Control, Exception, string, string, int)"/> 参照
		/// </summary>
		/// <param name="e"></param>
		/// <param name="MemberName"></param>
		/// <param name="filePath"></param>
		/// <param name="lineNumber"></param>
		public static void ShowErrorBox(Exception e, [CallerMemberName] string MemberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = -1)
		{
			if(e is null) { return; }
			// With no control, the message box is always shown on the calling thread.
			ShowError(null, e, MemberName, filePath, lineNumber);
		}


		#region ShowError...
		/// <summary>
		/// 1つにまとめると 解析しずらくなるためデバック出力と分割
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="MemberName"></param>
		/// <param name="filePath"></param>
		/// <param name="lineNumber"></param>
		private static void ShowError(Control sender, Exception e, [CallerMemberName] string MemberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = -1)
		{
			switch(e)
			{
				// The inner exceptions of an AggregateException share one message box, and
				// cancellations are skipped without a message.
				case AggregateException AggregateEx:
					var ErrorList = new List<string> { MemberName ?? "", filePath ?? "", $"{lineNumber}" };

					foreach(var item in AggregateEx.InnerExceptions)
					{
						if(item is not OperationCanceledException)
						{
							ErrorList.Add("【" + item.Message + "】");
							ErrorList.Add(string.Empty);
							ErrorList.Add(item.Source);
							ErrorList.Add(item.StackTrace);
						}
					}
					// Only cancellations: nothing is shown.
					if(ErrorList.Count == 3) break;

					// Message boxes for a control are marshalled to its UI thread when
					// called from a worker thread; Invoke blocks until the box is closed.
					if(sender?.InvokeRequired == true)
					{
						sender?.Invoke(new Action(() =>
						{
							MessageBox.Show(string.Join("\r\n", ErrorList), MemberName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}));
					}
					else
					{
						MessageBox.Show(string.Join("\r\n", ErrorList), MemberName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					Console.WriteLine(string.Join("\r\n", ErrorList));
					break;

				// A cancellation passes silently.
				case OperationCanceledException:
					break;

				default:
					// Any other exception is shown with its full ToString text.
					if(sender?.InvokeRequired == true)
					{
						sender?.Invoke(new Action(() =>
						{
							MessageBox.Show(e.ToString(), MemberName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}));
					}
					else
					{
						MessageBox.Show(e.ToString(), MemberName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					break;
			}
		}

		#endregion
	}
}
