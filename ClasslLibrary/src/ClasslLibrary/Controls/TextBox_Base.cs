/*
 * Lets callers hold back a text box's TextChanged, EnabledChanged and Enter notifications while a
 * delegate runs. Each of the three overrides checks a per-name count in Dic under its own member
 * name. While that count is nonzero, the override skips the base call that raises the public
 * event. Disable_Event raises the count for a given name, runs the delegate, and lowers it in
 * finally. The Disable_On wrappers do the same with a name that CommonMethod.EventName produces
 * from the wrapper's own name.
 */
namespace ClasslLibrary.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    public class TextBox_Base : TextBox
    {
        //================================================================================
        // プロパティー
        //================================================================================
        readonly Dictionary<string, int> Dic = new Dictionary<string, int>();

        /// <summary>
        /// A missing entry or a count of 0 lets the event through; any other count holds it back.
        /// </summary>
        bool GetCanEventHandle([CallerMemberName] string Name = "") => !Dic.TryGetValue(Name, out var Count) || Count == 0;
        void SetCanEventHandle(bool value, [CallerMemberName] string Name = "")
        {
            // Counts the switch-offs: false adds one, true takes one back.
            Dic[Name] = (Dic.TryGetValue(Name, out var Count) ? Count : 0) + (value ? -1 : 1);
        }

        /// <summary>
        /// The result is the Dic key the wrappers use, so it has to equal an override's member
        /// name, such as OnTextChanged, to have any effect.
        /// </summary>
        string EventName([CallerMemberName] string Name = "") => CommonMethod.EventName(Name);

        //================================================================================
        // コンストラクター＆デストラクター
        //================================================================================

        //================================================================================
        // オーバーライド メソッド
        //================================================================================
        protected override void OnTextChanged(EventArgs e)
        {
            // Skipping the base call means TextChanged handlers don't run; the text itself has
            // already changed.
            if (!GetCanEventHandle()) return;
            base.OnTextChanged(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (!GetCanEventHandle()) return;
            base.OnEnabledChanged(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            // Focus still arrives; only the base handling, which raises the Enter event, is
            // skipped.
            if (!GetCanEventHandle()) return;
            base.OnEnter(e);
        }

        //================================================================================
        // 自作 メソッド
        //================================================================================
        #region Disable_EventHandler
        public void Disable_Event(string Name, Action Action)
        {
            // Counted, so nested or overlapping calls for the same name keep it off until the last
            // of them returns.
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
        /// Public, so a caller may pass any name, but only OnTextChanged, OnEnabledChanged and
        /// OnEnter are checked by this class. This form returns Func's result after the count is
        /// lowered.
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
        /// The count stays raised until the awaited task finishes. Events of this name fired on
        /// this box by any code in the meantime are held back too.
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
        /// EventName() receives Disable_OnTextChanged as its caller name here, not OnTextChanged.
        /// </summary>
        public void Disable_OnTextChanged(Action Action) => Disable_Event(EventName(), Action);
        public T Disable_OnTextChanged<T>(Func<T> Func) => Disable_Event(EventName(), Func);
        public async Task Disable_OnTextChanged(Func<Task> Func) => await Disable_Event(EventName(), Func);
        public async Task<T> Disable_OnTextChanged<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);

        public void Disable_OnEnabledChanged(Action Action) => Disable_Event(EventName(), Action);
        public T Disable_OnEnabledChanged<T>(Func<T> Func) => Disable_Event(EventName(), Func);
        public async Task Disable_OnEnabledChanged(Func<Task> Func) => await Disable_Event(EventName(), Func);
        public async Task<T> Disable_OnEnabledChanged<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);

        public void Disable_OnEnter(Action Action) => Disable_Event(EventName(), Action);
        public T Disable_OnEnter<T>(Func<T> Func) => Disable_Event(EventName(), Func);
        public async Task Disable_OnEnter(Func<Task> Func) => await Disable_Event(EventName(), Func);
        public async Task<T> Disable_OnEnter<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);
        #endregion
    }
}
