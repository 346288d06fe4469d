using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Interfaces;
using MeuVirtualMonitor.Infrastructure.Data;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class ContainerTests
    {
        public interface IPeca { }
        public class Peca : IPeca { }
        public interface IMontagem { IPeca Peca { get; } }
        public class Montagem : IMontagem
        {
            public IPeca Peca { get; }
            public Montagem(IPeca peca, ContainerTests naoRegistrado) { Peca = peca; }
        }

        [Fact]
        public void RegistraEResolveNosTresEstilosEPeloInstaller()
        {
            var container = new AbstractContainer();
            container.Register<IPeca, Peca>().PerScope();
            container.Register<IMontagem, Montagem>().PerTransient();

            var primeira = container.Resolve<IMontagem>();
            var segunda = container.Resolve<IMontagem>();
            Assert.NotSame(primeira, segunda);
            Assert.Same(primeira.Peca, segunda.Peca);
            Assert.NotSame(primeira.Peca, new AbstractContainer().Resolve<IPeca>());

            container.Register<IPeca, Peca>();
            Assert.Same(AbstractContainer.Instance.Resolve<IPeca>(), container.Resolve<IPeca>());
            Assert.Null(container.Resolve<System.IDisposable>());

            // BaseResolver runs every BaseInstaller found beside the framework's assembly.
            Assert.IsType<ImpressoraRepository>(BaseResolver.Resolve<IImpressoraRepository>());
            Assert.Same(BaseResolver.Resolve<ISatRepository>(), AbstractContainer.Instance.Resolve<ISatRepository>());
        }
    }
}
