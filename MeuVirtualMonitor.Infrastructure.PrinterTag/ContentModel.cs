namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    using System.Xml.Serialization;

    /// <summary>
    /// Conteudo de impressão na posição (x,y) da etiqueta
    /// </summary>
    public abstract class ContentModel
    {
        [XmlIgnore] public abstract ContentType ContentType { get; }
        [XmlElement("coorX")] public int CoorX { get; set; }
        [XmlElement("coorY")] public int CoorY { get; set; }
    }

    /// <summary>
    /// Código de barras
    /// </summary>
    public class BarCodeModel : ContentModel
    {
        public override ContentType ContentType => ContentType.BarCode;
        [XmlElement("type")] public BarCodeType Type { get; set; }
        [XmlElement("rotation")] public int Rotation { get; set; }
        [XmlElement("width")] public int Width { get; set; }
        [XmlElement("height")] public int Height { get; set; }
        [XmlElement("data")] public string Data { get; set; }
    }

    /// <summary>
    /// Imagem do arquivo informado
    /// </summary>
    public class ImageModel : ContentModel
    {
        public override ContentType ContentType => ContentType.Image;
        [XmlElement("name")] public string Name { get; set; }
    }

    /// <summary>
    /// Linha vertical
    /// </summary>
    public class LineVerticalModel : ContentModel
    {
        public override ContentType ContentType => ContentType.LineVertical;
        [XmlElement("thickness")] public int Thickness { get; set; }
        [XmlElement("height")] public int Height { get; set; }
    }

    /// <summary>
    /// Linha horizontal
    /// </summary>
    public class LineHorizontalModel : ContentModel
    {
        public override ContentType ContentType => ContentType.LineHorizontal;
        [XmlElement("width")] public int Width { get; set; }
        [XmlElement("thickness")] public int Thickness { get; set; }
    }

    /// <summary>
    /// Retângulo
    /// </summary>
    public class RetangleModel : ContentModel
    {
        public override ContentType ContentType => ContentType.Retangle;
        [XmlElement("width")] public int Width { get; set; }
        [XmlElement("height")] public int Height { get; set; }
    }

    /// <summary>
    /// Texto na fonte da impressora
    /// </summary>
    public class TextModel : ContentModel
    {
        public override ContentType ContentType => ContentType.Text;
        [XmlElement("rotation")] public int Rotation { get; set; }
        [XmlElement("data")] public string Data { get; set; }
    }

    /// <summary>
    /// Texto TrueType
    /// </summary>
    public class TextFontModel : ContentModel
    {
        public override ContentType ContentType => ContentType.TextFont;
        [XmlElement("fontName")] public string FontName { get; set; }
        [XmlElement("fontSize")] public int FontSize { get; set; }
        [XmlElement("rotation")] public int Rotation { get; set; }
        [XmlElement("italic")] public int Italic { get; set; }
        [XmlElement("unline")] public int Unline { get; set; }
        [XmlElement("bold")] public int Bold { get; set; }
        [XmlElement("data")] public string Data { get; set; }
    }
}
