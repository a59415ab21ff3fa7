/*
 * Plain value type that holds a Type, two strings and four Color fields, with no behavior of its
 * own.
 */
using System;
using System.Drawing;

namespace CalriRen.Controls {
    public struct srtColor {
        public Type mType;
        public Color foreColor;
        public Color backColor;
        public string beforeCtrlName;
        public string afterCtrlName;
        public Color reforeColor;
        public Color rebackColor;
    }
}
