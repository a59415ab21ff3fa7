/*
 * Extends NullableDateTimePicker with a borderless TextBox laid over its face, which is placed and
 * sized again whenever the control's size changes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;


namespace easyGrid.Control
{
    public class NNullableDateTimePicker : EasyGrid.Controls.NullableDateTimePicker
    {
        private System.ComponentModel.IContainer components;
        private TextBox _lapBox = new TextBox();

        public NNullableDateTimePicker()
        {
            InitializeComponent();

            // _lapBox comes from its field initializer, so OnSizeChanged can already place it if
            // it fires during InitializeComponent, before the box is parented here.
            _lapBox.Parent = this;

        }

        /// <summary>
        /// サイズが変わったときに、子を合わせる
        /// </summary>
        /// <param name="e">イベントの情報</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Baseで処理する
            base.OnSizeChanged(e);

            _lapBox.Left = 1;
            _lapBox.Top = 1;
            // At the designer size of 176×38 the box is 144 wide and 48 high: it leaves the right
            // 32 pixels uncovered and reaches past the bottom edge.
            _lapBox.Width = Width - 32;
            _lapBox.Height = Height + 10;
            _lapBox.BorderStyle = BorderStyle.None;

        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // NNullableDateTimePicker
            // 
            this.Name = "NNullableDateTimePicker";
            this.Size = new System.Drawing.Size(176, 38);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
