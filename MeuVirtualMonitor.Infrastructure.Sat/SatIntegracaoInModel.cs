/*
 * Record of one SAT integration exchange, holding its type, a file name, the content sent and the
 * returned string. New builds an instance from the given values. Each Com method sets one property
 * and returns the same instance, so calls can be chained.
 */
namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public class SatIntegracaoInModel
    {
        #region [ Properties ]
        
        public SatIntegracao Tipo { get; set; }

        public string Arquivo { get; set; }

        public string Conteudo { get; set; }

        public string RetornoStr { get; set; }

        /// <summary>
        /// Set when saved content was loaded from disk, which makes GravarConteudo skip writing it
        /// back.
        /// </summary>
        public bool IsNaoProcessar { get; set; }

        #endregion [ Properties ]

        #region [ Methods ]

        public static SatIntegracaoInModel New(SatIntegracao tipo, string arquivo, string conteudo = null, string retornoStr = null) =>
            new SatIntegracaoInModel
            {
                Tipo = tipo,
                Arquivo = arquivo,
                Conteudo = conteudo,
                RetornoStr = retornoStr
            };

        public SatIntegracaoInModel ComArquivo(string value)
        {
            Arquivo = value;
            return this;
        }

        public SatIntegracaoInModel ComConteudo(string value)
        {
            Conteudo = value;
            return this;
        }

        public SatIntegracaoInModel ComRetornoStr(string value)
        {
            RetornoStr = value;
            return this;
        }

        #endregion [ Methods ]
    }
}
