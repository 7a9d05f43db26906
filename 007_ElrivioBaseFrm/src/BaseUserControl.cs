/*
 * Runs an action on the control's UI thread, using a blocking Invoke from other threads and a
 * direct call otherwise.
 */
using System;
using System.Windows.Forms;

namespace Elrivio.Base
{
    /// <summary>
    /// 用户控件基类，子线程通过Invode回到控件的界面线程
    /// </summary>
    public class BaseUserControl : UserControl
    {
        /// <summary>
        /// 在控件的界面线程上执行
        /// </summary>
        /// <param name="action"></param>
        public void Invode(Action action)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
