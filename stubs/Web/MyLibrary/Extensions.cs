// Stand-in for the organisation library's namespace MyLibrary.Extensions, which Payee.aspx.cs and Payee2.aspx.cs import; the extension members they call (GetControlsValue, SetControlsValue, GetValue) are in the MyLibrary stubs.
namespace MyLibrary.Extensions
{
    /// <summary>命名空間 MyLibrary.Extensions (本頁所用的擴充方法在 MyLibrary)</summary>
    public static class ExtensionsNamespace
    {
    }
}
