/*
 * Fills the inherited CfgServico, Emitente and ConfiguracaoCsc from a DfeBaseInModel, so that
 * ServicosNFe can be built from CfgServico. The constructor that takes a model calls SetConfig at
 * once. The parameterless constructor keeps the inherited values until SetConfig is called. Most
 * enum texts that fail to parse fall back to the enum's zero value. An unknown state or an
 * unsupported service version ends in an exception. DfeAppService builds a fresh instance for each
 * request.
 */
using DFe.Classes;
using DFe.Classes.Entidades;
using DFe.Classes.Flags;
using DFe.Utils;
using NFe.Classes;
using NFe.Classes.Informacoes.Emitente;
using NFe.Classes.Informacoes.Identificacao.Tipos;
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using MeuVirtualMonitor.Domain.Extensions;
using MeuVirtualMonitor.Domain.Entities;
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    public class ConfiguracaoDFe : ConfiguracaoApp, IDisposable
    {
        private const string _mensagemProtocoloDeSegurancaIncorreto = "protocoloe de segurancao incorreto";
        private const string _mensagemArquivoCertificadoInvalido = "arquivo de certificado invalido";

        public ConfiguracaoDFe()
        { }

        public ConfiguracaoDFe(DfeBaseInModel model) : this()
        {
            SetConfig(model);
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public void SetConfig(DfeBaseInModel model)
        {
            Enum.TryParse<ModeloDocumento>(model.Configuracao.ModeloDocumento.ToString(), out ModeloDocumento modelo);
            CfgServico.ModeloDocumento = modelo;

            Enum.TryParse<TipoAmbiente>(model.Configuracao.TipoAmbiente.ToString(), out TipoAmbiente tpAmb);
            CfgServico.tpAmb = tpAmb;

            Enum.TryParse<TipoEmissao>(model.Configuracao.TipoEmissao.ToString(), out TipoEmissao tpEmis);
            CfgServico.tpEmis = tpEmis;

            // Unlike the TryParse calls above, Enum.Parse throws when the cUF text matches no
            // Estado name or number, instead of falling back to a default.
            CfgServico.cUF = (Estado)Enum.Parse(typeof(Estado), model.Empresa.cUF);
            CfgServico.SalvarXmlServicos = true;

            // DfeAppService.GetNfeProcAutorizado looks in this folder for "<chave>-procNFe.xml"
            // when it reprints a cancelled note.
            CfgServico.DiretorioSalvarXml = CaminhoPadrao.GetPathSubPasta("DFe");

            CfgServico.DiretorioSchemas = CaminhoPadrao.GetPathSubPasta("Schemas");

            // Only a zero timeout is replaced, so a non-zero value already in CfgServico is kept.
            if (CfgServico.TimeOut == 0)
                CfgServico.TimeOut = 120000;

            SetarVersaoServico(model.Configuracao.VersaoServico);
            CfgServico.Certificado.TipoCertificado = TipoCertificado.A1Arquivo;
            // The file name is resolved inside the Certificados folder and rejected if it resolves
            // outside it.
            CfgServico.Certificado.Arquivo = GetCaminhoCertificado(CaminhoPadrao.GetPathSubPasta("Certificados"), model.Configuracao.ArquivoCertificado);
            CfgServico.Certificado.Senha = model.Configuracao.SenhaCertificado;

            // With serial lookup on, the file is opened only to read its serial. The type then
            // switches to A1Repositorio with that serial, while Arquivo and Senha stay set. A
            // wrong password makes the X509Certificate2 constructor throw here.
            if (model.Configuracao.UtilizaCertificadoPorSerial.GetValueOrDefault())
            {
                var cert = new X509Certificate2(CfgServico.Certificado.Arquivo, model.Configuracao.SenhaCertificado);
                if (!string.IsNullOrWhiteSpace(cert.SerialNumber))
                {
                    var certSerial = cert.SerialNumber;
                    X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                    store.Open(OpenFlags.ReadOnly);

                    if (cert != null)
                    {
                        CfgServico.Certificado.TipoCertificado = TipoCertificado.A1Repositorio;
                        CfgServico.Certificado.Serial = certSerial;
                    }
                }
            }
            // A null protocol text means Tls12. Text that names no SecurityProtocolType member
            // leaves protocolo at zero.
            var protocoloDeSeguranca = model.Configuracao.ProtocoloDeSeguranca ?? SecurityProtocolType.Tls12.ToString();

            Enum.TryParse(protocoloDeSeguranca, out SecurityProtocolType protocolo);
            CfgServico.ProtocoloDeSeguranca = protocolo;

            // Non-numeric regime text gives crt 0, which is cast to CRT without a range check.
            int.TryParse(model.Empresa.TipoRegimeTributario, out int crt);
            Emitente.CNPJ = model.Empresa.CNPJ;
            Emitente.CRT = (CRT)crt;

            this.ConfiguracaoCsc.CIdToken = model.Configuracao.IdCSC;
            this.ConfiguracaoCsc.Csc = model.Configuracao.CSC;
        }

        /// <summary>
        /// Returns pasta combined with arquivo only when the resolved path stays under pasta,
        /// comparing without regard to case. The trailing separator stops a sibling such as
        /// "Certificados2" from passing the prefix test for "Certificados". For example, "../x.pfx"
        /// resolves to the parent of pasta and throws. A rooted arquivo replaces pasta in
        /// Path.Combine, so it throws unless it lies inside pasta. An empty pasta counts as the
        /// current directory.
        /// </summary>
        private static string GetCaminhoCertificado(string pasta, string arquivo)
        {
            var caminho = Path.Combine(pasta, arquivo);
            var pastaCompleta = Path.GetFullPath(string.IsNullOrEmpty(pasta) ? "." : pasta);
            var separador = Path.DirectorySeparatorChar.ToString();
            if (!pastaCompleta.EndsWith(separador))
                pastaCompleta += separador;
            if (!Path.GetFullPath(caminho).StartsWith(pastaCompleta, StringComparison.OrdinalIgnoreCase))
                throw new Exception(_mensagemArquivoCertificadoInvalido);
            return caminho;
        }

        /// <summary>
        /// Applies one version to every service, including the three event kinds. For example,
        /// "400" is looked up as the member name "Versao400". Input that parses below 400, or names
        /// no member (value 0), leaves classVersaoServico null, so the copying below throws
        /// NullReferenceException.
        /// </summary>
        private void SetarVersaoServico(string versaoServico)
        {
            ClasseVersaoServico classVersaoServico = null;

            Enum.TryParse<VersaoServico>("Versao" + versaoServico, out VersaoServico versao);
            if ((int)versao >= 400)
            {
                classVersaoServico = new ClasseVersaoServico()
                {
                    StatusServico = versao,
                    Autorizacao = versao,
                    ConsultaCadastro = versao,
                    ConsultaDest = versao,
                    ConsultaProtocolo = versao,
                    DistribuicaoDFe = versao,
                    DownloadNF = versao,
                    Inutilizacao = versao,
                    Recepcao = versao,
                    RetAutorizacao = versao,
                    RetRecepcao = versao,
                    RecepcaoEvento = versao
                };
            }

            CfgServico.VersaoNfeStatusServico = classVersaoServico.StatusServico;
            CfgServico.VersaoNFeAutorizacao = classVersaoServico.Autorizacao;
            CfgServico.VersaoNfeConsultaCadastro = classVersaoServico.ConsultaCadastro;
            CfgServico.VersaoNfeConsultaDest = classVersaoServico.ConsultaDest;
            CfgServico.VersaoNfeConsultaProtocolo = classVersaoServico.ConsultaProtocolo;
            CfgServico.VersaoNFeDistribuicaoDFe = classVersaoServico.DistribuicaoDFe;
            CfgServico.VersaoNfeDownloadNF = classVersaoServico.DownloadNF;
            CfgServico.VersaoNfeInutilizacao = classVersaoServico.Inutilizacao;
            CfgServico.VersaoNfeRecepcao = classVersaoServico.Recepcao;
            CfgServico.VersaoNFeRetAutorizacao = classVersaoServico.RetAutorizacao;
            CfgServico.VersaoNfeRetRecepcao = classVersaoServico.RetRecepcao;
            CfgServico.VersaoRecepcaoEventoCceCancelamento = classVersaoServico.RecepcaoEvento;
            CfgServico.VersaoRecepcaoEventoEpec = classVersaoServico.RecepcaoEvento;
            CfgServico.VersaoRecepcaoEventoManifestacaoDestinatario = classVersaoServico.RecepcaoEvento;
        }
    }
}
