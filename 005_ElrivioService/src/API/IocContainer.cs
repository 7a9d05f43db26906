/*
 * A lazily created, process-wide MEF container built from this assembly's parts. Callers get
 * services through GetInstance().Resolve<T>().
 */
using System.ComponentModel.Composition.Hosting;

namespace Elrivio.Service.API
{
    /// <summary>
    /// 服务容器（MEF）：按服务程序集中的 [Export]/[Import] 组装服务
    /// </summary>
    public class IocContainer
    {
        private static IocContainer instance;
        private static readonly object locker = new object();

        private readonly CompositionContainer container;

        private IocContainer()
        {
            // The true argument makes the container thread-safe. Resolve is called both from UI
            // handlers and from Main's background task.
            container = new CompositionContainer(new AssemblyCatalog(typeof(IocContainer).Assembly), true);
        }

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static IocContainer GetInstance()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads from each building one.
            if (instance == null)
            {
                lock (locker)
                {
                    if (instance == null)
                    {
                        instance = new IocContainer();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// 获取服务
        /// </summary>
        public T Resolve<T>()
        {
            // GetExportedValue throws when zero exports, or more than one, match T.
            return container.GetExportedValue<T>();
        }
    }
}
