/*
 * Lifetimes of a registration: one instance for all containers, one per container, or a new one
 * on every resolve.
 */
namespace MeuFrameWork.CrossCutting
{
    public enum RegisterStyle
    {
        Singleton,
        Scope,
        Transient
    }
}
