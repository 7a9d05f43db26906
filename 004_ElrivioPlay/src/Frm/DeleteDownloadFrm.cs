using log4net;
using System;
using System.Windows.Forms;

namespace Elrivio.Play.Frm
{
    /// <summary>
    /// 删除下载课时的确认框
    /// </summary>
    public partial class DeleteDownloadFrm : Elrivio.BaseFrm.BaseFrm
    {
        private ILog logger = LogManager.GetLogger(typeof(DeleteDownloadFrm));

        public DeleteDownloadFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 确定删除
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
