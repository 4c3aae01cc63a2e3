/*
 * Checks two library behaviours: overlapping Disable_OnTextChanged calls on TextBox_Base are
 * expected to keep TextChanged silent until the last pending call ends, and both ToWarekinenString
 * extensions are expected to return null for the default DateTime and for an early date.
 */
using System;
using System.Threading.Tasks;
using ClasslLibrary.Controls;
using Xunit;

namespace PrjDoc.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void 部品_重なった通知の停止は最後の停止が終わるまで続く()
        {
            using var box = new TextBox_Base();
            var raised = 0;
            box.TextChanged += (s, e) => raised++;
            var first = new TaskCompletionSource<bool>();
            var second = new TaskCompletionSource<bool>();
            // Both calls start before either task completes, so their suppression windows overlap.
            var firstRun = box.Disable_OnTextChanged((Func<Task>)(() => first.Task));
            var secondRun = box.Disable_OnTextChanged((Func<Task>)(() => second.Task));

            first.SetResult(true);   // the first started ends first
            firstRun.Wait();
            box.Text = "a";
            Assert.Equal(0, raised);
            second.SetResult(true);
            secondRun.Wait();
            box.Text = "b";
            Assert.Equal(1, raised);
        }

        [Fact]
        public void 部品_和暦の範囲外の日付は和暦年を返さない()
        {
            Assert.Null(PrjDoc.Ctr.ExtensionMethods.ToWarekinenString(default(DateTime)));
            Assert.Null(PrjDoc.ExtensionMethods.ToWarekinenString(new DateTime(1868, 2, 1), true));
        }
    }
}
