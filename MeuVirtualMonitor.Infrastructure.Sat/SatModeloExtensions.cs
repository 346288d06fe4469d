/*
 * Declares the SAT enumerations and resolves a device model to the library that drives it. Each
 * SatModelo member carries an ArquivoSat attribute whose first argument is the DLL file name.
 * GetArquivoSat reads that attribute, and GetCaminhoDll turns the name into a path unless the
 * caller already supplied one.
 */
#region Usings

using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using MeuFrameWork.CrossCutting;

#endregion

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public enum ArquivoSatFormato
    {
        Ini,
        Xml,
    }

    public enum SatIntegracao
    {
        Venda,

        Cancelamento,
    }

    /// <summary>
    /// Member names are the keys of the tables in SatMetodoExtensions and the text GetSatMetodo
    /// parses; AssociarAssinatura, being value 0, is also what a failed parse returns.
    /// </summary>
    public enum SatMetodo
    {
        AssociarAssinatura,
        AtivarSAT,
        AtualizarSoftwareSAT,
        BloquearSAT,
        CancelarUltimaVenda,
        ComunicarCertificadoICPBRASIL,
        ConfigurarInterfaceDeRede,
        ConsultarNumeroSessao,
        ConsultarSAT,
        ConsultarStatusOperacional,
        DesbloquearSAT,
        EnviarDadosVenda,
        ExtrairLogs,
        TesteFimAFim,
        TrocarCodigoDeAtivacao
    }

    /// <summary>
    /// Several models share one library: Bematech_RB1000, Bematech_RB2000 and Tanca_TS1000 all use
    /// bemasat.dll, and the Dimep and Elgin models both use dllsat.dll.
    /// </summary>
    public enum SatModelo
    {
        [ArquivoSat("bemasat.dll", "bemasat.xml", "Porta")]
        Bematech_RB1000,

        [ArquivoSat("bemasat.dll", "bemasat.xml", "Porta")]
        Bematech_RB2000,

        [ArquivoSat("dllsat.dll", "satdimep.ini", "PORT")]
        Dimep_DSat20,

        [ArquivoSat("dllsat.dll", "satdimep.ini", "PORT")]
        Elgin_Smart_SAT,

        [ArquivoSat("mfe.dll", "", "")]
        Integrador_MFe,

        [ArquivoSat("satdll.dll", "satdll.xml", "Porta")]
        Sweda_SS1000,

        [ArquivoSat("satdll.dll", "satdll.xml", "Porta")]
        Sweda_SS2000,

        [ArquivoSat("bemasat.dll", "bemasat.xml", "Porta")]
        Tanca_TS1000,
    }

    /// <summary>
    /// Most names match return fields listed in SatMetodoExtensions, each with a Description;
    /// ConteudoRetorno appears in none of those lists.
    /// </summary>
    public enum SatParametro
    {
        [Description("Número aleatório gerado pelo aplicativo comercial para controle da comunicação.")]
        numeroSessao,

        [Description("Código de retorno.")]
        EEEEE,

        [Description("Descrições dos códigos EEEEE.")]
        mensagem,

        [Description("Código de referência de cada ''mensagemSEFAZ''.")]
        cod,

        [Description("Mensagem de texto enviada pela SEFAZ referente ao ''Envio de avisos ao usuário''.")]
        mensagemSEFAZ,

        [Description("Arquivo (codificado em base 64) contendo as informações para a solicitação do Certificado Digital.")]
        CSR,

        [Description("Arquivo em XML assinado pelo SAT em formato idêntico ao que o SAT enviará para a SEFAZ.")]
        arquivoCFeBase64,

        [Description("Data e hora da emissão no formato: AAAAMMDDHHMMSS.")]
        timeStamp,

        [Description("Chave de acesso do CF-e-SAT.")]
        chaveConsulta,

        [Description("Valor total do CF-e calculado pelo SAT.")]
        valorTotalCFe,

        [Description("Número do CPF ou CNPJ do adquirente sem pontos, traços e barras.")]
        CPFCNPJValue,

        [Description("Conteúdo do Campo ?assinaturaQRCODE? presente no leiaute do arquivo de venda/cancelamento.")]
        assinaturaQRCODE,

        [Description("Código de retorno de cancelamento.")]
        CCCC,

        [Description("Número do Cupom Fiscal Eletrônico msg=''SAT''.")]
        numDocFiscal,

        [Description("Informações sobre o status do SAT separadas por ''.''")]
        ConteudoRetorno,
    }

    public static class SatModeloExtensions
    {
        #region Methods

        /// <summary>
        /// Case-insensitive parse; null or unknown text yields Bematech_RB1000, the member with
        /// value 0.
        /// </summary>
        public static SatModelo GetSatModelo(this String value)
        {
            SatModelo satModelo;
            Enum.TryParse<SatModelo>(value, true, out satModelo);
            return satModelo;
        }

        public static ArquivoSatAttribute GetArquivoSat(this SatModelo satModelo)
        {
            return satModelo.GetAttributeEnum<ArquivoSatAttribute>();
        }

        /// <summary>
        /// A non-blank caminhoDll is returned untouched. Otherwise the DLL name comes from the
        /// model's attribute, so Sweda_SS2000 gives satdll.dll, and CaminhoPadrao.GetPathSubPasta
        /// builds the path from that name.
        /// </summary>
        public static String GetCaminhoDll(this SatModelo satModelo, String caminhoDll = null)
        {
            if (!String.IsNullOrWhiteSpace(caminhoDll))
                return caminhoDll;

            var dll = satModelo
                .GetArquivoSat()
                .ArquivoDll;
            return CaminhoPadrao.GetPathSubPasta(null, dll, false, null);
        }

        #endregion
    }
}
