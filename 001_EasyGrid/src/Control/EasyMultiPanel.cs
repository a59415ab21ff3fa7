/*
 * Lets up to ten controls share one panel area and shows one of them at a time. The pages live in
 * a ten-entry list that the constructor fills. Assigning a control to a PageN property reparents
 * it into the panel and docks it to fill. DispPage picks the shown slot by hiding every stored
 * page and then showing that one. Every slot change ends by reassigning DispPage to itself, so
 * visibility is worked out again after each change, and a thin top strip marks the panel's area in
 * the designer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace easyGrid.Control
{

    public class EasyMultiPanel : Panel
    {
        /// <summary>
        /// Values are cast straight to list indices, so Page0 is slot 0 and Page9 is slot 9; a
        /// value cast from a number outside 0–9 makes DispPage throw ArgumentOutOfRangeException.
        /// </summary>
        public enum PAGE_NO
        {
            Page0,
            Page1,
            Page2,
            Page3,
            Page4,
            Page5,
            Page6,
            Page7,
            Page8,
            Page9
        }

        private Panel TopDesign = new Panel();             // DesignMode時の、領域表示用

        /// <summary>
        /// Starts as Page0. For example, assigning only Page3 leaves it hidden: PageSet hides all
        /// pages and then shows slot 0 again, which is still null.
        /// </summary>
        private PAGE_NO _DispPage;
        /// <summary>
        /// Always holds exactly ten entries, with null marking an empty slot, so the accessors and
        /// loops can index 0–9 directly.
        /// </summary>
        private List<System.Windows.Forms.Control> _Pages = new List<System.Windows.Forms.Control>();

        public System.Windows.Forms.Control Page0
        {
            get { return _Pages[0]; }
            set { this.PageSet(0, value); }
        }

        public System.Windows.Forms.Control Page1
        {
            get { return _Pages[1]; }
            set { this.PageSet(1, value); }
        }

        public System.Windows.Forms.Control Page2
        {
            get { return _Pages[2]; }
            set { this.PageSet(2, value); }
        }

        public System.Windows.Forms.Control Page3
        {
            get { return _Pages[3]; }
            set { this.PageSet(3, value); }
        }

        public System.Windows.Forms.Control Page4
        {
            get { return _Pages[4]; }
            set { this.PageSet(4, value); }
        }

        public System.Windows.Forms.Control Page5
        {
            get { return _Pages[5]; }
            set { this.PageSet(5, value); }
        }

        public System.Windows.Forms.Control Page6
        {
            get { return _Pages[6]; }
            set { this.PageSet(6, value); }
        }

        public System.Windows.Forms.Control Page7
        {
            get { return _Pages[7]; }
            set { this.PageSet(7, value); }
        }

        public System.Windows.Forms.Control Page8
        {
            get { return _Pages[8]; }
            set { this.PageSet(8, value); }
        }

        public System.Windows.Forms.Control Page9
        {
            get { return _Pages[9]; }
            set { this.PageSet(9, value); }
        }

        public EasyMultiPanel()
        {

            for (int i = 0; i < 10; i++)
            {
                _Pages.Add(null);

                _Pages[i] = null;
            }

            // The strip is docked to the top, 5 pixels high and hidden; OnPaint shows it only when
            // DesignMode is true.
            TopDesign.Parent = this;
            TopDesign.BackColor = System.Drawing.Color.Aquamarine;
            TopDesign.Dock = System.Windows.Forms.DockStyle.Top;
            TopDesign.Height = 5;
            TopDesign.Visible = false;

            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            base.OnPaint(e);

            //DesignMode時のみ、領域表示をさせる。
            if (this.DesignMode == true)
            {
                TopDesign.Visible = true;
            }
        }


        private void EasyTabPanel_Load(object sender, EventArgs e)
        {
        }

        public PAGE_NO DispPage
        {
            get
            {
                return _DispPage;
            }
            set
            {
                // Stores the choice before hiding every non-null page; if the chosen slot is
                // empty, all pages stay hidden.
                _DispPage = value;
                VisibleAll(false);
                if (_Pages[(int)value] != null)
                {
                    _Pages[(int)value].Visible = true;
                }
            }
        }

        /// <summary>
        /// Clearing (value null) hands the old page to this panel's parent, undocks it and shows
        /// it, then stores a new blank Control instead of null, so VisibleAll and DispPage treat
        /// the slot as filled afterwards; clearing an empty slot changes nothing. Assigning hides
        /// every page first, then stores the control, parents it here and docks it to fill.
        /// </summary>
        private void PageSet(int no, System.Windows.Forms.Control value)
        {
            if (value == null)
            {
                if (_Pages[no] != null)
                {
                    _Pages[no].Parent = Parent;
                    _Pages[no].Dock = DockStyle.None;
                    _Pages[no].Visible = true;
                    _Pages[no] = new System.Windows.Forms.Control();
                }
            }
            else
            {
                VisibleAll(false);
                _Pages[no] = value;
                _Pages[no].Parent = this;
                _Pages[no].Dock = DockStyle.Fill;
            }
            // Runs the DispPage setter again so that, after either branch, only the chosen page is
            // visible.
            DispPage = DispPage;
        }

        /// <summary>
        /// Returns the index of the first non-null visible page, or 0 when none is visible.
        /// </summary>
        private int GetVisiblePage()
        {
            for (int i = 0; i < 10; i++)
            {
                if (_Pages[i] != null)
                {
                    if (_Pages[i].Visible == true) return i;
                }
            }
            return 0;
        }
        private void VisibleAll(bool onoff)
        {
            for (int i = 0; i < 10; i++)
            {
                if (_Pages[i] != null)
                {
                    _Pages[i].Visible = onoff;
                }
            }
        }

        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            // EasyMultiPanel
            // 
            this.Name = "EasyMultiPanel";
            this.ResumeLayout(false);
        }

        #endregion

    }

}
