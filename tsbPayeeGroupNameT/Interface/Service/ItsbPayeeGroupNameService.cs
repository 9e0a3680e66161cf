/*
 * Contract for fetching all payee groups as tsbPayeeGroupNameDTO objects, with no filter
 * parameters.
 */
using System.Collections.Generic;
using tsbPayeeGroupNameT.Domain.DTOs;

namespace tsbPayeeGroupNameT.Interface.Service
{
    public interface ItsbPayeeGroupNameService
    {
        IEnumerable<tsbPayeeGroupNameDTO> SelectAllData();
    }
}
