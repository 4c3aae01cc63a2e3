/*
 * Times a delegate by starting a Stopwatch, running the delegate and then writing the elapsed time
 * to the console, labelled with the calling member's name. EventName strips a leading "Disable_"
 * from the caller's name. The controls' Disable_ wrappers use it to find the name of the event
 * they suppress.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace ClasslLibrary
{

	public static partial class CommonMethod
	{
		#region Measure_Time

		static Stopwatch StartStopwatch()
		{
			var Stopwatch = new Stopwatch();
			Stopwatch.Start();
			return Stopwatch;
		}

		static void StopStopwatch(Stopwatch Stopwatch, [CallerMemberName] string CallerMemberName = null)
		{
			Stopwatch.Stop();
			// Hours, minutes, seconds and milliseconds are printed as separate components of
			// Elapsed.
			Console.WriteLine($"{CallerMemberName}: {Stopwatch.Elapsed.Hours} 時間 {Stopwatch.Elapsed.Minutes} 分 {Stopwatch.Elapsed.Seconds} 秒 {Stopwatch.Elapsed.Milliseconds} ミリ秒");
		}


		/// <summary>
		/// 処理時間測定前に<see cref="StartStopwatch"/> と<see cref="StopStopwatch"/>を自動で呼び出す
		/// </summary>
		/// <param name="action"></param>
		/// <param name="CallerMemberName"></param>
		public static void Measure_Time(Action action, [CallerMemberName] string CallerMemberName = null)
		{
			// CallerMemberName fills in the method that called Measure_Time, so the output names
			// that method.
			Stopwatch Stopwatch = CommonMethod.StartStopwatch();
			// The finally block prints the time even when the action throws, and the exception is
			// rethrown unchanged.
			try { action(); }
			catch { throw; }
			finally { CommonMethod.StopStopwatch(Stopwatch, CallerMemberName); }
		}

		/// <summary>
		/// 処理時間測定前に<see cref="StartStopwatch"/> と<see cref="StopStopwatch"/>を自動で呼び出す
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="func"></param>
		/// <param name="CallerMemberName"></param>
		/// <returns></returns>
		public static T Measure_Time<T>(Func<T> func, [CallerMemberName] string CallerMemberName = null)
		{
			var Stopwatch = CommonMethod.StartStopwatch();
			try { return func(); }
			catch { throw; }
			finally { CommonMethod.StopStopwatch(Stopwatch, CallerMemberName); }
		}

		/// <summary>
		/// 処理時間測定前に<see cref="StartStopwatch"/> と<see cref="StopStopwatch"/>を自動で呼び出す
		/// </summary>
		/// <param name="func"></param>
		/// <param name="CallerMemberName"></param>
		/// <returns></returns>
		public static async Task Measure_Time(Func<Task> func, [CallerMemberName] string CallerMemberName = null)
		{
			var Stopwatch = StartStopwatch();
			// Stopping after the await means the time covers the whole asynchronous work, not just
			// the part before the first await.
			try { await func(); }
			catch { throw; }
			finally { StopStopwatch(Stopwatch, CallerMemberName); }
		}

		/// <summary>
		/// 処理時間測定前に<see cref="StartStopwatch"/> と<see cref="StopStopwatch"/>を自動で呼び出す
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="func"></param>
		/// <param name="CallerMemberName"></param>
		/// <returns></returns>
		public static async Task<T> Measure_Time<T>(Func<Task<T>> func, [CallerMemberName] string CallerMemberName = null)
		{
			var Stopwatch = StartStopwatch();
			try { return await func(); }
			catch { throw; }
			finally { StopStopwatch(Stopwatch, CallerMemberName); }
		}

		#endregion


		/// <summary>呼び出し元のメソッド名を取得する</summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public static string EventName([CallerMemberName] string Name = "")
		{
			// From Disable_OnEnter this gives "OnEnter". A name without the prefix is returned as
			// it is.
			return Name.StartsWith("Disable_") ? Name.Remove(0, "Disable_".Length) : Name;
		}
	}
}
