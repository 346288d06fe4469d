/*
 * Translates between tagged text and the calls to a SAT device, keyed by SatMetodo. GetSatMetodo
 * turns a method name into the enum. GetConverteParametro copies each input value from its source
 * tag, such as NR_SESSAO, into a tag named for the device parameter, such as FnumeroSessao.
 * GetValidarParametro then checks that those F-prefixed tags are filled. GetRetornoMetodo pairs a
 * returned value list with the field names listed for the method and wraps each value in a tag.
 * Three static tables drive all of this and must stay consistent with each other and with
 * SatMetodo.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Extensions;

#endregion

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public static class SatMetodoExtensions
    {
        #region Methods

        /// <summary>
        /// Parsing ignores case and also accepts numeric text, so "bloquearsat" and "3" both give
        /// BloquearSAT. A null or unmatched name leaves the out value at its default,
        /// AssociarAssinatura (value 0), so a failed parse cannot be told apart from a real request
        /// for that method.
        /// </summary>
        public static SatMetodo GetSatMetodo(this String value)
        {
            SatMetodo metodo;
            Enum.TryParse<SatMetodo>(value, true, out metodo);
            return metodo;
        }


        /// <summary>
        /// Pairs names and values by position: the i-th name from _parametrosRetorno[metodo] goes
        /// with the i-th value from retorno, so the values must arrive in that list's order. For
        /// ConsultarSAT the output is
        /// &lt;numeroSessao&gt;…&lt;/numeroSessao&gt;&lt;EEEEE&gt;…&lt;/EEEEE&gt; and so on through
        /// mensagemSEFAZ. The loop runs over the names, not the values. A metodo with no entry
        /// makes the lookup throw KeyNotFoundException.
        /// </summary>
        public static String GetRetornoMetodo(this SatMetodo metodo, String retorno)
        {
            String result = String.Empty;
            var parametros = _parametrosRetorno[metodo].GetLista();
            var valores = retorno.GetLista();

            for (int i = 0; i < parametros.Length; i++)
            {
                var parametro = parametros.GetParte(i);
                var valor = valores.GetParte(i);

                // Blank values skip the accent step and are written as they are, giving an empty
                // or whitespace element.
                if (!String.IsNullOrWhiteSpace(valor))
                {
                    // The match is case-sensitive, so the capitalised Mensagem of
                    // ConsultarStatusOperacional is left untouched; only mensagem and
                    // mensagemSEFAZ pass through the two accent-removal calls.
                    if (_camposAcentuacao.Contains(parametro))
                        valor = valor
                            .RemoveAcentoEncoding()
                            .RemoveAcento();
                }

                result += "<" + parametro + ">" + valor + "</" + parametro + ">";
            }
            return result;
        }

        /// <summary>
        /// For ConsultarSAT, the value read under NR_SESSAO is written under FnumeroSessao. The
        /// lookup in _parametrosConverte throws if a name listed in _parametrosEntrada has no entry
        /// there, so a name added to one table must also be added to the other.
        /// </summary>
        public static String GetConverteParametro(this SatMetodo metodo, String retorno)
        {
            String result = String.Empty;
            var parametros = _parametrosEntrada[metodo].GetLista();

            foreach (var parametro in parametros)
            {
                var de = _parametrosConverte[parametro];
                var valor = retorno.GetItemXml(de);

                result = result.PutItemXml(parametro, valor);
            }
            return result;
        }

        /// <summary>
        /// Throws on the first parameter whose value read from retorno is null, empty or
        /// whitespace. It reads the F-prefixed names, which are the tags GetConverteParametro
        /// writes, not the NR_, CD_ and DS_ source tags.
        /// </summary>
        public static void GetValidarParametro(this SatMetodo metodo, String retorno)
        {
            var parametros = _parametrosEntrada[metodo].GetLista();

            foreach (var parametro in parametros)
            {
                var valor = retorno.GetItemXml(parametro);

                if (String.IsNullOrWhiteSpace(valor))
                    throw new Exception(String.Concat("O parametro \"", parametro, "\" deve ser informado"));
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Maps each device parameter name to the tag GetConverteParametro reads it from; its keys
        /// currently cover every name in _parametrosEntrada.
        /// </summary>
        static Dictionary<String, String> _parametrosConverte = new Dictionary<String, String>()
        {
            #region Items

            { "FnumeroSessao", "NR_SESSAO"},
            { "FcodigoDeAtivacao", "CD_ATIVACAO"},
            { "FCNPJvalue", "NR_CNPJVALUE"},
            { "FassinaturaCNPJs", "CD_ASSINATURA"},
            { "FsubComando", "NR_SUBCOMANDO"},
            { "FCNPJ", "NR_CNPJ"},
            { "FcUF", "CD_UF"},
            { "Fchave", "DS_CHAVE"},
            { "FdadosCancelamento", "DS_DADOSCANCELAMENTO"},
            { "Fcertificado", "CD_CERTIFICADO"},
            { "FdadosConfiguracao", "DS_DADOSCONFIGURACAO"},
            { "FcNumeroDeSessao", "DS_NUMERODESESSAO"},
            { "FdadosVenda", "DS_DADOSVENDA"},
            { "FnovoCodigo", "DS_NOVOCODIGO"},
            { "FconfNovoCodigo", "DS_CONFNOVOCODIGO"},
            #endregion
        };

        /// <summary>
        /// Input parameter names, separated by '|', for each of the fifteen SatMetodo members;
        /// GetConverteParametro and GetValidarParametro both walk these lists in order.
        /// </summary>
        static Dictionary<SatMetodo, String> _parametrosEntrada = new Dictionary<SatMetodo, String>()
        {
            #region Items

            {SatMetodo.AssociarAssinatura, "FnumeroSessao|FcodigoDeAtivacao|FCNPJvalue|FassinaturaCNPJs"},
            {SatMetodo.AtivarSAT, "FnumeroSessao|FsubComando|FcodigoDeAtivacao|FCNPJ|FcUF"},
            {SatMetodo.AtualizarSoftwareSAT, "FnumeroSessao|FcodigoDeAtivacao"},
            {SatMetodo.BloquearSAT, "FnumeroSessao|FcodigoDeAtivacao"},
            {SatMetodo.CancelarUltimaVenda, "FnumeroSessao|FcodigoDeAtivacao|Fchave|FdadosCancelamento"},
            {SatMetodo.ComunicarCertificadoICPBRASIL, "FnumeroSessao|FcodigoDeAtivacao|Fcertificado"},
            {SatMetodo.ConfigurarInterfaceDeRede, "FnumeroSessao|FcodigoDeAtivacao|FdadosConfiguracao"},
            {SatMetodo.ConsultarNumeroSessao, "FnumeroSessao|FcodigoDeAtivacao|FcNumeroDeSessao"},
            {SatMetodo.ConsultarSAT, "FnumeroSessao"},
            {SatMetodo.ConsultarStatusOperacional, "FnumeroSessao|FcodigoDeAtivacao"},
            {SatMetodo.DesbloquearSAT, "FnumeroSessao|FcodigoDeAtivacao"},
            {SatMetodo.EnviarDadosVenda, "FnumeroSessao|FcodigoDeAtivacao|FdadosVenda"},
            {SatMetodo.ExtrairLogs, "FnumeroSessao|FcodigoDeAtivacao"},
            {SatMetodo.TesteFimAFim, "FnumeroSessao|FcodigoDeAtivacao|FdadosVenda"},
            {SatMetodo.TrocarCodigoDeAtivacao, "FnumeroSessao|FcodigoDeAtivacao|FnovoCodigo|FconfNovoCodigo"},
            #endregion
        };

        /// <summary>
        /// Return field names per method, in the positional order GetRetornoMetodo expects the
        /// values to arrive.
        /// </summary>
        static Dictionary<SatMetodo, String> _parametrosRetorno = new Dictionary<SatMetodo, String>()
        {
            #region Items

            {SatMetodo.AssociarAssinatura, "numeroSessao|EEEEE|mensagem|cod|mensagemSEFAZ"},
            {SatMetodo.AtivarSAT, "numeroSessao|EEEEE|mensagem|cod|mensagemSEFAZ|CSR"},
            {SatMetodo.AtualizarSoftwareSAT, "numeroSessao|EEEEE|mensagem|cod|mensagemSEFAZ"},
            {SatMetodo.BloquearSAT, "numeroSessao|EEEEE|mensagem|cod|mensagemSEFAZ"},
            {SatMetodo.CancelarUltimaVenda, "numeroSessao|EEEEE|CCCC|mensagem|cod|mensagemSEFAZ|arquivoCFeBase64|timeStamp|chaveConsulta|valorTotalCFe|CPFCNPJValue|assinaturaQRCODE"},
            {SatMetodo.ComunicarCertificadoICPBRASIL, "numeroSessao|EEEEE|mensagem|cod|mensagemSEFAZ"},
            {SatMetodo.ConfigurarInterfaceDeRede, "numeroSessao|EEEEE|mensagem|cod|mensagemSEFAZ"},
            {SatMetodo.ConsultarNumeroSessao, "numeroSessao|EEEEE|mensagem|cod|mensagemSEFAZ"},
            {SatMetodo.ConsultarSAT, "numeroSessao|EEEEE|mensagem|cod|mensagemSEFAZ"},
            {SatMetodo.ConsultarStatusOperacional, "numeroSessao|EEEEE|Mensagem|cod|mensagemSEFAZ|NumeroSerie|TipoLan|IP|EnderecoMac|MascaraSubRede|Gateway|DnsPrimario|DnsSecundario|StatusRede|NivelBateria|MemoriaTotal|MemoriaDisp|DataHoraAtual|VersaoSoftware|VersaoLayout|UltimoCFeEmitido|PrimeiroCFeMemoria|UltimoCFeMemoria|DataHoraUltimaTransmissao|DataHoraUltimaComunicacao|DataHoraCertificadoEmissao|DataHoraCertificadoVencimento|EstadoOperacao"},
            {SatMetodo.DesbloquearSAT, "numeroSessao|EEEEE|mensagem|cod|mensagemSEFAZ"},
            {SatMetodo.EnviarDadosVenda, "numeroSessao|EEEEE|CCCC|mensagem|cod|mensagemSEFAZ|arquivoCFeBase64|timeStamp|chaveConsulta|valorTotalCFe|CPFCNPJValue|assinaturaQRCODE"},
            {SatMetodo.ExtrairLogs, "numeroSessao|EEEEE|mensagem|cod|mensagemSEFAZ|arquivoLogBase64"},
            {SatMetodo.TesteFimAFim, "numeroSessao|EEEEE|mensagem|cod|mensagemSEFAZ|arquivoCFeBase64|timeStamp|numDocFiscal|chaveConsulta"},
            {SatMetodo.TrocarCodigoDeAtivacao, "numeroSessao|EEEEE|mensagem|cod|mensagemSEFAZ"},

            #endregion
        };

        /// <summary>
        /// Fields whose values go through both accent-removal steps in GetRetornoMetodo.
        /// </summary>
        static String[] _camposAcentuacao = new String[]
        {
            "mensagem", "mensagemSEFAZ"
        };
        #endregion
    }
}
