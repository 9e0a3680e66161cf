/*
 * Serializable carrier for one tsbPayee row, holding payee number, name and kind as strings.
 */
using System;

namespace tsbPayeeT.Domain.DTOs
{
    /// <summary>
    /// 受款人 (tsbPayee)
    /// </summary>
    [Serializable]
    public class tsbPayeeDTO
    {
        public string tsbPayeeNo { get; set; }

        public string tsbPayeeName { get; set; }

        public string tsbPayeeKind { get; set; }
    }
}
