using System;
using MeuFrameWork.CrossCutting;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void LeConfiguracoesComPadroesEAmbienteEmOrdem()
        {
            Assert.Equal("42", ConfigurationManagerApp.GetString("teste.inteiro"));
            Assert.Equal(42, ConfigurationApp.GetInt("teste.inteiro"));
            Assert.Equal(new DateTime(2026, 12, 18), ConfigurationApp.GetDate("teste.data"));
            Assert.Equal(7, ConfigurationApp.GetInt("teste.ausente", 7));
            Assert.True(ConfigurationApp.GetBool("teste.ausente", true));

            Assert.Equal(3, SistemaTipo.QtdeThread.GetConfigInt());
            Assert.True(SistemaTipo.IsMessageThread.GetConfigBool());
            Assert.Equal("ambiente.database", AmbienteTipo.Database.GetXmlEnum());

            // Command line first (none given here), then the settings, then the enum's default.
            var ambiente = new Ambiente();
            Assert.Equal("BASETESTE", ambiente.Database);
            Assert.Equal("Oracle", ambiente.Tipo);
            Assert.Equal("APPUSER", ambiente.Username);
            Assert.Same(ambiente.GetType(), new HttpContextAccessor().GetAmbiente().GetType());

            var param = ParamUtilExtensions.Get(new[] { "monitor.exe", "-d", "BASE", "-u", "X", "-p" });
            Assert.Equal("BASE", param.Get("d"));
            Assert.Equal("X", param.Get("u"));
            Assert.Null(param.Get("p"));

            Environment.SetEnvironmentVariable("TNS_ADMIN", null);
            TnsAdminExtensions.Setar();
            Assert.Equal("/opt/oracle/network", VariavelAmbiente.Pegar("TNS_ADMIN"));
            VariavelAmbiente.SetarValor("TNS_ADMIN", "/outro");
            Assert.Equal("/opt/oracle/network", VariavelAmbiente.Pegar("TNS_ADMIN"));
        }
    }
}
