using DalveLia;
using Xunit;

namespace DalveLia.Tests
{
    public class StartTests
    {
        [Fact]
        public void UnregisteredCopyOpensAsTrial()
        {
            using (var window = new MainWindow())
            {
                Assert.Equal("Lorrarel GMail to PST - Word By Word", window.Text);
            }
        }
    }
}
