// Stand-in for the organisation framework's Core.Model.PageBar (paging state of a list page).
using System;

namespace Core.Model
{
    [Serializable]
    public partial class PageBar
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int ItemsCount { get; set; }
        public int SelectedIndex { get; set; }
    }
}
