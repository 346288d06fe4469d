/*
 * STAND-INS for the label printers' Windows drivers (Winppla.dll, Winpplb.dll) and for the Windows
 * print spooler's raw path (winspool.drv), built with gcc as plain native libraries that Mono finds
 * as libWinppla.so, libWinpplb.so and libwinspool.drv.so beside the program. They print nothing:
 * each call is written with its arguments as a line to "<print name>.prn" beside the library, so a
 * run shows what the printer was told. The label drivers take narrow strings, the spooler's W
 * calls UTF-16 ones. WritePrinter writes the raw bytes it is given, control characters included.
 * One source, built once per library: -DPPLA, -DPPLB or -DSPOOLER.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

static FILE *arquivo;

/* UTF-16 text, as the spooler's W calls get it, written out as UTF-8. */
static void texto(FILE *f, const uint16_t *s)
{
    for (; s && *s; s++) {
        if (*s < 0x80) fputc(*s, f);
        else if (*s < 0x800) fprintf(f, "%c%c", 0xC0 | (*s >> 6), 0x80 | (*s & 0x3F));
        else fprintf(f, "%c%c%c", 0xE0 | (*s >> 12), 0x80 | ((*s >> 6) & 0x3F), 0x80 | (*s & 0x3F));
    }
}

/* The print name is narrow text for the label drivers and UTF-16 for the spooler. */
static int abrir(const void *nome, int largo)
{
    Dl_info info;
    char caminho[4096];
    dladdr((void *)abrir, &info);
    snprintf(caminho, sizeof(caminho), "%s", info.dli_fname);
    char *fim = strrchr(caminho, '/');
    fim = fim ? fim + 1 : caminho;
    for (int i = 0; nome && fim < caminho + sizeof(caminho) - 5; i++) {
        unsigned c = largo ? ((const uint16_t *)nome)[i] : ((const unsigned char *)nome)[i];
        if (!c) break;
        *fim++ = (c == '/' || c == '\\' || c > 0x7E) ? '_' : (char)c;
    }
    strcpy(fim, ".prn");
    if (arquivo) fclose(arquivo);
    arquivo = fopen(caminho, "a");
    return arquivo ? 0 : -1;
}

/* Writes name(args): i = int, c = character, s = narrow text, w = UTF-16 text. */
static int registrar(const char *funcao, const char *tipos, ...)
{
    if (!arquivo) return -1;
    va_list args;
    va_start(args, tipos);
    fprintf(arquivo, "%s(", funcao);
    for (const char *t = tipos; *t; t++) {
        if (t != tipos) fputs(", ", arquivo);
        if (*t == 'i') fprintf(arquivo, "%d", va_arg(args, int));
        else if (*t == 'c') { int c = va_arg(args, int); if (c >= 32 && c < 127) fprintf(arquivo, "'%c'", c); else fprintf(arquivo, "'\\x%02x'", c); }
        else if (*t == 's') { const char *s = va_arg(args, const char *); fprintf(arquivo, "\"%s\"", s ? s : ""); }
        else { fputc('"', arquivo); texto(arquivo, va_arg(args, const uint16_t *)); fputc('"', arquivo); }
    }
    va_end(args);
    fputs(")\n", arquivo);
    fflush(arquivo);
    return 0;
}

static void fechar(const char *funcao)
{
    registrar(funcao, "");
    if (arquivo) fclose(arquivo);
    arquivo = NULL;
}

