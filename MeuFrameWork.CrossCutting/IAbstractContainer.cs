/*
 * The container contract: Register records an implementation for an interface, Resolve builds or
 * returns the instance registered for it.
 */
namespace MeuFrameWork.CrossCutting
{
    public interface IAbstractContainer
    {
        RegisterType Register<IInstance, TInstance>()
            where IInstance : class
            where TInstance : class, IInstance;

        IInstance Resolve<IInstance>() where IInstance : class;
    }
}
