/*
 * Database dialects known to the framework.
 */
namespace MeuFrameWork.CrossCutting
{
    public enum DatabaseTipo
    {
        Oracle,
        SqLite
    }
}
