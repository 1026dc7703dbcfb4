/*
 * Starts the station for an edition and checks the window it shows, then checks how
 * MivarelConfig.ReadConfigData parses the tab-separated bin/mivarel_config.dat. Values are matched
 * by name in any order, and lines without a tab or with unknown names are skipped. A missing file
 * or a non-numeric value leaves the earlier settings in place.
 */
using System.IO;
using Xunit;

namespace TorvoTro.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainClass_starts_the_edition_named_in_the_settings_file()
        {
            using (Station station = Station.Start(MivarelConfig.TEST))
            {
                Assert.Equal("RALLENOR Management Suite: Client Edition", station.Form.Text);
                Assert.True(station.Form.Visible);
                Assert.NotNull(station.Container._fileUdpClient);
            }
        }

        [Fact]
        public void Settings_file_values_are_read_by_name_and_other_lines_skipped()
        {
            Station.WriteSettings(MivarelConfig.LIMITED_HIGH, "no tab here\nunknown\t7\n");
            // The file is rewritten in a new order with iconStyle and metricType values unlike
            // those WriteSettings wrote, so the asserts pass only if this read takes each value by
            // its name.
            File.WriteAllText("bin/mivarel_config.dat", "metricType\t1\nno tab here\nunknown\t7\nedition\t2\niconStyle\t0\n");
            MivarelConfig config = MivarelConfig.GET_INSTANCE();
            config.ReadConfigData();

            Assert.Equal(MivarelConfig.LIMITED_HIGH, config._edition);
            Assert.Equal(0, config._iconStyle);
            Assert.Equal((int)MivarelConfig.METRIC_TYPE.CELSIUS, config._metricType);
        }

        [Fact]
        public void Settings_stay_as_they_were_when_the_file_is_missing_or_unreadable()
        {
            Station.WriteSettings(MivarelConfig.LIMITED_HIGH);
            MivarelConfig config = MivarelConfig.GET_INSTANCE();
            File.Delete("bin/mivarel_config.dat");
            config.ReadConfigData();
            Assert.Equal(MivarelConfig.LIMITED_HIGH, config._edition);

            // Server is not a number, so edition keeps the value it had before this read.
            File.WriteAllText("bin/mivarel_config.dat", "edition\tServer\n");
            config.ReadConfigData();
            Assert.Equal(MivarelConfig.LIMITED_HIGH, config._edition);
        }
    }
}
