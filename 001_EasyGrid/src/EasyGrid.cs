/*
 * A WinForms grid control that turns width strings into cell rectangles (ITEM_POINT arrays) for
 * the item and header areas, draws cells, child controls and headers into off-screen buffers
 * through GDI handles, and copies the result to the screen. Layout state is kept in the shared
 * _gData object, and almost every method reads or changes it. After the width string changes,
 * gridColumnsWidthSet must run before painting, because it rebuilds the point arrays, the buffers
 * and the child controls. Hiding, showing and resizing a column edit the same arrays in place,
 * shifting the columns to its right. A hidden off-screen TextBox takes the keyboard input. Paints
 * that cannot be done at once are deferred to Application.Idle.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using EasyGrid.WindowsAPI;
using EasyGrid.Model;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EasyGrid
{
  public partial class EasyGrid : UserControl
	{
    #region 変数定義

    Hashtable _errorCode = new Hashtable();
		/// <summary>
		/// Backing value of the Enabled property below, which hides the base property.
		/// </summary>
		bool _enabled = true;

    /// <summary>
    /// Shared layout and state: line strings, cell point arrays, active cell, line height, fixed
    /// rows and columns, and the child controls keyed by position.
    /// </summary>
    gridData _gData = new gridData();

		int mouseOverX = -1;
		int mouseOverY = -1;
		bool fc = true;				// フォーカス移動可能
		IntPtr hBrushV = IntPtr.Zero;	// ブラシ
		IntPtr hBrushH = IntPtr.Zero;	// ブラシ

		System.Windows.Forms.Timer loadedTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// Its Tick is wired to tmrIcon_Tick in the constructor.
		/// </summary>
		System.Windows.Forms.Timer tmrIcon = new System.Windows.Forms.Timer();
		int printCount = 1;

		/// <summary>
		/// Deactivated whenever the grid loses focus (EasyGrid_ThisLeave).
		/// </summary>
		private System.Windows.Forms.ToolTip ttip = new System.Windows.Forms.ToolTip();
		/// <summary>
		/// Created hidden and parented to the grid in the constructor.
		/// </summary>
		private System.Windows.Forms.Button btnVirtual = new System.Windows.Forms.Button();

    ImageList _imgList = new ImageList();

    bool IsBackColor = true;

    #region 仮想モードで使用する変数

    int FixedVirVScrPos = -1;
    DataSet BaseDS = new DataSet();

    int _Page = 1;
    int _PageMaxLine = 100;
    bool _VirtualControl = true;

    int OldActiveCellY = -1;
    int MouseLeftDownX = -1;
    int MouseLeftDownY = -1;
    int SelectShiftNo = -1;

    List<string> _ListDataSet = new List<string>();
    string _ListColumns = "";

    #endregion

    #endregion

    bool _EnterButtonSkip = true;

		// 回転用係数
		public int DrawTransRate = 70;							// 縦書き時の色の濃さ


    public string _EnterMoveDownTargetColumns = "";                  //下段カラム指定に
    public FOCUS_DIRECTION _EnterSMoveDirection = FOCUS_DIRECTION.Left;                   //下段カラム指定の方向
    public string _EnterSMoveUpTargetColumns = "";                   //上段カラム指定に
    public string _EnterSkipColumns = "";

    public Dictionary<int, bool> _dicEnterSkipColumns = new Dictionary<int, bool>();

    /// <summary>
    /// アイコンアニメの管理するやつ
    /// </summary>
    Hashtable IconHistory = new Hashtable();
    private List<string> NoIconList = new List<string>();
    private List<string> NoGraphList = new List<string>();
		#region プロパティ

    /// <summary>
    /// 画像把握辞書
    /// </summary>
    private Dictionary<string, Bitmap> FileGraph = new Dictionary<string, Bitmap>();

    #endregion

    /// <summary>
    /// Wires mouse, scroll, wheel and key events, creates the hidden TextBox and subscribes to
    /// Application.Idle. Any failure is rethrown as a plain Exception whose message is prefixed by
    /// getFuncName(); the original exception is not attached as InnerException.
    /// </summary>
    public EasyGrid()
    {

		try
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

			this.MouseDown += new MouseEventHandler(EasyGrid_MouseDown);
			this.MouseUp += new MouseEventHandler(EasyGrid_MouseUp);
			this.MouseDoubleClick += new MouseEventHandler(EasyGrid_MouseDoubleClick);
			this.MouseMove += new MouseEventHandler(EasyGrid_MouseMove);
			this.MouseLeave += new EventHandler(EasyGrid_MouseLeave);
			this.Leave += new EventHandler(EasyGrid_ThisLeave);

			this.vscrBar.ValueChanged += new System.EventHandler(this.vscrBar_ValueChanged);
			this.hscrBar.ValueChanged += new System.EventHandler(this.hscrBar_ValueChanged);
			this.MouseWheel += new MouseEventHandler(EasyGrid_MouseWheel);
			this.PreviewKeyDown += new PreviewKeyDownEventHandler(tx_PreviewKeyDown);
			this.Disposed += new EventHandler(EasyGrid_Disposed);

			btnVirtual.Visible = false;
			btnVirtual.Parent = this;

			_gData.ft = this.Font;
			
			// Y = -1 means that no row is active yet.
			_gData.activeCell.Y = -1;

			// Both bars start with Maximum 0 until ScrollBarRefresh works out the real ranges.
			vscrBar.Maximum = 0;
			vscrBar.Value = 0;
			hscrBar.Maximum = 0;
			hscrBar.Value = 0;

			// Top = -50 keeps the TextBox out of view while it can still hold focus. Multiline and
			// AcceptsTab let Enter and Tab reach its key handlers, which drive the grid.
			tx = new TextBox();
			tx.ImeMode = ImeMode.Disable;
			tx.Parent = this;
			tx.Top = -50;
			tx.AcceptsTab = true;
			tx.Multiline = true;
			// The name is built from a 12-hour clock time down to tenths of a second ("hhmmssf").
			tx.Name = "txtEgrd" + DateTime.Now.ToString("hhmmssf");

			// tx_PreviewKeyDown is attached both here and to the grid itself, so Tab handling
			// works whichever of the two has focus.
			tx.PreviewKeyDown += new PreviewKeyDownEventHandler(tx_PreviewKeyDown);
			tx.KeyPress += new KeyPressEventHandler(tx_KeyPress);
			tx.KeyDown += new KeyEventHandler(EasyGrid_KeyDown);
			tx.KeyUp += new KeyEventHandler(tx_KeyUp);
			tx.MouseWheel += new MouseEventHandler(EasyGrid_MouseWheel);
			tx.Enter += new EventHandler(tx_Enter);
			tx.Leave += new EventHandler(tx_Leave);
			tx.LostFocus += new EventHandler(tx_LostFocus);
			this.tmrIcon.Tick += new EventHandler(tmrIcon_Tick);

			_ecs = new easyColumnsSet();
			// Application.Idle is a static event. The handler is detached in EasyGrid_Disposed so
			// that a disposed grid is no longer referenced and redrawn.
			Application.Idle += new EventHandler(Application_Idle);
		}
		catch (Exception exp)
		{
			throw new Exception(getFuncName() + " : " + exp.Message);
		}
    }

		private void EasyGrid_Disposed(object sender, EventArgs e)
		{
			// A new delegate instance removes the earlier subscription because delegates compare
			// equal by target and method.
			Application.Idle -= new EventHandler(Application_Idle);
		}


    /// <summary>
    /// アイドル中に実行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void Application_Idle(object sender, EventArgs e)
    {
      // gDraw is set by OnPaint when it skips a partial paint. The !Drawing check keeps this
      // deferred full redraw from starting while a paint is in progress.
      if (gDraw && !Drawing)
      {
        redraw();
        gDraw = false;
      }
    }

    /// <summary>
    /// Hands focus to the hidden TextBox so keystrokes reach its handlers.
    /// </summary>
    private void This_GotFocus(object sender, EventArgs e)
		{
			tx.Focus();
		}

    /// <summary>
    /// キー押下前の処理（TAB キーでのフォーカス移動）
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void tx_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      // Subscribers see the key first and may set IsInputKey themselves.
      if (itemPreviewKeyDown != null)
      {
        itemPreviewKeyDown(this, e);
      }

      // If Tab is already an input key (for example because an itemPreviewKeyDown handler set it),
      // the grid leaves it to the normal key handlers and does not move focus.
      if (e.KeyCode == Keys.Tab && e.IsInputKey)
      {
        return;
      }

      // Marking Tab as an input key stops the form's own Tab navigation. Focus then moves by
      // TabKeyDown if a handler is subscribed, otherwise backward when Shift is held and forward
      // when it is not.
      if (e.KeyCode == Keys.Tab && TabFocusOut)
      {
        e.IsInputKey = true;
        if (TabKeyDown != null)
        {
          TabKeyDown(this, null);
          return;
        }

        if (_gData.KeyShift)
        {
          PrevControl();
          return;
        }
        NextControl();
      }
    }

    void tx_LostFocus(object sender, EventArgs e)
    {
      // Clearing the held-modifier flags on focus loss means a Shift or Ctrl released elsewhere is
      // not still treated as held when focus comes back.
      _gData.KeyShift = false;
      _gData.KeyCtrl = false;
    }

    void tx_Leave(object sender, EventArgs e)
    {
      _gData.KeyShift = false;
      _gData.KeyCtrl = false;
    }

    void EasyGrid_ThisLeave(object sender, EventArgs e)
    {
      ttip.Active = false;
    }

    /// <summary>
    /// 有効・無効
    /// </summary>
    public new bool Enabled
    {
      get
      {
        return _enabled;
      }
      set
      {
        _enabled = value;
        // Both cancel flags stay raised while child controls, bars and the TextBox change state
        // and DoEvents pumps the resulting messages, so handlers that check them ignore these
        // events. Because the property is declared with new, code holding the grid as a Control
        // sets only base.Enabled.
        CancelEvent = true;
        controlEventCancel = true;
        foreach (string key in _gData.ctrlObj.Keys)
        {
          ((Control)_gData.ctrlObj[key]).Enabled = _enabled;
        }
        hscrBar.Enabled = _enabled;
        vscrBar.Enabled = _enabled;
        tx.Enabled = _enabled;
        base.Enabled = _enabled;
        Application.DoEvents();
        controlEventCancel = false;
        CancelEvent = false;
        // Redraws so the grid shows the new enabled state.
        redraw();
      }
    }

    /// <summary>
    /// スクロールバーの位置とサイズを設定する
    /// </summary>
    /// <param name="PositionClear">水平スクロール位置を先頭に戻す</param>
    void ScrollBarRefresh(bool PositionClear)
    {
      // Positions the vertical bar below the header lines and fixed rows, and sets its LargeChange
      // to one page of records.
      if (_gData.ScrollBarVisible)
      {
        if (headerDisplay)
        {
          vscrBar.Left = this.Width - vscrBar.Width;
          // Header and fixed rows sit above the bar. Example: lineHeight 20, 2 lines per record,
          // FixedRow 1 gives Top = 40 + 20 = 60.
          vscrBar.Top = _gData.columnsList.Count * _gData.lineHeight + _gData.FixedRow * _gData.lineHeight;
          vscrBar.Height = this.Height - _gData.columnsList.Count * _gData.lineHeight - (HscrollBarVisible ? hscrBar.Height : 0) - _gData.FixedRow * _gData.lineHeight;

          // Using 1 when there are no lines avoids division by zero.
          int useColumns = _gData.columnsList.Count == 0 ? 1 : _gData.columnsList.Count;
          // Whole records that fit, minus one. Example: Height 400, lineHeight 20, 2 lines gives
          // 400 / 40 - 1 = 9. A control shorter than one record gives -1, which is not assigned.
          int largeChange = this.Height / (_gData.lineHeight * useColumns) - 1;
          if (largeChange >= 0)
          {
            vscrBar.LargeChange = largeChange;
          }
        }
        else
        {
          vscrBar.Left = this.Width - vscrBar.Width;
          vscrBar.Top = 0;
          vscrBar.Height = this.Height - (HscrollBarVisible ? hscrBar.Height : 0);
        }
      }

      if (HscrollBarVisible)
      {
        // 固定列の幅
        int fixedWidth = 0;
        // Fixed columns do not scroll, so the horizontal bar starts at their total original width.
        if (_gData.FixedColumns > 0)
        {
          for (int i = 0; i < _gData.FixedColumns; i++)
          {
            fixedWidth += GetColumnsWidth(i);
          }
        }

        hscrBar.Top = this.Height - hscrBar.Height;
        hscrBar.Left = fixedWidth;
        hscrBar.Width = this.Width - fixedWidth - (scrollBarVisible ? vscrBar.Width : 0);

        // 画面に収まらない列
        Hashtable overColumns = new Hashtable();
        // Counts how many leading scrollable columns must be scrolled away before the first line
        // fits. Example: top-line widths 100, 200, 300 and room for 400: the sums 600 and then 500
        // add 0 and 1, 300 fits, and Maximum becomes 2.
        for (int i = _gData.FixedColumns; i < _gData.LineColumns; i++)
        {
          int lineWidth = 0;
          for (int j = 0; j < _gData.itemPoint.Length; j++)
          {
            if (_gData.itemPoint[j].top == 0 && !overColumns.Contains(j))
            {
              lineWidth += _gData.itemPoint[j].O_width;
            }
          }

          if (lineWidth <= this.Width - (scrollBarVisible ? vscrBar.Width : 0))
          {
            break;
          }
          overColumns[i] = 0;
        }

        // The bar counts columns rather than pixels, which is why both SmallChange and LargeChange
        // are 1.
        hscrBar.Maximum = overColumns.Count;
        if (hscrBar.Maximum < 0)
        {
          hscrBar.Maximum = 0;
        }
        hscrBar.SmallChange = 1;
        hscrBar.LargeChange = 1;

        if (PositionClear)
        {
          hscrBar.Value = 0;
        }
      }
    }

    /// <summary>
    /// 描画用ワークのビットマップを作る
    /// </summary>
    void MakeBitMapWork()
    {
      // The old buffer is always released first, so a resize never leaves two bitmaps alive.
      if (WorkBmp != null)
      {
        WorkBmp.Dispose();
        WorkBmp = null;
      }

      // In MemorySafe mode there is no work bitmap, and OnPaint draws straight onto the screen
      // device context instead.
      if (MemorySafe)
      {
        return;
      }

      if (_gData.columnsAllWidth > 0)
      {
        if (this.Height - (HscrollBarVisible ? hscrBar.Height : 0) > 0)
        {
          // The buffer spans the full width of all columns and the client height above the
          // horizontal bar. Bitmap creation needs positive sizes, which is what the checks above
          // guarantee.
          WorkBmp = new Bitmap(_gData.columnsAllWidth, this.Height - (HscrollBarVisible ? hscrBar.Height : 0));
        }
      }
    }

    private void EasyGrid_Resize(object sender, EventArgs e)
    {
      // false keeps the current horizontal scroll position through a resize.
      ScrollBarRefresh(false);

      // Buffers are only rebuilt for a positive size, since a zero-sized Bitmap cannot be created.
      if (this.Width > 0 && this.Height > 0)
      {
        MakeBitMapWork();
        MakeBitMapApiWork();
      }

      if (HscrollBarVisible)
      {
        // Fills the strip behind the horizontal bar with the background color through GDI, and
        // releases the hdc before the Graphics is disposed.
        Graphics g = this.CreateGraphics();
        Win32API.FillRect(g.GetHdc(), 0, this.Height - hscrBar.Height, this.Width, this.Height, this.BackColor, 100);
        g.ReleaseHdc();
        g.Dispose();
      }

      redraw();
    }

    #region イベント定義

		public event ItemEventHandler MouseOverCellPosition;

    public event EventHandler TabKeyDown = null;

    public event ItemEventHandler CellValueChanged = null;

    public event EventHandler Sorted;
    #region ヘッダー

    public event ItemEventHandler header_Click;
		public event ItemEventHandler header_DoubleClick;
		#endregion

    #region アイテム

    public event ItemEventHandler item_Click;
    public event ItemEventHandler item_DoubleClick;

    public event ItemEventHandler controlGotFocus;
		public event KeyEventHandler itemTextBoxKeyDown;
		public event KeyPressEventHandler itemTextBoxKeyPress;
		public event EventHandler itemTextBoxTextChange;
    #endregion

    /// <summary>
    /// 列の幅が変わった時
    /// </summary>
    public event EventHandler HeaderColumnsWidthChange;

    #region colomun Event
    public event ItemEventHandler itemControlClick;
    public event ItemEventHandler itemControlLeave;

    public event ItemEventHandler itemTextBoxTextChanged;
    public event ItemEventHandler itemComboChange;
    public event ItemEventHandler itemCheckBoxChange;

    public event KeyEventHandler itemKeyDown;

	public event PreviewKeyDownEventHandler itemPreviewKeyDown;
    #endregion

    /// <summary>
    /// 現在のセルの値が編集されてフォーカスが移動していないとき
    /// </summary>
    public event ItemEventHandler CellChange;

    /// <summary>
    /// 移動通知
    /// </summary>
    public event ItemEventHandler RowChange;

    public event LogEventHandler DebugLog;

    public event ScrollTypeEventHandler Scroll;

    public event EventHandler PageChange;

    /// <summary>
    /// テキストボックスにフォーカスがある状態でキーが押されたとき
    /// </summary>
    public event PreviewKeyDownEventHandler itemTextBoxPreviewKeyDown;

    public event System.ComponentModel.CancelEventHandler ControlValidating;
		#endregion

    #region ユーザー関数
    /// <summary>
    /// 全体の横幅を設定するだけ
    /// </summary>
    void ColumnsAllWidthSet()
		{
			// Stores the right edge of the rightmost cell, not the sum of widths. Example: cells
			// (left 0, width 100), (100, 50), (0, 150) give 150. A hidden cell adds only its left.
			// A null array leaves the earlier value.
			if (_gData.itemPoint == null)
			{
				return;
			}

      int wk = 0;
      for (int i = 0; i < _gData.itemPoint.Length; i++)
      {
        if (wk < _gData.itemPoint[i].left + _gData.itemPoint[i].width)
        {
          wk = _gData.itemPoint[i].left + _gData.itemPoint[i].width;
        }
      }
			_gData.columnsAllWidth = wk;
		}


		/// <summary>
		/// X,Y座標から ItemPointのインデックスを返します（該当無しの場合-1）
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		int GetItemPointPos(int x, int y)
		{
			ITEM_POINT[] cItem;
			// A y inside the header band uses the header points; any other y uses the item points.
			if (_gData.headerPoint != null && y < _gData.lineHeight * _gData.headerColumnsList.Count)
			{
				cItem = _gData.headerPoint;
			}
			else
			{
				cItem = _gData.itemPoint;
			}
            int foundPos = -1;     // 該当するポイント位置 (-1:該当無し)

            // Folds y into a single record because every record repeats the same layout. Example:
            // lineHeight 20 and 2 lines make records 40 high, so y = 95 becomes 95 - 80 = 15.
            int useY = y - ((y / (_gData.lineHeight * _gData.columnsList.Count)) * (_gData.lineHeight * _gData.columnsList.Count));
			// Edges are inclusive, so a pixel on a shared border matches the earlier point in the
			// array, and the first match wins.
			for (int i = 0; i < cItem.Length; i++)
			{
                // デザイナ的な X,Y座標(=アイテムの場所)があったら
                
                if (cItem[i].left <= x && cItem[i].top <= useY && cItem[i].width + cItem[i].left >= x && cItem[i].height + cItem[i].top >= useY)
				{
					foundPos = i;

					break;
				}
			}
            return foundPos;
		}

		/// <summary>
		/// 行と列の入力欄結合
		/// </summary>
		void LineColumnsSet()
		{
			if (_gData.columnsWidthString == "")
			{
				return;
			}
			// One entry per cell point. itemPoint must already exist here, since its length is
			// read without a null check.
			_gData.LineColumns = _gData.itemPoint.Length;

			ColumnsNoSet();
			ColumnsAllWidthSet();

      MakeBitMapApiWork();
		}

    /// <summary>
    /// 非表示列の数を調べる
    /// </summary>
    /// <returns></returns>
    int HideCount()
    {
      // Counts column numbers 0 to LineColumns - 1 that have at least one zero-width point. The
      // break counts each column only once.
      int hideCount = 0;
      for (int j = 0; j < _gData.LineColumns; j++)
      {
        for (int i = 0; i < _gData.itemPoint.Length; i++)
        {
          if (_gData.itemPoint[i].ColumnNo == j && _gData.itemPoint[i].width == 0)
          {
            hideCount++;
            break;
          }
        }
      }
      return hideCount;
    }

    /// <summary>
    /// 指定列の表示
    /// </summary>
    /// <param name="clm"></param>
    public void ColumnsShow(int clm)
    {
      int width;

      // Uses original widths, so the result is the same whether or not the column is hidden right
      // now.
      width = GetColumnsWidth(clm);

      if (_gData.headerPoint != null)
      {
        ColumnsShowSub(width, clm, ref _gData.headerPoint);
      }
      ColumnsShowSub(width, clm, ref _gData.itemPoint);
    }

    /// <summary>
    /// 指定列の表示サブ
    /// </summary>
    /// <param name="width"></param>
    /// <param name="clm"></param>
    /// <param name="ip"></param>
    void ColumnsShowSub(int width, int clm, ref ITEM_POINT[] ip)
		{
			for (int i = 0; i < ip.Length; i++)
			{
				// Restores each point of the column to its original width and moves every higher
				// column right by the column's width.
				if (ip[i].ColumnNo == clm)
				{
					// The break ends the whole pass, so for a column that is already visible no
					// later point is shifted again.
					if (ip[i].width != 0)
					{
						break;
					}

          ip[i].width = ip[i].O_width;
        }

				if (ip[i].ColumnNo > clm)
				{
					ip[i].left += width;
				}
			}
		}

    /// <summary>
    /// 指定列の表示を取得
    /// </summary>
    /// <param name="clm"></param>
    /// <returns></returns>
    int GetColumnsWidth(int clm)
    {
      // Sums O_width over the run of consecutive indexes that belong to clm, starting at its first
      // point. Example: indexes 3 and 4 with widths 60 and 40 give 100. A point of the same column
      // at index 7 ends the run and is not counted.
      int width = 0;
      int PervNo = -1;

      for (int i = 0; i < _gData.itemPoint.Length; i++)
      {
        if (_gData.itemPoint[i].ColumnNo == clm)
        {
          if (PervNo != -1 && PervNo + 1 != i)
          {
            break;
          }
          width += _gData.itemPoint[i].O_width;
          PervNo = i;
        }
      }
      return width;
    }

    /// <summary>
    /// 指定列を非表示にする
    /// </summary>
    /// <param name="clm"></param>
    public void ColumnsHide(int clm)
    {
      int width;

      width = GetColumnsWidth(clm);

      if (_gData.headerPoint != null)
      {
        ColumnsHideSub(width, clm, ref _gData.headerPoint);
      }
      ColumnsHideSub(width, clm, ref _gData.itemPoint);
    }

    /// <summary>
    /// 指定列を非表示にする下請け
    /// </summary>
    /// <param name="width"></param>
    /// <param name="clm"></param>
    /// <param name="ip"></param>
    void ColumnsHideSub(int width, int clm, ref ITEM_POINT[] ip)
		{
			for (int i = 0; i < ip.Length; i++)
			{
				if (ip[i].ColumnNo == clm)
				{
					// Mirrors ColumnsShowSub: an already hidden column stops the pass, otherwise
					// the column's points get width 0 and higher columns move left by its width.
					if (ip[i].width == 0)
					{
						break;
					}
					ip[i].width = 0;
				}

				if (ip[i].ColumnNo > clm)
				{
					ip[i].left -= width;
				}
			}
		}

    /// <summary>
    /// 指定列のサイズ変更下請け
    /// </summary>
    /// <param name="ip"></param>
    /// <param name="clm"></param>
    /// <param name="widthSub"></param>
    void ColumnsWidthChangeSub(ref ITEM_POINT[] ip, int clm, int widthSub)
    {
      // Indexes of points whose width changed and of points that were shifted, kept so they can be
      // undone if a neighbour would become too narrow.
      List<int> toMemoryChangeFind = new List<int>();
      List<int> toMemoryChangePoint = new List<int>();


      // 確認用
      bool canResize = true;

      // 縮小の幅
      int oldWidth = ip[clm].width;

      // 最小限以上の場合
      if (ip[clm].width + widthSub >= 3)
      {
        // 伸長ON
        if (ip[clm].width == ip[clm].O_width)
        {
          ip[clm].O_width = ip[clm].O_width + widthSub;
        }
        // The new width must be at least 3 pixels; otherwise nothing changes. O_width follows only
        // while the point shows its original width, so showing it again later restores the new
        // size.
        ip[clm].width = ip[clm].width + widthSub;


        // 位置を控える必要はない
        toMemoryChangeFind.Add(clm);

        // ポインタの数だけ

        for (int i = 0; i < ip.Length; i++)
        {
          // 自分以外
          if (i != clm)
          {
            // 近いのは位置を変える必要があるかどうか
            if (ip[clm].left + oldWidth <= ip[i].left)
            {
              // Points starting at or right of the old right edge (measured with oldWidth, because
              // ip[clm].width has already changed) move by the same amount.
              ip[i].left = ip[i].left + widthSub;
              ip[i].O_left = ip[i].O_left + widthSub;
              toMemoryChangePoint.Add(i);
            }
            // 前いていても重なったら
            else if (ip[clm].left + oldWidth <= ip[i].left + ip[i].width)
            {
              // サイズ変更後の幅限界の時
              if (ip[i].width + widthSub < 3)
              {
                // A point that spans the old right edge, such as a wider header above, is resized
                // too. If that would take it below 3 pixels, the whole change is undone. Example:
                // A(0,100), B(100,50), C(0,150) and +20 give A 120, B left 120, C width 170.
                canResize = false;
                break;
              }

              // 伸長ONの処理
              if (ip[i].width == ip[i].O_width)
              {
                ip[i].O_width = ip[i].O_width + widthSub;
              }
              ip[i].width = ip[i].width + widthSub;
              // 元に戻せるように位置を格納する
              toMemoryChangeFind.Add(i);
            }
          }
        }

        // 悪影響があった時は元に戻す
        if (!canResize)
        {
          // Only points reached before the break were changed, so only those are reverted.
          foreach (int j in toMemoryChangeFind)
          {
            if (ip[j].width == ip[j].O_width)
            {
              ip[j].O_width = ip[j].O_width - widthSub;
            }
            ip[j].width = ip[j].width - widthSub;
          }
          foreach (int j in toMemoryChangePoint)
          {
            if (ip[j].width == ip[j].O_width)
            {
              ip[j].O_left = ip[j].O_left - widthSub;
            }
            ip[j].left = ip[j].left - widthSub;
          }
        }
      }
    }

    /// <summary>
    /// 指定列のサイズ変更
    /// </summary>
    /// <param name="clm"></param>
    /// <param name="widthSub"></param>
    void ColumnsWidthChange(int clm, int widthSub)
    {
      // With headers, clm indexes headerPoint. The matching item point is the one sharing its
      // right edge, or failing that the first one whose right edge lies past the header's left
      // edge.
      int itemNo = clm;

			// ヘッダの枠線をクリックした場合
			// 該当する子のメンバに変更する
			if (_gData.headerPoint != null)
			{
				for (int i = 0; i < _gData.itemPoint.Length; i++)
				{
					if (_gData.itemPoint[i].left + _gData.itemPoint[i].width == _gData.headerPoint[clm].left + _gData.headerPoint[clm].width)
					{
						itemNo = i;
						break;
					}
				}

				if (clm == itemNo)
        { 
          // ヘッダの接する子が見つからなかった時（ヘッダが子より上にはみ出す可能性がある）
          for (int i = 0; i < _gData.itemPoint.Length; i++)
          {
            if (_gData.itemPoint[i].left + _gData.itemPoint[i].width > _gData.headerPoint[clm].left)
            {
              itemNo = i;
              break;
            }
          }
        }

        // Header and item arrays are each resized with their own neighbour handling, by the same
        // delta.
        ColumnsWidthChangeSub(ref _gData.headerPoint, clm, widthSub);
			}

      ColumnsWidthChangeSub(ref _gData.itemPoint, itemNo, widthSub);
		}

    /// <summary>
    /// 列の設定
    /// </summary>
    /// <param name="arList"></param>
    /// <param name="iPoint"></param>
    private void columnsSet(ref ArrayList arList, ref ITEM_POINT[] iPoint)
		{
			try
			{
				// Parses each line as comma-separated widths. An entry starting with '*' is a cell
				// continued from the line above, so it creates no point and only moves x on. An
				// empty entry between commas fails on v[0], and a non-numeric entry fails in
				// int.Parse.
				int pos = 0;        // ポインタ格納する場所の要素数
				if (arList.Count > 0)
				{
					for (int i = 0; i < arList.Count; i++)
					{
						string[] widths = arList[i].ToString().Split(',');

            // x restarts at 0 for every line, so after the loop columnsAllWidth holds the total of
            // the last line.
            _gData.columnsAllWidth = 0;
						foreach (string v in widths)
						{
							// 固定幅以外(今は無し) 
							if (v[0] != '*')
							{
								// "*"が連続していくつあるのかをcnt
								int cnt = 0;
                // Counts the following lines that have a '*' entry starting at this x, which makes
                // the cell that many lines taller. Example: ["100,50", "*100,50"] makes three
                // points, the first one two lines high.
                for (int nextLine = i + 1; nextLine < arList.Count; nextLine++)
								{
                  if (getColumnAster(nextLine, _gData.columnsAllWidth, arList) == false)
									{
										break;
									}
									cnt++;
								}

								// The array grows by one element per cell, copying the existing
								// points each time.
								if (iPoint == null)
								{
									iPoint = new ITEM_POINT[1];
								}
								else
								{
									// iPoint を pos のサイズで領域をnewする
                  ITEM_POINT[] newPoint = new ITEM_POINT[pos + 1];
									iPoint.CopyTo(newPoint, 0);
                  iPoint = newPoint;
								}

                iPoint[pos].left = _gData.columnsAllWidth;

                iPoint[pos].top = 0 + i * _gData.lineHeight;
                iPoint[pos].width = int.Parse(v[0] == '*' ? v.Remove(0, 1) : v);
                // Height covers 1 + cnt lines, minus one pixel.
                iPoint[pos].height = 0 + (1 + cnt) * _gData.lineHeight - 1;

                iPoint[pos].O_left = _gData.columnsAllWidth;
                iPoint[pos].O_width = int.Parse(v[0] == '*' ? v.Remove(0, 1) : v);

                if (_gData.controlString != null && pos < _gData.controlString.Length)
								{
									// Edit marks and alignments are matched to cells by creation
									// order. Cells beyond the supplied strings get "" and "M".
									iPoint[pos].editMark = _gData.controlString[pos];
								}
								else
								{
									iPoint[pos].editMark = "";
								}

								if (_gData.textAlignString != null && pos < _gData.textAlignString.Length)
								{
									iPoint[pos].align = _gData.textAlignString[pos];
								}
								else
								{
									iPoint[pos].align = "M";
								}

								pos++;
							}
                            _gData.columnsAllWidth += int.Parse(v[0] == '*' ? v.Remove(0, 1) : v);
                        }
					}
				}
				else
				{
					// With no lines at all, the layout width is the control width.
					_gData.columnsAllWidth = this.Width;
				}
			}
			catch (Exception exp)
			{
				throw new Exception(getFuncName() + " : " + exp.Message);
			}
		}

    /// <summary>
    /// 動作バッファの縦幅を決める
    /// </summary>
		void MakeBitMapApiWork()
		{
			// With no lines or zero width, this returns before disposing, so an existing buffer is
			// kept.
			if (_gData.columnsList.Count == 0 || _gData.columnsAllWidth == 0)
			{
				return;
			}
			
      if (apiWorkBmp != null)
			{
        apiWorkBmp.Dispose();
        apiWorkBmp = null;
			}

      if (MemorySafe && !WordWrap)
      {
        return;
      }


      // The buffer holds one record: the full width of all columns and one lineHeight per line.
      apiWorkBmp = new Bitmap(_gData.columnsAllWidth, _gData.columnsList.Count * _gData.lineHeight);
    }

    /// <summary>
    /// 列幅の文字列を配列にセットする
    /// </summary>
    void gridColumnsWidthSet()
		{
			try
			{
				// Trims spaces and '&' from the ends, splits on '&' into lines and drops empty
				// lines. Example: "100,50&*100,50&" gives two lines.
				_gData.columnsList.Clear();	//列リスト

				// 空白を除去し、"&"で分割する
				string[] columnsWidth = _gData.columnsWidthString.Trim(new char[] { ' ', '&' }).Split('&');

        // When PointMakeStoped is set, the existing points are kept and only the line list, total
        // width and record buffer are refreshed.
        if (PointMakeStoped == false)
        {
          if (_gData.itemPoint != null)
          {
            _gData.itemPoint.Initialize();
          }
          _gData.itemPoint = null;        // アイテムアイテムポイントの情報
          if (_gData.headerPoint != null)
          {
            _gData.headerPoint.Initialize();
          }
          _gData.headerPoint = null;     // ヘッダポイント
        }

        for (int i = 0; i < columnsWidth.Length; i++)
        {
					if (columnsWidth[i] != "")
					{
						_gData.columnsList.Add(columnsWidth[i]);
					}
				}
				
				// 列幅配列(_gData.columnsList) をもとに利用する表示サイズの配列を設定する
        if (PointMakeStoped == false)
        {
          columnsSet(ref _gData.columnsList, ref _gData.itemPoint);

          // ヘッダ表示
          if (_gData.headerColumnsList.Count > 0)
          {
            columnsSet(ref _gData.headerColumnsList, ref _gData.headerPoint);
          }

          LineColumnsSet();
        }
        else
        {
          ColumnsAllWidthSet();
          MakeBitMapApiWork();
        }

        // One empty sort entry per item point, and only while headers are shown.
        _gData.Sort.Clear();
        if (headerDisplay && _gData.itemPoint != null)
        {
          for (int i = 0; i < _gData.itemPoint.Length; i++)
          {
            _gData.Sort.Add("");
          }
        }

        // _paintOff is raised while the child controls are disposed, so itemPaint returns at once
        // if a paint runs meanwhile. The finally lowers it even on failure.
        _paintOff = true;

        // とりあえずかなり乱暴だが動作優先
        ArrayList akeys = new ArrayList();
        // Keys are collected first and removed afterwards, because a Hashtable cannot be changed
        // while its Keys are being enumerated.
        foreach (string key in _gData.ctrlObj.Keys)
        {
          ((Control)_gData.ctrlObj[key]).Dispose();
          akeys.Add(key);
        }

        foreach (string key in akeys)
        {
          _gData.ctrlObj.Remove(key);
        }

				MakeBitMapWork();

        _paintOff = false;
			}
			catch (Exception exp)
			{
				throw new Exception(getFuncName() + " : " + exp.Message);
			}
			finally
			{
				_paintOff = false;
			}
		}

    /// <summary>
    /// デザインモードで作られる"*"に対応する。
    /// </summary>
    /// <param name="row"></param>
    /// <param name="left"></param>
    /// <param name="ary"></param>
    /// <returns></returns>
    private bool getColumnAster(int row, int left, ArrayList ary)
    {
      try
      {

        // Walks the entries of line row, adding up their widths, and returns true only if an entry
        // starting exactly at x = left begins with '*'. Example: "*100,50" gives true at 0, false
        // at 100, and false at 60 where no entry starts.
        if (row >= ary.Count)
        {
          return false;
        }

        string[] columnsWidth = ary[row].ToString().Split(',');
        int pos = 0;		// 見つけた場所

        foreach (string v in columnsWidth)
        {
          // 指定LEFT位置に*があったら
          if (pos == left)
          {
            if (v[0] == '*')
            {
              return true;
            }
          }
          // サイズの計算
          pos += int.Parse(v[0] == '*' ? v.Remove(0, 1) : v);

        }

        return false;
      }
      catch (Exception exp)
      {
        throw new Exception(getFuncName() + " : " + exp.Message);
      }
    }

		#endregion

		/// <summary>
		/// デバッグ用
		/// </summary>
		/// <param name="msg"></param>
		private void CheckDebugLog(string msg)
		{
			if (_DebugMode)
			{
				LogEventArgs lea = new LogEventArgs();
				// StackFrame(1) names the caller, so OnPaint logs "OnPaint : ".
				string methodName = new StackFrame(1).GetMethod().Name;// 呼び出し側のメソッド名
				lea.Message = methodName + " : " + msg;
				if (DebugLog != null)
				{
					DebugLog(this, lea);
				}
			}
		}


    /// <summary>
    /// 描画 OnPaint
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaint(PaintEventArgs e)
    {
      CheckDebugLog("");
      // Drawing stays true until the finally below, even on early return, so Application_Idle does
      // not redraw during a paint.
      Drawing = true;
      Graphics g = null, GraW = null, API_WorkGra = null;

      try
      {
        if (cancelEvent)
        {
          return;
        }

        if (e != null)
        {
          // Paints whose clip does not start at x = 0 (a child control moved or closed) are not
          // drawn here; the whole grid is drawn again at idle.
          if (e.ClipRectangle.Left != 0)
          {
            gDraw = true;
            return;
          }
        }

        // Painting stops early for a zero size, a suppressed control event, or a layout with no
        // width.
        if (this.Width <= 0 || this.Height <= 0)
        {
          return;
        }

        // フォントパレットなんて元々あるやん
				_gData.foreColor = this.ForeColor;
				_gData.backColor = this.BackColor;

				if (controlEventCancel)
				{
					return;
				}

				if (_gData.columnsAllWidth <= 0 || this.Height < 0)
				{
					return;
				}

				// A null e means a direct call. The Graphics created then is disposed in the
				// finally, while the one from e belongs to the caller.
				if (e != null)
				{
					g = e.Graphics;
				}
				else
				{
					g = this.CreateGraphics();
				}

				IntPtr hdc = g.GetHdc();		//出力用
        IntPtr hdcW;        // ワークのデバイスコンテキスト

				//WorkBmpのDCを取得
				try
				{
					// Drawing goes into WorkBmp and is copied to the screen at the end. In
					// MemorySafe mode the screen DC is used directly, so no copy is needed.
					if (MemorySafe == false)
					{
						GraW = Graphics.FromImage(WorkBmp);
						hdcW = GraW.GetHdc();
						Win32API.RegisterBitmapDC(hdcW, WorkBmp);
					}
					else
					{
						hdcW = hdc;
					}
				}
				catch
				{
					// This exception is caught by the outer catch, which releases the hdcs and
					// returns, so the paint is dropped.
					throw new Exception(_gData.columnsAllWidth.ToString());
				}

				_gData.ft = this.Font;

				// NoClearDraw is reset after a successful paint, so it skips the background
				// clearing for one paint only.
				if (NoClearDraw == false)
				{
					//設計時の場合？
					if (_gData.columnsAllWidth - hscrBar.Value < this.Width)
					{
						Win32API.FillRect(hdcW, _gData.columnsAllWidth, 0, this.Width + hscrBar.Value, this.Height, this.BackColor, 100);
					}

					if (Count == 0)
					{
						//DataSet登録なし？
						Win32API.FillRect(hdcW, 0, 0, this.Width + hscrBar.Value, this.Height, this.BackColor, 100);
					}
				}

        IntPtr APi_Wordhdc;
        // Without a record buffer a zero handle is passed on to the drawing methods.
        if (this.apiWorkBmp != null)
        {
          API_WorkGra = Graphics.FromImage(apiWorkBmp);
          APi_Wordhdc = API_WorkGra.GetHdc();
        }
        else
        {
          API_WorkGra = null;
          APi_Wordhdc = IntPtr.Zero;
        }

        //API描画領域に描いている
        itemPaint(hdcW, APi_Wordhdc, headerDisplay ? 1 : 0);

        // Cells are drawn first, then child controls over them, then the header last. The header
        // is drawn here because vertical scrolling does not redraw it.
        if (IsGridDataSet() || this.DesignMode)
        {
          if (controlString != "")
          {
            controlEventCancel = true;
            controlPaint(hdcW, APi_Wordhdc, headerDisplay ? 1 : 0);
            controlEventCancel = false;

          }
        }

        //ヘッダ部分はVScroll操作では描画されないから
        if (headerDisplay)
        {
          headerDraw(hdcW, APi_Wordhdc);
        }

        //workから実画面(W)へ転送
        if (MemorySafe == false)
        {
          // Copies the work buffer to the screen.
          Win32API.BitBlt(
            hdc, 0, 0,
                    this.Width - (HscrollBarVisible ? vscrBar.Width : 0), this.Height - (HscrollBarVisible ? hscrBar.Height : 0),
                    hdcW, 0, 0,
                    Win32API.SRCCOPY);
        }

        if (_DebugMode)
        {
          PaintCount++;
        }
  

        // Every hdc is released before its Graphics is disposed in the finally.
        if (apiWorkBmp != null)
        {
          API_WorkGra.ReleaseHdc();
        }

        g.ReleaseHdc();

        if (MemorySafe == false)
        { 
          GraW.ReleaseHdc();
        }

				NoClearDraw = false;
			}
			catch
			{
        // A failed paint still gives its hdcs back: libgdiplus refuses to dispose a Graphics
        // whose hdc is held.
        if (API_WorkGra != null) API_WorkGra.ReleaseHdc();
        if (GraW != null) GraW.ReleaseHdc();
        if (g != null) g.ReleaseHdc();
        return;
			}
			finally
      {
        Drawing = false;
        // The work Graphics, and the screen's when this paint made it, are freed after their hdcs.
        if (API_WorkGra != null) API_WorkGra.Dispose();
        if (GraW != null) GraW.Dispose();
        if (e == null && g != null) g.Dispose();
      }
		}


    /// <summary>
    /// 半透明画像描画
    /// </summary>
    /// <param name="g">描画対象のGraphicsオブジェクト</param>
    /// <param name="X">画像左上のX座標</param>
    /// <param name="Y">画像左上のY座標</param>
    /// <param name="SrcRec">描画元の範囲</param>
    /// <param name="img">画像ファイル</param>
    /// <param name="alpha">透明度（0～1）</param>
    private void DrawFadedImage(Graphics g, int X, int Y, Rectangle SrcRec, Bitmap img, float alpha)
    {
      CheckDebugLog("");
      // The image is drawn onto a white bitmap with R, G and B multiplied by alpha while the alpha
      // channel stays at 1. Example: alpha 0.5 turns (200, 100, 40) into (100, 50, 20).
      // Transparent pixels show the white background.
      Bitmap bitmap = new Bitmap(img.Width, img.Height);
      Graphics graphics = Graphics.FromImage(bitmap);
      graphics.Clear(Color.White);

      System.Drawing.Imaging.ColorMatrix matrix = new System.Drawing.Imaging.ColorMatrix();
      matrix.Matrix00 = alpha;
      matrix.Matrix11 = alpha;
      matrix.Matrix22 = alpha;
      matrix.Matrix33 = 1.0F;
      matrix.Matrix44 = 1.0F;

      System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
      attributes.SetColorMatrix(matrix);

      graphics.DrawImage(
          img, new Rectangle(0, 0, img.Width, img.Height),
          0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attributes);

      // Only the SrcRec part of the result is drawn at X, Y.
      g.DrawImage(bitmap, X, Y, SrcRec, GraphicsUnit.Pixel);
      graphics.Dispose();
      bitmap.Dispose();
    }
    /// <summary>
    /// コントロールの描画
    /// </summary>
    /// <param name="hdc"></param>
    /// <param name="hdcC"></param>
    /// <param name="srow"></param>
    void controlPaint(IntPtr hdc, IntPtr hdcC, int srow)
    {
      CheckDebugLog("");
      int useColumns = _gData.columnsList.Count == 0 ? 1 : _gData.columnsList.Count;

      // Calls controlDraw for each screen record from srow up to and including the count of whole
      // records that fit. Example: 400 pixels with 40-pixel records gives rows srow to 10, which
      // also covers a partly visible record.
      for (int y = srow; y <= (this.Height - (HscrollBarVisible ? hscrBar.Height : 0)) / (_gData.lineHeight * useColumns); y++)
      {
        controlDraw(hdc, hdcC, y);
      }
    }

    /// <summary>
    /// アイテムの描画
    /// </summary>
    /// <param name="hdc"></param>
    void itemPaint(IntPtr hdc,IntPtr hdcC, int srow)
		{
			CheckDebugLog("");
			try
			{
				// This flag blocks re-entry, and also painting while gridColumnsWidthSet disposes
				// child controls.
				if (_paintOff)
				{
					return;
				}
				_paintOff = true;

				int useColumns = _gData.columnsList.Count == 0 ? 1 : _gData.columnsList.Count;


        if (!this.DesignMode)
				{
					// Outside the designer nothing is drawn until a DataSet with at least one
					// table is set.
					if (_gData.item == null || _gData.item.Tables.Count == 0)
					{
						_paintOff = false;
						return;
					}
				}

        // srow skips the header slot. Example: scroll value 30, srow 1, 10 visible records gives
        // rows 31 to 41.
        int sRow = vscrBar.Value + srow;

        int eRow = vscrBar.Value + (this.Height - (HscrollBarVisible ? hscrBar.Height : 0)) / (_gData.lineHeight * useColumns) + 1;


        lineDraw(hdc, hdcC, sRow, eRow, _gData.activeCell.Y, _gData.scrollPos);

        if (_gData.FixedRow > 0)
        {
          // Fixed rows are drawn again with scroll position 0, after the scrolled rows, so they
          // stay at the top over them.
          lineDraw(hdc, hdcC, headerDisplay ? 1:0, _gData.FixedRow - (headerDisplay ? 0 : 1), _gData.activeCell.Y, 0);
        }

        // When the active column's edit mark starts with "M", controlGotFocus is raised for its
        // child control. Controls are keyed "column,row", where row is the active row minus the
        // scroll value.
        if (_gData.itemPoint != null && _gData.itemPoint[_gData.activeCell.X].editMark.IndexOf("M") == 0)
				{
					controlEventCancel = true;
					if (controlGotFocus != null)
					{
						if (_makeComboFlag == false)
						{
							// コントロールを操作した（まだ操作できません）
							if (_gData.ctrlObj.ContainsKey(_gData.activeCell.X.ToString() + "," + (_gData.activeCell.Y - vscrBar.Value).ToString()))
							{
                  controlGotFocus(_gData.ctrlObj[_gData.activeCell.X.ToString() + "," + (_gData.activeCell.Y - vscrBar.Value).ToString()], ItemEventArgsMake());
							}
						}
					}
					controlEventCancel = false;
				}

			}
			catch (Exception exp)
			{
				throw new Exception(getFuncName() + " : " + exp.Message);
			}
			finally
			{
				_paintOff = false;
			}
		}
	}
}
