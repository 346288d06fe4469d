/*
 * Runs NF-e and NFC-e operations through ServicosNFe and prints DANFEs. Each public method turns
 * its untyped parametros into a typed model, then calls SetarComps. SetarComps rebuilds the
 * printer name, a fresh ConfiguracaoDFe and a ServicosNFe for that request, so it must run before
 * _servicoNFe or _configuracaoDFe is read. Each response's cStat is checked against the codes that
 * operation accepts. Any other code throws an Exception carrying the full response text, and on
 * success that text is returned. Fields such as _nfeProc persist between calls on one instance.
 */
using System;
using NFe.Classes;
using NFe.Servicos;
using DFe.Classes.Flags;
using NFe.Danfe.Base;
using NFe.Danfe.Fast;
using MeuVirtualMonitor.Domain.Services;
using MeuVirtualMonitor.Domain.Extensions;
using MeuVirtualMonitor.Domain.Entities;
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Infrastructure.Data;
using NFe.Utils.NFe;
using NFe.Servicos.Retorno;
using NFe.Classes.Informacoes.Identificacao.Tipos;
using NFe.Classes.Servicos.Tipos;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    public class DfeAppService : IDfeAppService, IAppService
    {
        private const string _mensagemDadosCancelamentoInvalido = "dados de cancelamento invalido";
        private const string _mensagemDadosVendaInvalido = "dados da venda invalido";
        private const string _mensagemEstadoNaoUtilizaComunicador = "estado nao utiliza o comunicador";
        private const string _mensagemDanfeSucesso = "impressao efetuada com sucesso";
        private const string _mensagemChaveAcessoInvalida = "chave de acesso invalida";
        private const string _mensagemNumeroDocumentoInvalido = "numero documento invalido";
        private const string _mensagemModeloDocumentoInvalido = "modelo documento invalido";
        private const string _mensagemSerieInvalida = "serie invalida";
        private const string _mensagemModeloInvalido = "modelo invalido";
        private const string _mensagemAnoInvalido = "ano invalido";
        private const string _mensagemCnpjEmitenteInvalido = "cnpj emitente invalido";
        private const string _mensagemMotivoInvalido = "motivo invalido";
        private const string _mensagemProtocoloInvalido = "protocolo invalido";

        /// <summary>
        /// SetarComps sets this from the model's Impressora, and every Imprimir call receives it.
        /// </summary>
        private string _printerName;
        protected ConfiguracaoDFe _configuracaoDFe;
        protected ServicosNFe _servicoNFe;
        protected NFe.Classes.NFe _nfe;
        /// <summary>
        /// Holds the last note that EnviarDadosVenda authorized or ImprimirDanfe loaded on this
        /// instance. GetNfeProcAutorizado reuses it when the key matches.
        /// </summary>
        protected nfeProc _nfeProc;
        protected nfeProc _nfeProcCanc;
        protected NFe.Classes.Protocolo.protNFe _protNFe;
        
        public object ConsultarStatusOperacional(object parametros)
        {
            var model = parametros.GetDfeConsultarStatusOperacionalInModel();
            SetarComps(model);

            var retStatus = _servicoNFe.NfeStatusServico();
            if (!retStatus.Retorno.cStat.In(107))
                throw new Exception(retStatus.RetornoCompletoStr);
            
            return retStatus.RetornoCompletoStr;
        }

        public object EnviarDadosVenda(object parametros)
        {
            var model = parametros.GetDfeEnviarDadosVendaInModel();
            SetarComps(model);
            
            _nfe = GetDadosVenda(model);
            if (_nfe == null)
                throw new Exception(_mensagemDadosVendaInvalido);

            // A missing lot id and a missing synchronization flag both default to 1. The flag is
            // parsed from its text, e.g. "1", as a numeric value.
            var idLote = model.IdLote ?? 1;
            var indicadorSincronizacao = model.Configuracao.IndicadorSincronizacao ?? 1;
            IndicadorSincronizacao indicador;
            Enum.TryParse<IndicadorSincronizacao>(indicadorSincronizacao.ToString(), out indicador);
            var retEnvio = _servicoNFe.NFeAutorizacao(idLote, indicador, new System.Collections.Generic.List<NFe.Classes.NFe>() { _nfe }, false);
            // Both 100 and 103 are accepted. The protNFe from the response is paired with the sent
            // note into _nfeProc, for printing now and for a later cancellation on this instance.
            if (!retEnvio.Retorno.cStat.In(100, 103))
                throw new Exception(retEnvio.RetornoCompletoStr);

            _protNFe = retEnvio.Retorno.protNFe;
            _nfeProc = GetNfeProc(_nfe, _protNFe);

            // Printing happens unless IsImprimirDanfe is explicitly false. This GetImpressor
            // overload passes no detail or QR layout options.
            var imprimirDfe = model.IsImprimirDanfe ?? true;
            if (imprimirDfe)
            {
                var impressao = GetImpressor(model, _nfeProc, false);
                impressao.Imprimir(false, _printerName);
            }
            
            return retEnvio.RetornoCompletoStr;
        }

        public object EnviarDadosCancelamento(object parametros)
        {
            var model = parametros.GetDfeEnviarDadosCancelamentoInModel();
            SetarComps(model);

            // IdLote and SequenciaEvento default to 1 when absent. Each required text goes through
            // Validar with its own message before the request is sent.
            var idLote = model.IdLote ?? 1;
            var sequenciaEvento = model.SequenciaEvento ?? 1;
            var chaveAcesso = model.ChaveAcesso.Validar(_mensagemChaveAcessoInvalida);
            var protocolo = model.Protocolo.Validar(_mensagemProtocoloInvalido);
            var cnpj = model.Empresa.CNPJ.Validar(_mensagemCnpjEmitenteInvalido);
            var motivo = model.Motivo.Validar(_mensagemMotivoInvalido);
            var retEnvio = _servicoNFe.RecepcaoEventoCancelamento(idLote, sequenciaEvento, protocolo, chaveAcesso, motivo, cnpj);
            // Codes 101 and 573 are accepted. Printing the note as cancelled needs the authorized
            // nfeProc, taken from memory or from the saved XML folder. If neither has it, the
            // method still returns the response without printing.
            if (!retEnvio.Retorno.cStat.In(101, 573))
                throw new Exception(retEnvio.RetornoCompletoStr);

            var imprimirDfe = model.IsImprimirDanfe ?? true;
            var nfeProcCancelado = imprimirDfe ? GetNfeProcAutorizado(chaveAcesso) : null;
            if (nfeProcCancelado != null)
            {
                var impressao = GetImpressor(model, nfeProcCancelado, true);
                impressao.Imprimir(false, _printerName);
            }
            

            return retEnvio.RetornoCompletoStr;
        }

        public object InutilizarDocumento(object parametros)
        {
            var model = parametros.GetDfeInutilizarDocumentoInModel();
            SetarComps(model);

            var cnpj = model.Empresa.CNPJ.Validar(_mensagemCnpjEmitenteInvalido);
            var nAno = int.Parse(model.Ano.Validar(_mensagemAnoInvalido).ToString("00"));
            var nSerie = model.Serie.Validar(_mensagemSerieInvalida);
            var modelo = (ModeloDocumento)model.ModeloDocumento.Validar(_mensagemModeloInvalido);
            var nDoc = model.NumeroDocumento.Validar(_mensagemNumeroDocumentoInvalido);
            var motivo = model.Motivo.Validar(_mensagemMotivoInvalido);
            // The same number is passed as first and last, so each call voids one document number.
            // The accepted codes are read from infInut, not from a top-level cStat.
            var retInut = _servicoNFe.NfeInutilizacao(cnpj, nAno, modelo, nSerie, nDoc, nDoc, motivo);
            if (!retInut.Retorno.infInut.cStat.In(102, 206, 256, 563))
                throw new Exception(retInut.RetornoCompletoStr);

            return retInut.RetornoCompletoStr;
        }
        
        public object ConsultarDocumento(object parametros)
        {
            var model = parametros.GetDfeConsultarDocumentoInModel();
            SetarComps(model);

            var chaveAcesso = model.ChaveAcesso.Validar(_mensagemChaveAcessoInvalida);
            var retProcess = _servicoNFe.NfeConsultaProtocolo(chaveAcesso);
            if (!retProcess.Retorno.cStat.In(100, 101, 102))
                throw new Exception(retProcess.RetornoCompletoStr);

            return retProcess.RetornoCompletoStr;
        }

        /// <summary>
        /// Prints from the document text in the model without contacting the web service. Layout
        /// options are read from the repository's default configuration before SetarComps runs.
        /// </summary>
        public object ImprimirDanfe(object parametros)
        {
            var model = parametros.GetDfeImprimirDanfeInModel();
            var nfceRepository = new NfceRepository();
            var configuracao = nfceRepository.BuscarConfigPadrao();

            // DetalheVendaNormal maps "NaoImprimir" to 0, "UmaLinha" to 1, and anything else, null
            // included, to 2. LayoutQrCode "Abaixo" gives 0, and anything else gives 1. Only the
            // NFC-e printer receives these values.
            var detalheVenda = 2;

            if (configuracao.DetalheVendaNormal == "NaoImprimir")
                detalheVenda = 0;

            else if (configuracao.DetalheVendaNormal == "UmaLinha")
                detalheVenda = 1;

            var layoutQrCode = 1;
            if (configuracao.LayoutQrCode == "Abaixo")
                layoutQrCode = 0;

            SetarComps(model);
            _nfeProc = GetDadosVendaProc(model);
            if (_nfeProc == null)
                throw new Exception(_mensagemDadosVendaInvalido);

            var impressao = GetImpressor(model, _nfeProc, false, detalheVenda, layoutQrCode);
            impressao.Imprimir(false, _printerName);

            return _mensagemDanfeSucesso;
        }

        public object ImprimirDanfeCancelamento(object parametros)
        {
            var model = parametros.GetDfeImprimirDanfeCancelamentoInModel();
            var nfceRepository = new NfceRepository();
            var configuracao = nfceRepository.BuscarConfigPadrao();

            var detalheVenda = 2;

            if (configuracao.DetalheVendaNormal == "NaoImprimir")
                detalheVenda = 0;

            else if (configuracao.DetalheVendaNormal == "UmaLinha")
                detalheVenda = 1;

            var layoutQrCode = 1;
            if (configuracao.LayoutQrCode == "Abaixo")
                layoutQrCode = 0;

            SetarComps(model);
            // Parses DadosVenda directly as an nfeProc, skipping the contingency path that
            // ImprimirDanfe uses, and prints it marked as cancelled.
            _nfeProcCanc = GetDadosCancelamentoProc(model);
            if (_nfeProcCanc == null)
                throw new Exception(_mensagemDadosCancelamentoInvalido);

            var impressao = GetImpressor(model, _nfeProcCanc, true, detalheVenda, layoutQrCode);
            impressao.Imprimir(false, _printerName);

            return _mensagemDanfeSucesso;
        }

        /// <summary>
        /// Order matters here: GetServicosNFe reads _configuracaoDFe, so the configuration must be
        /// built first. Each call replaces all three fields.
        /// </summary>
        private void SetarComps(DfeBaseInModel model)
        {
            _printerName = model.Impressora.GetPrinterName();
            _configuracaoDFe = GetConfiguracaoServico(model);
            _servicoNFe = GetServicosNFe(model);
        }

        private ConfiguracaoDFe GetConfiguracaoServico(DfeBaseInModel model)
        {
            return new ConfiguracaoDFe(model);
        }

        private ServicosNFe GetServicosNFe(DfeBaseInModel model)
        {
            return new ServicosNFe(_configuracaoDFe.CfgServico);
        }
                
        /// <summary>
        /// Chooses the printer from the document's mod. NFC-e receives the detail and QR layout
        /// options, NF-e ignores them, and any other model yields null.
        /// </summary>
        private IImpressorDFe GetImpressor(DfeBaseInModel model, nfeProc proc, bool documentoCancelado, int detalheVenda, int layoutQrCode)
        {
            var logoMarca = GetLogoMarca(model);
            switch (proc.NFe.infNFe.ide.mod)
            {
                case ModeloDocumento.NFCe:
                    return new ImpressorNfce(proc, logoMarca, documentoCancelado, detalheVenda, layoutQrCode);

                case ModeloDocumento.NFe:
                    return new ImpressorNfe(proc, logoMarca, documentoCancelado);

                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Makes the same choice as the overload above, but builds the NFC-e printer without detail
        /// or QR layout options.
        /// </summary>
        private IImpressorDFe GetImpressor(DfeBaseInModel model, nfeProc proc, bool documentoCancelado)
        {
            var logoMarca = GetLogoMarca(model);
            switch (proc.NFe.infNFe.ide.mod)
            {
                case ModeloDocumento.NFCe:
                    return new ImpressorNfce(proc, logoMarca, documentoCancelado);

                case ModeloDocumento.NFe:
                    return new ImpressorNfe(proc, logoMarca, documentoCancelado);

                default:
                    break;
            }

            return null;
        }

        private NFe.Classes.NFe GetDadosVenda(DfeEnviarDadosVendaInModel model)
        {
            // A null IsBase64 is treated as false, so the text is parsed as XML unchanged.
            var dadosVenda = model.IsBase64.GetValueOrDefault() ? model.DadosVenda.Base64Decode() : model.DadosVenda;
            
            return NFe.Utils.NFe.ExtNFe.CarregarDeXmlString(new NFe.Classes.NFe(), dadosVenda);
        }

        /// <summary>
        /// A contingency NFC-e is assembled from its separate note and protocol. Otherwise the
        /// whole text must be an nfeProc document.
        /// </summary>
        private nfeProc GetDadosVendaProc(DfeEnviarDadosVendaInModel model)
        {
            var dadosVenda = model.IsBase64.GetValueOrDefault() ? model.DadosVenda.Base64Decode() : model.DadosVenda;

            var nfeProcContingencia = GetDadosVendaProcContingencia(dadosVenda);
            if (nfeProcContingencia != null)
                return nfeProcContingencia;

            return ExtNfeProc.CarregarDeXmlString(new nfeProc(), dadosVenda);
        }

        private nfeProc GetDadosCancelamentoProc(DfeEnviarDadosVendaInModel model)
        {
            var dadosVenda = model.IsBase64.GetValueOrDefault() ? model.DadosVenda.Base64Decode() : model.DadosVenda;
            return ExtNfeProc.CarregarDeXmlString(new nfeProc(), dadosVenda);
        }

        private nfeProc GetNfeProc(NFe.Classes.NFe nfe, NFe.Classes.Protocolo.protNFe protNFe)
        {
            return new nfeProc()
            {
                NFe = nfe,
                protNFe = protNFe                
            };
        }
        
        /// <summary>
        /// A nota da chave, autorizada nesta execucao ou gravada pelo servico na pasta DFe; null quando nao encontrada
        /// </summary>
        private nfeProc GetNfeProcAutorizado(string chaveAcesso)
        {
            // Reuses the note authorized earlier on this instance when its protocol carries the
            // same key. The comparison is ordinal and tolerates a null anywhere in the chain.
            if (_nfeProc?.protNFe?.infProt?.chNFe == chaveAcesso)
                return _nfeProc;

            // Otherwise it reads "<chave>-procNFe.xml" from the configured save folder. A missing
            // file gives null rather than an exception.
            var arquivo = System.IO.Path.Combine(_configuracaoDFe.CfgServico.DiretorioSalvarXml, chaveAcesso + "-procNFe.xml");
            return System.IO.File.Exists(arquivo) ? ExtNfeProc.CarregarDeXmlString(new nfeProc(), System.IO.File.ReadAllText(arquivo)) : null;
        }

        private byte[] GetLogoMarca(DfeBaseInModel model)
        {
            // A blank value means no logo. A non-blank value that is not valid Base64 makes
            // Convert.FromBase64String throw FormatException.
            if (!string.IsNullOrWhiteSpace(model.Configuracao.ImagemLogotipo))
            {
                return Convert.FromBase64String(model.Configuracao.ImagemLogotipo);
            }

            return null;
        }

        /// <summary>
        /// Returns null when GetNFe yields nothing or the parsed note fails IsContingenciaNFCe, so
        /// the caller falls back to plain nfeProc parsing. Otherwise it pairs that note with the
        /// protocol that GetProtocolo extracts.
        /// </summary>
        private nfeProc GetDadosVendaProcContingencia(string dadosVenda)
        {
            var xmlNFe = dadosVenda.GetNFe();
            if (xmlNFe.IsEmpty())
                return null;

            var nfe = NFe.Utils.NFe.ExtNFe.CarregarDeXmlString(new NFe.Classes.NFe(), xmlNFe);
            if (!nfe.IsContingenciaNFCe())
                return null;

            var protocolo = dadosVenda.GetProtocolo();
            return GetNfeProc(nfe, protocolo);
        }
    }
}
