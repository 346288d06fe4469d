/*
 * Application services that sit between the monitor's callers and its repositories, files and
 * per-request handlers. RequisicaoAppService reads each request's type and hands the whole request
 * to one of nine handler services. The printer, SAT and similar config services follow one
 * pattern: load the stored record, create and Add it when missing, copy in the new values, then
 * SaveChanges. The SAT service also copies driver files into the application folder and edits a
 * driver XML config. The integration and status services each keep one model object and write it
 * to a file after every change.
 */
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.AppService.Services;
using MeuVirtualMonitor.Domain.Entities;
using MeuVirtualMonitor.Domain.Extensions;
using MeuVirtualMonitor.Domain.Interfaces;
using MeuVirtualMonitor.Domain.Interfaces.Services.Nfce;
using MeuVirtualMonitor.Domain.Models;
using MeuVirtualMonitor.Domain.Services;
using MeuVirtualMonitor.Domain.Types;
using MeuVirtualMonitor.Infrastructure.CrossCutting.Arquivo;
using MeuVirtualMonitor.Infrastructure.Sat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MeuVirtualMonitor.AppService
{
	public static class BaseInstaller
	{
		/// <summary>
		/// Maps each app-service interface to its implementation in the container, eleven pairs in
		/// all; callers resolve these interfaces from the container instead of creating the
		/// classes.
		/// </summary>
		public static void AddAppService(this IAbstractContainer container)
		{
			container.Register<IRequisicaoAppService, RequisicaoAppService>();
			container.Register<IImpressoraAppService, ImpressoraAppService>();
			container.Register<ISatConfigAppService, SatConfigAppService>();
			container.Register<ITermoLgpdAppService, TermoLgpdAppService>();
			container.Register<IStatusAppService, StatusAppService>();
			container.Register<IIntegrationAppService, IntegrationAppService>();
			container.Register<INfceConfigAppService, NfceConfigAppService>();
			container.Register<IBrowserAppService, BrowserAppService>();
			container.Register<IPromptAppService, PromptAppService>();
			container.Register<IRichTextAppService, RichTextAppService>();
			container.Register<IReportAppService, ReportAppService>();
		}
	}

	public class ImpressoraAppService : IImpressoraAppService
	{
		const string _mensagemInformeONome = "Informe o nome da impressora";
		const string _mensagemInformeAFila = "Informe a fila da impressora";
		const string _mensagemNaoCadastrada = "Impressora nao cadastrada";

		private readonly IImpressoraRepository _impressoraRepository;

		public ImpressoraAppService(IImpressoraRepository impressoraRepository)
		{
			_impressoraRepository = impressoraRepository;
		}

		public List<Impressora> GetImpressoras()
		{
			return _impressoraRepository.GetImpressoras();
		}

		public string GetNomeImpressoraFila(int fila)
		{
			return BuscarImpressoraPorFila(fila)?.Nome;
		}

		public string GetCompartilhamentoImpressoraFila(int fila)
		{
			return BuscarImpressoraPorFila(fila)?.Compartilhamento;
		}

		/// <summary>
		/// Loads the full printer list on every call and returns the first entry whose Fila
		/// matches, or null when none does; the two getters above rely on that null to return null.
		/// </summary>
		public Impressora BuscarImpressoraPorFila(int fila)
		{
			return GetImpressoras().FirstOrDefault(x => x.Fila == fila);
		}

		/// <summary>
		/// Upserts a printer keyed by queue number: fila must be at least 1, so 0 or -3 throws, and
		/// a blank or whitespace name throws before anything is read or saved.
		/// </summary>
		public void SalvarImpressora(int fila, string nome, string compartilhamento, string descricao, string porta)
		{
			if (fila <= 0)
				throw new Exception(_mensagemInformeAFila);
			if (string.IsNullOrWhiteSpace(nome))
				throw new Exception(_mensagemInformeONome);
			var impressora = BuscarImpressoraPorFila(fila);
			if (impressora == null)
			{
				impressora = new Impressora
				{
					Fila = fila
				};
				// A new record is added before its fields are filled; the assignments below still
				// apply to it because the same instance is kept and saved.
				_impressoraRepository.Add(impressora);
			}
			impressora.Nome = nome;
			impressora.Compartilhamento = compartilhamento;
			impressora.Descricao = descricao;
			impressora.Porta = porta;
			_impressoraRepository.SaveChanges();
		}

		/// <summary>
		/// Throws when no printer has this queue, so removing twice fails on the second call
		/// instead of silently doing nothing.
		/// </summary>
		public void RemoverImpressora(int fila)
		{
			var impressora = BuscarImpressoraPorFila(fila);
			if (impressora == null)
				throw new Exception(_mensagemNaoCadastrada);
			_impressoraRepository.Remove(impressora);
			_impressoraRepository.SaveChanges();
		}
	}

	public class RequisicaoAppService : IRequisicaoAppService
	{
		private const string _mensagemTipoRequisicaoNaoConfigurada = "tipo de requisicao nao configurada";

		private readonly ISatAppService _satAppService;
		private readonly IPrinterAppService _printerAppService;
		private readonly IBrowserAppService _browserAppService;
		private readonly IDfeAppService _dfeAppService;
		private readonly IFmAppService _fmAppService;
		private readonly IPromptAppService _promptAppService;
		private readonly IRichTextAppService _richTextAppService;
		private readonly IPrinterTagAppService _printerTagAppService;
		private readonly IReportAppService _reportAppService;

		public RequisicaoAppService
		(
			ISatAppService satAppService,
			IPrinterAppService printerAppService,
			IBrowserAppService browserAppService,
			IDfeAppService dfeAppService,
			IFmAppService fmAppService,
			IPromptAppService promptAppService,
			IRichTextAppService richTextAppService,
			IPrinterTagAppService printerTagAppService,
			IReportAppService reportAppService
		)
		{
			_satAppService = satAppService;
			_printerAppService = printerAppService;
			_browserAppService = browserAppService;
			_dfeAppService = dfeAppService;
			_fmAppService = fmAppService;
			_promptAppService = promptAppService;
			_richTextAppService = richTextAppService;
			_printerTagAppService = printerTagAppService;
			_reportAppService = reportAppService;
		}

		/// <summary>
		/// Routes by the type value converted through GetRequisicaoTipo, and each matching case
		/// returns that handler's result unchanged.
		/// </summary>
		public object Executar(IRequisicao requisicao)
		{
			var requisicaoTipo = requisicao.Tipo.GetRequisicaoTipo();
			switch (requisicaoTipo)
			{
				case RequisicaoTipo.SAT:
					return _satAppService.Executar(requisicao);
				case RequisicaoTipo.PRINTERDIRECT:
					return _printerAppService.Executar(requisicao);
				case RequisicaoTipo.HTMLWEBBROWSER:
					return _browserAppService.Executar(requisicao);
				case RequisicaoTipo.DFE:
					return _dfeAppService.Executar(requisicao);
				case RequisicaoTipo.FASTREPORT:
					return _fmAppService.Executar(requisicao);
				case RequisicaoTipo.CONSOLE:
					return _promptAppService.Executar(requisicao);
				case RequisicaoTipo.RICHTEXTBOX:
					return _richTextAppService.Executar(requisicao);
				case RequisicaoTipo.PRINTERTAG:
					return _printerTagAppService.Executar(requisicao);
				case RequisicaoTipo.REPORT:
					return _reportAppService.Executar(requisicao);
			}
			// An unknown or unmapped type does not throw; the caller gets an error response
			// carrying the message and the original request.
			return RespostaTipo.Erro.GetResposta(_mensagemTipoRequisicaoNaoConfigurada, null, null, requisicao);
		}
	}

	public class SatConfigAppService : ISatConfigAppService
	{
		private SatModelo _satModelo;
		private SatConfig _satConfig;

		private readonly ISatRepository _satRepository;
		/// <summary>
		/// Compared against lower-cased extensions, so "CONFIG.XML" is also protected from being
		/// overwritten once a local copy exists.
		/// </summary>
		private readonly string[] _naoCopiarExtensoes = new[]
		{
			".ini",
			".xml"
		};

		public SatConfigAppService(ISatRepository satRepository)
		{
			_satRepository = satRepository;
		}

		public SatConfig BuscarConfigPadrao()
		{
			return _satRepository.BuscarConfigPadrao();
		}

		/// <summary>
		/// Only one SAT configuration is kept: the default one is overwritten with the DTO values,
		/// or created on first save.
		/// </summary>
		public void AdicionarSatConfig(MeuVirtualMonitor.Domain.Dtos.AdicionarSatConfigDto.Envio dto)
		{
			var satConfig = BuscarConfigPadrao();
			if (satConfig == null)
			{
				satConfig = new SatConfig();
				_satRepository.Add(satConfig);
			}
			satConfig.Modelo = dto.Modelo;
			satConfig.Porta = dto.Porta;
			satConfig.IsMostrarConfig = dto.IsMostrarConfig;
			satConfig.IsMostrarPreview = dto.IsMostrarPreview;
			satConfig.IsImprimirResumido = dto.IsImprimirResumido;
			_satRepository.SaveChanges();
		}

		public void RemoverSatConfig(string modelo)
		{
			// Builds a new instance holding just the model and passes it to Remove; matching it to
			// a stored record is up to the repository.
			var satConfig = new SatConfig
			{
				Modelo = modelo
			};
			_satRepository.Remove(satConfig);
			_satRepository.SaveChanges();
		}

		/// <summary>
		/// Copies every file in the Drivers\{modelo} subfolder into the base application folder. A
		/// missing source folder makes Directory.GetFiles throw.
		/// </summary>
		public void CopiarArquivoLocal(string modelo)
		{
			var dir = $"Drivers\\{modelo}";
			var caminhoOrigem = CaminhoPadrao.GetPathSubPasta(subPasta: dir);
			var caminhoDestino = CaminhoPadrao.GetPathSubPasta();
			Directory.GetFiles(caminhoOrigem).ToList().ForEach(arquivo =>
			{
				var arquivoNome = Path.GetFileName(arquivo);
				var arquivoExtensao = Path.GetExtension(arquivo).ToLower();

				var arquivoCaminhoOrigem = Path.Combine(caminhoOrigem, arquivoNome);
				var arquivoCaminhoDestino = Path.Combine(caminhoDestino, arquivoNome);

				// An existing .ini or .xml in the destination is left alone, while every other
				// file goes through CopiarTamanhoDiferente.
				if (File.Exists(arquivoCaminhoDestino) && _naoCopiarExtensoes.Contains(arquivoExtensao))
					return;
				CopiarArquivo.CopiarTamanhoDiferente(arquivoCaminhoOrigem, arquivoCaminhoDestino);
			});
		}

		/// <summary>
		/// The driver file is picked from the model in the stored default config, not from the
		/// modelo argument; modelo only chooses the Drivers subfolder.
		/// </summary>
		public void ConfigurarPortaArquivo(string modelo, string porta)
		{
			_satConfig = _satRepository.BuscarConfigPadrao();
			// Enum.Parse throws when the stored model text does not name a SatModelo member.
			var satModelo = (SatModelo)Enum.Parse(typeof(SatModelo), _satConfig.Modelo);
			var arquivoSatAttribute = satModelo.GetArquivoSat();
			var arquivoCfg = arquivoSatAttribute.ArquivoCfg;
			// Only the "bemasat.xml" config gets its port rewritten; for any other config file the
			// method does nothing.
			if (arquivoCfg == "bemasat.xml")
			{
				var dir = $"Drivers\\{modelo}";
				var caminhoDrivers = CaminhoPadrao.GetPathSubPasta(subPasta: dir);
				var caminhoCfgDriver = Path.Combine(caminhoDrivers, arquivoCfg);

				var document = XElement.Load(caminhoCfgDriver);
				var sistemaElement = document.Element("Sistema");
				var portaElement = sistemaElement.Element("Porta");
				// Writes into the Sistema/Porta element of the driver copy; if either element is
				// absent, Element returns null and this line throws.
				portaElement.Value = porta;
				document.Save(caminhoCfgDriver);

				var caminhoPastaLocal = CaminhoPadrao.GetPathSubPasta();
				var caminhoCfgLocal = Path.Combine(caminhoPastaLocal, arquivoCfg);
				// File.Copy without overwrite fails when the target exists, so the old local copy
				// is deleted first.
				if (File.Exists(caminhoCfgLocal))
					File.Delete(caminhoCfgLocal);
				File.Copy(caminhoCfgDriver, caminhoCfgLocal);
			}
		}

		public string GerarCaminhoLogotipo()
		{
			return _satRepository.GerarCaminhoLogotipo();
		}

		public void GravarConteudoLogotipo(byte[] conteudoLogotipo)
		{
			_satRepository.GravarConteudoLogotipo(conteudoLogotipo);
		}
	}

	public class IntegrationAppService : IIntegrationAppService
	{
		private readonly IntegrationModel _integrationModel;

		public IntegrationAppService()
		{
			_integrationModel = new IntegrationModel();
		}

		/// <summary>
		/// Sets the code before the status and then saves, so a single file write holds both
		/// values.
		/// </summary>
		public void SetCodeAndStatus(string code, string status)
		{
			_integrationModel.SetIntegration(code);
			_integrationModel.SetStatusPrinting(status);
			_integrationModel.SaveToFile();
		}

		public void SetStatus(string status)
		{
			_integrationModel.SetStatusPrinting(status);
			_integrationModel.SaveToFile();
		}
	}

	public class StatusAppService : IStatusAppService
	{
		private readonly StatusModel _statusModel;

		public StatusAppService()
		{
			_statusModel = new StatusModel();
		}

		public void StartOrUpdate()
		{
			StartOrUpdateOrStop(true);
		}

		public void Stop()
		{
			StartOrUpdateOrStop(false);
		}

		/// <summary>
		/// Start/update and stop share this path; both record the current time, so a stop also
		/// refreshes the last-processing stamp before the file is saved.
		/// </summary>
		private void StartOrUpdateOrStop(bool isActive)
		{
			_statusModel.SetIsActive(isActive);
			_statusModel.SetLastProcessingNow();
			_statusModel.SaveToFile();
		}
	}
}
