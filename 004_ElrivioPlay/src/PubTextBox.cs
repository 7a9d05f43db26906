/*
 * A borderless text box that shows a grey placeholder label while empty and offsets its text area
 * with the Win32 edit formatting rectangle. Multiline is switched on so EM_SETRECT can reposition
 * text, while Enter is swallowed and pasted line breaks are stripped unless AllowReturn is set.
 * Setting WaterText, resizing and size changes centre the label vertically and copy its position
 * into _textpadding. SetTextDispLayout then pushes that offset to the native control, so typed
 * text starts where the placeholder sits. Text changes, focus loss, mouse down and mouse leave
 * decide whether the label shows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Elrivio.Play
{
    public class PubTextBox : TextBox
    {
        #region Private Members
        /// <summary>
        /// Win32 edit-control messages that write and read the formatting rectangle; only
        /// SetTextDispLayout sends them.
        /// </summary>
        private const int EM_SETRECT = 179;
        private const int EM_GETRECT = 178;
        private readonly Label lblwaterText = new Label();
        /// <summary>
        /// Text-area offset: left and top are copied from the placeholder label's position, while
        /// right and bottom stay zero.
        /// </summary>
        private Padding _textpadding = new Padding(1);
        #endregion

        #region Implements
        public PubTextBox()
        {
            // Multiline must stay true and WordWrap false, since SetTextDispLayout applies the
            // rectangle only in that mode.
            Multiline = true;
            AllowReturn = false;
            this.BorderStyle = BorderStyle.None;
            this.WordWrap = false;

            lblwaterText.AutoSize = true;
            lblwaterText.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            lblwaterText.ForeColor = System.Drawing.Color.FromArgb(136, 136, 136);
            lblwaterText.Name = "lblwaterText";
            // Added as a child control, so the label draws over the edit area at the coordinates
            // computed in WaterText and the resize handlers.
            this.Controls.Add(lblwaterText);
        }
        #endregion



        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam,
            string lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam,
           ref Rectangle lParam);
        #region Public Properties

        /// <summary>
        /// WaterFont and WaterForeColor are copied to the label only when WaterText is assigned, so
        /// set them first.
        /// </summary>
        [Category("扩展属性"), Description("显示的提示信息字体")]
        public Font WaterFont { get; set; }

        [Category("扩展属性"), Description("显示的提示信息字体颜色")]
        public Color WaterForeColor { get; set; }
        /// <summary>
        /// 设置灰字内容
        /// </summary>
        [Category("扩展属性"), Description("显示的提示信息")]
        public string WaterText
        {
            get
            {
                return lblwaterText.Text;
            }
            set
            {
                lblwaterText.Text = value;
                lblwaterText.Font = WaterFont;
                lblwaterText.ForeColor = WaterForeColor;
                SizeF size;
                // Centring uses the box's own Font, not WaterFont. Example: Height 30 and a
                // measured height of 19 give Top = 15 - (int)9.5 = 6.
                using (Graphics g = this.CreateGraphics()) size = g.MeasureString(value, this.Font);
                lblwaterText.Top = this.Height / 2 - (int)(size.Height / 2);
                lblwaterText.Left = 2;
                // The same offset becomes the text padding, so typed text lines up with the
                // placeholder.
                _textpadding = new Padding(lblwaterText.Left, lblwaterText.Top, 0, 0);
                SetTextDispLayout();

            }


        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // If the value differs from the current text, base.Text raises OnTextChanged,
                // which recomputes visibility with tabs ignored and so decides the final state.
                lblwaterText.Visible = value == string.Empty;
                base.Text = value;
            }
        }

        #endregion

        #region Overrides


        protected override void OnSizeChanged(EventArgs e)
        {
            // Only size changes widen the label to the full control width; OnResize repeats just
            // the centring.
            lblwaterText.Width = this.Width;
            SizeF size;
            using (Graphics g = this.CreateGraphics()) size = g.MeasureString(WaterText, this.Font);
            lblwaterText.Top = this.Height / 2 - (int)(size.Height / 2);
            lblwaterText.Left = 2;
            _textpadding = new Padding(lblwaterText.Left, lblwaterText.Top, 0, 0);
            base.OnSizeChanged(e);
            SetTextDispLayout();
        }
        protected override void OnResize(EventArgs e)
        {
            SizeF size;
            using (Graphics g = this.CreateGraphics()) size = g.MeasureString(WaterText, this.Font);
            lblwaterText.Top = this.Height / 2 - (int)(size.Height / 2);
            lblwaterText.Left = 2;
            _textpadding = new Padding(lblwaterText.Left, lblwaterText.Top, 0, 0);
            base.OnResize(e);
            SetTextDispLayout();

        }

        protected override void OnTextAlignChanged(EventArgs e)
        {
            base.OnTextAlignChanged(e);
            SetTextDispLayout();
        }

        public void SetFocus()
        {
            // The label stays hidden until a text change, focus loss or mouse leave re-evaluates
            // it.
            lblwaterText.Visible = false;
            this.Focus();
        }

        [Category("设定"), Description("允许回车")]
        public bool AllowReturn { get; set; }

        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            // Marking the key handled drops both CR and LF; with AllowReturn true the multiline
            // box accepts new lines.
            if (!AllowReturn && (e.KeyChar == '\r' || e.KeyChar == '\n'))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        #region 禁止粘贴
        private const int WM_PASTE = 0x0302;
        /// <summary>
        /// With AllowReturn off, a text paste swaps the clipboard for a copy without CR and LF,
        /// lets the default paste read that copy, then puts the original back. Example: "ab\r\ncd"
        /// pastes as "abcd", and the clipboard holds "ab\r\ncd" again afterwards.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            string clipboardText = "";
            bool restoreClipboard = false;

            if (!AllowReturn && m.Msg == WM_PASTE && Clipboard.ContainsText())
            {
                try
                {
                    clipboardText = Clipboard.GetText();
                    // The flag is set once the original is read, so it is put back even when a
                    // later call of the swap fails.
                    if (clipboardText.Length > 0) restoreClipboard = true;
                    Clipboard.Clear();
                    string singleLineText = clipboardText.Replace(Char.ConvertFromUtf32(13), "").Replace(Char.ConvertFromUtf32(10), "");
                    Clipboard.SetText(singleLineText);//过滤换行回车后放置新
                }
                catch (Exception)
                {
                    // Clipboard failures are ignored, so the paste still runs with whatever the
                    // clipboard then holds.
                    ;
                }
            }
            // The native paste happens here and reads the filtered clipboard text.
            base.WndProc(ref m);
            try
            {
                if (restoreClipboard)
                {
                    restoreClipboard = false;
                    Clipboard.SetText(clipboardText);
                    clipboardText = "";
                }
            }
            catch (Exception)
            {
                ;
            }
        }
        #endregion
        #endregion
        #region Public Methods

        /// <summary>
        /// 设定文本布局
        /// </summary>
        public void SetTextDispLayout()
        {
            if (this.Multiline && !this.WordWrap)
            {
                Rectangle rect;
                rect = new Rectangle();
                // The current rectangle is read first, then all four fields are overwritten from
                // TextPadding and the control size.
                SendMessage(Handle, EM_GETRECT, IntPtr.Zero, ref rect);

                rect.Y = TextPadding.Top;
                rect.X = TextPadding.Left;
                rect.Height = this.Height;
                // Example: Width 200 with padding left 2 and right 0 gives X 2 and Width 198.
                rect.Width = this.Width - TextPadding.Right - TextPadding.Left;
                SendMessage(Handle, EM_SETRECT, IntPtr.Zero, ref rect);
            }
        }
        #endregion
        protected override void OnTextChanged(EventArgs e)
        {
            // Tabs are ignored, so a box holding only tabs still shows the placeholder.
            lblwaterText.Visible = base.Text.Replace("\t", "") == string.Empty;
            base.OnTextChanged(e);
            SetTextDispLayout();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Assigning through the Text override strips tabs before the label is hidden for
            // typing.
            Text = base.Text.Replace("\t", "");//去制表符
            lblwaterText.Visible = false;
            base.OnMouseDown(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            lblwaterText.Visible = base.Text.Replace("\t", "") == string.Empty;
            base.OnLostFocus(e);
            SetTextDispLayout();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            // Unlike the other handlers, this compares base.Text without removing tabs.
            lblwaterText.Visible = base.Text == string.Empty;
            base.OnMouseLeave(e);
        }
        /// <summary>
        /// Control Padding 静止属性
        /// </summary>

        [Category("設定"),
        DisplayName("TextPadding"),
        Description(" 當允許多行和禁止回車時，Paddin有效")]
        public Padding TextPadding
        {
            // Returns the offset last computed by WaterText or the resize handlers.
            get { return _textpadding; }
            set
            {
                _textpadding = new Padding(lblwaterText.Left, lblwaterText.Top, 0, 0);
                SetTextDispLayout();

            }

        }

    }
}
