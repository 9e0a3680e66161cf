/*
 * Carries one city row, its ID and name, as read from tsbCity.
 */
using System;

namespace tsbCityT.Domain.DTOs
{
    /// <summary>
    /// 縣市 (tsbCity)
    /// </summary>
    [Serializable()]
    public class tsbCityDTO
    {
        public string tsbCityID { get; set; }

        public string tsbCityName { get; set; }
    }
}
