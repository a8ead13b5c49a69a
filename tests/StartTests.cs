using Xunit;

namespace BMy42.Tests
{
    /// <summary>
    /// J1: the host loads the sensor view, which reads the chip id and register image from the board.
    /// </summary>
    public class StartTests
    {
        [Theory]
        [InlineData("BMI270", 0x24)]
        [InlineData("BMA456", 0x16)]
        public void HostLoadsTheViewWhichReadsTheChipId(string sensor, int chipId)
        {
            using (var harness = new ViewHarness(sensor))
            {
                Assert.True(ViewHarness.PumpUntil(() => harness.View.SensorObject.ObjBmiAsic._bmy4xyMMP[(byte)0] == chipId));
                Assert.True(harness.View.Visible);
            }
        }
    }
}
