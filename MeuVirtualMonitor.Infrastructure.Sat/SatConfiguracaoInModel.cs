/*
 * Configuration section of a request; all its members are inherited from BaseSatInModel.
 */
using MeuVirtualMonitor.Domain.Models;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public class SatConfiguracaoInModel : BaseSatInModel
    {

    }
}
