// Stand-in for the organisation library MyLibrary.BindDataExt (binding list controls).
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace MyLibrary
{
    public static partial class BindDataExt
    {
        /// <summary>以字典繫結清單：鍵為值，值為顯示文字</summary>
        public static void BindListControlByDictData(ListControl pControl, Dictionary<string, string> pData)
        {
            pControl.DataSource = pData;
            pControl.DataValueField = "Key";
            pControl.DataTextField = "Value";
            pControl.DataBind();
        }
    }
}
