/*
 * Loads and saves the single LGPD-term setting, which holds the printer to use and whether to
 * print the logo.
 */
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Entities;
using MeuVirtualMonitor.Domain.Interfaces.Repositories;
using MeuVirtualMonitor.Domain.Models;
using MeuVirtualMonitor.Domain.Services;
using System;

namespace MeuVirtualMonitor.AppService.Services
{
	public class TermoLgpdAppService : ITermoLgpdAppService
	{
		private readonly ITermoLgpdRepository _termoLgpdRepository;
		const string _mensagemInformeImpressora = "Informe uma impressora!";

		public TermoLgpdAppService(ITermoLgpdRepository termoLgpdRepository)
		{
			_termoLgpdRepository = termoLgpdRepository;
		}

		/// <summary>
		/// With nothing stored, the form gets the system's default printer name and logo printing
		/// off, instead of null values.
		/// </summary>
		public CarregarTermoLgpdRetornoModel Carregar()
		{
			var termoLgpd = _termoLgpdRepository.Carregar();

			return new CarregarTermoLgpdRetornoModel
			{
				Impressora = termoLgpd?.Impressora ?? PrinterExtensions.GetPrinterNamePadrao(),
				IsImprimirLogotipo = termoLgpd?.IsImprimirLogotipo ?? false
			};
		}

		/// <summary>
		/// Rejects a blank printer before loading anything, then updates the stored record or adds
		/// one on first save.
		/// </summary>
		public void Salvar(SalvarTermoLgpdModel model)
		{
			if (string.IsNullOrWhiteSpace(model.Impressora))
				throw new Exception(_mensagemInformeImpressora);

			var termoLgpd = _termoLgpdRepository.Carregar();
			if (termoLgpd == null)
			{
				termoLgpd = new TermoLgpd();
				_termoLgpdRepository.Add(termoLgpd);
			}
			termoLgpd.Impressora = model.Impressora;
			termoLgpd.IsImprimirLogotipo = model.IsImprimirLogotipo;
			_termoLgpdRepository.SaveChanges();
		}
	}
}
