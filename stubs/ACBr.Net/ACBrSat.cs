/*
 * REPLACEMENT of ACBr.Net.Sat's ACBrSat (outside library, not served here), written from the
 * monitor's calls. It keeps its settings, fills the CF-e with them, and turns each call into the
 * call of the SAT device's library at PathDll (loaded with dlopen, or LoadLibrary on Windows, and
 * called cdecl), reading the device's '|'-separated answer: field 1 is the return code and field
 * 6 the CF-e in Base64. The extracts go to Extrato. The fiscal integrator's folders are kept as
 * settings only: the calls always go to the library.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ACBr.Net.DFe.Core.Common;
using ACBr.Net.Integrador;
using ACBr.Net.Sat.Extrato.FastReport;

namespace ACBr.Net.Sat
{
    public enum ModeloSat { Cdecl, Integrador }
    public enum RegTrib { SimplesNacional = 1, SimplesNacionalExcessoSublimite = 2, RegimeNormal = 3 }
    public enum RegTribIssqn { MicroempresaMunicipal = 1 }
    public enum RatIssqn { Nao }
    public enum ExtratoLayOut { Padrao }

    public class SatArquivos
    {
        public bool SalvarCFe { get; set; }
        public bool SalvarEnvio { get; set; }
        public bool SalvarCFeCanc { get; set; }
        public bool SepararPorCNPJ { get; set; }
        public bool SepararPorMes { get; set; }
    }

    public class SatConfiguracoes
    {
        public string EmitCNPJ { get; set; }
        public string EmitIE { get; set; }
        public string EmitIM { get; set; }
        public RegTrib EmitCRegTrib { get; set; }
        public RegTribIssqn EmitCRegTribISSQN { get; set; }
        public RatIssqn EmitIndRatISSQN { get; set; }
        public string IdeCNPJ { get; set; }
        public int IdeNumeroCaixa { get; set; }
        public DFeTipoAmbiente IdeTpAmb { get; set; }
        public decimal InfCFeVersaoDadosEnt { get; set; }
        public bool RemoverAcentos { get; set; }
    }

    public class SatResposta
    {
        internal readonly string[] Campos;

        public SatResposta(string retorno)
        {
            RetornoStr = retorno;
            Campos = (retorno ?? string.Empty).Split('|');
            CodigoDeRetorno = Campos.Length > 1 && int.TryParse(Campos[1], out var codigo) ? codigo : 0;
        }

        public string RetornoStr { get; }
        public int CodigoDeRetorno { get; }
    }

    public class VendaSatResposta : SatResposta
    {
        public VendaSatResposta(string retorno) : base(retorno) { }
        public CFe Venda { get; internal set; }
    }

    public class CancelamentoSatResposta : SatResposta
    {
        public CancelamentoSatResposta(string retorno) : base(retorno) { }
        public CFeCanc Cancelamento { get; internal set; }
    }

    public class ACBrSat
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate IntPtr Funcao2(int sessao, byte[] a);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate IntPtr Funcao3(int sessao, byte[] a, byte[] b);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate IntPtr Funcao4(int sessao, byte[] a, byte[] b, byte[] c);

        [DllImport("libdl.so.2")] private static extern IntPtr dlopen(string arquivo, int flags);
        [DllImport("libdl.so.2")] private static extern IntPtr dlsym(IntPtr biblioteca, string nome);
        [DllImport("kernel32")] private static extern IntPtr LoadLibrary(string arquivo);
        [DllImport("kernel32")] private static extern IntPtr GetProcAddress(IntPtr biblioteca, string nome);

        private static readonly bool _unix = Environment.OSVersion.Platform == PlatformID.Unix;
        private readonly Random _sessao = new Random();
        private IntPtr _biblioteca;

        public ModeloSat Modelo { get; set; }
        public string PathDll { get; set; }
        public string CodigoAtivacao { get; set; }
        public string SignAC { get; set; }
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        public SatArquivos Arquivos { get; } = new SatArquivos();
        public SatConfiguracoes Configuracoes { get; } = new SatConfiguracoes();
        public ACBrIntegrador IntegradorFiscal { get; set; }
        public ExtratoFastReport Extrato { get; set; }
        public bool Ativo => _biblioteca != IntPtr.Zero;

        public void Ativar()
        {
            _biblioteca = _unix ? dlopen(PathDll, 2) : LoadLibrary(PathDll);
            if (_biblioteca == IntPtr.Zero)
                throw new InvalidOperationException("Biblioteca do SAT nao carregada: " + PathDll);
        }

        public SatResposta ConsultarStatusOperacional()
        {
            return new SatResposta(Chamar("ConsultarStatusOperacional", CodigoAtivacao));
        }

        public VendaSatResposta EnviarDadosVenda(CFe cfe)
        {
            Preencher(cfe);
            var envio = cfe.GetXmlSat();
            if (Configuracoes.RemoverAcentos)
                envio = RemoverAcentos(envio);
            Salvar(Arquivos.SalvarEnvio, "Envios", cfe.InfCFe.Emit.CNPJ, "ENV" + DateTime.Now.ToString("yyyyMMddHHmmssfff"), envio);

            var resposta = new VendaSatResposta(Chamar("EnviarDadosVenda", CodigoAtivacao, envio));
            if (resposta.CodigoDeRetorno == 6000)
            {
                var xml = Encoding.GetString(Convert.FromBase64String(resposta.Campos[6]));
                resposta.Venda = CFe.Load(xml);
                Salvar(Arquivos.SalvarCFe, "Vendas", cfe.InfCFe.Emit.CNPJ, resposta.Venda.InfCFe.Id, xml);
            }
            return resposta;
        }

        public CancelamentoSatResposta CancelarUltimaVenda(CFeCanc cfeCanc)
        {
            var ide = cfeCanc.InfCFe.Ide ?? (cfeCanc.InfCFe.Ide = new CFeCancIde());
            ide.CNPJ = ide.CNPJ ?? Configuracoes.IdeCNPJ;
            ide.SignAC = ide.SignAC ?? SignAC;
            if (ide.NumeroCaixa == 0) ide.NumeroCaixa = Configuracoes.IdeNumeroCaixa;

            var resposta = new CancelamentoSatResposta(Chamar("CancelarUltimaVenda", CodigoAtivacao, cfeCanc.InfCFe.ChCanc, cfeCanc.GetXmlSat()));
            if (resposta.CodigoDeRetorno == 7000)
            {
                var xml = Encoding.GetString(Convert.FromBase64String(resposta.Campos[6]));
                resposta.Cancelamento = CFeCanc.Load(xml);
                Salvar(Arquivos.SalvarCFeCanc, "Cancelamentos", Configuracoes.EmitCNPJ, resposta.Cancelamento.InfCFe.Id, xml);
            }
            return resposta;
        }

        public void ImprimirExtrato(CFe cfe) => GetExtrato().ImprimirExtrato(cfe);

        public void ImprimirExtratoResumido(CFe cfe) => GetExtrato().ImprimirExtratoResumido(cfe);

        public void ImprimirExtratoCancelamento(CFeCanc cfeCanc, DFeTipoAmbiente ambiente) => GetExtrato().ImprimirExtratoCancelamento(cfeCanc, ambiente);

        private ExtratoFastReport GetExtrato() => Extrato ?? throw new InvalidOperationException("Extrato nao configurado");

        /// <summary>
        /// Fills what the sale leaves out from the settings: the software house and register in
        /// ide, the emitter's registration and tax regime in emit.
        /// </summary>
        private void Preencher(CFe cfe)
        {
            var inf = cfe.InfCFe;
            inf.VersaoDadosEnt = inf.VersaoDadosEnt ?? Configuracoes.InfCFeVersaoDadosEnt.ToString("0.00", CultureInfo.InvariantCulture);
            var ide = inf.Ide ?? (inf.Ide = new CFeIde());
            ide.CNPJ = ide.CNPJ ?? Configuracoes.IdeCNPJ;
            ide.SignAC = ide.SignAC ?? SignAC;
            ide.NumeroCaixa = ide.NumeroCaixa ?? Configuracoes.IdeNumeroCaixa.ToString("000");
            var emit = inf.Emit ?? (inf.Emit = new CFeEmit());
            emit.CNPJ = emit.CNPJ ?? Configuracoes.EmitCNPJ;
            emit.IE = emit.IE ?? Configuracoes.EmitIE;
            emit.IM = emit.IM ?? Configuracoes.EmitIM;
            if (Enum.IsDefined(typeof(RegTrib), Configuracoes.EmitCRegTrib))
                emit.CRegTrib = emit.CRegTrib ?? ((int)Configuracoes.EmitCRegTrib).ToString();
            emit.CRegTribISSQN = emit.CRegTribISSQN ?? ((int)Configuracoes.EmitCRegTribISSQN).ToString();
            emit.IndRatISSQN = emit.IndRatISSQN ?? Configuracoes.EmitIndRatISSQN.ToString().Substring(0, 1);
        }

        private string Chamar(string funcao, params string[] textos)
        {
            if (!Ativo) Ativar();
            var endereco = _unix ? dlsym(_biblioteca, funcao) : GetProcAddress(_biblioteca, funcao);
            if (endereco == IntPtr.Zero)
                throw new InvalidOperationException($"Funcao {funcao} ausente em {PathDll}");

            var tipo = textos.Length == 1 ? typeof(Funcao2) : textos.Length == 2 ? typeof(Funcao3) : typeof(Funcao4);
            var argumentos = new object[] { _sessao.Next(100000, 999999) }
                .Concat(textos.Select(texto => (object)Encoding.GetBytes((texto ?? string.Empty) + "\0"))).ToArray();
            var retorno = (IntPtr)Marshal.GetDelegateForFunctionPointer(endereco, tipo).DynamicInvoke(argumentos);

            var tamanho = 0;
            while (Marshal.ReadByte(retorno, tamanho) != 0) tamanho++;
            var bytes = new byte[tamanho];
            Marshal.Copy(retorno, bytes, 0, tamanho);
            return Encoding.GetString(bytes);
        }

        private void Salvar(bool salvar, string pasta, string cnpj, string nome, string xml)
        {
            if (!salvar) return;
            var caminho = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Arquivos", pasta);
            if (Arquivos.SepararPorCNPJ) caminho = Path.Combine(caminho, cnpj ?? string.Empty);
            if (Arquivos.SepararPorMes) caminho = Path.Combine(caminho, DateTime.Now.ToString("yyyyMM"));
            Directory.CreateDirectory(caminho);
            File.WriteAllText(Path.Combine(caminho, nome + ".xml"), xml, Encoding);
        }

        private static string RemoverAcentos(string texto) =>
            new string(texto.Normalize(NormalizationForm.FormD)
                .Where(letra => CharUnicodeInfo.GetUnicodeCategory(letra) != UnicodeCategory.NonSpacingMark).ToArray())
            .Normalize(NormalizationForm.FormC);
    }
}
