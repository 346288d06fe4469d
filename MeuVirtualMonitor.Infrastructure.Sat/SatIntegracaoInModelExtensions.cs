/*
 * Caches SAT integration exchanges as JSON files. CarregarConteudo fills a model from a file saved
 * earlier, and GravarConteudo writes the model out unless it came from such a file.
 */
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public static class SatIntegracaoInModelExtensions
    {
        #region [ Methods ]

        public static SatIntegracaoInModel CarregarConteudo(this SatIntegracaoInModel model)
        {
            // Without a file name there is nothing to look up, so the model is returned unchanged.
            if (model.Arquivo.IsEmpty())
                return model;
            var caminho = model.GetArquivoIntegracao();
            var arquivo = ArquivoDiretorio.CarregarArquivo(caminho);
            if (arquivo.NotEmpty())
            {
                var sat = arquivo.GetObjectFromJson<SatIntegracaoInModel>();
                model.Conteudo = sat.Conteudo;
                model.RetornoStr = sat.RetornoStr;
                // Marks the model as loaded so that a later GravarConteudo does not rewrite the
                // same file.
                model.IsNaoProcessar = true;
            }
            return model;
        }

        public static void GravarConteudo(this SatIntegracaoInModel model)
        {
            if (model.IsNaoProcessar)
                return;
            var caminho = model.GetArquivoIntegracao();
            var conteudo = model.GetJsonFromObject(false);
            ArquivoDiretorio.GravarArquivo(caminho, conteudo);
        }
        /// <summary>
        /// The path lies in the Integracao subfolder, and the file name joins Arquivo and Tipo with
        /// dots and ends in .json.
        /// </summary>
        static string GetArquivoIntegracao(this SatIntegracaoInModel model) =>
            CaminhoPadrao.GetPathSubPasta("Integracao", $"{model.Arquivo}.{model.Tipo}.json", true, null);

        #endregion [ Methods ]
    }
}
