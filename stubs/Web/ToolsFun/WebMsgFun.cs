// Stand-in for the organisation library ToolsFun.WebMsgFun (writes a browser alert straight into the response).
using System.Text;
using System.Web;

namespace ToolsFun
{
    public static partial class WebMsgFun
    {
        /// <summary>輸出訊息視窗</summary>
        public static void Show(string pMessage)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.ContentType = "text/html";
            response.Charset = "utf-8";
            response.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"/></head><body><p>" + HttpUtility.HtmlEncode(pMessage)
                + "</p><script>alert(" + JsString(pMessage) + ");</script></body></html>");
        }

        /// <summary>JavaScript 字串常值 (含引號)</summary>
        public static string JsString(string pValue)
        {
            StringBuilder sb = new StringBuilder("\"");
            foreach (char c in pValue ?? "")
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\'': sb.Append("\\'"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '<': sb.Append("\\u003c"); break;
                    case '>': sb.Append("\\u003e"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.Append('"').ToString();
        }
    }
}
