/*
 * Drives the Mode Setup menus and checks the DTMB parameters they set: the one-of-N choices, the
 * pilot insertion toggle and how the carrier mode gates it, and Restore Mode with help mode on and
 * off.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Xunit;
using static Agilent.SA.Measurements.DTMBModeParamStateFactory;

namespace DTMB.Tests
{
	public class ModeSetupTests
	{
		/// <summary>
		/// Each row gives the parameter key, the expected enum value, the title of the panel shown
		/// after the choice, then the soft-key path; the last label is the choice and the one
		/// before it is the branch key that opened the choice menu.
		/// </summary>
		[Theory]
		[InlineData("Radio BW", enumRadioBW.RadioBW8MHz, "Mode Setup", "Radio BW", "8 MHz")]
		[InlineData("Device Type", enumDeviceType.Exciter, "Mode Setup", "Device Type", "Exciter")]
		[InlineData("Header Type", enumHeaderType.Header945, "Demod", "Demod", "Header Type", "PN945")]
		[InlineData("Mode", enumMode.CARR3780, "Demod", "Demod", "Mode", "3780 Carriers")]
		[InlineData("ModType", enumModType.ModType64QAM, "Demod", "Demod", "Mod", "64QAM")]
		public void AOneOfNKeySetsItsParameterAndReturnsToTheMenuThatShowsIt(string parameter, object expected, string returnsTo, params string[] softKeys)
		{
			using (Instrument instrument = new Instrument())
			{
				instrument.Press("Mode Setup", softKeys);

				Assert.Equal(expected, instrument.Value(parameter));
				Assert.Equal(returnsTo, instrument.Keys.ActivePanel.Title);
				// For the path Demod, Mode, 3780 Carriers this is index 1, "Mode"; every row needs
				// at least two soft keys.
				ISoftKeyInfo branch = instrument.Key(softKeys[softKeys.Length - 2]);
				// The branch key's text must contain the enum member's name, e.g. CARR3780 on the
				// Mode key.
				Assert.Contains(expected.ToString(), instrument.Keys.KeyText(branch));
			}
		}

		[Fact]
		public void PilotInsertionStepsOnAndOff()
		{
			using (Instrument instrument = new Instrument())
			{
				instrument.Press("Mode Setup", "Demod", "Pilot Insertion");
				// The flag starts true, so this single press turns it off.
				Assert.False(instrument.Parameter<IBooleanParameter>("PilotInsertionFlag").Value);
				Assert.Contains("[Off]", instrument.Keys.KeyText(instrument.Key("Pilot Insertion")));

				instrument.Keys.Press(instrument.Key("Pilot Insertion"));
				Assert.True(instrument.Parameter<IBooleanParameter>("PilotInsertionFlag").Value);
			}
		}

		[Fact]
		public void PilotInsertionCannotBePressedWith3780CarriersOnlyWith1Carrier()
		{
			using (Instrument instrument = new Instrument())
			{
				// With 3780 carriers the final Pilot Insertion press has no effect, so the flag
				// keeps its default of true.
				instrument.Press("Mode Setup", "Demod", "Mode", "3780 Carriers", "Pilot Insertion");
				Assert.False(instrument.Keys.IsEnabled(instrument.Key("Pilot Insertion")));
				Assert.True(instrument.Parameter<IBooleanParameter>("PilotInsertionFlag").Value);

				// Choosing a mode returns to the Demod panel, where the Mode key is found.
				instrument.Keys.Press(instrument.Key("Mode"));
				instrument.Keys.Press(instrument.Key("1 Carrier"));
				Assert.True(instrument.Keys.IsEnabled(instrument.Key("Pilot Insertion")));
			}
		}

		[Fact]
		public void RestoreModeDefaultsPresetsTheModeOutsideHelpMode()
		{
			using (Instrument instrument = new Instrument())
			{
				// Device type becomes Exciter and one press turns the pilot flag off, so both
				// differ from their defaults.
				instrument.Press("Mode Setup", "Device Type", "Exciter", "Demod", "Pilot Insertion");
				try
				{
					// In help mode, Restore Mode leaves the parameters as they are.
					AppHelpProvider.State = true;
					instrument.Press("Mode Setup", "Restore Mode");
					Assert.Equal(enumDeviceType.Exciter, instrument.Value("Device Type"));
				}
				finally
				{
					// The flag is static and shared, so it is cleared even if the assertion fails.
					AppHelpProvider.State = false;
				}

				// With help mode off, Restore Mode presets both values back to Transmitter and
				// true.
				instrument.Press("Mode Setup", "Restore Mode");
				Assert.Equal(enumDeviceType.Transmitter, instrument.Value("Device Type"));
				Assert.True(instrument.Parameter<IBooleanParameter>("PilotInsertionFlag").Value);
			}
		}
	}
}
