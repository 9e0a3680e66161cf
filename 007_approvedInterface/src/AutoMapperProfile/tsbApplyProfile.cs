using AutoMapper;
using approved.Domain;
using approved.Domain.DTOs;

namespace approved.Interface.AutoMapperProfile
{
    public class tsbApplyProfile : Profile
    {
        protected override void Configure()
        {
            // Two one-way maps: entity to DTO and DTO back to entity, matched by member name.
            AutoMapper.Mapper.CreateMap<tsbApply, tsbApplyDTO>();
            AutoMapper.Mapper.CreateMap<tsbApplyDTO, tsbApply>();

        }
    }
}
