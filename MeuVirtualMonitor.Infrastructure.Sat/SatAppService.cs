/*
 * Drives a SAT fiscal device through the ACBr libraries. Each public operation parses its XML
 * parameter string into an input model and calls SetarComps to build or reuse the device,
 * receipt-printer and integrator objects. It then activates the device and sends, cancels, queries
 * or prints. Once created, those objects are kept on the instance and reused by later calls, so
 * device settings taken from the first request's model stay in effect. Sale and cancellation go
 * through an integration record that is built before the device call and saved after it, and they
 * print the receipt by passing that record's content to the print methods.
 */
using ACBr.Net.Core.Extensions;
using ACBr.Net.DFe.Core.Common;
using ACBr.Net.Integrador;
using ACBr.Net.Sat;
using ACBr.Net.Sat.Extrato.FastReport;
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Entities;
using MeuVirtualMonitor.Domain.Extensions;
using MeuVirtualMonitor.Domain.Interfaces;
using MeuVirtualMonitor.Domain.Models;
using MeuVirtualMonitor.Domain.Services;
using System;
using System.Drawing.Printing;
using System.Text;
using System.Threading;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public class SatAppService : ISatAppService
    {
        #region Private Fields
        /// <summary>
        /// Copied into the Arquivos settings of each ACBrSat this service creates; assigned only in
        /// the static constructor.
        /// </summary>
        private static readonly bool _salvarCFe;
        private static readonly bool _salvarEnvio;
        private static readonly bool _salvarCFeCanc;
        private static readonly bool _separarPorCNPJ;
        private static readonly bool _separarPorMes;

        private const string _mensagemDadosCancelamentoInvalido = "dados de cancelamento invalido";
        private const string _mensagemDadosVendaInvalido = "dados da venda invalido";
        private const string _mensagemEstadoNaoUtilizaComunicador = "estado nao utiliza o comunicador";
        private const string _mensagemDanfeSucesso = "impressao efetuada com sucesso";

        /// <summary>
        /// Set only when a request asks for the integrator; creating it also switches _acbrSat into
        /// integrator mode.
        /// </summary>
        private ACBrIntegrador _acbrIntegrador;

        private ACBrSat _acbrSat;
        private ExtratoFastReport _acbrImpressor;

        private readonly ISatRepository _satRepository; 

        /// <summary>
        /// Set by SetarIntegracao and passed to SatIntegracaoInModel.New for both sale and
        /// cancellation records.
        /// </summary>
        private string _integracao;

        /// <summary>
        /// Recomputed on every SetarComps call but read only by GetComunicador, so it affects the
        /// DLL path only when the device object is first built.
        /// </summary>
        private SatModelo _satModelo;
        #endregion Private Fields

        #region Public Constructors
        /// <summary>
        /// Runs once per process. A flag is true only when its setting is exactly the string
        /// "true", so a missing setting, a non-string value or "True" all give false.
        /// </summary>
        static SatAppService()
        {
            _salvarCFe = ConfigurationManagerApp.GetAppSettings("_salvarCFe") as string == "true";
            _salvarEnvio = ConfigurationManagerApp.GetAppSettings("_salvarEnvio") as string == "true";
            _salvarCFeCanc = ConfigurationManagerApp.GetAppSettings("_salvarCFeCanc") as string == "true";
            _separarPorCNPJ = ConfigurationManagerApp.GetAppSettings("_separarPorCNPJ") as string == "true";
            _separarPorMes = ConfigurationManagerApp.GetAppSettings("_separarPorMes") as string == "true";
        }

        public SatAppService(ISatRepository satRepository)
        {
            _satRepository = satRepository;
        }
        #endregion Public Constructors

        #region Private Properties
        /// <summary>
        /// Reloaded from the repository on every SetarComps call; it may be null, which is why
        /// every read uses ?.
        /// </summary>
        private Domain.Entities.SatConfig SatConfig { get; set; }

        /// <summary>
        /// Overwritten by EnviarDadosVenda and then again by the ImprimirDanfe call it makes.
        /// </summary>
        private CFe CFe { get; set; }

        private CFeCanc CFeCanc { get; set; }

        /// <summary>
        /// Refreshed from each request, but read only when the receipt printer is first built in
        /// GetImpressor.
        /// </summary>
        private string PrinterName { get; set; }
        #endregion Private Properties

        #region Public Methods   
        /// <summary>
        /// Stores the integration value for later sale and cancellation calls; there is nothing to
        /// report, so it returns null.
        /// </summary>
        public object SetarIntegracao(string integracao)
        {
            _integracao = integracao;
            return null;
        }
        public object ConsultarStatusOperacional(object parametros)
        {
            var model = parametros.GetSatConsultarStatusOperacionalInModel();
            SetarComps(model);
            Ativar();

            var resp = _acbrSat.ConsultarStatusOperacional();

            if (resp.CodigoDeRetorno != 10000) return SatMetodo.ConsultarStatusOperacional.GetRetornoMetodo(resp.RetornoStr);

            return SatMetodo.ConsultarStatusOperacional.GetRetornoMetodo(resp.RetornoStr);
        }

        public object EnviarDadosVenda(object parametros)
        {
            var model = parametros.GetSatEnviarDadosVendaInModel();
            SetarComps(model);
            // The record is created and loaded before the sale is parsed; its IsNaoProcessar flag
            // decides whether the device is called at all.
            var integracao = SatIntegracaoInModel.New(SatIntegracao.Venda, _integracao).CarregarConteudo();

            CFe = GetDadosVenda(model);

            // Thrown before Ativar, so an unreadable sale never activates the device.
            if (CFe.IsNull()) throw new Exception(_mensagemDadosVendaInvalido);
            Ativar();

            if (!integracao.IsNaoProcessar)
            {
                var resp = _acbrSat.EnviarDadosVenda(CFe);

                // Any code other than 6000 ends the call with the device's reply, skipping both
                // printing and GravarConteudo.
                if (resp.CodigoDeRetorno != 6000) return SatMetodo.EnviarDadosVenda.GetRetornoMetodo(resp.RetornoStr);

                // The XML from the device's reply replaces the record's content, so the print step
                // below uses that document rather than the request's.
                integracao.ComConteudo(resp.Venda.GetXml()).ComRetornoStr(resp.RetornoStr);
            }

            // A missing isImprimirDanfe counts as true, so printing happens unless the request
            // turns it off.
            if (model.IsImprimirDanfe ?? true)
            {
                // Passing a ready model lets ImprimirDanfe skip XML parsing through its as cast.
                // IsBase64 is left null here, so DadosVenda is read as plain XML.
                var mod = new SatImprimirDanfeInModel
                {
                    Empresa = model.Empresa,
                    Impressora = model.Impressora,
                    Configuracao = model.Configuracao,
                    DadosVenda = integracao.Conteudo
                };

                ImprimirDanfe(mod);
            }

            // Reached only after a successful send or a skipped one, and after printing; an
            // exception while printing leaves the record unsaved.
            integracao.GravarConteudo();

            return SatMetodo.EnviarDadosVenda.GetRetornoMetodo(integracao.RetornoStr);
        }

        /// <summary>
        /// Cancels the last sale, retrying the device call, then optionally prints the cancellation
        /// receipt and saves the integration record, in the same order as EnviarDadosVenda.
        /// </summary>
        public object CancelarUltimaVenda(object parametros)
        {
            var model = parametros.GetSatEnviarDadosCancelamentoInModel();
            SetarComps(model);
            var integracao = SatIntegracaoInModel.New(SatIntegracao.Cancelamento, _integracao).CarregarConteudo();

            CFeCanc = GetDadosCancelamento(model);

            if (CFeCanc.IsNull()) throw new Exception(_mensagemDadosCancelamentoInvalido);
            Ativar();

            if (!integracao.IsNaoProcessar)
            {
                CancelamentoSatResposta resp = null;

                // Up to 10 attempts, one second apart. Codes 7000 and 7007 stop the loop, and any
                // other code is logged and retried, so ten rejections cost about ten seconds.
                for (int i = 1; i <= 10; i++)
                {
                    resp = _acbrSat.CancelarUltimaVenda(CFeCanc);

                    if (resp.CodigoDeRetorno != 7000 && resp.CodigoDeRetorno != 7007)
                    {
                        Logger.Erro(resp.RetornoStr);
                        Thread.Sleep(1000);

                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                
                // The loop always runs at least once, so resp is set here. After ten rejections
                // the last reply is returned and nothing is printed or saved.
                if(resp?.CodigoDeRetorno != 7000 && resp?.CodigoDeRetorno != 7007)
                {
                    Logger.Erro(resp.RetornoStr);
                    return SatMetodo.CancelarUltimaVenda.GetRetornoMetodo(resp.RetornoStr);
                }

                // Falls back to the request's CFeCanc when the reply carries no cancellation
                // document.
                integracao.ComConteudo((resp?.Cancelamento ?? CFeCanc).GetXml()).ComRetornoStr(resp.RetornoStr);
            }

            if (model.IsImprimirDanfe ?? true)
            {
                var mod = new SatImprimirDanfeCancelamentoInModel
                {
                    Empresa = model.Empresa,
                    Impressora = model.Impressora,
                    Configuracao = model.Configuracao,
                    DadosCancelamento = integracao.Conteudo
                };

                ImprimirDanfeCancelamento(mod);
            }

            integracao.GravarConteudo();
            return SatMetodo.CancelarUltimaVenda.GetRetornoMetodo(integracao.RetornoStr);
        }

        /// <summary>
        /// Accepts either a model built by EnviarDadosVenda or an XML string. The model must be a
        /// SatEnviarDadosVendaInModel, since it is passed to GetDadosVenda.
        /// </summary>
        public object ImprimirDanfe(object parametros)
        {
            var model = parametros as SatImprimirDanfeInModel ?? parametros.GetSatImprimirDanfeInModel();
            SetarComps(model);

            CFe = GetDadosVenda(model);

            if (CFe.IsNull()) throw new Exception(_mensagemDadosVendaInvalido);
            Ativar();

            // The request's flag wins, then the default config's, then false. For example, a null
            // flag with a config value of true prints the summarised receipt.
            if (model.IsImprimirResumido ?? SatConfig?.IsImprimirResumido ?? false)
                _acbrSat.ImprimirExtratoResumido(CFe);
            else
                _acbrSat.ImprimirExtrato(CFe);

            return _mensagemDanfeSucesso;
        }

        public object ImprimirDanfeCancelamento(object parametros)
        {
            var model = parametros as SatImprimirDanfeCancelamentoInModel ?? parametros.GetSatImprimirDanfeCancelamentoInModel();
            SetarComps(model);

            CFeCanc = GetDadosCancelamento(model);

            if (CFeCanc.IsNull()) throw new Exception(_mensagemDadosCancelamentoInvalido);
            Ativar();

            CFeCanc.AjustarCFeCanc(model);

            // The request must supply TipoAmbiente, because .Value is read without a check.
            _acbrSat.ImprimirExtratoCancelamento(CFeCanc, (DFeTipoAmbiente)model.Configuracao.TipoAmbiente.Value);

            return _mensagemDanfeSucesso;
        }
        #endregion Public Methods 

        #region Private Methods.METODOS_DE_NEGOCIO 
        /// <summary>
        /// The order matters. GetSatModelo sets SatConfig and _satModelo, and PrinterName is set
        /// before GetImpressor reads it. The device object must exist before the printer and
        /// integrator are attached to it.
        /// </summary>
        private void SetarComps(SatBaseInModel model)
        {
            _satModelo = GetSatModelo(model);
            PrinterName = model.Impressora.GetPrinterName();
            _acbrSat = _acbrSat ?? GetComunicador(model);
            // If the first request turns the communicator off, this throws. Once the device object
            // exists, however, later requests reuse it whatever their flag.
            if (_acbrSat == null) throw new Exception(_mensagemEstadoNaoUtilizaComunicador);
            _acbrImpressor = _acbrImpressor ?? GetImpressor(model);
            // The integrator is created on the first request that asks for it, not necessarily the
            // first call.
            _acbrIntegrador = _acbrIntegrador ?? GetIntegrador(model);
        }

        /// <summary>
        /// Activates only when the device is inactive, so every public call can invoke this without
        /// activating it twice.
        /// </summary>
        private void Ativar()
        {
            if (!_acbrSat.Ativo) _acbrSat.Ativar();
        }

        private SatModelo GetSatModelo(SatBaseInModel model)
        {
            SatConfig = _satRepository.BuscarConfigPadrao();
            // The candidates are the request's model and then the default config's, with
            // string.Empty given as the fallback; GetSatModelo maps the chosen string to a
            // SatModelo.
            return MeuFrameWork.CrossCutting.StringExtensions.Coalesce(string.Empty, new[] { model.Configuracao.SatModelo, SatConfig?.Modelo }).GetSatModelo();
        }

        private ACBrSat GetComunicador(SatBaseInModel model)
        {
            // A missing flag counts as true; only an explicit false skips creating the device.
            if (!(model.IsUtilizaComunicador ?? true)) return null;

            var acbrSat = new ACBrSat();
            var pathDll = _satModelo.GetCaminhoDll();

            // Cdecl is the starting mode; GetIntegrador may switch it to Integrador later in the
            // same SetarComps call.
            acbrSat.Modelo = ModeloSat.Cdecl;
            acbrSat.PathDll = pathDll;
            acbrSat.Arquivos.SalvarCFe = _salvarCFe;
            acbrSat.Arquivos.SalvarEnvio = _salvarEnvio;
            acbrSat.Arquivos.SalvarCFeCanc = _salvarCFeCanc;
            acbrSat.Arquivos.SepararPorCNPJ = _separarPorCNPJ;
            acbrSat.Arquivos.SepararPorMes = _separarPorMes;

            #region CONFIG EMPRESA
            acbrSat.CodigoAtivacao = model.Configuracao.CodigoAtivacao;

            // If parsing fails, regime stays 0, so the cast below gives (RegTrib)0.
            int.TryParse(model.Empresa.TipoRegimeTributario, out int regime);

            acbrSat.Configuracoes.EmitCNPJ = model.Empresa.CNPJ;
            acbrSat.Configuracoes.EmitIE = model.Empresa.IE;
            acbrSat.Configuracoes.EmitIM = model.Empresa.IM;
            acbrSat.Configuracoes.EmitCRegTrib = (RegTrib)regime;
            acbrSat.Configuracoes.EmitCRegTribISSQN = RegTribIssqn.MicroempresaMunicipal;
            acbrSat.Configuracoes.EmitIndRatISSQN = RatIssqn.Nao;
            #endregion CONFIG EMPRESA

            #region CONFIG SAT
            acbrSat.Configuracoes.IdeCNPJ = model.Configuracao.CnpjSoftwareHouse;
            // A missing register number defaults to 1, and a missing data version to 0.07.
            acbrSat.Configuracoes.IdeNumeroCaixa = model.Configuracao.NumeroCaixa ?? 1;
            acbrSat.Configuracoes.IdeTpAmb = (DFeTipoAmbiente)model.Configuracao.TipoAmbiente.Value;
            acbrSat.Configuracoes.InfCFeVersaoDadosEnt = model.Configuracao.VersaoDadosEnt ?? 0.07M;
            acbrSat.Configuracoes.RemoverAcentos = true;

            // The encoding handed to ACBrSat is code page 1252, Windows-1252.
            var encode = Encoding.GetEncoding(1252);
            acbrSat.Encoding = encode;

            acbrSat.SignAC = model.Configuracao.CodigoAssinaturaAplicativoComercial;
            #endregion CONFIG SAT

            return acbrSat;
        }

        /// <summary>
        /// Relies on _acbrSat already existing, which SetarComps ensures. A missing flag counts as
        /// false.
        /// </summary>
        private ACBrIntegrador GetIntegrador(SatBaseInModel model)
        {
            if (!(model.IsUtilizaIntegrador ?? false)) return null;

            var integrador = new ACBrIntegrador();
            integrador.Configuracoes.ChaveAcessoValidador = model.Configuracao.ChaveAcessoValidador;
            integrador.Configuracoes.PastaInput = model.Configuracao.PastaInput;
            integrador.Configuracoes.PastaOutput = model.Configuracao.PastaOutput;
            integrador.Configuracoes.TimeOut = 45000;

            // Overrides the Cdecl mode set in GetComunicador.
            _acbrSat.Modelo = ModeloSat.Integrador;
            _acbrSat.IntegradorFiscal = integrador;

            return integrador;
        }

        /// <summary>
        /// Uses the request's printer if given, otherwise the system default from a new
        /// PrinterSettings. Preview and setup follow the request, then the default config, then
        /// false.
        /// </summary>
        private ExtratoFastReport GetImpressor(SatBaseInModel model)
        {
            var impressora = new PrinterSettings();

            var impressao = new ExtratoFastReport()
            {
                Filtro = FiltroDFeReport.Nenhum,
                DescricaoUmaLinha = false,
                LayOut = ExtratoLayOut.Padrao,
                EspacoFinal = 0,
                Impressora = PrinterName ?? impressora.PrinterName,
                Logo = null,
                MostrarPreview = model.IsMostrarPreview ?? SatConfig?.IsMostrarPreview ?? false,
                MostrarSetup = model.IsMostrarSetup ?? SatConfig?.IsMostrarConfig ?? false,
                NomeArquivo = null,
                NumeroCopias = 1,
                Site = null,
                SoftwareHouse = null
            };

            _acbrSat.Extrato = impressao;
            _acbrSat.Extrato.Logo = null;

            // A request without a logo gets the repository's logo, written back into the request
            // model.
            if (string.IsNullOrWhiteSpace(model.Configuracao.ImagemLogotipo))
                model.Configuracao.ImagemLogotipo = _satRepository.GerarConteudoLogotipo();

            if (!string.IsNullOrWhiteSpace(model.Configuracao.ImagemLogotipo))
            {
                // Convert.FromBase64String throws FormatException if the logo is not valid Base64.
                var buffer = Convert.FromBase64String(model.Configuracao.ImagemLogotipo);
                var image = buffer.ToImage();
                _acbrSat.Extrato.Logo = image;
            }

            return impressao;
        }

        private CFe GetDadosVenda(SatEnviarDadosVendaInModel model)
        {
            // When IsBase64 is true the text is Base64-decoded first; a missing or false flag
            // means it is used as given.
            var xml = (model.IsBase64 ?? false) ? model.DadosVenda.Base64Decode() : model.DadosVenda;
            return CFe.Load(xml, Encoding.UTF8);
        }

        private CFeCanc GetDadosCancelamento(SatEnviarDadosCancelamentoInModel model)
        {
            var xml = (model.IsBase64 ?? false) ? model.DadosCancelamento.Base64Decode() : model.DadosCancelamento;
            return CFeCanc.Load(xml, Encoding.UTF8);
        }
        #endregion Private Methods.METODOS_DE_NEGOCIO
    }
}
