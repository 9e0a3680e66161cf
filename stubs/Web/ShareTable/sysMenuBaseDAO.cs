// Stand-in for the organisation's menu rights DAO ShareTable.DAO.sysMenuBaseDAO (sysMenu.mnuMode such as "mod=2&RptMenuID=R01").
using System;
using System.Collections;

namespace ShareTable.DAO
{
    public partial class sysMenuBaseDAO : IDisposable
    {
        /// <summary>登入者在選單的模式 ("2" 等)；未登入或查無選單時為空字串 (沒有權限)</summary>
        public string checkMenu(string pMenuID, short pUserSysNo)
        {
            if (pUserSysNo <= 0)
                return "";
            return getMenuMode(pMenuID, "mod");
        }

        /// <summary>選單模式字串中某個參數的值</summary>
        public string getMenuMode(string pMenuID, string pKey)
        {
            SortedList menu = DB.SystemData.DAT.SysDataDT.GetMenuModeDT(pMenuID);
            foreach (string item in Convert.ToString(menu["mnuMode"]).Split('&'))
            {
                string[] pair = item.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals(pKey, StringComparison.OrdinalIgnoreCase))
                    return pair[1].Trim();
            }
            return "";
        }

        public void Dispose()
        {
        }
    }
}
