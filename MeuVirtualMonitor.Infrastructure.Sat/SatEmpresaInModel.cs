/*
 * Company section of a request; all its fields come from BaseEmpresaInModel.
 */
namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public class SatEmpresaInModel : Domain.Models.BaseEmpresaInModel
    {
    }
}
