namespace MireRia
{
    /// <summary>
    /// 描画アイテムの種類(ファイルには数値で保存される)
    /// </summary>
    public enum DrawType
    {
        text,//テキスト
        rect,//矩形
        roundRect,//丸矩形
        trapezoid,//台形
        triangle,//三角形
        circle,//円・楕円
        line,//直線
        image//イメージ
    }

    /// <summary>
    /// ファイルの種類
    /// </summary>
    public enum FileType
    {
        prd,//デザイン
        prt//テンプレート
    }

    /// <summary>
    /// 位置調整
    /// </summary>
    public enum objAlign
    {
        left,//左詰め
        center,//左右中央
        right//右詰め
    }
}
