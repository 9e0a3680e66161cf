/*
 * Page-setting models for the approval screens; the list page takes its grid page size from
 * DefaultPageSettingViewModel, and two of the models carry no settings.
 */
using System;

namespace approved.Web.ViewModels.Frmapproved_approved
{
    [Serializable]
    /// <summary>
    /// 共同設定
    /// </summary>
    public class PayeePageSettingViewModel
    {
        /// <summary>
        /// Starts at the same 10 rows per page as DefaultPageSettingViewModel.
        /// </summary>
        public PayeePageSettingViewModel()
        {
            this.PageSize = 10;
        }
        public int PageSize { get; set; }
    }
    /// <summary>
    /// 首頁設定
    /// </summary>
    [Serializable]
    public class DefaultPageSettingViewModel
    {
        public DefaultPageSettingViewModel()
        {
            // A new instance shows 10 rows per page until the setter changes it.
            this.PageSize = 10;
        }
        public int PageSize { get; set; }
    }
    /// <summary>
    /// 新增/修改設定
    /// </summary>
    [Serializable]
    public class ModifyPageSettingViewModel
    {
        public ModifyPageSettingViewModel()
        {
        }
    }
    /// <summary>
    /// 檢視設定
    /// </summary>
    [Serializable]
    public class ViewPageSettingViewModel
    {
        public ViewPageSettingViewModel()
        {

        }
    }
}
