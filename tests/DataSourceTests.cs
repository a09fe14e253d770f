/*
 * Each test builds an Instrument, drives it through front-panel key presses and SCPI lines, and
 * checks the answers along with parameter values read back by key. A SCPI command answers null
 * when it succeeds, a query answers its value, and a refused line answers the SCPI error as
 * code,"text". The tests cover the Data Source menu and its capture buffer, the header forms that
 * reach the data source, the error answers, the preamp preset under an environment variable, and
 * the channel-table MMEMory headers.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.SoapService;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Xunit;

namespace DTMB.Tests
{
	public class DataSourceTests
	{
		[Fact]
		public void InputOutputShowsTheDataSourceMenuWhoseCaptureBufferKeyWaitsForACapture()
		{
			using (Instrument instrument = new Instrument("EVM"))
			{
				instrument.Press("Input/Output");
				ISoftKeyInfo dataSourceKey = instrument.Key("Data Source");
				Assert.True(dataSourceKey.Visible);
				Assert.Equal("Inputs", dataSourceKey.SupplementalText);

				instrument.Keys.Press(dataSourceKey);
				DataSourcePanel panel = Assert.IsType<DataSourcePanel>(instrument.Keys.ActivePanel);
				Assert.Equal(0xC17, panel.HelpContext);
				// Before any capture the Capture Buffer key is disabled. IsEnabled also checks the
				// parameter that a one-of-N key sets, so the key and that parameter must both be
				// enabled before it can be pressed.
				Assert.False(instrument.Keys.IsEnabled(panel.CaptureBufferButton));

				// Storing the current measurement fills the capture buffer and sets
				// IsCaptureBufferValid, and that is what lets the press at the end of this test
				// select CaptureBuffer.
				instrument.Keys.Press(panel.CurrentMeasToCaptureBufferButton);
				Assert.True(instrument.App.CaptureBuffer.Length > 0);
				Assert.True(instrument.Parameter<IBooleanParameter>("IsCaptureBufferValid").Value);

				instrument.Keys.Press(panel.CaptureBufferButton);
				Assert.Equal(DataSourceSoapp.CaptureBuffer, instrument.Value("DataSource"));
			}
		}

		[Fact]
		public void StoringOnAMeasurementWithoutIQCaptureStoresNothing()
		{
			using (Instrument instrument = new Instrument())
			{
				// The null answer means the command was accepted without error, even though
				// nothing is captured and the valid flag stays false.
				Assert.Null(instrument.Scpi(":SENSe:FEED:SOURce:STORe"));
				Assert.Null(instrument.App.CaptureBuffer);
				Assert.False(instrument.Parameter<IBooleanParameter>("IsCaptureBufferValid").Value);
			}
		}

		[Fact]
		public void TheDataSourceIsSetAndQueriedInLongShortAndAliasForms()
		{
			using (Instrument instrument = new Instrument("PST"))
			{
				Assert.Null(instrument.Scpi(":FEED:DATA CAPTUREBUFFER"));
				// The query reads the value back in upper case, and the :SENSe:FEED:SOURce query
				// gives the same answer, so both headers reach one parameter.
				Assert.Equal("CAPTUREBUFFER", instrument.Scpi(":FEED:DATA?"));
				Assert.Equal("CAPTUREBUFFER", instrument.Scpi(":SENSe:FEED:SOURce?"));

				// Headers match without regard to case, in long or short form. The value "normal"
				// gives DataSourceSoapp.Normal, which is the same enum value as Inputs.
				Assert.Null(instrument.Scpi(":sens:feed:sour normal"));
				Assert.Equal(DataSourceSoapp.Normal, instrument.Value("DataSource"));
			}
		}

		[Fact]
		public void RefusedCommandsAnswerAnErrorAndChangeNothing()
		{
			using (Instrument instrument = new Instrument("PST"))
			{
				// A value that fails to parse answers -224, and a header that no node matches
				// answers -113.
				Assert.Equal("-224,\"Illegal parameter value\"", instrument.Scpi(":FEED:DATA BOGUS"));
				Assert.Equal("-113,\"Undefined header\"", instrument.Scpi(":FEED:DATUM CAPTUREBUFFER"));
				instrument.Press("Meas", "CHP");
				// Once the parameter is disabled, the command is refused with -221 before any
				// parsing happens, so the data source stays Normal.
				Assert.StartsWith("-221,", instrument.Scpi(":FEED:DATA CAPTUREBUFFER"));
				Assert.Equal(DataSourceSoapp.Normal, instrument.Value("DataSource"));
			}
		}

		[Theory]
		[InlineData(null, null, "Scheme item to be specified")]
		[InlineData("0", "-221,\"Settings conflict;Keyword not available\"", "Keyword not available")]
		public void ThePresetDisablesTheInternalPreampOnlyWhenTheAnalyzerHasNone(string preampMaxFreq, string answer, string message)
		{
			// The variable is process-wide, so the finally block clears it for later tests. With
			// the variable unset the preamp can be turned on; with "0" it stays off.
			Environment.SetEnvironmentVariable("XSA_PREAMP_MAX_FREQ", preampMaxFreq);
			try
			{
				using (Instrument instrument = new Instrument())
				{
					// The -221 text is "Settings conflict;" followed by the parameter's
					// DisabledErrorMessage, so it carries the same message that the band parameter
					// reports.
					Assert.Equal(answer, instrument.Scpi(":POW:GAIN ON"));
					Assert.Equal(answer == null, instrument.Parameter<IBooleanParameter>("Internal Preamp").Value);
					Assert.Equal(message, instrument.Parameter<IEnumParameter>("Internal Preamp Band").DisabledErrorMessage);
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("XSA_PREAMP_MAX_FREQ", null);
			}
		}

		[Fact]
		public void WithoutTheDiskAccessLicenceChannelTablesCannotBeLoadedOrStored()
		{
			using (Instrument instrument = new Instrument())
			{
				// -113 means that no node matched, so in this setup neither channel-table header
				// is registered, whether written in long or short form.
				Assert.Equal("-113,\"Undefined header\"", instrument.Scpi("MMEMory:LOAD:CHTable \"plan.csv\""));
				Assert.Equal("-113,\"Undefined header\"", instrument.Scpi(":MMEM:STOR:CHT \"plan.csv\""));
			}
		}
	}
}
