using System.Linq;
using Norvovik.Util;
using Xunit;

namespace Norvovik.Tests
{
    [Collection("Program")]
    public class NorvovikSysTests
    {
        public NorvovikSysTests(Okruzenje okruzenje) { }

        [Fact]
        public void Reads_the_open_firm_and_its_years_from_the_system_database()
        {
            Assert.Equal("001", NorvovikSys.KnjStr);
            var firma = NorvovikSys.GetFirmaPodaci("001");
            Assert.Equal("Demo d.o.o.", firma.Naziv);
            Assert.Contains(NorvovikSys.GetGodineLista("001"), g => g.Godina == "2025");
        }
    }
}
