/*
 * Fills in the missing parts of an ACBr cancellation CFe, taking values from its cancellation key,
 * the SAT configuration and the company data in a SatBaseInModel. AjustarCFeCanc stores the
 * document, the parsed key and the model in static fields, then runs one helper for each section.
 * The helpers take no arguments and read that shared state, including getter properties that reach
 * through _infCFe and _model on every access. Each assignment sits behind a null-or-default check
 * passed to ClasseUtil.That, so values already present are kept.
 */
using ACBr.Net.Sat;
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public static class CFeCancExtensions
    {
        #region [ Fields ]

        /// <summary>
        /// These are set anew by every AjustarCFeCanc call and read by the helpers. Because they
        /// are static, they hold the last document and model passed in.
        /// </summary>
        static SatBaseInModel _model;
        static CFeCancIde _cancIde;
        static CancInfCFe _infCFe;
        #endregion [ Fields ]

        #region [ Properties ]

        /// <summary>
        /// These shortcuts are evaluated on every read, so they follow the current _model and
        /// _infCFe rather than values captured earlier.
        /// </summary>
        static SatConfiguracaoInModel _configuracao { get => _model.Configuracao; }

        static SatEmpresaInModel _empresa { get => _model.Empresa; }

        static CFeCancIde _ide { get => _infCFe.Ide; }

        static CFeCancEmit _emit { get => _infCFe.Emit; }

        static CFeEnderEmit _enderEmit { get => _infCFe.Emit.EnderEmit; }

        static CFeCancDest _dest { get => _infCFe.Dest; }

        static CFeCancTotal _total { get => _infCFe.Total; }

        static CFeCancInfAdic _infAdic { get => _infCFe.InfAdic; }

        #endregion [ Properties ]

        #region [ Methods ]

        public static void AjustarCFeCanc(this CFeCanc cfeCanc, SatBaseInModel model)
        {
            _infCFe = cfeCanc.InfCFe;
            // The key is parsed before any helper runs, because the identification and
            // emission-date fallbacks copy from _cancIde.
            _cancIde = _infCFe.ChCanc.GetCFeCancIde();
            _model = model;
            AjustarCFeCancInfCFe();
            AjustarCFeCancIde();
            AjustarCFeCancEmit();
            // The emitter must exist before its address step, since _enderEmit reaches through
            // _infCFe.Emit. Running this before AjustarCFeCancEmit would dereference a null
            // emitter.
            AjustarCFeCancEmitEnder();
            AjustarCFeCancDest();
            AjustarCFeCancTotal();
            AjustarCFeCancInfAdic();
        }

        static void AjustarCFeCancInfCFe()
        {
            ClasseUtil.That(_infCFe.Id == null, () => _infCFe.Id = _infCFe.ChCanc);
            // The version falls back to the configured VersaoDadosEnt, and to 0.07 when the
            // configuration leaves it null.
            ClasseUtil.That(_infCFe.Versao == default, () => _infCFe.Versao = _model.Configuracao.VersaoDadosEnt ?? 0.07M);
            ClasseUtil.That(_infCFe.DhEmissao == null, () => _infCFe.DhEmissao = _cancIde.DhEmissao);
            ClasseUtil.That(_infCFe.DEmi == default, () => _infCFe.DEmi = _cancIde.DEmi);
            ClasseUtil.That(_infCFe.HEmi == default, () => _infCFe.HEmi = _cancIde.HEmi);
        }

        static void AjustarCFeCancIde()
        {
            // _ide reads _infCFe.Ide, so the section is created first; otherwise every following
            // check would hit null.
            ClasseUtil.That(_infCFe.Ide == null, () => _infCFe.Ide = new CFeCancIde());
            ClasseUtil.That(_ide.UF == null, () => _ide.UF = _cancIde.UF);
            ClasseUtil.That(_ide.CNf == default, () => _ide.CNf = _cancIde.CNf);
            ClasseUtil.That(_ide.Modelo == default, () => _ide.Modelo = _cancIde.Modelo);
            ClasseUtil.That(_ide.NSerieSAT == default, () => _ide.NSerieSAT = _cancIde.NSerieSAT);
            ClasseUtil.That(_ide.NCFe == default, () => _ide.NCFe = _cancIde.NCFe);
            ClasseUtil.That(_ide.DhEmissao == null, () => _ide.DhEmissao = _cancIde.DhEmissao);
            ClasseUtil.That(_ide.DEmi == default, () => _ide.DEmi = _cancIde.DEmi);
            ClasseUtil.That(_ide.HEmi == default, () => _ide.HEmi = _cancIde.HEmi);
            ClasseUtil.That(_ide.CDv == default, () => _ide.CDv = _cancIde.CDv);
            ClasseUtil.That(_ide.CNPJ == null, () => _ide.CNPJ = _cancIde.CNPJ);
            ClasseUtil.That(_ide.SignAC == null, () => _ide.SignAC = _configuracao.CodigoAssinaturaAplicativoComercial);
            // The checkout number comes from configuration and falls back to 1 when it is not set.
            ClasseUtil.That(_ide.NumeroCaixa == default, () => _ide.NumeroCaixa = _configuracao.NumeroCaixa ?? 1);
            // A missing QR code signature gets the literal "1".
            ClasseUtil.That(_ide.AssinaturaQrcode == null, () => _ide.AssinaturaQrcode = "1");
        }

        static void AjustarCFeCancEmit()
        {
            ClasseUtil.That(_infCFe.Emit == null, () => _infCFe.Emit = new CFeCancEmit());
            ClasseUtil.That(_emit.CNPJ == null, () => _emit.CNPJ = _empresa.CNPJ);
            ClasseUtil.That(_emit.XNome == null, () => _emit.XNome = _empresa.RazaoSocial);
            ClasseUtil.That(_emit.XFant == null, () => _emit.XFant = _empresa.Fantasia);
            ClasseUtil.That(_emit.IE == null, () => _emit.IE = _empresa.IE);
            // The municipal registration becomes an empty string rather than null when the company
            // has none.
            ClasseUtil.That(_emit.IM == null, () => _emit.IM = _empresa.IM ?? string.Empty);
        }

        static void AjustarCFeCancEmitEnder()
        {
            ClasseUtil.That(_emit.EnderEmit == null, () => _emit.EnderEmit = new CFeEnderEmit());
            ClasseUtil.That(_enderEmit.XLgr == null, () => _enderEmit.XLgr = _empresa.Logradouro);
            ClasseUtil.That(_enderEmit.Nro == null, () => _enderEmit.Nro = _empresa.Nro);
            ClasseUtil.That(_enderEmit.XCpl == null, () => _enderEmit.XCpl = _empresa.Complemento);
            ClasseUtil.That(_enderEmit.XBairro == null, () => _enderEmit.XBairro = _empresa.Bairro);
            ClasseUtil.That(_enderEmit.XMun == null, () => _enderEmit.XMun = _empresa.xMunicipio);
            ClasseUtil.That(_enderEmit.CEP == null, () => _enderEmit.CEP = _empresa.Cep);
        }

        static void AjustarCFeCancDest()
        {
            ClasseUtil.That(_infCFe.Dest == null, () => _infCFe.Dest = new CFeCancDest());
            // A missing recipient CPF is filled with eleven zeros.
            ClasseUtil.That(_dest.CPF == null, () => _dest.CPF = "00000000000");
            ClasseUtil.That(_dest.CNPJ == null, () => _dest.CNPJ = null);
        }

        static void AjustarCFeCancTotal()
        {
            ClasseUtil.That(_infCFe.Total == null, () => _infCFe.Total = new CFeCancTotal());
            ClasseUtil.That(_total.VCFe == default, () => _total.VCFe = default);
        }

        static void AjustarCFeCancInfAdic()
        {
            ClasseUtil.That(_infCFe.InfAdic == null, () => _infCFe.InfAdic = new CFeCancInfAdic());
            ClasseUtil.That(_infAdic.ObsFisco == null, () => _infAdic.ObsFisco = null);
        }

        #endregion [ Methods ]
    }
}
