namespace shareFunction01
{
    /// <summary>
    /// 用途別類別 (codOutlayCode.oulKind)；非一般類別的明細必須有受款人
    /// </summary>
    public enum OutlayCodeKindEnum
    {
        一般 = 0,
        補助 = 1,
        委辦 = 2
    }
}
