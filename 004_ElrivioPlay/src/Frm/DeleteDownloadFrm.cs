namespace Elrivio.Play.Frm
{
    /// <summary>
    /// 删除下载课时的确认框（确定、取消）
    /// </summary>
    public class DeleteDownloadFrm : MessageBoxFrom
    {
        public DeleteDownloadFrm()
        {
            this.Text = "删除下载";
            this.Msg = "确定要删除这个课时吗？删除后需要重新下载。";
        }
    }
}
