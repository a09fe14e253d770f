/*
 * Checks the state the DTMB mode starts in: window title, the measurements and their order, the
 * start measurement and its view, the preset DTMB parameters, and how the measurement name given
 * to the window picks the start measurement.
 */
using System.Linq;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Measurements.MonitorSpectrum;
using Keysight.SA.Data;
using Xunit;
using static Agilent.SA.Measurements.DTMBModeParamStateFactory;

namespace DTMB.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartsTheModeWithItsMeasurementsOnSpectrumAndPresetsTheDTMBParameters()
		{
			using (Instrument instrument = new Instrument())
			{
				Assert.Equal("DTMB (CTTB)", instrument.Form.Text);
				// Assert.Equal compares the sequences in order, so the listed order is part of
				// what is checked.
				Assert.Equal(new[] { "CHP", "ACP", "PST", "SEM", "EVM", "SPEC", "WAV" }, instrument.App.Measurements.Select(m => m.Name));
				Assert.Equal("SPEC", instrument.App.CurrentMeasurement.Name);
				Assert.IsType<DTMBMonitorSpecViewContainer>(instrument.Display.ActiveMeasurementView);
				// These are the preset values; ModeSetupTests expects Restore Mode to bring back
				// Transmitter and a true pilot flag.
				Assert.Equal(enumRadioBW.RadioBW6MHz, instrument.Value("Radio BW"));
				Assert.Equal(enumDeviceType.Transmitter, instrument.Value("Device Type"));
				Assert.Equal(enumHeaderType.Header420, instrument.Value("Header Type"));
				Assert.Equal(enumMode.CARR1, instrument.Value("Mode"));
				Assert.Equal(enumModType.ModType4QAMNR, instrument.Value("ModType"));
				Assert.True(instrument.Parameter<IBooleanParameter>("PilotInsertionFlag").Value);
				Assert.True(instrument.Parameter<IBooleanParameter>("AmpcorApplyCorrections").Value);
			}
		}

		[Fact]
		public void StartsOnTheMeasurementNamedByTheArgument()
		{
			using (Instrument instrument = new Instrument("CHP"))
			{
				Assert.Equal("CHP", instrument.App.CurrentMeasurement.Name);
				Assert.IsType<DTMBChpViewContainer>(instrument.Display.ActiveMeasurementView);
			}
		}

		[Fact]
		public void AnUnknownMeasurementArgumentFallsBackToSpectrum()
		{
			// An unknown name raises no error and falls back to SPEC, the same start as with no
			// name.
			using (Instrument instrument = new Instrument("NOSUCH"))
			{
				Assert.Equal("SPEC", instrument.App.CurrentMeasurement.Name);
			}
		}
	}
}
