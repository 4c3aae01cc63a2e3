/*
 * Adds a VisibleChanging event raised just before a user control's visibility changes. It also
 * lets callers hold back that event and the EnabledChanged, Enter, Leave and VisibleChanged
 * notifications while a delegate runs. SetVisibleCore raises VisibleChanging through
 * OnVisibleChanging before passing the value to the base. Each guarded method checks a count in
 * Dic under its own member name and returns early while that count is nonzero. Disable_Event
 * raises the count for a name around the delegate and lowers it in finally; the Disable_On
 * wrappers supply the override names by nameof, so their keys match what the guards look up.
 */
namespace ClasslLibrary.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    /// <summary>
    /// イベント管理をしやすくするため作成
    /// </summary>
    public class UserControl_Base : UserControl
    {
        //================================================================================
        // オーバーライド イベント
        //================================================================================
        /// <summary>
        /// 可視プロパティイベント引数
        /// </summary>
        public class VisibleChangingEventArgs : EventArgs
        {
            /// <summary>
            /// 可視プロパティ変更予定値
            /// </summary>
            public bool VisibleValue { get; set; }
            /// <summary>
            /// コンストラクター
            /// </summary>
            /// <param name="VisibleValue">可視プロパティ変更予定値</param>
            public VisibleChangingEventArgs(bool VisibleValue) { this.VisibleValue = VisibleValue; }
            // Trueインスタンス
            public static VisibleChangingEventArgs _True = new VisibleChangingEventArgs(true);
            // Falseインスタンス
            public static VisibleChangingEventArgs _False = new VisibleChangingEventArgs(false);
        }
        /// <summary>
        /// ユーザ コントロールの表示状態が変更される直前に発生するイベントです。 
        /// ※各デリゲートの先に、このコントロールのスーパークラスのイベントの処理を代理させることはできません。
        /// </summary>
        public event EventHandler<VisibleChangingEventArgs> VisibleChanging;

        //================================================================================
        // プロパティー
        //================================================================================
        readonly Dictionary<string, int> Dic = new Dictionary<string, int>();

        /// <summary>
        /// Only a missing entry or a count of exactly 0 lets the notification through.
        /// </summary>
        bool GetCanEventHandle([CallerMemberName] string Name = "") => !Dic.TryGetValue(Name, out var Count) || Count == 0;
        void SetCanEventHandle(bool value, [CallerMemberName] string Name = "")
        {
            // A missing key starts at 0. False adds one switch-off and true takes one back.
            Dic[Name] = (Dic.TryGetValue(Name, out var Count) ? Count : 0) + (value ? -1 : 1);
        }

        //================================================================================
        // コンストラクター＆デストラクター
        //================================================================================

        //================================================================================
        // オーバーライド メソッド
        //================================================================================
        #region オーバーライド
        protected override void OnEnabledChanged(EventArgs e)
        {
            if (!GetCanEventHandle()) return;
            base.OnEnabledChanged(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            if (!GetCanEventHandle()) return;
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            // Enter and Leave are keyed separately, so holding back one leaves the other firing.
            if (!GetCanEventHandle()) return;
            base.OnLeave(e);
        }

        protected override void SetVisibleCore(bool value)
        {
            // VisibleChanging fires first, while Visible still has its old value; the pending
            // value is only in the args. The shared _True or _False instance is reused on every
            // call, and the base always receives the original value, whatever a handler sets in
            // VisibleValue.
            this.OnVisibleChanging(value ? VisibleChangingEventArgs._True : VisibleChangingEventArgs._False);
            base.SetVisibleCore(value);
        }
        /// <summary>
        /// When held back, VisibleChanging handlers are not called, but SetVisibleCore still
        /// changes the visibility afterwards.
        /// </summary>
        protected virtual void OnVisibleChanging(VisibleChangingEventArgs e)
        {
            if (!GetCanEventHandle()) return;
            this.VisibleChanging?.Invoke(this, e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Holding this back skips all base VisibleChanged handling, not only the public event.
            if (!GetCanEventHandle()) return;
            base.OnVisibleChanged(e);
        }
        #endregion

        //================================================================================
        // 自作 メソッド
        //================================================================================
        #region Disable_EventHandler
        public void Disable_Event(string Name, Action Action)
        {
            // Counted, so nested or overlapping calls for the same name keep it off until the last
            // of them finishes.
            SetCanEventHandle(false, Name);
            try
            {
                Action();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                SetCanEventHandle(true, Name);
            }
        }
        /// <summary>
        /// Public, so any name may be passed, but only the five guarded member names have an
        /// effect. This form returns Func's result once the count is lowered.
        /// </summary>
        public T Disable_Event<T>(string Name, Func<T> Func)
        {
            SetCanEventHandle(false, Name);
            try
            {
                return Func();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                SetCanEventHandle(true, Name);
            }
        }
        /// <summary>
        /// The count stays raised across the whole await. Notifications of this name raised on this
        /// control by any code before the task ends are held back too.
        /// </summary>
        public async Task Disable_Event(string Name, Func<Task> Func)
        {
            SetCanEventHandle(false, Name);
            try
            {
                await Func();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                SetCanEventHandle(true, Name);
            }
        }
        public async Task<T> Disable_Event<T>(string Name, Func<Task<T>> Func)
        {
            SetCanEventHandle(false, Name);
            try
            {
                return await Func();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                SetCanEventHandle(true, Name);
            }
        }
        #endregion
        #region Disable_OnEvent
        /// <summary>
        /// nameof gives exactly the key that the override's CallerMemberName produces, with no
        /// mapping step in between.
        /// </summary>
        public void Disable_OnEnabledChanged(Action Action) => Disable_Event(nameof(OnEnabledChanged), Action);
        public T Disable_OnEnabledChanged<T>(Func<T> Func) => Disable_Event(nameof(OnEnabledChanged), Func);
        public async Task Disable_OnEnabledChanged(Func<Task> Func) => await Disable_Event(nameof(OnEnabledChanged), Func);
        public async Task<T> Disable_OnEnabledChanged<T>(Func<Task<T>> Func) => await Disable_Event(nameof(OnEnabledChanged), Func);

        public void Disable_OnEnter(Action Action) => Disable_Event(nameof(OnEnter), Action);
        public T Disable_OnEnter<T>(Func<T> Func) => Disable_Event(nameof(OnEnter), Func);
        public async Task Disable_OnEnter(Func<Task> Func) => await Disable_Event(nameof(OnEnter), Func);
        public async Task<T> Disable_OnEnter<T>(Func<Task<T>> Func) => await Disable_Event(nameof(OnEnter), Func);

        public void Disable_OnLeave(Action Action) => Disable_Event(nameof(OnLeave), Action);
        public T Disable_OnLeave<T>(Func<T> Func) => Disable_Event(nameof(OnLeave), Func);
        public async Task Disable_OnLeave(Func<Task> Func) => await Disable_Event(nameof(OnLeave), Func);
        public async Task<T> Disable_OnLeave<T>(Func<Task<T>> Func) => await Disable_Event(nameof(OnLeave), Func);

        /// <summary>
        /// Holds back only VisibleChanging. The visibility still changes, and VisibleChanged still
        /// fires unless it is held back as well.
        /// </summary>
        public void Disable_OnVisibleChanging(Action Action) => Disable_Event(nameof(OnVisibleChanging), Action);
        public T Disable_OnVisibleChanging<T>(Func<T> Func) => Disable_Event(nameof(OnVisibleChanging), Func);
        public async Task Disable_OnVisibleChanging(Func<Task> Func) => await Disable_Event(nameof(OnVisibleChanging), Func);
        public async Task<T> Disable_OnVisibleChanging<T>(Func<Task<T>> Func) => await Disable_Event(nameof(OnVisibleChanging), Func);

        public void Disable_OnVisibleChanged(Action Action) => Disable_Event(nameof(OnVisibleChanged), Action);
        public T Disable_OnVisibleChanged<T>(Func<T> Func) => Disable_Event(nameof(OnVisibleChanged), Func);
        public async Task Disable_OnVisibleChanged(Func<Task> Func) => await Disable_Event(nameof(OnVisibleChanged), Func);
        public async Task<T> Disable_OnVisibleChanged<T>(Func<Task<T>> Func) => await Disable_Event(nameof(OnVisibleChanged), Func);
        #endregion
    }
}
