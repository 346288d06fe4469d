using System;

namespace MeuVirtualMonitor.Domain.Models
{
    public class StatusModel
    {
        public bool IsActive { get; private set; }
        public string LastProcessing { get; private set; }

        public StatusModel()
        {
            SetLastProcessingNow();
        }

        public void SetIsActive(bool isActive)
        {
            IsActive = isActive;
        }

        public void SetLastProcessingNow()
        {
            LastProcessing = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
        }
    }
}
