namespace EasyGrid.Model
{
    /// <summary>
    /// Enter で下段カラムへ移動するときの方向
    /// </summary>
    public enum FOCUS_DIRECTION
    {
        Left,
        FREE
    }

    /// <summary>
    /// 入力モード
    /// </summary>
    public enum INPUT_MODE
    {
        iNormal,
        iVirtual,
        iMove,
        iReal,
        NormalControl
    }

    /// <summary>
    /// セレクションモード（なし・セル・行）
    /// </summary>
    public enum SELECTION_MODE
    {
        sNone,
        sCell,
        sRow
    }

    /// <summary>
    /// CSV 出力時の数値の扱い
    /// </summary>
    public enum CSV_MODE
    {
        numComma
    }

    /// <summary>
    /// 背景グラデーション（gNormal = 0 はグラデーションなし）
    /// </summary>
    public enum BACK_GRADATION
    {
        gNormal = 0,
        gLeft,
        gMiddle,
        gTop
    }

    /// <summary>
    /// 文字数カウント方法
    /// </summary>
    public enum LENCTH_COUNT
    {
        CHARACTOR
    }

    /// <summary>
    /// カーソル形状（箱・セル・下線）
    /// </summary>
    public enum CURSOR_MODE
    {
        BOX,
        CELL,
        LINE
    }
}
