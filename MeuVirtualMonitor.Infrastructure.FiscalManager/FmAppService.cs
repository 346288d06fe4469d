/*
 * Handles each fiscal operation by taking an untyped parameter and parsing it into that
 * operation's XML input model through the model's extension method. It then passes the parsed
 * model to the common SetarComps step. Status, sale, cancellation, document query and voiding
 * operations return null. Both DANFE printing operations return the fixed success message whatever
 * the model holds.
 */
using MeuVirtualMonitor.Domain.Services;

namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    public class FmAppService : IFmAppService
    {
        private const string _mensagemDadosCancelamentoInvalido = "dados de cancelamento invalido";
        private const string _mensagemDadosVendaInvalido = "dados da venda invalido";
        private const string _mensagemEstadoNaoUtilizaComunicador = "estado nao utiliza o comunicador";
        private const string _mensagemDanfeSucesso = "impressao efetuada com sucesso";

        /// <summary>
        /// The parameter is expected to be an XML string rooted at consultarStatusOperacional.
        /// Every other operation follows the same order, parse then SetarComps, each with its own
        /// root element.
        /// </summary>
        public object ConsultarStatusOperacional(object parametros)
        {
            var model = parametros.GetFmConsultarStatusOperacionalInModel();
            SetarComps(model);
            return null;
        }

        public object EnviarDadosVenda(object parametros)
        {
            var model = parametros.GetFmEnviarDadosVendaInModel();
            SetarComps(model);
            return null;
        }

        public object EnviarDadosCancelamento(object parametros)
        {
            var model = parametros.GetFmEnviarDadosCancelamentoInModel();
            SetarComps(model);
            return null;
        }

        public object ConsultarDocumento(object parametros)
        {
            var model = parametros.GetFmConsultarDocumentoInModel();
            SetarComps(model);
            return null;
        }

        public object InutilizarDocumento(object parametros)
        {
            var model = parametros.GetFmInutilizarDocumentoInModel();
            SetarComps(model);
            return null;
        }

        public object ImprimirDanfe(object parametros)
        {
            var model = parametros.GetFmImprimirDanfeInModel();
            SetarComps(model);
            // The same constant is returned for the normal and cancellation DANFE prints, so a
            // caller cannot tell the two results apart by this value.
            return _mensagemDanfeSucesso;
        }

        public object ImprimirDanfeCancelamento(object parametros)
        {
            var model = parametros.GetFmImprimirDanfeCancelamentoInModel();
            SetarComps(model);
            return _mensagemDanfeSucesso;
        }

        /// <summary>
        /// Takes the model as FmBaseInModel, so a single method serves all seven request types
        /// through the company, configuration, printer and flag fields they share.
        /// </summary>
        private void SetarComps(FmBaseInModel model)
        {
            
        }
    }
}
