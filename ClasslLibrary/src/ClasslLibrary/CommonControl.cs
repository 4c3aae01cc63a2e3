/*
 * Finds every control of type T at any depth below a control, not counting the control itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ClasslLibrary
{
	public static class CommonControl
	{
		//指定したControlの配下にある指定したクラスのコントロールを列挙する
		public static IEnumerable<T> GetControls<T>(Control control)
        {
            var Controls = control.Controls.OfType<T>().ToList();

            // Matches among the direct children come first, then each child's descendants in child
            // order.
            foreach (var item in control.Controls.OfType<Control>().Where(x => x.HasChildren))
                Controls.AddRange(GetControls<T>(item));// 再帰
            return Controls;
        }
    }
}
