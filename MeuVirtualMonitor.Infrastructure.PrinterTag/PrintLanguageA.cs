namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Linguagem de impressão do tipo A
    /// </summary>
    public class PrintLanguageA : PrintLanguage, IPrintLanguageA
    {
        private const string dPPLA = "Winppla.dll";

        #region Externo

        /// <summary>
        /// Criar arquivo de impressão
        /// </summary>
        /// <param name="selection">Porta de comunicação;<example> PC:0 </example></param>
        /// <param name="fileName">Nome do Arquivo;<example> Ex.: XX.PRN </example></param>
        /// <returns></returns>
        /// <remarks>Necessário salvar o arquivo em C:\\;<example>Ex.: sprintf(fileName, "C:\\LABEL");</example></remarks>
        [DllImport(dPPLA, CharSet = CharSet.Ansi)]
        private static extern int A_CreatePrn(int selection, string fileName);

        /// <summary>
        /// Fecha arquivo de impressão aberto 
        /// </summary>
        [DllImport(dPPLA, CharSet = CharSet.Ansi)]
        private static extern void A_ClosePrn();

        /// <summary>
        /// Configura a temperatura da impressora
        /// </summary>
        /// <param name="darkness">Scope:<example> value 1 = 200 °C ; value 8 = 300℃. </example></param>
        /// <returns></returns>
        [DllImport(dPPLA, CharSet = CharSet.Ansi)]
        private static extern int A_Set_Darkness(int darkness);

        /// <summary>
        /// Define como comando para impressão
        /// </summary>
        /// <param name="width">Largura da etiqueta; <example></example></param>
        /// <param name="height">Altura da etiqueta; <example></example></param>
        /// <param name="copies">Número de impressões; <example></example></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        [DllImport(dPPLA, CharSet = CharSet.Ansi)]
        private static extern int A_Print_Out(int width, int height, int copies, int amount);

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
        /// <param name="font">Valor entre: 1 a 9</param>
        /// <param name="typee">Tipo de documento; <example>Ex.: 0</example></param>
        /// <param name="hor_factor">Valor entre: 1 a 10</param>
        /// <param name="ver_factor">Valor entre: 1 a 10</param>
        /// <param name="mode">Tipo de documento; <example>Ex.: 'n'</example></param>
        /// <param name="numeric"> (Não suportado pela impressora) Alinhamento: (1=Left justify/2=Right justify/3=Center)</param>
        /// <param name="data">Texto a ser impresso; <example>Ex.: "Texto"</example></param>
        /// <returns></returns>
        [DllImport(dPPLA, CharSet = CharSet.Ansi)]
        private static extern int A_Prn_Text(int x, int y, int ori, int font, int typee, int hor_factor, int ver_factor, char mode, int numeric, string data);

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
        /// <param name="mode">Legível para o ser humano; <example></example></param>
        /// <param name="numeric">(Não suportado pela impressora) Alinhamento: (1=Left justify/2=Right justify/3=Center)</param>
        /// <param name="data">Código de barras a ser impresso; <example>Ex.:35679802485709</example></param>
        /// <returns></returns>
        [DllImport(dPPLA, CharSet = CharSet.Ansi)]
        private static extern int A_Prn_Barcode(int x, int y, int ori, char typee, int narrow, int width, int height, char mode, int numeric, string data);

        /// <summary>
        /// Monocromático BMP
        /// </summary>
        /// <param name="x">Eixo X</param>
        /// <param name="y">Eixo Y</param>
        /// <param name="mem_mode">Image data momory mode;<example> Ex.: 1</example></param>
        /// <param name="format">Image file format;</param>
        /// <param name="fileName">Image file name;</param>
        /// <returns></returns>
        [DllImport(dPPLA, CharSet = CharSet.Ansi)]
        private static extern int A_Get_Graphic(int x, int y, int mem_mode, char format, string fileName);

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
        /// <param name="data">Texto a ser impresso</param>
        /// <param name="mem_mode">Modo de memória; <example>Ex.: 1</example></param>
        /// <returns></returns>
        /// <remarks>Since can not identify the type of characters, there will have to add a space before and after the code</remarks>
        [DllImport(dPPLA, CharSet = CharSet.Ansi)]
        private static extern int A_Prn_Text_TrueType(int x, int y, int fSize, string fType, int fSpin, int fWeight, int fItalic, int fUnline, int fStrikeOut, string id_name, string data, int mem_mode);

        /// <summary>
        /// Texto TrueType - Unicode
        /// </summary>
        /// <param name="x">Eixo X</param>
        /// <param name="y">Eixo Y</param>
        /// <param name="fSize">Tamanho da fonte; <example> (1 ~ 255) values</example></param>
        /// <param name="fType">Nome da fonte; <example>(Ex.: Arial)</example></param>
        /// <param name="fSpin">Fonte de rotação do ângulo  ; <example> Value 0 = no roateion  Value 90 = rotation 90° Value 180 = rotation 180° Value 270 = rotation 270°. </example></param>
        /// <param name="fWeight">Largura da fonte ; <example> (1 ~ 1000) values</example></param>
        /// <param name="fItalic">Italico; <example>0: nao / 1: sim;</example></param>
        /// <param name="fUnline">Sublinhado; <example>0: nao / 1: sim;</example></param>
        /// <param name="fStrikeOut">StrikeOut (Does not support yet);<example> Ex.: 0</example></param>
        /// <param name="id_name"></param>
        /// <param name="data">Texto a ser impresso</param>
        /// <param name="format"></param>
        /// <param name="mem_mode">Modo de memória; <example>Ex.: 1</example></param>
        /// <returns></returns>
        /// <remarks>Support Unicode characters but not support Hebrew and Arabic</remarks>
        [DllImport(dPPLA, CharSet = CharSet.Unicode)]
        private static extern int A_Prn_Text_TrueType_Uni(int x, int y, int fSize, string fType, int fSpin, int fWeight, int fItalic, int fUnline, int fStrikeOut, string id_name, string data, int format, int mem_mode);

        /// <summary>
        /// Colorido BMP
        /// </summary>
        /// <param name="x">Eixo X</param>
        /// <param name="y">Eixo Y</param>
        /// <param name="mem_mode">Image data momory mode;<example> Ex.: 1</example></param>
        /// <param name="format">Image file format;</param>
        /// <param name="fileName">Image file name;</param>
        /// <returns></returns>
        /// <remarks>The image file name take must be identical with the prefix with the "ImageID.img\etc" image file.</remarks>
        [DllImport(dPPLA, CharSet = CharSet.Ansi)]
        private static extern int A_Get_Graphic_ColorBMP(int x, int y, int mem_mode, char format, string fileName);

        /// <summary>
        /// Desenha uma área retangular na posição (x,y) especificada na página de impressão.A área pode ser traçada vazada com espessura desejada ou preenchida com cor preta.A área na variável de memória de dados, mantê-la fixa até que seja apagada pela função B_Clear_Memory()
        /// </summary>
        /// <param name="mode">Método de preenchimento; <example> 
        /// 0=linha preenchimento direto 
        /// 1=linha preenchimento complemente
        /// 16 =área preenchida direta (AZUL)
        /// 17 =área preenchida em branco (BRANCO)
        /// 32 =área ofuscada (CINZA)
        /// </example></param>
        /// <param name="x">Especifica a coordenada x da posição inicial da área na página de impressão.</param>
        /// <param name="y">Especifica a coordenada y da posição inicial da área na página de impressão.</param>
        /// <param name="width">Especifica a largura da área em pontos.</param>
        /// <param name="height">Determina a espessura do traçado em todos os lados da área. Se for traçado uma área vazada, a virtualmente expandida desenhar em função do batente. </param>
        /// <param name="top">Especifica o tamanho da borda ao longo da parte superior e inferior da área.</param>
        /// <param name="side">Especifica o tamanho da borda ao longo dos lados esquerdo e direito da área</param>
        /// <returns></returns>
        /// <remarks>
        /// Exemplos:
        /// 
        /// Desenha uma área vazada nas coordenadas (x,y)=(1, 50) com as dimensões de altura e largura em 10 e com espessura em toda borda de 3 dots na área memória de dados.
        /// A_Draw_Box(0,1,50,10,10,3,3);
        /// </remarks>
        [DllImport(dPPLA, CharSet = CharSet.Ansi)]
        private static extern int A_Draw_Box(int mode, int x, int y, int width, int height, int top, int side);

        /// <summary>
        /// Desenha uma área retangular na posição (x,y) especificada na página de imppressão.e com a orientação vertical ou horizontal
        /// </summary>
        /// <param name="mode">Método de preenchimento; <example> 	
        /// 0 = linha preenchimento direto
        /// 1 = linha preenchimento complemente
        /// 16 = x,area preenchida por (AZUL)
        /// 17 = x,área preenchida em branco (BRANCO)
        /// 32 = x, área ofuscada (CINZA)
        /// 0 65 = Linha preenchimento direto vertical
        /// 0 81 = Linha preenchimento direto horizontal
        /// </example></param>
        /// <param name="x">Especifica a coordenada x da posição inicial da linha na página de impressão.</param>
        /// <param name="y">Especifica a coordenada y da posição inicial da linha na página de impressão.</param>
        /// <param name="width">Especifica a largura da área em pontos.</param>
        /// <param name="height">Especifica a altura da área em pontos.</param>
        /// <returns></returns>
        /// <remarks>The module be saved in the image data momory until the B_Clear_Memory() applied. </remarks>
        [DllImport(dPPLA, CharSet = CharSet.Ansi)]
        private static extern int A_Draw_Line(int mode, int x, int y, int width, int height);

        /// <summary>
        /// Limpa a memória de dados após a impressão.
        /// </summary>
        [DllImport(dPPLA, CharSet = CharSet.Ansi)]
        private static extern void A_Clear_Memory();

        #endregion

        #region Sobrescrito

        protected override object PrintOpen()
        {
            return A_CreatePrn(0, this._printName);
        }

        protected override object PrintClose()
        {
            A_ClosePrn();
            return "Ok";
        }

        protected override object PrintBegin()
        {
            return A_Set_Darkness(12);
        }

        protected override object PrintEnd()
        {
            return A_Print_Out(1, 1, 1, 1);
        }

        protected override object PrintBarcode(BarCodeModel model)
        {
            return A_Prn_Barcode(model.CoorX, model.CoorY, model.Rotation, (char)model.Type, 2, model.Width, model.Height, 'b', 1, model.Data);
        }

        protected override object PrintImage(ImageModel model)
        {
            //int mem_mode 1=Uma vez, 2=Salvo, 3=Auto
            return A_Get_Graphic_ColorBMP(model.CoorX, model.CoorY, 1, 'b', model.Name);
        }

        protected override object PrintLineVertical(LineVerticalModel model)
        {
            return A_Draw_Line(65, model.CoorX, model.CoorY, model.Thickness, model.Height);
        }

        protected override object PrintLineHorizontal(LineHorizontalModel model)
        {
            return A_Draw_Line(65, model.CoorX, model.CoorY, model.Width, model.Thickness);
        }

        protected override object PrintRetangle(RetangleModel model)
        {
            return A_Draw_Box(65, model.CoorX, model.CoorY, model.Width, model.Height, 1, 1);
        }

        protected override object PrintText(TextModel model)
        {
            //int numeric: 1=esquerda/2=direita/3=centro
            return A_Prn_Text(model.CoorX, model.CoorY, model.Rotation, 9, 2, 1, 1, 'n', 2, model.Data);
        }

        protected override object PrintTextFont(TextFontModel model)
        {
            return A_Prn_Text_TrueType(model.CoorX, model.CoorY, model.FontSize, model.FontName, model.Rotation, model.Bold > 0 ? 700 : 400, model.Italic, model.Unline, 0, "AB", model.Data, 1);
        }

        #endregion
    }
}
