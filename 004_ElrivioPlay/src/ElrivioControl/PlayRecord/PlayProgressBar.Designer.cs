namespace Elrivio.Play.ElrivioControl.PlayRecord
{
    partial class PlayProgressBar
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PlayProgressBar
            // 
            this.BackColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.Size = new System.Drawing.Size(100, 10);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
