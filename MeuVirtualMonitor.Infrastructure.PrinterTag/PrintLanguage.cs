namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    using System.Linq;

    /// <summary>
    /// Linguagem de impressão: abre a impressora, inicia, imprime cada conteudo pelo seu tipo,
    /// finaliza e fecha
    /// </summary>
    public abstract class PrintLanguage : IPrintContent
    {
        protected string _printName;
        protected string _printPort;
        protected ContentModel[] _contents = new ContentModel[0];

        public void SetPrintName(string printName)
        {
            _printName = printName;
        }

        public void SetPrintPort(string printPort)
        {
            _printPort = printPort;
        }

        public void SetContents(object[] contents)
        {
            _contents = contents.Cast<ContentModel>().ToArray();
        }

        public object PrintContents()
        {
            PrintOpen();
            PrintBegin();
            foreach (var content in _contents)
                PrintContent(content);
            PrintEnd();
            PrintClose();
            return StatusPrintingType.Finished;
        }

        private object PrintContent(ContentModel content)
        {
            switch (content.ContentType)
            {
                case ContentType.BarCode:
                    return PrintBarcode((BarCodeModel)content);
                case ContentType.Image:
                    return PrintImage((ImageModel)content);
                case ContentType.LineVertical:
                    return PrintLineVertical((LineVerticalModel)content);
                case ContentType.LineHorizontal:
                    return PrintLineHorizontal((LineHorizontalModel)content);
                case ContentType.Retangle:
                    return PrintRetangle((RetangleModel)content);
                case ContentType.Text:
                    return PrintText((TextModel)content);
                default:
                    return PrintTextFont((TextFontModel)content);
            }
        }

        protected abstract object PrintOpen();
        protected abstract object PrintClose();
        protected abstract object PrintBegin();
        protected abstract object PrintEnd();
        protected abstract object PrintBarcode(BarCodeModel model);
        protected abstract object PrintImage(ImageModel model);
        protected abstract object PrintLineVertical(LineVerticalModel model);
        protected abstract object PrintLineHorizontal(LineHorizontalModel model);
        protected abstract object PrintRetangle(RetangleModel model);
        protected abstract object PrintText(TextModel model);
        protected abstract object PrintTextFont(TextFontModel model);
    }

    /// <summary>
    /// Linguagem de impressão do tipo A (Winppla.dll)
    /// </summary>
    public interface IPrintLanguageA
    {
    }

    /// <summary>
    /// Linguagem de impressão do tipo B (Winpplb.dll)
    /// </summary>
    public interface IPrintLanguageB
    {
    }
}
