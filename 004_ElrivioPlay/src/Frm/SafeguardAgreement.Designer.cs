namespace Elrivio.Play.Frm
{
    partial class SafeguardAgreement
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
            this.txtContent = new System.Windows.Forms.TextBox();
            this.lblTrueName = new System.Windows.Forms.Label();
            this.txtTrueName = new System.Windows.Forms.TextBox();
            this.lblTel = new System.Windows.Forms.Label();
            this.txtTel = new System.Windows.Forms.TextBox();
            this.lblIdCard = new System.Windows.Forms.Label();
            this.txtIdCard = new System.Windows.Forms.TextBox();
            this.lblError = new System.Windows.Forms.Label();
            this.btnAgree = new System.Windows.Forms.Button();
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
            this.lblTitle.Size = new System.Drawing.Size(120, 20);
            this.lblTitle.Text = "视频授课确认书";
            // 
            // txtContent
            // 
            this.txtContent.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.txtContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtContent.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.txtContent.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.txtContent.Location = new System.Drawing.Point(20, 50);
            this.txtContent.Multiline = true;
            this.txtContent.Name = "txtContent";
            this.txtContent.ReadOnly = true;
            this.txtContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtContent.Size = new System.Drawing.Size(480, 190);
            this.txtContent.TabStop = false;
            // 
            // lblTrueName
            // 
            this.lblTrueName.AutoSize = true;
            this.lblTrueName.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblTrueName.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lblTrueName.Location = new System.Drawing.Point(40, 258);
            this.lblTrueName.Name = "lblTrueName";
            this.lblTrueName.Size = new System.Drawing.Size(70, 20);
            this.lblTrueName.Text = "真实姓名";
            // 
            // txtTrueName
            // 
            this.txtTrueName.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.txtTrueName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTrueName.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.txtTrueName.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.txtTrueName.Location = new System.Drawing.Point(130, 255);
            this.txtTrueName.Name = "txtTrueName";
            this.txtTrueName.Size = new System.Drawing.Size(300, 26);
            // 
            // lblTel
            // 
            this.lblTel.AutoSize = true;
            this.lblTel.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblTel.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lblTel.Location = new System.Drawing.Point(40, 298);
            this.lblTel.Name = "lblTel";
            this.lblTel.Size = new System.Drawing.Size(70, 20);
            this.lblTel.Text = "手机号码";
            // 
            // txtTel
            // 
            this.txtTel.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.txtTel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTel.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.txtTel.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.txtTel.Location = new System.Drawing.Point(130, 295);
            this.txtTel.Name = "txtTel";
            this.txtTel.Size = new System.Drawing.Size(300, 26);
            // 
            // lblIdCard
            // 
            this.lblIdCard.AutoSize = true;
            this.lblIdCard.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblIdCard.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lblIdCard.Location = new System.Drawing.Point(40, 338);
            this.lblIdCard.Name = "lblIdCard";
            this.lblIdCard.Size = new System.Drawing.Size(70, 20);
            this.lblIdCard.Text = "身份证号";
            // 
            // txtIdCard
            // 
            this.txtIdCard.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.txtIdCard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtIdCard.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.txtIdCard.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.txtIdCard.Location = new System.Drawing.Point(130, 335);
            this.txtIdCard.Name = "txtIdCard";
            this.txtIdCard.Size = new System.Drawing.Size(300, 26);
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblError.ForeColor = System.Drawing.Color.FromArgb(237, 89, 52);
            this.lblError.Location = new System.Drawing.Point(130, 368);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(300, 20);
            this.lblError.Text = "";
            // 
            // btnAgree
            // 
            this.btnAgree.BackColor = System.Drawing.Color.FromArgb(237, 89, 52);
            this.btnAgree.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAgree.FlatAppearance.BorderSize = 0;
            this.btnAgree.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAgree.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnAgree.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnAgree.Location = new System.Drawing.Point(140, 400);
            this.btnAgree.Name = "btnAgree";
            this.btnAgree.Size = new System.Drawing.Size(110, 34);
            this.btnAgree.Text = "同意并下载";
            this.btnAgree.UseVisualStyleBackColor = false;
            this.btnAgree.Click += new System.EventHandler(this.btnAgree_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.btnCancel.Location = new System.Drawing.Point(270, 400);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.Text = "不同意";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SafeguardAgreement
            // 
            this.AcceptButton = this.btnAgree;
            this.CancelButton = this.btnCancel;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(44, 45, 48);
            this.ClientSize = new System.Drawing.Size(520, 455);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAgree);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.txtIdCard);
            this.Controls.Add(this.lblIdCard);
            this.Controls.Add(this.txtTel);
            this.Controls.Add(this.lblTel);
            this.Controls.Add(this.txtTrueName);
            this.Controls.Add(this.lblTrueName);
            this.Controls.Add(this.txtContent);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SafeguardAgreement";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "视频授课确认书";
            this.Load += new System.EventHandler(this.SafeguardAgreement_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtContent;
        private System.Windows.Forms.Label lblTrueName;
        private System.Windows.Forms.TextBox txtTrueName;
        private System.Windows.Forms.Label lblTel;
        private System.Windows.Forms.TextBox txtTel;
        private System.Windows.Forms.Label lblIdCard;
        private System.Windows.Forms.TextBox txtIdCard;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Button btnAgree;
        private System.Windows.Forms.Button btnCancel;
    }
}
