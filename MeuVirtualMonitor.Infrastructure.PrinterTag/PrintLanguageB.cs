namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Linguagem de impressão do tipo B
    /// </summary>
    public class PrintLanguageB : PrintLanguage, IPrintLanguageB
    {
        private const string dPPLB = "Winpplb.dll";

        #region Externo

        /// <summary>
        /// Criar arquivo de impressão
        /// </summary>
        /// <param name="selection">Porta de comunicação;<example> PC:0 </example></param>
        /// <param name="fileName">Nome do Arquivo;<example> Ex.: XX.PRN </example></param>
        /// <returns></returns>
        /// <remarks>Necessário salvar o arquivo em C:\\;<example>Ex.: sprintf(fileName, "C:\\LABEL");</example></remarks>
        [DllImport(dPPLB, CharSet = CharSet.Ansi)]
        private static extern int B_CreatePrn(int selection, string fileName);

        /// <summary>
        /// Destrutor
        /// </summary>
        [DllImport(dPPLB, CharSet = CharSet.Ansi)]
        private static extern void B_ClosePrn();

        /// <summary>
        /// Configura a temperatura da impressora
        /// </summary>
        /// <param name="darkness">Scope:<example> value 1 = 200 °C ; value 8 = 300℃. </example></param>
        /// <returns></returns>
        [DllImport(dPPLB, CharSet = CharSet.Ansi)]
        private static extern int B_Set_Darkness(int darkness);

        /// <summary>
        /// Define como comando para impressão
        /// </summary>
        /// <param name="copypiece">Número de impressões</param>
        /// <returns></returns>
        [DllImport(dPPLB, CharSet = CharSet.Ansi)]
        private static extern int B_Print_Out(int copypiece);

        /// <summary>
        /// Texto normal
        /// </summary>
        /// <param name="x">Eixo X</param>
        /// <param name="y">Eixo Y</param>
        /// <param name="ori">Rotação dos caracteres; <example>
        /// 0 = (Padrão) Sem rotação
        /// 1 = Rotação 90° = ?
        /// 2 = Rotação 180° = ?
        /// 3 = Rotação 270° = ?
        /// </example></param>
        /// <param name="font">Valor entre: 1 a 8</param>
        /// <param name="hor_factor">Valor entre: 1 a 10</param>
        /// <param name="ver_factor">Valor entre: 1 a 10</param>
        /// <param name="mode">Tipo de documento; <example>Ex.: 'n'</example></param>
        /// <param name="data">Texto a ser impresso; <example>Ex.: "Texto"</example></param>
        /// <returns></returns>
        [DllImport(dPPLB, CharSet = CharSet.Ansi)]
        private static extern int B_Prn_Text(int x, int y, int ori, int font, int hor_factor, int ver_factor, char mode, string data);

        /// <summary>
        /// Imprimir código de barras
        /// </summary>
        /// <param name="x">Eixo X</param>
        /// <param name="y">Eixo Y</param>
        /// <param name="ori">Rotação dos caracteres; <example>
        /// 0 = (Padrão) Sem rotação
        /// 1 = Rotação 90° = ?
        /// 2 = Rotação 180° = ?
        /// 3 = Rotação 270° = ?
        /// </example></param>
        /// <param name="typee">Tipo de código de barras; <see cref="BarCodeType"/></param>
        /// <param name="narrow">Tamanho do código de barras mais fino; <example>Ex.: 2</example></param>
        /// <param name="width">Largura; <example> 
        /// Ex.: 
        /// 2 Código 128 ABC
        /// 1 Código 128 B ou C
        /// 3 Código 93
        /// 5 Ean 8 ou Ean 13
        /// </example></param>
        /// <param name="height">Comprimento</param>
        /// <param name="human">Legível para o ser humano; <example></example></param>
        /// <param name="data">Código de barras a ser impresso; <example>Ex.:35679802485709</example></param>
        /// <returns></returns>
        [DllImport(dPPLB, CharSet = CharSet.Ansi)]
        private static extern int B_Prn_Barcode(int x, int y, int ori, char typee, int narrow, int width, int height, char human, string data);

        /// <summary>
        /// Imprimir imagem PCX
        /// </summary>
        /// <param name="x">Eixo X</param>
        /// <param name="y">Eixo Y</param>
        /// <param name="fileName">Nome do arquivo a ser impresso; <example></example></param>
        /// <returns></returns>
        [DllImport(dPPLB, CharSet = CharSet.Ansi)]
        private static extern int B_Get_Pcx(int x, int y, string fileName);

        /// <summary>
        /// Texto TrueType
        /// </summary>
        /// <param name="x">Eixo X</param>
        /// <param name="y">Eixo Y</param>
        /// <param name="fSize">Tamanho da fonte; <example> (1 ~ 255) values</example></param>
        /// <param name="fType">Nome da fonte; <example>(Ex.: "Arial")</example></param>
        /// <param name="fSpin">Fonte de rotação do ângulo  ; <example> Value 0 = no roateion  Value 90 = rotation 90° Value 180 = rotation 180° Value 270 = rotation 270°. </example></param>
        /// <param name="fWeight">Largura da fonte ; <example> (1 ~ 1000) values</example></param>
        /// <param name="fItalic">Italico; <example>0: nao / 1: sim;</example></param>
        /// <param name="fUnline">Sublinhado; <example>0: nao / 1: sim;</example></param>
        /// <param name="fStrikeOut">StrikeOut (Does not support yet);<example> Ex.: 0</example></param>
        /// <param name="id_name"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        [DllImport(dPPLB, CharSet = CharSet.Ansi)]
        private static extern int B_Prn_Text_TrueType(int x, int y, int fSize, string fType, int fSpin, int fWeight, int fItalic, int fUnline, int fStrikeOut, string id_name, string data);

        /// <summary>
        /// BMP colorida
        /// </summary>
        /// <param name="x">Eixo X</param>
        /// <param name="y">Eixo Y</param>
        /// <param name="filename">Nome do arquivo</param>
        /// <returns></returns>
        [DllImport(dPPLB, CharSet = CharSet.Ansi)]
        private static extern int B_Get_Graphic_ColorBMP(int x, int y, string filename);

        /// <summary>
        /// Desenha uma área retangular na posição (x,y) especificada na página de impressão.A área pode ser traçada vazada com espessura desejada ou preenchida com cor preta.A área na variável de memória de dados, mantê-la fixa até que seja apagada pela função B_Clear_Memory()
        /// </summary>
        /// <param name="x">Especifica a coordenada x da posição inicial da área na página de impressão.</param>
        /// <param name="y">Especifica a coordenada y da posição inicial da área na página de impressão.</param>
        /// <param name="thickness">Determina a espessura do traçado em todos os lados da área. Se for traçado uma área vazada, a virtualmente expandida desenhar em função do batente.</param>
        /// <param name="hor_dots">Especifica a largura da área em pontos.</param>
        /// <param name="ver_dots">Especifica a altura da área em pontos.</param>
        /// <returns></returns>
        /// <remarks>
        /// Exemplos:
        /// 
        /// [1] Desenha uma área vazada nas coordenadas (x,y)=(10,20) com as dimensões de 300 x 200 e com uma borda de 3 dots na área de memória de dados. .
        ///   B_Draw_Box(10,20,3,300,200);
        ///   
        /// [2] Desenha uma área nas coordenadas (x,y)=(10,20) com as dimensões de 300 x 200 e a cor preta na área de memória. .
        ///     char strHor_Bytes[5];
        ///     int hor_bytes = 300/8;
        ///     itoa(hor_bytes, strHor_Bytes, 10);
        ///     strcat(strHor_Bytes, "00");
        ///     B_Draw_Box(10,20,200,strHor_Bytes,200);
        /// </remarks>
        [DllImport(dPPLB, CharSet = CharSet.Ansi)]
        private static extern int B_Draw_Box(int x, int y, int thickness, int hor_dots, int ver_dots);

        /// <summary>
        /// Desenha uma área retangular na posição (x,y) especificada na página de imppressão.e com a orientação vertical ou horizontal
        /// </summary>
        /// <param name="mode">Modo de desenho da linha; <example>O:firstbit = 0;I:firstbit = 1</example></param>
        /// <param name="x">Especifica a coordenada x da posição inicial da linha na página de impressão.</param>
        /// <param name="y">Especifica a coordenada y da posição inicial da linha na página de impressão.</param>
        /// <param name="hor_dots">Especifica a largura da área em pontos.</param>
        /// <param name="ver_dots">Especifica a altura da área em pontos.</param>
        /// <returns></returns>
        /// <remarks>The module be saved in the image data momory until the B_Clear_Memory() applied. </remarks>
        [DllImport(dPPLB, CharSet = CharSet.Ansi)]
        private static extern int B_Draw_Line(char mode, int x, int y, int hor_dots, int ver_dots);

        /// <summary>
        /// Limpa a memória de dados após a impressão.
        /// </summary>
        /// <returns></returns>
        [DllImport(dPPLB, CharSet = CharSet.Ansi)]
        private static extern void B_Clear_Memory();

        #endregion

        #region Sobrescrito

        protected override object PrintOpen()
        {
            return B_CreatePrn(0, this._printName);
        }

        protected override object PrintClose()
        {
            B_ClosePrn();
            return "Ok";
        }

        protected override object PrintBegin()
        {
            return B_Set_Darkness(12);
        }

        protected override object PrintEnd()
        {
            return B_Print_Out(1);
        }

        protected override object PrintBarcode(BarCodeModel model)
        {
            return B_Prn_Barcode(model.CoorX, model.CoorY, model.Rotation, (char)model.Type, 2, model.Width, model.Height, 'b', model.Data);
        }

        protected override object PrintImage(ImageModel model)
        {
            return B_Get_Graphic_ColorBMP(model.CoorX, model.CoorY, model.Name);
        }

        protected override object PrintLineVertical(LineVerticalModel model)
        {
            return B_Draw_Line('O', model.CoorX, model.CoorY, model.Thickness, model.Height);
        }

        protected override object PrintLineHorizontal(LineHorizontalModel model)
        {
            return B_Draw_Line('O', model.CoorX, model.CoorY, model.Width, model.Thickness);
        }

        protected override object PrintRetangle(RetangleModel model)
        {
            return B_Draw_Box(model.CoorX, model.CoorY, 1, model.Width, model.Height);
        }

        protected override object PrintText(TextModel model)
        {
            return B_Prn_Text(model.CoorX, model.CoorY, model.Rotation, 4, 1, 1, 'n', model.Data);
        }

        protected override object PrintTextFont(TextFontModel model)
        {
            return B_Prn_Text_TrueType(model.CoorX, model.CoorY, model.FontSize, model.FontName, model.Rotation, model.Bold > 0 ? 700 : 400, model.Italic, model.Unline, 0, "AB", model.Data);
        }

        #endregion
    }
}
