/*
 * Lets callers run code on a DataTable while chosen change notifications are held back. Each of
 * the six row and column overrides asks GetCanEventHandle under its own member name. While Dic
 * holds a nonzero count for that name, the override skips the base call and with it the matching
 * public event. The public Disable_ wrappers raise the count for one name, or for all six in
 * MethodNames, run the delegate, and lower the count again in a finally block. Counts are kept per
 * table instance, so switch-offs from nested or overlapping wrappers add up. A notification
 * returns only when every one of them has ended.
 */
namespace ClasslLibrary.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Threading.Tasks;

    public class DataTable_Base : DataTable
    {
        //================================================================================
        // プロパティー
        //================================================================================
        private readonly Dictionary<string, int> Dic = new Dictionary<string, int>();

        /// <summary>
        /// Only a missing entry or a count of exactly zero lets the notification through. The key
        /// defaults to the caller's member name, so inside OnRowChanged it is "OnRowChanged"
        /// without being typed out.
        /// </summary>
        bool GetCanEventHandle([CallerMemberName] string Name = "") => !Dic.TryGetValue(Name, out var Count) || Count == 0;
        /// <summary>
        /// Counts the switch-offs of the named notification: false adds one, true takes one back.
        /// With no explicit name the key is the caller's member name.
        /// </summary>
        void SetCanEventHandle(bool value, [CallerMemberName] string Name = "")
        {
            // A missing entry counts as zero. For example, two switch-offs and one take-back leave
            // 1, so the notification stays off until a second take-back brings the count to 0.
            Dic[Name] = (Dic.TryGetValue(Name, out var Count) ? Count : 0) + (value ? -1 : 1);
        }

        /// <summary>
        /// Hands the caller's member name, such as Disable_OnRowChanged, to CommonMethod.EventName.
        /// The string it returns becomes the Dic key, so it has to equal an override's member name
        /// (for example OnRowChanged) for the wrapper to hold anything back.
        /// </summary>
        string EventName([CallerMemberName] string Name = "") => CommonMethod.EventName(Name);

        //================================================================================
        // コンストラクター＆デストラクター
        //================================================================================
        public DataTable_Base() : base() { }

        public DataTable_Base(string tableName) : base(tableName) { }

        public DataTable_Base(string tableName, string tableNamespace) : base(tableName, tableNamespace) { }

        /// <summary>
        /// Deserialization constructor, passing the serialized table state on to DataTable.
        /// </summary>
        protected DataTable_Base(SerializationInfo info, StreamingContext context) : base(info, context) { }

        //================================================================================
        // オーバーライド メソッド
        //================================================================================
        #region OnColumn
        protected override void OnColumnChanging(DataColumnChangeEventArgs e)
        {
            // Returning before base.OnColumnChanging means the ColumnChanging event is not raised
            // for this change, so its handlers don't run.
            if (!GetCanEventHandle()) return;
            base.OnColumnChanging(e);
        }

        protected override void OnColumnChanged(DataColumnChangeEventArgs e)
        {
            if (!GetCanEventHandle()) return;
            base.OnColumnChanged(e);
        }
        #endregion
        #region OnRow
        /// <summary>
        /// Same guard for row notifications: while the count is nonzero, RowChanging handlers are
        /// not called.
        /// </summary>
        protected override void OnRowChanging(DataRowChangeEventArgs e)
        {
            if (!GetCanEventHandle()) return;
            base.OnRowChanging(e);
        }
        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            if (!GetCanEventHandle()) return;
            base.OnRowChanged(e);
        }

        protected override void OnRowDeleting(DataRowChangeEventArgs e)
        {
            if (!GetCanEventHandle()) return;
            base.OnRowDeleting(e);
        }
        /// <summary>
        /// Deleting and deleted notifications are keyed apart from the changing and changed ones,
        /// so switching off OnRowChanged leaves OnRowDeleted running.
        /// </summary>
        protected override void OnRowDeleted(DataRowChangeEventArgs e)
        {
            if (!GetCanEventHandle()) return;
            base.OnRowDeleted(e);
        }
        #endregion

        /// <summary>
        /// Switches off one notification for the length of the delegate, and takes the switch-off
        /// back in finally. That way nested or overlapping calls for the same name leave it off until
        /// the last of them ends.
        /// </summary>
        void Disable_Event(string Name, Action Action)
        {
            SetCanEventHandle(false, Name);
            try
            {
                Action();
            }
            catch (Exception)
            {
                // The rethrow keeps the delegate's exception. The finally block still takes the
                // switch-off back.
                throw;
            }
            finally
            {
                SetCanEventHandle(true, Name);
            }
        }
        /// <summary>
        /// Same pairing for a delegate with a result. The finally block runs once Func has
        /// returned, so the notification is back on by the time the caller gets the value.
        /// </summary>
        T Disable_Event<T>(string Name, Func<T> Func)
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
        /// Async form. The switch-off lasts until the awaited task completes, not just until Func
        /// hands back a task. Any notification of this name raised on this table in that span is
        /// held back, including one raised by other code during the await.
        /// </summary>
        async Task Disable_Event(string Name, Func<Task> Func)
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
        /// <summary>
        /// With a result as well. If the task faults, the exception comes out of the await and the
        /// finally block still lowers the count.
        /// </summary>
        async Task<T> Disable_Event<T>(string Name, Func<Task<T>> Func)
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

        //================================================================================
        // 自作 メソッド
        //================================================================================
        #region Disable_EventHandler
        public void Disable_EventHandler(Action Action)
        {
            // Each of the six is switched off once more and taken back once, so one that a caller
            // had already switched off individually stays off after this.
            foreach (var m in MethodNames) SetCanEventHandle(false, m);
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
                // Takes every switch-off back whether the delegate returned normally or threw.
                foreach (var m in MethodNames) SetCanEventHandle(true, m);
            }
        }
        /// <summary>
        /// Generic form of the all-six switch-off. It returns the delegate's result after every
        /// count has been lowered again.
        /// </summary>
        public T Disable_EventHandler<T>(Func<T> Func)
        {
            foreach (var m in MethodNames) SetCanEventHandle(false, m);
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
                foreach (var m in MethodNames) SetCanEventHandle(true, m);
            }
        }
        /// <summary>
        /// The async forms keep all six notifications off across the whole await. Changes that any
        /// code makes to this table while the task is pending raise no row or column events either.
        /// </summary>
        public async Task Disable_EventHandler(Func<Task> Func)
        {
            foreach (var m in MethodNames) SetCanEventHandle(false, m);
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
                foreach (var m in MethodNames) SetCanEventHandle(true, m);
            }
        }
        public async Task<T> Disable_EventHandler<T>(Func<Task<T>> Func)
        {
            foreach (var m in MethodNames) SetCanEventHandle(false, m);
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
                foreach (var m in MethodNames) SetCanEventHandle(true, m);
            }
        }
        #endregion

        #region Disable_OnColumn
        /// <summary>
        /// EventName() sees this wrapper's own name, Disable_OnColumnChanging, as its caller, not
        /// the name of the override it targets.
        /// </summary>
        public void Disable_OnColumnChanging(Action Action) => Disable_Event(EventName(), Action);
        public T Disable_OnColumnChanging<T>(Func<T> Func) => Disable_Event(EventName(), Func);
        public async Task Disable_OnColumnChanging(Func<Task> Func) => await Disable_Event(EventName(), Func);
        public async Task<T> Disable_OnColumnChanging<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);

        public void Disable_OnColumnChanged(Action Action) => Disable_Event(EventName(), Action);
        public T Disable_OnColumnChanged<T>(Func<T> Func) => Disable_Event(EventName(), Func);
        public async Task Disable_OnColumnChanged(Func<Task> Func) => await Disable_Event(EventName(), Func);
        public async Task<T> Disable_OnColumnChanged<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);
        #endregion
        #region Disable_OnRow
        /// <summary>
        /// Each row wrapper switches off only its own notification. Disable_EventHandler holds back
        /// every row and column notification at once.
        /// </summary>
        public void Disable_OnRowChanging(Action Action) => Disable_Event(EventName(), Action);
        public T Disable_OnRowChanging<T>(Func<T> Func) => Disable_Event(EventName(), Func);
        public async Task Disable_OnRowChanging(Func<Task> Func) => await Disable_Event(EventName(), Func);
        public async Task<T> Disable_OnRowChanging<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);

        public void Disable_OnRowChanged(Action Action) => Disable_Event(EventName(), Action);
        public T Disable_OnRowChanged<T>(Func<T> Func) => Disable_Event(EventName(), Func);
        public async Task Disable_OnRowChanged(Func<Task> Func) => await Disable_Event(EventName(), Func);
        public async Task<T> Disable_OnRowChanged<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);

        public void Disable_OnRowDeleting(Action Action) => Disable_Event(EventName(), Action);
        public T Disable_OnRowDeleting<T>(Func<T> Func) => Disable_Event(EventName(), Func);
        public async Task Disable_OnRowDeleting(Func<Task> Func) => await Disable_Event(EventName(), Func);
        public async Task<T> Disable_OnRowDeleting<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);

        public void Disable_OnRowDeleted(Action Action) => Disable_Event(EventName(), Action);
        public T Disable_OnRowDeleted<T>(Func<T> Func) => Disable_Event(EventName(), Func);
        public async Task Disable_OnRowDeleted(Func<Task> Func) => await Disable_Event(EventName(), Func);
        public async Task<T> Disable_OnRowDeleted<T>(Func<Task<T>> Func) => await Disable_Event(EventName(), Func);
        #endregion

        /// <summary>
        /// nameof keeps these strings equal to the keys the overrides produce through
        /// CallerMemberName. The list is static and shared, but the counts live in each instance's
        /// Dic.
        /// </summary>
        static IEnumerable<string> MethodNames { get; } = new List<string>()
        {
            nameof(OnRowChanging),
            nameof(OnRowChanged),
            nameof(OnRowDeleting),
            nameof(OnRowDeleted),
            nameof(OnColumnChanging),
            nameof(OnColumnChanged),
        };
    }
}
