// Stand-in for the organisation library's namespace MyLibrary.Plugin: ToInt, the number conversion Modify.aspx uses on strings and amounts.
namespace MyLibrary.Plugin
{
    public static class ObjectExt
    {
        /// <summary>轉 int (可有千分位、小數捨去)，空值或無法轉換為 0</summary>
        public static int ToInt(this object pValue)
        {
            return DBConver.ToInt(pValue);
        }
    }
}