#ifdef PPLA
int A_CreatePrn(int selection, const char *fileName) { abrir(fileName, 0); return registrar("A_CreatePrn", "is", selection, fileName); }
void A_ClosePrn(void) { fechar("A_ClosePrn"); }
int A_Set_Darkness(int darkness) { return registrar("A_Set_Darkness", "i", darkness); }
int A_Print_Out(int width, int height, int copies, int amount) { return registrar("A_Print_Out", "iiii", width, height, copies, amount); }
int A_Prn_Text(int x, int y, int ori, int font, int typee, int hor, int ver, int mode, int numeric, const char *data)
{ return registrar("A_Prn_Text", "iiiiiiicis", x, y, ori, font, typee, hor, ver, mode, numeric, data); }
int A_Prn_Barcode(int x, int y, int ori, int typee, int narrow, int width, int height, int mode, int numeric, const char *data)
{ return registrar("A_Prn_Barcode", "iiiciiicis", x, y, ori, typee, narrow, width, height, mode, numeric, data); }
int A_Get_Graphic_ColorBMP(int x, int y, int mem_mode, int format, const char *fileName)
{ return registrar("A_Get_Graphic_ColorBMP", "iiics", x, y, mem_mode, format, fileName); }
int A_Draw_Line(int mode, int x, int y, int width, int height) { return registrar("A_Draw_Line", "iiiii", mode, x, y, width, height); }
int A_Draw_Box(int mode, int x, int y, int width, int height, int top, int side)
{ return registrar("A_Draw_Box", "iiiiiii", mode, x, y, width, height, top, side); }
int A_Prn_Text_TrueType(int x, int y, int fSize, const char *fType, int fSpin, int fWeight, int fItalic, int fUnline, int fStrikeOut, const char *id, const char *data, int mem_mode)
{ return registrar("A_Prn_Text_TrueType", "iiisiiiiissi", x, y, fSize, fType, fSpin, fWeight, fItalic, fUnline, fStrikeOut, id, data, mem_mode); }
#endif

#ifdef PPLB
int B_CreatePrn(int selection, const char *fileName) { abrir(fileName, 0); return registrar("B_CreatePrn", "is", selection, fileName); }
void B_ClosePrn(void) { fechar("B_ClosePrn"); }
int B_Set_Darkness(int darkness) { return registrar("B_Set_Darkness", "i", darkness); }
int B_Print_Out(int copypiece) { return registrar("B_Print_Out", "i", copypiece); }
int B_Prn_Text(int x, int y, int ori, int font, int hor, int ver, int mode, const char *data)
{ return registrar("B_Prn_Text", "iiiiiics", x, y, ori, font, hor, ver, mode, data); }
int B_Prn_Barcode(int x, int y, int ori, int typee, int narrow, int width, int height, int human, const char *data)
{ return registrar("B_Prn_Barcode", "iiiciiics", x, y, ori, typee, narrow, width, height, human, data); }
int B_Get_Graphic_ColorBMP(int x, int y, const char *fileName) { return registrar("B_Get_Graphic_ColorBMP", "iis", x, y, fileName); }
int B_Prn_Text_TrueType(int x, int y, int fSize, const char *fType, int fSpin, int fWeight, int fItalic, int fUnline, int fStrikeOut, const char *id, const char *data)
{ return registrar("B_Prn_Text_TrueType", "iiisiiiiiss", x, y, fSize, fType, fSpin, fWeight, fItalic, fUnline, fStrikeOut, id, data); }
int B_Draw_Box(int x, int y, int thickness, int hor, int ver) { return registrar("B_Draw_Box", "iiiii", x, y, thickness, hor, ver); }
int B_Draw_Line(int mode, int x, int y, int hor, int ver) { return registrar("B_Draw_Line", "ciiii", mode, x, y, hor, ver); }
#endif

#ifdef SPOOLER
typedef struct { const uint16_t *pDocName, *pOutputFile, *pDatatype; } DOC_INFO_1W;

int OpenPrinterW(const uint16_t *name, void **handle, void *defaults)
{
    *handle = (void *)1;
    return abrir(name, 1) == 0 && registrar("OpenPrinter", "w", name) == 0;
}
int StartDocPrinterW(void *handle, int level, DOC_INFO_1W *info) { return registrar("StartDocPrinter", "iww", level, info->pDocName, info->pDatatype) == 0; }
int StartPagePrinter(void *handle) { return registrar("StartPagePrinter", "") == 0; }
int WritePrinter(void *handle, const void *bytes, int count, int *written)
{
    if (!arquivo) return 0;
    fprintf(arquivo, "WritePrinter(%d): ", count);
    *written = (int)fwrite(bytes, 1, count, arquivo);
    fputc('\n', arquivo);
    return *written == count;
}
int EndPagePrinter(void *handle) { return registrar("EndPagePrinter", "") == 0; }
int EndDocPrinter(void *handle) { return registrar("EndDocPrinter", "") == 0; }
int ClosePrinter(void *handle) { fechar("ClosePrinter"); return 1; }
#endif
