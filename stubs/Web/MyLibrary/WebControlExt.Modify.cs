// Stand-in for the organisation library MyLibrary.WebControlExt: the members Modify.aspx adds (enable all inputs, show or hide one control, read one control's value).
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace MyLibrary
{
    public static partial class WebControlExt
    {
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
