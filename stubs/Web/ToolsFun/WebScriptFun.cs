// Stand-in for the organisation library ToolsFun.WebScriptFun: Write("js:…") runs the script when the current page has loaded.
namespace ToolsFun
{
    public static class WebScriptFun
    {
        /// <summary>輸出用戶端程式碼 ("js:" 開頭)</summary>
        public static void Write(string pScript)
        {
            string script = pScript.StartsWith("js:") ? pScript.Substring(3) : pScript;
            MyLibrary.JavaScriptExt.RegisterStartupJS(script, script);
        }
    }
}
