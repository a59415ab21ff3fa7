/*
 * Three-button choice dialog where each button closes it with its own DialogResult, Enter acts as
 * the Yes button and Esc as Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MireRia
{
    /// <summary>
    /// 保存の種類を選ぶダイアログ。Yes = デザインとして保存、No = テンプレートとして保存、Cancel = 保存しない。
    /// </summary>
    public class SaveAs : Form
    {
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnDesign;
        private System.Windows.Forms.Button btnTemplate;
        private System.Windows.Forms.Button btnCancel;

        public SaveAs()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnDesign = new System.Windows.Forms.Button();
            this.btnTemplate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblMessage
            //
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(20, 20);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Text = "保存する形式を選択してください。";
            //
            // btnDesign
            //
            this.btnDesign.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnDesign.Location = new System.Drawing.Point(20, 56);
            this.btnDesign.Name = "btnDesign";
            this.btnDesign.Size = new System.Drawing.Size(110, 26);
            this.btnDesign.Text = "デザイン";
            //
            // btnTemplate
            //
            this.btnTemplate.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnTemplate.Location = new System.Drawing.Point(140, 56);
            this.btnTemplate.Name = "btnTemplate";
            this.btnTemplate.Size = new System.Drawing.Size(110, 26);
            this.btnTemplate.Text = "テンプレート";
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(260, 56);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 26);
            this.btnCancel.Text = "キャンセル";
            //
            // SaveAs
            //
            this.AcceptButton = this.btnDesign;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(370, 100);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnDesign);
            this.Controls.Add(this.btnTemplate);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveAs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "保存";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
