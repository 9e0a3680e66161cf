// Stand-in for the organisation library MyLibrary.WebControlExt (read/write web controls by ID, enable all inputs, show or hide one control; dictionary keys are the control IDs without their three-letter prefix, e.g. txttsbApplyWordNum -> tsbApplyWordNum).
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace MyLibrary
{
    public static partial class WebControlExt
    {
        /// <summary>找子控制項 (含樣板與非命名容器內)</summary>
        public static Control FindControlById(Control pParent, string pID)
        {
            Control found = pParent.FindControl(pID);
            if (found != null)
                return found;
            foreach (Control child in pParent.Controls)
            {
                if (child.ID == pID)
                    return child;
                found = FindControlById(child, pID);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>讀出容器內各輸入控制項的值，鍵為去掉前三碼的 ID</summary>
        public static void GetControlsValue(this Control pParent, Dictionary<string, string> pValues)
        {
            foreach (Control item in pParent.Controls)
            {
                string value = null;
                if (item is ListControl)
                    value = ((ListControl)item).SelectedValue;
                else if (item is CheckBox)
                    value = ((CheckBox)item).Checked.ToString();
                else if (item is TextBox)
                    value = ((TextBox)item).Text;
                else if (item is HiddenField)
                    value = ((HiddenField)item).Value;
                else if (item is HtmlInputControl)
                    value = ((HtmlInputControl)item).Value;
                else
                    GetControlsValue(item, pValues);

                if (value != null && item.ID != null && item.ID.Length > 3)
                    pValues[item.ID.Substring(3)] = value;
            }
        }

        /// <summary>依字典把值寫回容器內的輸入控制項</summary>
        public static void SetControlsValue(this Control pParent, Dictionary<string, string> pValues)
        {
            if (pValues == null)
                return;
            foreach (Control item in pParent.Controls)
            {
                string value;
                if (item.ID != null && item.ID.Length > 3 && pValues.TryGetValue(item.ID.Substring(3), out value))
                    SetValue(item, value);
                else if (!(item is ListControl))
                    SetControlsValue(item, pValues);
            }
        }

        /// <summary>設定單一控制項的值</summary>
        public static void SetControlValue(this Control pParent, string pID, string pValue)
        {
            Control item = FindControlById(pParent, pID);
            if (item != null)
                SetValue(item, pValue);
        }

        /// <summary>設定控制項的工具提示</summary>
        public static void SetControlToolTip(this Control pControl, string pToolTip)
        {
            if (pControl is WebControl)
                ((WebControl)pControl).ToolTip = pToolTip;
            else if (pControl is HtmlControl)
                ((HtmlControl)pControl).Attributes["title"] = pToolTip;
        }

        /// <summary>設定單一控制項可否輸入</summary>
        public static void SetControlsEnable(this Control pParent, string pID, bool pEnable)
        {
            Control item = FindControlById(pParent, pID);
            if (item is WebControl)
                ((WebControl)item).Enabled = pEnable;
            else if (item is HtmlControl)
                ((HtmlControl)item).Disabled = !pEnable;
        }

        private static void SetValue(Control pItem, string pValue)
        {
            if (pItem is ListControl)
            {
                ListControl list = (ListControl)pItem;
                ListItem listItem = list.Items.FindByValue(pValue ?? "");
                if (listItem != null)
                {
                    list.ClearSelection();
                    listItem.Selected = true;
                }
            }
            else if (pItem is CheckBox)
                ((CheckBox)pItem).Checked = pValue == "1" || string.Equals(pValue, "true", System.StringComparison.OrdinalIgnoreCase);
            else if (pItem is HiddenField)
                ((HiddenField)pItem).Value = pValue;
            else if (pItem is HtmlInputControl)
                ((HtmlInputControl)pItem).Value = pValue;
            else if (pItem is HyperLink)
                ((HyperLink)pItem).Text = pValue;
            else if (pItem is ITextControl)
                ((ITextControl)pItem).Text = pValue;
        }

        /// <summary>設定容器內所有輸入控制項與按鈕可否輸入</summary>
        public static void SetControlsEnable(this Control pParent, bool pEnable)
        {
            foreach (Control item in pParent.Controls)
            {
                if (item is WebControl && (item is IPostBackDataHandler || item is IButtonControl))
                    ((WebControl)item).Enabled = pEnable;
                else if (item is HtmlInputControl)
                    ((HtmlInputControl)item).Disabled = !pEnable;
                SetControlsEnable(item, pEnable);
            }
        }

        /// <summary>設定單一控制項是否顯示</summary>
        public static void SetControlVisible(this Control pParent, string pID, bool pVisible)
        {
            Control item = FindControlById(pParent, pID);
            if (item != null)
                item.Visible = pVisible;
        }

        /// <summary>讀取單一控制項的值 (沒有該控制項時為 null)</summary>
        public static string GetControlValue(this Control pParent, string pID, EnumExt.ControlValueType pType)
        {
            ITextControl item = FindControlById(pParent, pID) as ITextControl;
            return item == null ? null : item.Text;
        }
    }
}
