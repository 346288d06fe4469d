/*
 * STAND-IN for the SAT device's vendor library (bemasat.dll and the like), built with gcc as a
 * plain native library that ACBrSat loads from PathDll. It is not the device and rebuilds none of
 * its protocol: it answers the three SAT functions the monitor calls, in the SAT's '|'-separated
 * form, computed from what it is sent. A sale gets the next number, an access key of 44 digits
 * with its modulo-11 check digit and its total from the items, and comes back as a CF-e in
 * Base64; only the last sale can be cancelled. The counter and the last sale are kept in
 * sat-dispositivo.txt beside the library. Texts are in Windows-1252, as the device answers.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <math.h>

#define SERIE "900004019"
#define UF "35"

typedef struct {
    int numero;
    char ultima[48];
    char chave[48];
    char emit[16];
    char dest[16];
    char total[24];
} Estado;

static char *resposta;

static void caminho_estado(char *caminho, size_t n)
{
    Dl_info info;
    dladdr((void *)caminho_estado, &info);
    snprintf(caminho, n, "%s", info.dli_fname);
    char *barra = strrchr(caminho, '/');
    snprintf(barra ? barra + 1 : caminho, n - (barra ? barra + 1 - caminho : 0), "sat-dispositivo.txt");
}

static void ler_estado(Estado *e)
{
    char caminho[4096];
    memset(e, 0, sizeof(*e));
    caminho_estado(caminho, sizeof(caminho));
    FILE *f = fopen(caminho, "r");
    if (!f) return;
    if (fscanf(f, "%d %47s %47s %15s %15s %23s", &e->numero, e->ultima, e->chave, e->emit, e->dest, e->total) < 1)
        e->numero = 0;
    fclose(f);
    if (!strcmp(e->chave, "-")) e->chave[0] = 0;
    if (!strcmp(e->dest, "-")) e->dest[0] = 0;
}

static void gravar_estado(const Estado *e)
{
    char caminho[4096];
    caminho_estado(caminho, sizeof(caminho));
    FILE *f = fopen(caminho, "w");
    if (!f) return;
    fprintf(f, "%d %s %s %s %s %s\n", e->numero, e->ultima[0] ? e->ultima : "-", e->chave[0] ? e->chave : "-",
            e->emit[0] ? e->emit : "-", e->dest[0] ? e->dest : "-", e->total[0] ? e->total : "0.00");
    fclose(f);
}

/* The text of <tag> inside the first <bloco ...> element of xml, or "" when absent. */
static void valor(const char *xml, const char *bloco, const char *tag, char *saida, size_t n)
{
    char abre[64], fecha[64];
    saida[0] = 0;
    if (bloco) {
        snprintf(abre, sizeof(abre), "<%s", bloco);
        xml = strstr(xml, abre);
        if (!xml) return;
        snprintf(fecha, sizeof(fecha), "</%s>", bloco);
    }
    const char *fim = bloco ? strstr(xml, fecha) : xml + strlen(xml);
    snprintf(abre, sizeof(abre), "<%s>", tag);
    const char *ini = strstr(xml, abre);
    if (!ini || !fim || ini > fim) return;
    ini += strlen(abre);
    snprintf(fecha, sizeof(fecha), "</%s>", tag);
    const char *ate = strstr(ini, fecha);
    if (!ate || ate > fim) return;
    size_t tam = (size_t)(ate - ini) < n - 1 ? (size_t)(ate - ini) : n - 1;
    memcpy(saida, ini, tam);
    saida[tam] = 0;
}

static double numero(const char *xml, const char *bloco, const char *tag)
{
    char texto[64];
    valor(xml, bloco, tag, texto, sizeof(texto));
    double v = 0, escala = 0;
    for (const char *c = texto; *c; c++) {
        if (*c == '.' || *c == ',') escala = 1;
        else if (*c >= '0' && *c <= '9') {
            v = v * 10 + (*c - '0');
            if (escala) escala *= 10;
        }
    }
    return escala ? v / escala : v;
}

