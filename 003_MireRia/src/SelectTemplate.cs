/*
 * Lists the .prt files of the Template folder beside the executable, by name without extension,
 * and on OK rebuilds the selected file's full path into SelectFile. A missing folder leaves the
 * list empty, so OK cannot close the dialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MireRia
{
    /// <summary>
    /// テンプレート(exeと同じフォルダのTemplate\*.prt)を選ぶダイアログ。
    /// SelectFileは選んだファイルのフルパス、キャンセル時はnull。
    /// </summary>
    public class SelectTemplate : Form
    {
        public string SelectFile = null;

        private System.Windows.Forms.ListBox lstTemplate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public SelectTemplate()
        {
            InitializeComponent();

            //テンプレート一覧を設定する
            string dir = Path.Combine(Application.StartupPath, "Template");
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir, "*.prt"))
                {
                    lstTemplate.Items.Add(Path.GetFileNameWithoutExtension(f));
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no selection OK does nothing: btnOK has no DialogResult of its own, so the
            // dialog stays open and SelectFile stays null.
            if (lstTemplate.SelectedIndex < 0) return;
            // Example: selecting A4 gives StartupPath\Template\A4.prt.
            SelectFile = Path.Combine(Path.Combine(Application.StartupPath, "Template"), lstTemplate.SelectedItem.ToString() + ".prt");
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lstTemplate = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lstTemplate
            //
            this.lstTemplate.Location = new System.Drawing.Point(12, 12);
            this.lstTemplate.Name = "lstTemplate";
            this.lstTemplate.Size = new System.Drawing.Size(276, 200);
            //
            // btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(112, 222);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(208, 222);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.Text = "キャンセル";
            //
            // SelectTemplate
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 260);
            this.Controls.Add(this.lstTemplate);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "テンプレートの選択";
            this.ResumeLayout(false);
        }
    }
}
