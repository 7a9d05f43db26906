namespace Elrivio.Play.Frm
{
    partial class VideoDownload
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblClassName = new System.Windows.Forms.Label();
            this.tvLesson = new System.Windows.Forms.TreeView();
            this.lblClear = new System.Windows.Forms.Label();
            this.rbStandard = new System.Windows.Forms.RadioButton();
            this.rbHigh = new System.Windows.Forms.RadioButton();
            this.rbSuper = new System.Windows.Forms.RadioButton();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lblTitle.Location = new System.Drawing.Point(20, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(70, 20);
            this.lblTitle.Text = "下载课程";
            // 
            // lblClassName
            // 
            this.lblClassName.AutoSize = true;
            this.lblClassName.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblClassName.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.lblClassName.Location = new System.Drawing.Point(100, 15);
            this.lblClassName.Name = "lblClassName";
            this.lblClassName.Size = new System.Drawing.Size(300, 20);
            this.lblClassName.Text = "班级名称";
            // 
            // tvLesson
            // 
            this.tvLesson.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.tvLesson.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvLesson.CheckBoxes = true;
            this.tvLesson.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.tvLesson.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.tvLesson.Location = new System.Drawing.Point(20, 50);
            this.tvLesson.Name = "tvLesson";
            this.tvLesson.Size = new System.Drawing.Size(480, 300);
            this.tvLesson.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvLesson_AfterCheck);
            // 
            // lblClear
            // 
            this.lblClear.AutoSize = true;
            this.lblClear.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblClear.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lblClear.Location = new System.Drawing.Point(20, 367);
            this.lblClear.Name = "lblClear";
            this.lblClear.Size = new System.Drawing.Size(60, 20);
            this.lblClear.Text = "清晰度";
            // 
            // rbStandard
            // 
            this.rbStandard.AutoSize = true;
            this.rbStandard.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.rbStandard.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.rbStandard.Location = new System.Drawing.Point(90, 365);
            this.rbStandard.Name = "rbStandard";
            this.rbStandard.Size = new System.Drawing.Size(60, 24);
            this.rbStandard.Text = "标清";
            this.rbStandard.UseVisualStyleBackColor = true;
            // 
            // rbHigh
            // 
            this.rbHigh.AutoSize = true;
            this.rbHigh.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.rbHigh.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.rbHigh.Location = new System.Drawing.Point(170, 365);
            this.rbHigh.Name = "rbHigh";
            this.rbHigh.Size = new System.Drawing.Size(60, 24);
            this.rbHigh.Text = "高清";
            this.rbHigh.UseVisualStyleBackColor = true;
            // 
            // rbSuper
            // 
            this.rbSuper.AutoSize = true;
            this.rbSuper.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.rbSuper.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.rbSuper.Location = new System.Drawing.Point(250, 365);
            this.rbSuper.Name = "rbSuper";
            this.rbSuper.Size = new System.Drawing.Size(60, 24);
            this.rbSuper.Text = "超清";
            this.rbSuper.UseVisualStyleBackColor = true;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblMsg.ForeColor = System.Drawing.Color.FromArgb(237, 89, 52);
            this.lblMsg.Location = new System.Drawing.Point(20, 400);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(300, 20);
            this.lblMsg.Text = "";
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(237, 89, 52);
            this.btnOk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnOk.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnOk.Location = new System.Drawing.Point(140, 430);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(110, 34);
            this.btnOk.Text = "确定下载";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.btnCancel.Location = new System.Drawing.Point(270, 430);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // VideoDownload
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(44, 45, 48);
            this.ClientSize = new System.Drawing.Size(520, 485);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.rbSuper);
            this.Controls.Add(this.rbHigh);
            this.Controls.Add(this.rbStandard);
            this.Controls.Add(this.lblClear);
            this.Controls.Add(this.tvLesson);
            this.Controls.Add(this.lblClassName);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VideoDownload";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "下载课程";
            this.Load += new System.EventHandler(this.VideoDownload_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblClassName;
        private System.Windows.Forms.TreeView tvLesson;
        private System.Windows.Forms.Label lblClear;
        private System.Windows.Forms.RadioButton rbStandard;
        private System.Windows.Forms.RadioButton rbHigh;
        private System.Windows.Forms.RadioButton rbSuper;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
