using Xunit;
namespace Tests.LoadCalc
{
    public class Smoke { [Fact] public void Runs() { Assert.NotNull(new global::LoadCalc.Schema()); } }
}
