/*
 * Contract for reading the full city list as DTOs.
 */
using System.Collections.Generic;
using tsbCityT.Domain.DTOs;

namespace tsbCityT.Interface.Service
{
    public interface ItsbCityService
    {
        IEnumerable<tsbCityDTO> SelectAllData();
    }
}
