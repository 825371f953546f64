using Cysaren.UI.Commands;
using Xunit;

namespace Cysaren.Tests.UI
{
    // Only the commands of Cysaren.UI run here: its converters and window-placement classes need WPF
    // (PresentationFramework), which Mono does not have.
    public class DelegateCommandTests
    {
        [Fact]
        public void CanExecuteAsksThePredicateAndExecuteRunsTheAction()
        {
            object vExecuted = null;
            var vCommand = new DelegateCommand(p => vExecuted = p, p => p is int);

            Assert.False(vCommand.CanExecute("text"));
            Assert.True(vCommand.CanExecute(5));
            vCommand.Execute(5);
            Assert.Equal(5, vExecuted);
            Assert.True(new DelegateCommand(p => { }).CanExecute(null));
        }
    }
}
