/*
 * Builds the outlay-code choices for an application detail line. It runs the filtered query in
 * codOutlayCodeT01 and turns each resulting row (Value, Text) into a DDLOutlayCodeItem. The
 * arguments are passed through unchanged.
 */
using System.Collections.Generic;
using codOutlayCodeT.DAT;

namespace codOutlayCodeT.Biz
{
    public class codOutlayCodeTBase01
    {
        /// <summary>
        /// 申請明細可選的用途別選項 (ajax01 以 JSON 回傳)
        /// </summary>
        public List<codOutlayCodeT01.DDLOutlayCodeItem> getoulayJSONStringbyoutlayCode_For_CDGBCE(string tmpOutlayCode, string tmpBgtDepCode, int tmpOutlayYear)
        {
            return shareFunction01.DataToEntity.ToList<codOutlayCodeT01.DDLOutlayCodeItem>(
                new codOutlayCodeT01().getOutlayCodeItems_For_CDGBCE(tmpOutlayCode, tmpBgtDepCode, tmpOutlayYear));
        }
    }
}
