/*
 * Lets a BindingSource's PositionChanged be suppressed while a delegate runs. Dic counts active
 * suppressions per name. OnPositionChanged looks up its own method name and skips the base call
 * while that count is nonzero. Disable_OnPositionChanged turns its own name into
 * "OnPositionChanged" and passes it to Disable_Event, which raises the count before the delegate
 * and lowers it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ClasslLibrary.Controls
{

	public class BindingSource_Base : BindingSource
	{
		#region Event無効化

		/// <summary>メソッド名と紐づくもの</summary>
		private readonly Dictionary<string, int> Dic = new();

		/// <summary>
		/// A missing key or a count of zero means the event is allowed.
		/// </summary>
		private bool GetCanEventHandle([CallerMemberName] string Name = "") => !Dic.TryGetValue(Name, out var Count) || Count == 0;

		private void SetCanEventHandle(bool value, [CallerMemberName] string Name = "")
		{
			// False adds 1 and true subtracts 1. Two overlapping suppressions give 2, and the
			// count falls to 1 when the first ends, so the event is still off.
			Dic[Name] = (Dic.TryGetValue(Name, out var Count) ? Count : 0) + (value ? -1 : 1);
		}

		/// <summary>呼び出し元のメソッド名から Disable_ を除いた名称を取得する</summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		private string EventName([CallerMemberName] string Name = "") => CommonMethod.EventName(Name);

		//EventHandler付きは一時的に無効
		protected override void OnPositionChanged(EventArgs e)
		{
			// CallerMemberName supplies "OnPositionChanged", the key the wrappers store. Position
			// changes still happen, and the event is dropped, not deferred.
			if(!GetCanEventHandle()) return;
			base.OnPositionChanged(e);
		}

		#endregion


		#region Constructor

		public BindingSource_Base() : base() { }
		public BindingSource_Base(System.ComponentModel.IContainer container) : base(container) { }
		public BindingSource_Base(object dataSource, string dataMember) : base(dataSource, dataMember) { }
		#endregion





		public void Disable_Event(string Name, Action Action)
		{
			// The switch-off is counted and taken back, so nested or overlapping suppressions of
			// the same event leave it off until the last of them ends.
			SetCanEventHandle(false, Name);
			try { Action(); }
			catch(Exception) { throw; }
			finally { SetCanEventHandle(true, Name); }
		}

		/// <summary>
		/// Name must match an overriding method's name exactly. A name that no override checks
		/// suppresses nothing.
		/// </summary>
		public T Disable_Event<T>(string Name, Func<T> Func)
		{
			SetCanEventHandle(false, Name);
			try { return Func(); }
			catch(Exception) { throw; }
			finally { SetCanEventHandle(true, Name); }
		}

		public async Task Disable_Event(string Name, Func<Task> Func)
		{
			SetCanEventHandle(false, Name);
			// The count stays raised across the await, so any position change before the task
			// finishes is also silenced, whatever its source.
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
		/// EventName runs inside this method, so it receives "Disable_OnPositionChanged" and
		/// returns the event key.
		/// </summary>
		public void Disable_OnPositionChanged(Action Action) => Disable_Event(EventName(), Action);
		public T Disable_OnPositionChanged<T>(Func<T> Func) => Disable_Event(EventName(), Func);

		public async Task Disable_OnPositionChanged(Func<Task> Func) => await Disable_Event(EventName(), Func);
		public async Task<T> Disable_OnPositionChanged<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);
		#endregion

	}
}
