/*
 * Holds the download-related part of the global Gload class: an event telling listeners that a
 * lesson download finished, and a wait mask shown over a form while work runs on a background
 * thread. ShowProcessing builds a borderless, semi-transparent form over the owner's client area
 * and starts the work only once that mask is shown. The worker's finally block closes the mask
 * through BeginInvoke, which ends the modal ShowDialog so the mask can be disposed.
 */
using log4net;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Elrivio.Play
{
    /// <summary>
    /// 离线下载用到的全局方法：等待遮罩、下载完成通知
    /// </summary>
    public static partial class Gload
    {
        private static ILog downloadLogger = LogManager.GetLogger("Elrivio.Play.Gload.Download");

        /// <summary>
        /// 课时下载完成时，通知页面收回的高度
        /// </summary>
        public static event Action<Int32> OnDownloadCompletedEvent;

        /// <summary>
        /// 课时下载完成
        /// </summary>
        public static void OnDownloadCompletedHandle(Int32 height)
        {
            try
            {
                // Handlers run on the caller's thread; with no subscribers nothing happens, and an
                // exception from a handler is logged instead of reaching the caller.
                if (OnDownloadCompletedEvent != null)
                {
                    OnDownloadCompletedEvent(height);
                }
            }
            catch (Exception ex)
            {
                downloadLogger.Error(ex);
            }
        }

        /// <summary>
        /// 在 owner 上显示等待遮罩，work 在后台线程运行，运行完关闭遮罩
        /// </summary>
        /// <param name="msg">提示文字</param>
        /// <param name="work">要做的事</param>
        /// <param name="backColor">遮罩背景色</param>
        /// <param name="state">传给 work 的参数</param>
        /// <param name="owner">被遮住的窗体</param>
        public static void ShowProcessing(string msg, ParameterizedThreadStart work, Color backColor, object state, Form owner)
        {
            try
            {
                Elrivio.BaseFrm.BaseFrm mask = new Elrivio.BaseFrm.BaseFrm();
                mask.FormBorderStyle = FormBorderStyle.None;
                mask.ShowInTaskbar = false;
                mask.BackColor = backColor;
                mask.Opacity = 0.8;
                mask.StartPosition = FormStartPosition.Manual;
                // Over a visible owner the mask covers exactly its client area in screen
                // coordinates; otherwise it is a 300×80 box centred on the screen.
                if (owner != null && owner.Visible)
                {
                    mask.Bounds = owner.RectangleToScreen(owner.ClientRectangle);
                }
                else
                {
                    mask.StartPosition = FormStartPosition.CenterScreen;
                    mask.Size = new Size(300, 80);
                }
                Label lblMsg = new Label();
                lblMsg.Dock = DockStyle.Fill;
                lblMsg.TextAlign = ContentAlignment.MiddleCenter;
                lblMsg.ForeColor = Color.FromArgb(160, 160, 160);
                lblMsg.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
                lblMsg.Text = msg;
                mask.Controls.Add(lblMsg);
                // Work starts only after the mask is shown, so it cannot finish and close the mask
                // before ShowDialog has opened it.
                mask.Shown += (sender, e) =>
                {
                    Thread thread = new Thread(() =>
                    {
                        try
                        {
                            work(state);
                        }
                        catch (Exception ex)
                        {
                            downloadLogger.Error(ex);
                        }
                        finally
                        {
                            // The finally block runs whether work returns or throws; BeginInvoke
                            // moves Close onto the mask's UI thread, since this code runs on the
                            // worker.
                            mask.BeginInvoke(new Action(() => mask.Close()));
                        }
                    });
                    // A background thread does not keep the process alive if the application exits
                    // mid-work.
                    thread.IsBackground = true;
                    thread.Start();
                };
                // ShowDialog blocks until the mask closes; Dispose is needed afterwards because a
                // form shown modally is not disposed by Close.
                Action show = () =>
                {
                    mask.ShowDialog(owner);
                    mask.Dispose();
                };
                // 遮罩在 owner 的消息循环中稍后显示：调用者（如页面的 Load）先返回，work 中的 Invode 才会回到界面线程
                if (owner != null && owner.IsHandleCreated)
                {
                    // Without a created handle on the owner the mask is shown at once, and this
                    // call blocks until the work finishes.
                    owner.BeginInvoke(show);
                }
                else
                {
                    show();
                }
            }
            catch (Exception ex)
            {
                downloadLogger.Error(ex);
            }
        }
    }
}
