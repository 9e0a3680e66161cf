/*
 * Serializable carrier for one row of the tsbPayeeRole table, holding its role number and name.
 */
using System;

namespace tsbPayeeRoleT.Domain.DTOs
{
    /// <summary>
    /// 對象類別 (tsbPayeeRole)
    /// </summary>
    [Serializable()]
    public class tsbPayeeRoleDTO
    {
        public string tsbPayeeRoleNo { get; set; }

        public string tsbPayeeRoleName { get; set; }
    }
}
