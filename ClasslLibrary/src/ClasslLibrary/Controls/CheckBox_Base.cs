/*
 * Lets a CheckBox's EnabledChanged, Enter and CheckedChanged events be suppressed while a delegate
 * runs. A dictionary keeps a count per overriding method name. Each override asks, through
 * CallerMemberName, whether its own count is zero and skips the base call if it is not. Each
 * Disable_ wrapper gets its event key by stripping "Disable_" from its own name, then calls
 * Disable_Event, which raises the count before the delegate and lowers it in finally.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ClasslLibrary.Controls
{
	public class CheckBox_Base : CheckBox
	{
		#region Event無効化

		/// <summary>メソッド名と紐づくもの</summary>
		private readonly Dictionary<string, int> Dic = new();

		/// <summary>
		/// The method is absent from Dic until first suppressed, and absent counts as enabled.
		/// </summary>
		private bool GetCanEventHandle([CallerMemberName] string Name = "") => !Dic.TryGetValue(Name, out var Count) || Count == 0;

		/// <summary>呼び出し元のメソッド名から Disable_ を除いた名称を取得する</summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		private string EventName([CallerMemberName] string Name = "") => CommonMethod.EventName(Name);

		private void SetCanEventHandle(bool value, [CallerMemberName] string Name = "")
		{
			// Each disable adds 1 and each enable subtracts 1. The count returns to zero only when
			// every suppression for that name has ended.
			Dic[Name] = (Dic.TryGetValue(Name, out var Count) ? Count : 0) + (value ? -1 : 1);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			// Enabled itself still changes. Only the handlers attached to EnabledChanged are not
			// called.
			if(!GetCanEventHandle()) return;
			base.OnEnabledChanged(e);
		}

		protected override void OnEnter(EventArgs e)
		{
			// Focus still arrives. Only the Enter handlers are skipped.
			if(!GetCanEventHandle()) return;
			base.OnEnter(e);
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			// Checked still takes its new value while handlers attached to CheckedChanged stay
			// silent, so setting Checked in code does not trigger them.
			if(!GetCanEventHandle()) return;
			base.OnCheckedChanged(e);
		}


		public void Disable_Event(string Name, Action Action)
		{
			// Counting the switch-off lets nested or overlapping calls for the same event work, and
			// finally takes it back even if the action throws.
			SetCanEventHandle(false, Name);
			try { Action(); }
			catch(Exception) { throw; }
			finally { SetCanEventHandle(true, Name); }
		}

		public T Disable_Event<T>(string Name, Func<T> Func)
		{
			SetCanEventHandle(false, Name);
			try { return Func(); }
			catch(Exception) { throw; }
			finally { SetCanEventHandle(true, Name); }
		}

		/// <summary>
		/// The count stays raised until the awaited task completes, so checks made by other code
		/// during that time are suppressed as well.
		/// </summary>
		public async Task Disable_Event(string Name, Func<Task> Func)
		{
			SetCanEventHandle(false, Name);
			try { await Func(); }
			catch(Exception) { throw; }
			finally { SetCanEventHandle(true, Name); }
		}

		public async Task<T> Disable_Event<T>(string Name, Func<Task<T>> Func)
		{
			SetCanEventHandle(false, Name);
			try { return await Func(); }
			catch(Exception) { throw; }
			finally { SetCanEventHandle(true, Name); }
		}

		#region イベント無効化

		/// <summary>
		/// Each wrapper calls EventName itself so that its own name, minus "Disable_", becomes the
		/// key. Renaming a wrapper or an override without renaming the other breaks the match.
		/// </summary>
		public void Disable_OnEnabledChanged(Action Action) => Disable_Event(EventName(), Action);
		public T Disable_OnEnabledChanged<T>(Func<T> Func) => Disable_Event(EventName(), Func);
		public async Task Disable_OnEnabledChanged(Func<Task> Func) => await Disable_Event(EventName(), Func);
		public async Task<T> Disable_OnEnabledChanged<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);
		public void Disable_OnEnter(Action Action) => Disable_Event(EventName(), Action);
		public T Disable_OnEnter<T>(Func<T> Func) => Disable_Event(EventName(), Func);
		public async Task Disable_OnEnter(Func<Task> Func) => await Disable_Event(EventName(), Func);
		public async Task<T> Disable_OnEnter<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);
		public void Disable_OnCheckedChanged(Action Action) => Disable_Event(EventName(), Action);
		public T Disable_OnCheckedChanged<T>(Func<T> Func) => Disable_Event(EventName(), Func);
		public async Task Disable_OnCheckedChanged(Func<Task> Func) => await Disable_Event(EventName(), Func);
		public async Task<T> Disable_OnCheckedChanged<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);

		#endregion
		#region Constructor
		/// <summary>
		/// The counters start empty, so every event is enabled.
		/// </summary>
		public CheckBox_Base() : base() { }
		#endregion
		#endregion
	}
}
