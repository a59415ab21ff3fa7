/*
 * Holds one drawing item in two shapes. pDrawItem keeps live System.Drawing objects (Color, Font,
 * Image) behind plain get/set properties. pItem carries the same values as primitives, strings and
 * bytes, so XmlSerializer can write each one as an attribute. pItem has no Selected counterpart,
 * so selection state lives only on pDrawItem. Both classes have public parameterless constructors,
 * which XmlSerializer needs in order to create pItem.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace MireRia
{
    /// <summary>
    /// Every property reads and writes its backing field directly with no checks, so negative
    /// sizes, a null font or a null image are stored as given.
    /// </summary>
    public class pDrawItem
    {
        private FileType _ftyp;
        private DrawType _dtyp;
        private bool _selected;
        private int _lock;
        private Color _fore_color;
        private Color _inside_color;
        private float _pos_x;
        private float _pos_y;
        private float _width;
        private float _height;
        private float _size;
        private float _angle;
        private int _layer;
        private System.Drawing.Font _font;
        private string _text;
        private System.Drawing.Image _img;  //picture

        public FileType fType { get { return _ftyp; } set { _ftyp = value; } }
        public DrawType dType { get { return _dtyp; } set { _dtyp = value; } }
        public bool Selected { get { return _selected;  } set { _selected = value; } }
        public int Lock { get { return _lock; } set { _lock = value; } }
        public float PosX { get { return _pos_x;} set { _pos_x = value;} }
        public float PosY { get { return _pos_y;} set { _pos_y = value; } }
        public float Width { get { return _width; } set { _width = value; } }
        public float Height { get { return _height; } set { _height = value; } }
        public string Text { get { return _text; } set { _text = value; } }
        public Color ForeColor { get { return _fore_color; } set { _fore_color = value; } }
        public Color InsideColor { get { return _inside_color; } set { _inside_color = value; } }
        /// <summary>
        /// PenSize is backed by _size, not by a field of the same name.
        /// </summary>
        public float PenSize { get { return _size; } set { _size = value; } }
        public float Angle { get { return _angle; } set { _angle = value; } }
        public int Layer { get { return _layer; } set { _layer = value; } } 
        /// <summary>
        /// Despite its name, FontStyle holds a whole Font object here. In pItem the same name is an
        /// int, and the font is split across FontName, FontStyle and FontSize.
        /// </summary>
        public Font FontStyle { get { return _font; } set { _font = value; } }
        public System.Drawing.Image Img { get { return _img; } set { _img = value; } }  //picture

        public pDrawItem()
        {
        }
    }

    /// <summary>
    /// The FileType and DrawType members of pDrawItem appear here as plain ints, and colors as
    /// strings, because attribute values must be simple text.
    /// </summary>
    [Serializable]
    public class pItem
    {
        [XmlAttribute("ftype")]
        public int fType { get; set; }
        [XmlAttribute("dtype")]
        public int dType { get; set; }
        [XmlAttribute("lock")]
        public int Lock { get; set; }
        [XmlAttribute("posx")]
        public float PosX { get; set; }
        [XmlAttribute("posy")]
        public float PosY { get; set; }
        [XmlAttribute("width")]
        public float Width { get; set; }
        [XmlAttribute("height")]
        public float Height { get; set; }
        [XmlAttribute("text")]
        public string Text { get; set; }
        [XmlAttribute("forecolor")]
        public string ForeColor { get; set; }
        [XmlAttribute("insidecolor")]
        public string InsideColor { get; set; }
        [XmlAttribute("pensize")]
        public float PenSize { get; set; }
        [XmlAttribute("angle")]
        public float Angle { get; set; }
        [XmlAttribute("layer")]
        public int Layer { get; set; } 
        [XmlAttribute("fontname")]
        public string FontName { get; set; }
        [XmlAttribute("fontstyle")]
        public int FontStyle { get; set; }
        [XmlAttribute("fontsize")]
        public float FontSize { get; set; }
        /// <summary>
        /// XmlSerializer writes a byte array attribute as base64 text, so the whole image is
        /// embedded in this one attribute.
        /// </summary>
        [XmlAttribute("img")]
        public byte[] Img { get; set; }

        public pItem()
        {
        }
    }
}
