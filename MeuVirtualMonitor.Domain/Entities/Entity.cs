namespace MeuVirtualMonitor.Domain.Entities
{
    public abstract class Entity
    {
        protected Entity() { }
    }
}
