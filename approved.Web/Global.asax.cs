/*
 * Runs once at application start: it builds a Unity container that maps each service interface,
 * and one repository interface, to the class that implements it. The container is kept in
 * Application state under basePage.ContainerKey, which is where the pages' [Dependency] properties
 * are resolved from. AutoMapper's static configuration is then initialised with two profiles.
 * BuildContainer is public and static, so the same mappings can be built outside
 * Application_Start.
 */
using System;
using System.Configuration;
using System.Web;
using AutoMapper;
using Unity;
using Unity.Injection;

namespace approved.Web
{
    /// <summary>
    /// 網站啟動：建立 Unity 容器 (頁面注入的介面 → 程式的實作) 並初始化 AutoMapper
    /// </summary>
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            // The container is built once here and shared through application state under the key
            // that basePage defines.
            Application[Core.BaseForm.basePage.ContainerKey] = BuildContainer();
            // Both profiles must be added in this single Initialize, before any Mapper.Map call,
            // because the static Mapper knows only the maps configured here.
            Mapper.Initialize(cfg =>
            {
                cfg.AddProfile<approved.Interface.AutoMapperProfile.tsbApplyProfile>();
                cfg.AddProfile<shareFunction01.AutoMapperProfile.tsbDecideDtlProfile>();
            });
        }

        /// <summary>
        /// 各頁 [Dependency] 屬性的對應
        /// </summary>
        public static IUnityContainer BuildContainer()
        {
            // If the config file has no DefaultConnection entry, conn is null, and reading its
            // ConnectionString in the next registration throws, which stops startup.
            ConnectionStringSettings conn = ConfigurationManager.ConnectionStrings["DefaultConnection"];
            IUnityContainer container = new UnityContainer();
            // Only the repository gets explicit constructor arguments (connection string, then
            // provider name); the other classes are built through the constructor Unity picks. No
            // lifetime manager is given, so each resolve creates a new instance.
            container.RegisterType<approved.Interface.Repository.ItsbApplyRepository, approved.Repository.tsbApplyRepository>(new InjectionConstructor(conn.ConnectionString, conn.ProviderName));
            container.RegisterType<approved.Interface.Service.ItsbApplyService, approved.Service.tsbApplyService>();
            container.RegisterType<codPlanCodeT.Interface.Service.IcodPlanCodeService, codPlanCodeT.Service.codPlanCodeService>();
            container.RegisterType<codDepartNameT.Interface.Service.IcodDepartNameService, codDepartNameT.Service.codDepartNameService>();
            container.RegisterType<tsbCityT.Interface.Service.ItsbCityService, tsbCityT.Service.tsbCityService>();
            container.RegisterType<tsbPayeeRoleT.Interface.Service.ItsbPayeeRoleService, tsbPayeeRoleT.Service.tsbPayeeRoleService>();
            container.RegisterType<tsbPayeeGroupNameT.Interface.Service.ItsbPayeeGroupNameService, tsbPayeeGroupNameT.Service.tsbPayeeGroupNameService>();
            // The approved and tsbApplyT ItsbApplyService interfaces both resolve to the same
            // class, approved.Service.tsbApplyService.
            container.RegisterType<tsbApplyT.Interface.Service.ItsbApplyService, approved.Service.tsbApplyService>();
            container.RegisterType<tsbApplyDtlT.Interface.Service.ItsbApplyDtlService, tsbApplyDtlT.Service.tsbApplyDtlService>();
            container.RegisterType<tsbDecideT.Interface.Service.ItsbDecideService, tsbDecideT.Service.tsbDecideService>();
            container.RegisterType<tsbDecideDtlT.Interface.Service.ItsbDecideDtlService, tsbDecideDtlT.Service.tsbDecideDtlService>();
            container.RegisterType<codOutlayCodeT.Interface.Service.IcodOutlayCodeService, codOutlayCodeT.Service.codOutlayCodeService>();
            container.RegisterType<codBgtOriginT.Interface.Service.IcodBgtOriginService, codBgtOriginT.Service.codBgtOriginService>();
            container.RegisterType<codAccKindNameT.Interface.Service.IcodAccKindNameService, codAccKindNameT.Service.codAccKindNameService>();
            container.RegisterType<codBizNameT.Interface.Service.IcodBizNameService, codBizNameT.Service.codBizNameService>();
            container.RegisterType<tsbPayeeT.Interface.Service.ItsbPayeeService, tsbPayeeT.Service.tsbPayeeService>();
            return container;
        }
    }
}
