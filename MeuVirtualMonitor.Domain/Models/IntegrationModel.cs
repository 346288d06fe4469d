using System;

namespace MeuVirtualMonitor.Domain.Models
{
    public class IntegrationModel
    {
        public string Integration { get; private set; }
        public string StatusPrinting { get; private set; }
        public string LastProcessing { get; private set; }

        public IntegrationModel()
        {
            SetLastProcessingNow();
        }

        public void SetIntegration(string value)
        {
            Integration = value;
        }

        public void SetStatusPrinting(string value)
        {
            StatusPrinting = value;
        }

        public void SetLastProcessingNow()
        {
            LastProcessing = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
        }
    }
}
