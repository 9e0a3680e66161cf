/*
 * Contract for fetching all payees as tsbPayeeDTO objects, unfiltered.
 */
using System.Collections.Generic;
using tsbPayeeT.Domain.DTOs;

namespace tsbPayeeT.Interface.Service
{
    public interface ItsbPayeeService
    {
        IEnumerable<tsbPayeeDTO> SelectAllData();
    }
}
