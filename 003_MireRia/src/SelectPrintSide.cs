/*
 * Two-choice dialog that opens with rbOmote checked; OK or Enter closes it with OK, Cancel or Esc
 * with Cancel, and the caller then reads rbOmote.Checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MireRia
{
    /// <summary>
    /// 印刷する面(表・裏)を選ぶダイアログ。rbOmoteが外れていれば裏。
    /// </summary>
    public class SelectPrintSide : Form
    {
        public System.Windows.Forms.RadioButton rbOmote;
        private System.Windows.Forms.RadioButton rbUra;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public SelectPrintSide()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.rbOmote = new System.Windows.Forms.RadioButton();
            this.rbUra = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // rbOmote
            //
            this.rbOmote.AutoSize = true;
            this.rbOmote.Checked = true;
            this.rbOmote.Location = new System.Drawing.Point(30, 20);
            this.rbOmote.Name = "rbOmote";
            this.rbOmote.TabStop = true;
            this.rbOmote.Text = "表面";
            //
            // rbUra
            //
            this.rbUra.AutoSize = true;
            this.rbUra.Location = new System.Drawing.Point(130, 20);
            this.rbUra.Name = "rbUra";
            this.rbUra.Text = "裏面";
            //
            // btnOK
            //
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(30, 60);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.Text = "印刷";
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(130, 60);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.Text = "キャンセル";
            //
            // SelectPrintSide
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(240, 100);
            this.Controls.Add(this.rbOmote);
            this.Controls.Add(this.rbUra);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectPrintSide";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "印刷面の選択";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
