/*
 * Registers one AutoMapper map from tsbDecideDtlT's detail DTO to shareFunction01.tsbDecideDtlDTO;
 * Global adds this profile at start.
 */
using AutoMapper;

namespace shareFunction01.AutoMapperProfile
{
    /// <summary>
    /// 核定明細 DTO 轉成共用函式使用的核定明細 (依成員名稱對應)
    /// </summary>
    public class tsbDecideDtlProfile : Profile
    {
        public tsbDecideDtlProfile()
        {
            CreateMap<tsbDecideDtlT.Domain.DTOs.tsbDecideDtlDTO, tsbDecideDtlDTO>();
        }
    }
}
