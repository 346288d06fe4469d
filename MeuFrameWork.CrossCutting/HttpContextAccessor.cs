/*
 * Supplies an environment by creating a new Ambiente on every call.
 */
namespace MeuFrameWork.CrossCutting
{
    public class HttpContextAccessor : IHttpContextAccessor
    {
        public IAmbiente GetAmbiente()
        {
            return new Ambiente();
        }
    }
}
