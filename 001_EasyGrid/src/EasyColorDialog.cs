/*
 * A modal color picker. The list shows every KnownColor except Transparent, each drawn with a
 * swatch and its name, and SelectColor turns the selected entry back into a named Color. OK, Enter
 * or a double-click close the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EasyGrid
{
  /// <summary>
  /// 色選択ダイアログ。名前付きの色（システムカラーを含む）から選び、SelectColor で返す。
  /// 名前付きの色なので、設定文字列には色名で書き出される。
  /// </summary>
  public class EasyColorDialog : Form
  {
    private ListBox lstColor;
    private Button btnOK;
    private Button btnCancel;

    /// <summary>
    /// 選んだ色（OK で閉じた時に有効）
    /// </summary>
    public Color SelectColor
    {
      get
      {
        // With no selection the result is Color.Empty.
        return this.lstColor.SelectedItem == null ? Color.Empty : Color.FromKnownColor((KnownColor) this.lstColor.SelectedItem);
      }
    }

    public EasyColorDialog()
    {
      this.InitializeComponent();
      foreach (KnownColor kc in Enum.GetValues(typeof (KnownColor)))
      {
        if (kc != KnownColor.Transparent)
          this.lstColor.Items.Add(kc);
      }
      // The first entry is selected, so SelectColor has a color even if the user picks nothing.
      this.lstColor.SelectedIndex = 0;
    }

    /// <summary>
    /// 色見本と色名を描く
    /// </summary>
    private void lstColor_DrawItem(object sender, DrawItemEventArgs e)
    {
      // An index of -1 comes with an empty list, and nothing is drawn then.
      if (e.Index < 0)
        return;
      e.DrawBackground();
      KnownColor kc = (KnownColor) this.lstColor.Items[e.Index];
      Rectangle rect = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 30, e.Bounds.Height - 4);
      using (SolidBrush brush = new SolidBrush(Color.FromKnownColor(kc)))
        e.Graphics.FillRectangle(brush, rect);
      e.Graphics.DrawRectangle(Pens.Black, rect);
      TextRenderer.DrawText(e.Graphics, kc.ToString(), e.Font, new Point(rect.Right + 4, e.Bounds.Top + 2), e.ForeColor);
      e.DrawFocusRectangle();
    }

    private void lstColor_DoubleClick(object sender, EventArgs e)
    {
      // Setting DialogResult closes the dialog when it was opened with ShowDialog.
      this.DialogResult = DialogResult.OK;
    }

    private void InitializeComponent()
    {
      this.lstColor = new ListBox();
      this.btnOK = new Button();
      this.btnCancel = new Button();
      this.SuspendLayout();
      this.lstColor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.lstColor.DrawMode = DrawMode.OwnerDrawFixed;
      this.lstColor.ItemHeight = 18;
      this.lstColor.Location = new Point(12, 12);
      this.lstColor.Name = "lstColor";
      this.lstColor.Size = new Size(236, 328);
      this.lstColor.TabIndex = 0;
      this.lstColor.DrawItem += new DrawItemEventHandler(this.lstColor_DrawItem);
      this.lstColor.DoubleClick += new EventHandler(this.lstColor_DoubleClick);
      this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnOK.DialogResult = DialogResult.OK;
      this.btnOK.Location = new Point(92, 350);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new Size(75, 23);
      this.btnOK.TabIndex = 1;
      this.btnOK.Text = "確定";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Location = new Point(173, 350);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(75, 23);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "キャンセル";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.AcceptButton = this.btnOK;
      this.CancelButton = this.btnCancel;
      this.AutoScaleDimensions = new SizeF(6f, 12f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(260, 385);
      this.Controls.Add(this.lstColor);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "EasyColorDialog";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "色の選択";
      this.ResumeLayout(false);
    }
  }
}
