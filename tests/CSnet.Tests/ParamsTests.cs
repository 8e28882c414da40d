using cs;
using Xunit;

namespace CSnet.Tests
{
    public class ParamsTests
    {
        [Fact]
        public void SetAndGetEachType()
        {
            using (new TestDb())
            {
                Params.Set("s", "Wert");
                Params.Set("b", true);
                Params.Set("i", 42);
                Params.Set("d", 12.5);
                Params.Set("s", "Neu");
                Assert.Equal("Neu", Params.GetString("s", ""));
                Assert.True(Params.GetBool("b", false));
                Assert.Equal(42, Params.GetInt("i", 0));
                Assert.Equal(12.5, Params.GetDouble("d", 0));
                Assert.Equal(7, Params.GetInt("fehlt", 7));
                Assert.Equal(3, Params.GetInt("s", 3));
            }
        }
    }
}
