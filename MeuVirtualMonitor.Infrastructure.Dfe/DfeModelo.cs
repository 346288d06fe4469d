/*
 * Parses text into DfeModelo without regard to case. Null or unmatched text yields Nfce, the zero
 * value, and "1" yields Nfe.
 */
using System;
using DFe.Utils;
using MeuVirtualMonitor.Domain.Extensions;
using MeuVirtualMonitor.Domain.Models;
using NFe.Danfe.Fast;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    public static class DfeModeloExtensions
    {
        public static DfeModelo GetDfeModelo(this string value)
        {
            Enum.TryParse(value, true, out DfeModelo modelo);
            return modelo;
        }
    }
    public enum DfeModelo
    {
        Nfce,
        Nfe
    }
}
