// Stand-in for the organisation library MyLibrary.EnumExt: the kind of control WebControlExt.GetControlValue reads.
namespace MyLibrary
{
    public static class EnumExt
    {
        /// <summary>控制項種類</summary>
        public enum ControlValueType
        {
            文字方塊
        }
    }
}
