// Stand-in for the organisation library MyLibrary.WebPage (per-page settings store): settings come from the model's defaults, overridden by web.config appSettings "<page>.<property>".
using System;
using System.Configuration;
using System.Reflection;

namespace MyLibrary
{
    public static partial class WebPage
    {
        /// <summary>取得頁面設定 (例：appSettings "Default.PageSize")</summary>
        public static T GetPageSettingsByModel<T>(string pPageName) where T : new()
        {
            T model = new T();
            foreach (PropertyInfo prop in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                string value = ConfigurationManager.AppSettings[pPageName + "." + prop.Name];
                if (value != null && prop.CanWrite)
                    prop.SetValue(model, Convert.ChangeType(value, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType), null);
            }
            return model;
        }
    }
}
