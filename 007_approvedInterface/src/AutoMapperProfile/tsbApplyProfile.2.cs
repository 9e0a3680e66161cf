using approved.Domain;
using approved.Domain.DTOs;
using AutoMapper;

namespace approved.Interface.AutoMapperProfile
{
    /// <summary>
    /// Registers both mapping directions so either form converts to the other.
    /// </summary>
    public class tsbApplyProfile : Profile
    {
        protected override void Configure()
        {
            Mapper.CreateMap<tsbApply, tsbApplyDTO>();
            // Without this reverse map, converting the DTO back to tsbApply fails.
            Mapper.CreateMap<tsbApplyDTO, tsbApply>();
        }
    }
}
