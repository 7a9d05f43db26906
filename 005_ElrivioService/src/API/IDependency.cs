namespace Elrivio.Service.API
{
    /// <summary>
    /// 服务标记接口：所有服务实现它，由 IocContainer 统一创建
    /// </summary>
    public interface IDependency
    {
    }
}