static int digitos(const char *texto, size_t n)
{
    if (strlen(texto) != n) return 0;
    for (size_t i = 0; i < n; i++)
        if (texto[i] < '0' || texto[i] > '9') return 0;
    return 1;
}

/* Builds the 44-digit key: cUF, AAMM, CNPJ, model 59, SAT serial, CF-e number, cNF, check digit. */
static int montar_chave(char *chave, const struct tm *agora, const char *cnpj, int numero, int cnf)
{
    snprintf(chave, 48, "%s%02d%02d%s59%s%06d%06d", UF, agora->tm_year % 100, agora->tm_mon + 1, cnpj, SERIE, numero, cnf);
    int soma = 0, peso = 2;
    for (int i = 42; i >= 0; i--) {
        soma += (chave[i] - '0') * peso;
        peso = peso == 9 ? 2 : peso + 1;
    }
    int dv = 11 - soma % 11;
    if (dv >= 10) dv = 0;
    chave[43] = (char)('0' + dv);
    chave[44] = 0;
    return dv;
}

static char *base64(const char *texto)
{
    static const char tabela[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    size_t n = strlen(texto), j = 0;
    char *saida = malloc(4 * ((n + 2) / 3) + 1);
    for (size_t i = 0; i < n; i += 3) {
        unsigned v = (unsigned char)texto[i] << 16;
        if (i + 1 < n) v |= (unsigned char)texto[i + 1] << 8;
        if (i + 2 < n) v |= (unsigned char)texto[i + 2];
        saida[j++] = tabela[(v >> 18) & 63];
        saida[j++] = tabela[(v >> 12) & 63];
        saida[j++] = i + 1 < n ? tabela[(v >> 6) & 63] : '=';
        saida[j++] = i + 2 < n ? tabela[v & 63] : '=';
    }
    saida[j] = 0;
    return saida;
}

static const char *responder(const char *formato, ...)
{
    va_list args;
    free(resposta);
    va_start(args, formato);
    if (vasprintf(&resposta, formato, args) < 0) resposta = NULL;
    va_end(args);
    return resposta;
}

static void data_hora(const struct tm *agora, char *data, char *hora, char *carimbo)
{
    strftime(data, 16, "%Y%m%d", agora);
    strftime(hora, 16, "%H%M%S", agora);
    strftime(carimbo, 16, "%Y%m%d%H%M%S", agora);
}

const char *ConsultarStatusOperacional(int numeroSessao, const char *codigoDeAtivacao)
{
    if (!codigoDeAtivacao || !*codigoDeAtivacao)
        return responder("%d|10001|C\xF3" "digo de ativa\xE7\xE3o inv\xE1lido||", numeroSessao);
    Estado e;
    ler_estado(&e);
    time_t t = time(NULL);
    char data[16], hora[16], carimbo[16];
    data_hora(localtime(&t), data, hora, carimbo);
    return responder("%d|10000|Resposta com Sucesso.|0000||" SERIE "|DHCP|127.0.0.1|00:00:00:00:00:00|255.255.255.0|"
                     "127.0.0.1|127.0.0.1|127.0.0.1|CONECTADO|ALTO|2 GB|2 GB|%s|01.00.00|00.07|%s|%s|%s|%s|%s|20250101|20300101|0",
                     numeroSessao, carimbo, e.ultima, e.ultima, e.ultima, carimbo, carimbo);
}

const char *EnviarDadosVenda(int numeroSessao, const char *codigoDeAtivacao, const char *dadosVenda)
{
    if (!codigoDeAtivacao || !*codigoDeAtivacao)
        return responder("%d|06001|0000|C\xF3" "digo de ativa\xE7\xE3o inv\xE1lido|||", numeroSessao);

    char emit[32], cnpjSh[32], dest[16], versao[16];
    valor(dadosVenda, "emit", "CNPJ", emit, sizeof(emit));
    valor(dadosVenda, "ide", "CNPJ", cnpjSh, sizeof(cnpjSh));
    valor(dadosVenda, "dest", "CPF", dest, sizeof(dest));
    if (!*dest) valor(dadosVenda, "dest", "CNPJ", dest, sizeof(dest));
    const char *infCFe = strstr(dadosVenda, "<infCFe");
    const char *ide = strstr(dadosVenda, "<ide>");
    const char *det = strstr(dadosVenda, "<det");
    const char *total = strstr(dadosVenda, "<total");
    const char *abreFim = total ? strchr(total, '>') + 1 : NULL;
    int vazio = abreFim && abreFim[-2] == '/';
    const char *fecha = !abreFim ? NULL : vazio ? abreFim : strstr(total, "</total>");
    if (!digitos(emit, 14) || !digitos(cnpjSh, 14) || !infCFe || !ide || !det || !fecha)
        return responder("%d|06010|0000|Erro de valida\xE7\xE3o do conte\xFA" "do.|||", numeroSessao);

    /* The total is the sum of each item's quantity times unit price, less its discount, plus its
       other charges, then the subtotal's discount and surcharge. */
    long centavos = 0;
    for (const char *d = det; (d = strstr(d, "<det")) != NULL; d++)
        centavos += lround(numero(d, "prod", "qCom") * numero(d, "prod", "vUnCom") * 100)
                    - lround(numero(d, "prod", "vDesc") * 100) + lround(numero(d, "prod", "vOutro") * 100);
    centavos += lround(numero(total, "DescAcrEntr", "vAcresSubtot") * 100) - lround(numero(total, "DescAcrEntr", "vDescSubtot") * 100);

    Estado e;
    ler_estado(&e);
    e.numero++;
    time_t t = time(NULL);
    struct tm agora = *localtime(&t);
    char data[16], hora[16], carimbo[16], chave[48];
    data_hora(&agora, data, hora, carimbo);
    int cnf = numeroSessao % 1000000;
    int dv = montar_chave(chave, &agora, emit, e.numero, cnf);
    snprintf(e.total, sizeof(e.total), "%ld.%02ld", centavos / 100, labs(centavos % 100));
    const char *aspas = strstr(infCFe, "versaoDadosEnt=\"");
    snprintf(versao, sizeof(versao), "0.07");
    if (aspas && aspas < strchr(infCFe, '>')) sscanf(aspas + 16, "%15[^\"]", versao);

    /* The CF-e is the sale as sent, with the key and version on infCFe, the SAT's fields at the
       head of ide and the total in total. */
    const char *fimInf = strchr(infCFe, '>') + 1;
    char *cfe;
    if (asprintf(&cfe, "%.*s<infCFe Id=\"CFe%s\" versao=\"0.07\" versaoDadosEnt=\"%s\" versaoSB=\"010000\">%.*s"
                       "<ide><cUF>" UF "</cUF><cNF>%06d</cNF><mod>59</mod><nserieSAT>" SERIE "</nserieSAT><nCFe>%06d</nCFe>"
                       "<dEmi>%s</dEmi><hEmi>%s</hEmi><cDV>%d</cDV><tpAmb>2</tpAmb>%.*s"
                       "<total>%.*s<vCFe>%s</vCFe></total>%s",
                 (int)(infCFe - dadosVenda), dadosVenda, chave, versao, (int)(ide - fimInf), fimInf,
                 cnf, e.numero, data, hora, dv, (int)(total - (ide + 5)), ide + 5,
                 (int)(fecha - abreFim), abreFim, e.total, vazio ? abreFim : fecha + 8) < 0)
        return responder("%d|06098|0000|SAT em processamento.|||", numeroSessao);

    char *arquivo = base64(cfe);
    free(cfe);
    snprintf(e.ultima, sizeof(e.ultima), "%s", chave);
    snprintf(e.chave, sizeof(e.chave), "%s", chave);
    snprintf(e.emit, sizeof(e.emit), "%s", emit);
    snprintf(e.dest, sizeof(e.dest), "%s", dest);
    gravar_estado(&e);
    responder("%d|06000|0000|Emitido com sucesso + conte\xFA" "do notas.|||%s|%s|CFe%s|%s|%s|%s",
              numeroSessao, arquivo, carimbo, chave, e.total, dest, chave);
    free(arquivo);
    return resposta;
}

const char *CancelarUltimaVenda(int numeroSessao, const char *codigoDeAtivacao, const char *chave, const char *dadosCancelamento)
{
    if (!codigoDeAtivacao || !*codigoDeAtivacao)
        return responder("%d|07001|0000|C\xF3" "digo de ativa\xE7\xE3o inv\xE1lido|||", numeroSessao);
    Estado e;
    ler_estado(&e);
    const char *pedida = chave && !strncmp(chave, "CFe", 3) ? chave + 3 : chave;
    if (!*e.chave || !pedida || strcmp(pedida, e.chave))
        return responder("%d|07002|0000|Cupom inv\xE1lido para cancelamento.|||", numeroSessao);

    char cnpjSh[32], signAC[512], caixa[16], nova[48], data[16], hora[16], carimbo[16];
    valor(dadosCancelamento, "ide", "CNPJ", cnpjSh, sizeof(cnpjSh));
    valor(dadosCancelamento, "ide", "signAC", signAC, sizeof(signAC));
    valor(dadosCancelamento, "ide", "numeroCaixa", caixa, sizeof(caixa));
    e.numero++;
    time_t t = time(NULL);
    struct tm agora = *localtime(&t);
    data_hora(&agora, data, hora, carimbo);
    int cnf = numeroSessao % 1000000;
    int dv = montar_chave(nova, &agora, e.emit, e.numero, cnf);
    char *canc;
    if (asprintf(&canc, "<CFeCanc><infCFe Id=\"CFe%s\" chCanc=\"CFe%s\" versao=\"0.07\"><dEmi>%s</dEmi><hEmi>%s</hEmi>"
                        "<ide><cUF>" UF "</cUF><cNF>%06d</cNF><mod>59</mod><nserieSAT>" SERIE "</nserieSAT><nCFe>%06d</nCFe>"
                        "<dEmi>%s</dEmi><hEmi>%s</hEmi><cDV>%d</cDV><CNPJ>%s</CNPJ><signAC>%s</signAC>"
                        "<assinaturaQRCODE>%s</assinaturaQRCODE><numeroCaixa>%s</numeroCaixa></ide>"
                        "<emit><CNPJ>%s</CNPJ></emit><dest>%s%s%s</dest><total><vCFe>%s</vCFe></total><infAdic/></infCFe></CFeCanc>",
                 nova, e.chave, data, hora, cnf, e.numero, data, hora, dv, cnpjSh, signAC, nova, caixa, e.emit,
                 *e.dest ? (strlen(e.dest) == 11 ? "<CPF>" : "<CNPJ>") : "", e.dest,
                 *e.dest ? (strlen(e.dest) == 11 ? "</CPF>" : "</CNPJ>") : "", e.total) < 0)
        return responder("%d|07098|0000|SAT em processamento.|||", numeroSessao);

    char *arquivo = base64(canc);
    free(canc);
    snprintf(e.ultima, sizeof(e.ultima), "%s", nova);
    e.chave[0] = 0;
    gravar_estado(&e);
    responder("%d|07000|0000|Cupom cancelado com sucesso + conte\xFA" "do CF-e-SAT cancelado.|||%s|%s|CFe%s|%s|%s|%s",
              numeroSessao, arquivo, carimbo, nova, e.total, e.dest, nova);
    free(arquivo);
    return resposta;
}
