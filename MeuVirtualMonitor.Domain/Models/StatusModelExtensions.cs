using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Domain.Models
{
    public static class StatusModelExtensions
    {
        public static void SaveToFile(this StatusModel statusModel)
        {
            lock (thisLock)
            {
                var arquivoJson = CaminhoPadrao.GetPathSubPasta("Dados", "status.json");
                var jsonStatus = statusModel.GetJsonFromObject();
                ArquivoDiretorio.GravarArquivo(arquivoJson, jsonStatus);
            }
        }
        private static readonly object thisLock = new object();
    }
}
