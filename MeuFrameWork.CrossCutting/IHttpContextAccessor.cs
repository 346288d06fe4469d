/*
 * Supplies the environment of the current request.
 */
namespace MeuFrameWork.CrossCutting
{
    public interface IHttpContextAccessor
    {
        IAmbiente GetAmbiente();
    }
}
