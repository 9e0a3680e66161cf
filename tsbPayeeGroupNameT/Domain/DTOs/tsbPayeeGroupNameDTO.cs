/*
 * Serializable carrier for one row of the tsbPayeeGroupName table, holding its group number and
 * name as strings.
 */
using System;

namespace tsbPayeeGroupNameT.Domain.DTOs
{
    /// <summary>
    /// 對象群組 (tsbPayeeGroupName)
    /// </summary>
    [Serializable()]
    public class tsbPayeeGroupNameDTO
    {
        public string tsbPayeeGroupNo { get; set; }

        public string tsbPayeeGroupName { get; set; }
    }
}
