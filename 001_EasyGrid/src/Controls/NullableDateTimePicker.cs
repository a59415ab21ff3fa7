/*
 * Extends DateTimePicker with a null state. While _isNull is set, Value returns null and the box
 * shows the NullValue text. Picking from the calendar or setting a date leaves that state; Delete,
 * Backspace or assigning null or DBNull enter it. The base control is kept in Custom format, and
 * every display change goes through ApplyFormat, which builds base.CustomFormat from the null
 * state and the shadowed Format and CustomFormat. ValueChanged is raised on entering the null
 * state, on leaving it with an unchanged date, and by the base control when the date itself
 * changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace EasyGrid.Controls
{
    /// <summary>
    /// 値なし（null）を持てる DateTimePicker
    /// 値なしの間は NullValue の文字列を表示し、Value は null を返す
    /// </summary>
    public class NullableDateTimePicker : System.Windows.Forms.DateTimePicker
    {
        /// <summary>
        /// While true, base.Value still holds the last date; only the getter and the display hide
        /// it.
        /// </summary>
        private bool _isNull = false;
        private string _NullValue = " ";
        private DateTimePickerFormat _Format = DateTimePickerFormat.Long;
        private string _CustomFormat = null;

        public NullableDateTimePicker()
        {
            // The base stays in Custom for good; the shadowed Format below only chooses which
            // pattern ApplyFormat writes.
            base.Format = DateTimePickerFormat.Custom;
            ApplyFormat();
        }

        /// <summary>
        /// 日付。null（または DBNull）で値なしになる
        /// </summary>
        [Bindable(true), Browsable(false), DefaultValue(null)]
        public new object Value
        {
            get
            {
                if (_isNull)
                    return null;
                return base.Value;
            }
            set
            {
                if (value == null || value == DBNull.Value)
                {
                    // Assigning null twice raises ValueChanged once.
                    if (!_isNull)
                    {
                        _isNull = true;
                        ApplyFormat();
                        OnValueChanged(EventArgs.Empty);
                    }
                }
                else
                {
                    // changed records whether this assignment leaves the null state.
                    bool changed = _isNull;
                    _isNull = false;
                    ApplyFormat();
                    // Convert.ToDateTime takes DateTime values and convertible text; other values
                    // throw here.
                    DateTime dt = Convert.ToDateTime(value);
                    // A different date goes to base.Value, whose own change raises ValueChanged;
                    // the same date raises nothing from the base, so the event is raised here when
                    // only the null state ended.
                    if (base.Value != dt)
                        base.Value = dt;
                    else if (changed)
                        OnValueChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 値なしの時に表示する文字列
        /// </summary>
        [DefaultValue(" ")]
        public string NullValue
        {
            get { return _NullValue; }
            set
            {
                _NullValue = value;
                ApplyFormat();
            }
        }

        [DefaultValue(DateTimePickerFormat.Long)]
        public new DateTimePickerFormat Format
        {
            get { return _Format; }
            set
            {
                _Format = value;
                ApplyFormat();
            }
        }

        [DefaultValue(null)]
        public new string CustomFormat
        {
            get { return _CustomFormat; }
            set
            {
                _CustomFormat = value;
                ApplyFormat();
            }
        }

        /// <summary>
        /// 表示用の書式を設定して描き直す
        /// </summary>
        private void ApplyFormat()
        {
            base.CustomFormat = GetDisplayFormat();
            Invalidate();
        }

        /// <summary>
        /// 表示用の書式（値なしなら NullValue を引用符で囲んで文字列として出す）
        /// </summary>
        private string GetDisplayFormat()
        {
            if (_isNull)
                return "'" + (_NullValue ?? "").Replace("'", "") + "'";

            // Short, Time and Long map to the current culture's patterns; Custom uses
            // _CustomFormat as given.
            switch (_Format)
            {
                case DateTimePickerFormat.Short:
                    return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                case DateTimePickerFormat.Time:
                    return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
                case DateTimePickerFormat.Custom:
                    return _CustomFormat;
                default:
                    return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
            }
        }

        /// <summary>
        /// カレンダーで選んだら値ありに戻す
        /// </summary>
        protected override void OnCloseUp(EventArgs e)
        {
            // base.Value already holds the date picked in the calendar, so assigning it leaves the
            // null state and shows that date.
            if (_isNull)
                Value = base.Value;
            base.OnCloseUp(e);
        }

        /// <summary>
        /// Delete / BackSpace で値なしにする
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                Value = null;
                // Handled is set before the base runs, and KeyDown handlers still receive the
                // event.
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }
    }
}
