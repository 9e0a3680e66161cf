/*
 * Registers AutoMapper maps both ways between tsbApply and tsbApplyDTO, so either type can be
 * mapped into the other.
 */
using AutoMapper;
using approved.Domain;
using approved.Domain.DTOs;

namespace approved.Interface.AutoMapperProfile
{
    public class tsbApplyProfile : Profile
    {
        public tsbApplyProfile()
        {
            CreateMap<tsbApply, tsbApplyDTO>();
            CreateMap<tsbApplyDTO, tsbApply>();
        }
    }
}
