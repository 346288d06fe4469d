/*
 * Rebuilds an NF-e authorization protocol from raw XML text using the substring scanners in
 * XmlExtensions, not an XML parser, and tells whether an NF-e is an offline NFC-e. GetProtocolo
 * first finds the access key and parses it through DfeChaveAcesso, so a bad key stops the rebuild
 * before any field is read. Each protocol field then comes from the first tag that is present,
 * falling back to contingency, emission or cancellation-event tags when there is no authorization
 * response. GetNFe extracts the NFe element, markers included, from a sale payload.
 */
using NFe.Classes;
using NFe.Classes.Informacoes.Identificacao.Tipos;
using NFe.Classes.Protocolo;
using System;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    //<protNFe versao="4.00" xmlns="http://www.portalfiscal.inf.br/nfe">
    //    <infProt Id="IDPROTALEATORIO">
    //        <verAplic>123456789012345</verAplic>
    //        <chNFe>12345678901234567890123456789012345678901234</chNFe>
    //        <dhRecbto>2014-08-05T15:10:00-03:00</dhRecbto>
    //        <nProt>123456789012345</nProt>
    //        <digVal>teste=</digVal>
    //        <cStat>100</cStat>
    //        <xMotivo>Autorizado o uso da NF-e</xMotivo>
    //    </infProt>
    //</protNFe>

    //<?xml version="1.0" encoding="utf-8"?>
    //<procEventoNFe versao="1.00" xmlns="http://www.portalfiscal.inf.br/nfe">
    //    <evento versao="1.00">
    //        <infEvento Id="IDLEVEVE">
    //            <cOrgao>43</cOrgao>
    //            <tpAmb>2</tpAmb>
    //            <CNPJ>99999999999999</CNPJ>
    //            <chNFe>12345678901234567890123456789012345678901234</chNFe>
    //            <dhEvento>2014-08-01T15:00:00-03:00</dhEvento>
    //            <tpEvento>110111</tpEvento>
    //            <nSeqEvento>1</nSeqEvento>
    //            <verEvento>1.00</verEvento>
    //            <detEvento versao="1.00">
    //                <descEvento>Cancelamento</descEvento>
    //                <nProt>123456789012345</nProt>
    //                <xJust>Simples teste de cancelamento</xJust>
    //            </detEvento>
    //        </infEvento>
    //        <Signature xmlns="http://www.w3.org/2000/09/xmldsig#">
    //            <SignedInfo>
    //                <CanonicalizationMethod Algorithm="http://www.w3.org/TR/2001/REC-xml-c14n-20010315"/>
    //                <SignatureMethod Algorithm="http://www.w3.org/2000/09/xmldsig#rsa-sha1"/>
    //                <Reference URI="#IDLEVEVE">
    //                    <Transforms>
    //                        <Transform Algorithm="http://www.w3.org/2000/09/xmldsig#enveloped-signature"/>
    //                        <Transform Algorithm="http://www.w3.org/TR/2001/REC-xml-c14n-20010315"/>
    //                    </Transforms>
    //                    <DigestMethod Algorithm="http://www.w3.org/2000/09/xmldsig#sha1"/>
    //                    <DigestValue>teste=</DigestValue>
    //                </Reference>
    //            </SignedInfo>
    //            <SignatureValue>teste=</SignatureValue>
    //            <KeyInfo>
    //                <X509Data>
    //                    <X509Certificate>teste=</X509Certificate>
    //                </X509Data>
    //            </KeyInfo>
    //        </Signature>
    //    </evento>
    //    <retEvento versao="1.00">
    //        <infEvento Id="IDLEVEVE">
    //            <tpAmb>2</tpAmb>
    //            <verAplic>RS201409091136</verAplic>
    //            <cOrgao>43</cOrgao>
    //            <cStat>135</cStat>
    //            <xMotivo>Evento registrado e vinculado a NF-e</xMotivo>
    //            <chNFe>12345678901234567890123456789012345678901234</chNFe>
    //            <tpEvento>110111</tpEvento>
    //            <xEvento>Cancelamento registrado</xEvento>
    //            <nSeqEvento>1</nSeqEvento>
    //            <dhRegEvento>2014-08-01T15:05:00-03:00</dhRegEvento>
    //            <nProt>123456789012345</nProt>
    //        </infEvento>
    //    </retEvento>
    //</procEventoNFe>
    public static class NFeExtensions
    { 
        /// <summary>
        /// Returns true only for an NFC-e model document with offline emission type. An NF-e in any
        /// emission mode returns false.
        /// </summary>
        public static bool IsContingenciaNFCe(this NFe.Classes.NFe nfe)
        {
            return nfe.infNFe.ide.mod == DFe.Classes.Flags.ModeloDocumento.NFCe &&
                nfe.infNFe.ide.tpEmis == TipoEmissao.teOffLine;
        }

        public static string GetNFe(this string dadosVenda)
        {
            // Because the inclusive variant is used, the result starts at the opening NFe tag and
            // ends after its closing tag. It is null when either marker is missing.
            return XmlExtensions.GetValueElmInc(dadosVenda, "NFe");
        }

        public static protNFe GetProtocolo(this string xml)
        {
            // chNFe is preferred. Without it, the first Id attribute in the text is used with
            // every "NFe" substring removed, so an Id of "NFe" followed by 44 digits yields the
            // bare key.
            var chNFe = xml.GetValueElm("chNFe") ?? xml.GetValueAtr("Id")?.Replace("NFe", "");
            // New validates the key before splitting it, so text without a usable key does not get
            // past this line.
            DfeChaveAcesso chaveAcesso = DfeChaveAcesso.New(chNFe);

            // The time falls back from receipt time to contingency-entry time to emission time.
            // Whichever is found must match the offset format expected by
            // ParseToDateTimeWithTimeZone, and if none is present, parsing fails when the protocol
            // is built.
            var dhRecbto = xml.GetValueElm("dhRecbto") ?? xml.GetValueElm("dhCont") ?? xml.GetValueElm("dhEmi");
            // Without nProt, the number is derived from the key as serie + tpEmis + cNF.
            var nProt = xml.GetValueElm("nProt") ?? chaveAcesso.GetNumeroProtocolo();
            var cStat = xml.GetValueElm("cStat");
            var digVal = xml.GetValueElm("digVal");
            var tpAmb = xml.GetValueElm("tpAmb");
            // verProc, the emitting application's version, stands in when there is no verAplic.
            var verAplic = xml.GetValueElm("verAplic") ?? xml.GetValueElm("verProc");
            var infProtId = xml.GetValueElmInc("infProt")?.GetValueAtr("Id");
            // When there is no xMotivo, the xJust justification text is used instead.
            var xMotivo = xml.GetValueElm("xMotivo") ?? xml.GetValueElm("xJust");

            // Only infProt is filled in; nothing else on the protNFe shell is set here.
            var protNFe = new protNFe
            {
                infProt = new NFe.Classes.Protocolo.infProt
                {
                    Id = infProtId,
                    tpAmb = (DFe.Classes.Flags.TipoAmbiente)tpAmb.ParseToInt(),
                    verAplic = verAplic,
                    chNFe = chNFe,
                    dhRecbto = dhRecbto.ParseToDateTimeWithTimeZone(),
                    nProt = nProt,
                    digVal = digVal,
                    cStat = cStat.ParseToInt(),
                    xMotivo = xMotivo
                }
            };

            return protNFe;
        }
    }
}
