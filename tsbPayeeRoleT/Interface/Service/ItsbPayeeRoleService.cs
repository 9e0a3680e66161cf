/*
 * Contract for fetching all payee roles as tsbPayeeRoleDTO objects, unfiltered.
 */
using System.Collections.Generic;
using tsbPayeeRoleT.Domain.DTOs;

namespace tsbPayeeRoleT.Interface.Service
{
    public interface ItsbPayeeRoleService
    {
        IEnumerable<tsbPayeeRoleDTO> SelectAllData();
    }
}
