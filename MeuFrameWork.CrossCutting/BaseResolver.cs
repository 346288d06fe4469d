/*
 * The static constructor runs AddInstall once, before the first Resolve, so every installer has
 * registered in the shared container before anything is resolved.
 */
namespace MeuFrameWork.CrossCutting {
    public class BaseResolver {
        static BaseResolver()
        {
            var container = AbstractContainer.Instance;
            container.AddInstall();
        }

        public static IInstance Resolve<IInstance>() where IInstance : class
        {
            return AbstractContainer.Instance.Resolve<IInstance>();
        }
    }
}
