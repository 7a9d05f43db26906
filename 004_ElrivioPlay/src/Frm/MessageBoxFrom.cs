using System;
using System.Windows.Forms;

namespace Elrivio.Play.Frm
{
    /// <summary>
    /// 提示框（确定、取消）
    /// </summary>
    public partial class MessageBoxFrom : Elrivio.BaseFrm.BaseFrm
    {
        public MessageBoxFrom()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 父窗体（提示框在其中间显示）
        /// </summary>
        public Form FatherFrom { get; set; }

        /// <summary>
        /// 提示内容
        /// </summary>
        public string Msg
        {
            get { return lblMsg.Text; }
            set { lblMsg.Text = value; }
        }

        private void MessageBoxFrom_Load(object sender, EventArgs e)
        {
            if (FatherFrom != null && FatherFrom.Visible)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Location = new System.Drawing.Point(FatherFrom.Left + (FatherFrom.Width - this.Width) / 2, FatherFrom.Top + (FatherFrom.Height - this.Height) / 2);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
