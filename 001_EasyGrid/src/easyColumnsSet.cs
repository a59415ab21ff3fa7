/*
 * Holds a grid's column and appearance settings both as one ';'-separated string and as typed
 * properties parsed from it. Setting AllString first upgrades the older 19-field layout, then
 * splits the string and fills each backing field from a fixed position, 0 to 32. The constructors
 * pass AllString either the given string or a built-in default. The getter returns that stored
 * string, while the individual property setters change only their own field, so AllString is not
 * rebuilt from them.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;


namespace EasyGrid
{
    #region class easyGridColumnsSet

    /// <summary>
    /// Ties the type to easyColumnsSetUI as its UITypeEditor and to easyColumnsSetConverter as its
    /// TypeConverter, which the Windows Forms designer uses when a property of this type is edited
    /// in the property grid.
    /// </summary>
    [Editor(typeof(easyColumnsSetUI), typeof(UITypeEditor))]
    [TypeConverter(typeof(easyColumnsSetConverter))]

    public class easyColumnsSet
    {
        #region 全項目をString値で持つ (AllString)

        // 全項目を;で結合してプロパティーとする

        private string _AllString;                                    // プロパティーの本体

        private string _HeaderColumnsString;                          // Header項目 
        private string _ColumnsString;                                // Data項目 
        /// <summary>
        /// Positions 5 to 16 of AllString map, in declaration order, onto the flags from
        /// _MultiSelect through _SelectionMode.
        /// </summary>
        private bool _MultiSelect;
        private bool _VisibleToolTip;
        private bool _WordWrap;
        private bool _HeaderVisible;
        private bool _HeaderReverse;
        private bool _HScrollBarVisible;
        private bool _ScrollBarVisible;
        private bool _HeaderSizeMove;
        private bool _HeaderSort;
        private bool _VirtualControl;
        private bool _InputMode;
        private bool _SelectionMode;
        private string _FixedColumn;                  // "" なら行全体検索か0～検索
        private string _HeaderString;
        private int _ControlWidth;
        private string _TextAlignString;
        private string _ControlString;
        private int _ColumnsMoveWidth;
        private bool _SelectBorder;                   // True
        /// <summary>
        /// Colour names from positions 20 to 29, kept as text; this class never turns them into
        /// Color values. _HeadBackColor is position 21 and _HeadBackLightColor is 22, the reverse
        /// of their order here.
        /// </summary>
        private string _HeadBackDarkColor;            
        private string _HeadBackLightColor;
        private string _HeadBackColor;
        private string _HeadForeColor;
        private string _GridBackColor1;
        private string _GridBackColor2;
        private string _CursorBorderColor;
        private string _CellBackColor;
        private string _MarkBackColor;
        private string _SelectBackColor;
        private bool _RowColorBlend;
        private bool _Gradation;


        public bool Gradation
        {
            get { return _Gradation; }
            set { _Gradation = value; }
        }

        public bool RowColorBlend
        {
            get { return _RowColorBlend; }
            set { _RowColorBlend = value; }
        }

        public int ColumnsMoveWidth
        {
            get { return _ColumnsMoveWidth; }
            set { _ColumnsMoveWidth = value; }
        }

        public bool SelectBorder
        {
            get { return _SelectBorder; }
            set { _SelectBorder = value; }
        }
        public string HeadBackDarkColor
        {
            get { return _HeadBackDarkColor; }
            set { _HeadBackDarkColor = value; }
        }

        public string HeadBackLightColor
        {
            get { return _HeadBackLightColor; }
            set { _HeadBackLightColor = value; }
        }

        public string HeadBackColor
        {
            get { return _HeadBackColor; }
            set { _HeadBackColor = value; }
        }

        public string HeadForeColor
        {
            get { return _HeadForeColor; }
            set { _HeadForeColor = value; }
        }

        public string GridBackColor1
        {
            get { return _GridBackColor1; }
            set { _GridBackColor1 = value; }
        }

        public string GridBackColor2
        {
            get { return _GridBackColor2; }
            set { _GridBackColor2 = value; }
        }

        public string CursorBorderColor
        {
            get { return _CursorBorderColor; }
            set { _CursorBorderColor = value; }
        }

        public string CellBackColor
        {
            get { return _CellBackColor; }
            set { _CellBackColor = value; }
        }

        public string MarkBackColor
        {
            get { return _MarkBackColor; }
            set { _MarkBackColor = value; }
        }

        public string SelectBackColor
        {
            get { return _SelectBackColor; }
            set { _SelectBackColor = value; }
        }

        public string ControlString
        {
            get { return _ControlString; }
            set { _ControlString = value; }
        }


        /// <summary>
        /// A null or empty string falls back to the default settings. AllString could not take
        /// either one: Split on null throws NullReferenceException, and an empty string gives only
        /// one field.
        /// </summary>
        public easyColumnsSet(string cString)
        {
            if ( cString=="" || cString==null )
            {
                // Default: positions 0–4 empty; MultiSelect false; VisibleToolTip, WordWrap,
                // HeaderVisible and HeaderReverse true; HScrollBarVisible false; ScrollBarVisible
                // true; HeaderSizeMove, HeaderSort, VirtualControl and InputMode false;
                // SelectionMode true; FixedColumn "0"; ColumnsMoveWidth 10; SelectBorder true; ten
                // colour names; ControlWidth 426; RowColorBlend and Gradation false.
                AllString = ";;;;;False;True;True;True;True;False;True;False;False;False;False;True;0;10;True;ButtonShadow;ButtonFace;ButtonHighlight;MenuText;LightYellow;MintCream;Blue;LightSteelBlue;IndianRed;LightSteelBlue;426;False;False";
            }
            else
            {
                AllString = cString;
            }
        }

        /// <summary>
        /// This is a separate copy of the default literal used by the one-argument constructor, so
        /// a change to the defaults has to be made in both places.
        /// </summary>
        public easyColumnsSet()
        {
            AllString = ";;;;;False;True;True;True;True;False;True;False;False;False;False;True;0;10;True;ButtonShadow;ButtonFace;ButtonHighlight;MenuText;LightYellow;MintCream;Blue;LightSteelBlue;IndianRed;LightSteelBlue;426;False;False";
        }

        // Form::Diialogなら、OK後のCtlWidthを入れておく
        public int ControlWidth
        {
            get { return _ControlWidth; }
            set { _ControlWidth = value; }
        }

        /// <summary>
        /// The setter is the only place where the backing fields are loaded from text. A string
        /// with neither 19 nor at least 31 fields throws IndexOutOfRangeException at the first
        /// missing position. A non-numeric position 18 or 30 throws FormatException from int.Parse.
        /// Fields assigned before the failure keep their new values.
        /// </summary>
        public string AllString
        {
            // Returns the stored string; after a 19-field input this is the converted 33-field
            // form.
            get { return _AllString; }
            set
            {
                _AllString = value;

                string[] sAny;
                int controlWidth = 0;
                string converted;

                // もし、リソースが古い場合は、Buttonを入れて変換
                if (_AllString.Split(';').Length == 19)
                {
                    controlWidth = int.Parse(_AllString.Split(';')[18]);
                    converted = "";
                    for (int i = 0; i < 18 ; i++)
                    {
                        converted+= _AllString.Split(';')[i] + ";";
                    }
                    converted += "10;True;ButtonShadow;ButtonFace;ButtonHighlight;MenuText;LightYellow;MintCream;Blue;LightSteelBlue;IndianRed;LightSteelBlue;" + controlWidth + ";False;False";
                    _AllString = converted;
                }
                // Splits the string, converted or not; positions past 32 are ignored.
                sAny = _AllString.Split(';');

                _HeaderColumnsString = sAny[ 0];                          // Header項目 
                _ColumnsString = sAny[ 1];                                // Data項目 
                _ControlString = sAny[2];
                _HeaderString = sAny[3];
                _TextAlignString = sAny[4];

                // Each flag is true only when its text equals TRUE, ignoring case; "1", "yes" or
                // an empty field all read as false.
                _MultiSelect = ((sAny[ 5].ToUpper() == "TRUE") ? true : false);
                _VisibleToolTip = ((sAny[6].ToUpper() == "TRUE") ? true : false);
                _WordWrap = ((sAny[7].ToUpper() == "TRUE") ? true : false);
                _HeaderVisible = ((sAny[8].ToUpper() == "TRUE") ? true : false);
                _HeaderReverse = ((sAny[9].ToUpper() == "TRUE") ? true : false);
                _HScrollBarVisible = ((sAny[10].ToUpper() == "TRUE") ? true : false);
                _ScrollBarVisible = ((sAny[11].ToUpper() == "TRUE") ? true : false);
                _HeaderSizeMove = ((sAny[12].ToUpper() == "TRUE") ? true : false);
                _HeaderSort = ((sAny[13].ToUpper() == "TRUE") ? true : false);
                _VirtualControl = ((sAny[14].ToUpper() == "TRUE") ? true : false);
                _InputMode = ((sAny[15].ToUpper() == "TRUE") ? true : false);
                _SelectionMode = ((sAny[16].ToUpper() == "TRUE") ? true : false);
                _FixedColumn = sAny[17];                  // "" なら行全体検索か0～検索
                // Position 18 has to be an integer; int.Parse throws FormatException on text such
                // as an empty field.
                _ColumnsMoveWidth = int.Parse(sAny[18]);
                _SelectBorder = ((sAny[19].ToUpper() == "TRUE") ? true : false);  // 選択行を枠を囲む
                _HeadBackDarkColor = sAny[20];            //ボタン作業用カラー名  id= DarkGray
                _HeadBackColor = sAny[21];                //ボタン作業用カラー名  id= Gainsboro
                _HeadBackLightColor = sAny[22];           //ボタン作業用カラー名  id= White
                _HeadForeColor = sAny[23];                //ボタン作業用カラー名  id= MenuText
                _GridBackColor1 = sAny[24];               //背景のグリッドの値           LightYellow
                _GridBackColor2 = sAny[25];               //背景グリッドの偶数ライン      MintCream
                _CursorBorderColor = sAny[26];            //カーソルボーダーの線の色      Blue
                _CellBackColor = sAny[27];                //セルの文字の色                LightSteelBlue
                _MarkBackColor = sAny[28];                //選択行の表示色                IndianRed
                _SelectBackColor = sAny[29];              //選択行の文字の色              LightSteelBlue
                // Position 30 is parsed the same way, so it has to be an integer too.
                _ControlWidth = int.Parse(sAny[30]);

                // Positions 31 and 32 are optional: a 31-field string reads both flags as false,
                // and a 32-field string reads only Gradation as false.
                _RowColorBlend = (sAny.Length<32) ? false: ((sAny[31].ToUpper() == "TRUE") ? true : false);     //背景を交互にブレンドする

                _Gradation= (sAny.Length < 33) ? false : ((sAny[32].ToUpper() == "TRUE") ? true : false);     //背景を縦に単色でグラデーションする


            }
        }

        public string TextAlignString
        {
            get { return _TextAlignString; }
            set { _TextAlignString = value; }
        }

        public string ColumnsString
        {
            get { return _ColumnsString; }
            set { _ColumnsString = value; }
        }

        public string HeaderColumnsString
        {
            get { return _HeaderColumnsString; }
            set { _HeaderColumnsString = value; }
        }

        public string HeaderString
        {
            get { return _HeaderString; }
            set { _HeaderString = value; }
        }

        public string FixedColumn
        {
            get { return _FixedColumn; }
            set { _FixedColumn = value; }
        }

        public bool SelectionMode
        {
            get { return _SelectionMode; }
            set { _SelectionMode = value; }
        }
        public bool InputMode
        {
            get { return _InputMode; }
            set { _InputMode = value; }
        }
        public bool VirtualControl
        {
            get { return _VirtualControl; }
            set { _VirtualControl = value; }
        }
        public bool HeaderSort
        {
            get { return _HeaderSort; }
            set { _HeaderSort = value; }
        }
        public bool HeaderSizeMove
        {
            get { return _HeaderSizeMove; }
            set { _HeaderSizeMove = value; }
        }
        public bool ScrollBarVisible
        {
            get { return _ScrollBarVisible; }
            set { _ScrollBarVisible = value; }
        }
        public bool HScrollBarVisible
        {
            get { return _HScrollBarVisible; }
            set { _HScrollBarVisible = value; }
        }
        public bool HeaderReverse
        {
            get { return _HeaderReverse; }
            set { _HeaderReverse = value; }
        }

        public bool HeaderVisible
        {
            get { return _HeaderVisible; }
            set { _HeaderVisible = value; }
        }

        public bool WordWrap
        {
            get { return _WordWrap; }
            set { _WordWrap = value; }
        }
        public bool VisibleToolTip
        {
            get { return _VisibleToolTip; }
            set { _VisibleToolTip = value; }
        }

        public bool MultiSelect
        {
            get { return _MultiSelect; }
            set { _MultiSelect = value; }
        }
        #endregion
    }
    #endregion

}
