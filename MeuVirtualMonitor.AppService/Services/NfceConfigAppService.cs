/*
 * Keeps one default NFC-e configuration through the repository: reads it back, or creates it on
 * first save and overwrites it afterwards.
 */
using MeuVirtualMonitor.Domain.Entities;
using MeuVirtualMonitor.Domain.Interfaces;
using MeuVirtualMonitor.Domain.Interfaces.Services.Nfce;

namespace MeuVirtualMonitor.AppService.Services
{
	public class NfceConfigAppService : INfceConfigAppService
	{
		private readonly INfceRepository _nfceRepository;

		public NfceConfigAppService(INfceRepository nfceRepository)
		{
			_nfceRepository = nfceRepository;
		}
		/// <summary>
		/// Only the two DTO fields shown are copied; any other fields on an existing record keep
		/// their stored values.
		/// </summary>
		public void AdicionarNfceConfig(MeuVirtualMonitor.Domain.Dtos.AdicionarNfceConfigDto.Envio dto)
		{
			var nfceConfig = BuscarConfigPadrao();
			if (nfceConfig == null)
			{
				nfceConfig = new NfceConfig();
				_nfceRepository.Add(nfceConfig);
			}
			nfceConfig.DetalheVendaNormal = dto.DetalheVendaNormal;
			nfceConfig.LayoutQrCode = dto.LayoutQrCode;
			_nfceRepository.SaveChanges();
		}

		public NfceConfig BuscarConfigPadrao()
		{
			return _nfceRepository.BuscarConfigPadrao();
		}
	}
}
