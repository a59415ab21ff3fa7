using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace EasyGrid
{
    #region class easyColumnsSetUI

    /// <summary>
    /// DesignSetting をプロパティーグリッドから easyColumnsSetDesigner で編集する
    /// </summary>
    public class easyColumnsSetUI : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// ダイアログを開き、確定なら編集後の設定を返す（キャンセルなら元の値）
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService edSvc = null;
            if (provider != null)
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null)
                return value;

            using (easyColumnsSetDesigner dlg = new easyColumnsSetDesigner())
            {
                dlg.ColumnsSet = (value as easyColumnsSet) ?? new easyColumnsSet();
                if (edSvc.ShowDialog(dlg) == DialogResult.OK)
                    return dlg.ColumnsSet;
            }
            return value;
        }
    }

    #endregion

    #region class easyColumnsSetConverter

    /// <summary>
    /// プロパティーグリッドで展開表示し、デザイナーのコードには new easyColumnsSet() と各プロパティーの設定で書き出す
    /// </summary>
    public class easyColumnsSetConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is easyColumnsSet)
                return new InstanceDescriptor(typeof(easyColumnsSet).GetConstructor(Type.EmptyTypes), null, false);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    #endregion
}
