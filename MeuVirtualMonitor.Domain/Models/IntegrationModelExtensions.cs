using System.IO;
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Domain.Models
{
    public static class IntegrationModelExtensions
    {
        public static void SaveToFile(this IntegrationModel integrationModel)
        {
            lock (thisLock)
            {
                var arquivoJson = CaminhoPadrao.GetPathSubPasta("Dados", Path.GetFileName(integrationModel.Integration + ".json"));
                var jsonStatus = integrationModel.GetJsonFromObject();
                ArquivoDiretorio.GravarArquivo(arquivoJson, jsonStatus);
            }
        }
        private static readonly object thisLock = new object();
    }
}
