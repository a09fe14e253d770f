/*
 * Checks how the DTMB mode's measurements behave: switching measurements from the Meas menu and
 * what that does to the data source and the limit-fail flag, the Save and Recall menus with their
 * help contexts, and what closing the window releases.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.DTMB;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Ccdf;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Measurements.Sem;
using Agilent.SA.Types;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Xunit;

namespace DTMB.Tests
{
	public class MeasurementTests
	{
		[Fact]
		public void MeasKeysSwitchTheViewAndEnableTheDataSourceOnlyForIQMeasurements()
		{
			using (Instrument instrument = new Instrument())
			{
				IEnumParameter dataSource = instrument.Parameter<IEnumParameter>("DataSource");
				IBooleanParameter climitsFail = instrument.Parameter<IBooleanParameter>("Calculate Climits Fail");
				// The mode starts on SPEC, where the data source cannot be chosen.
				Assert.False(dataSource.Enabled);

				instrument.Press("Meas", "PST");
				Assert.Equal("PST", instrument.App.CurrentMeasurement.Name);
				Assert.IsType<DTMBCcdfViewContainer>(instrument.Display.ActiveMeasurementView);
				Assert.True(dataSource.Enabled);

				// Non-default values are set here so the switch to CHP can be seen resetting them:
				// the data source back to Normal and the limit-fail flag back to true.
				dataSource.Value = DataSourceSoapp.CaptureBuffer;
				climitsFail.Value = false;
				instrument.Press("Meas", "CHP");
				Assert.IsType<DTMBChpViewContainer>(instrument.Display.ActiveMeasurementView);
				Assert.False(dataSource.Enabled);
				Assert.Equal(DataSourceSoapp.Normal, dataSource.Value);
				Assert.True(climitsFail.Value);

				instrument.Press("Meas", "SEM");
				// The SEM view runs in the TDSCDMASem mode.
				Assert.Equal(MeasMode.TDSCDMASem, Assert.IsType<DTMBSemViewContainer>(instrument.Display.ActiveMeasurementView).Mode);
			}
		}

		[Fact]
		public void SaveShowsTheExportMenuAndRecallBranchesToTheImportMenu()
		{
			using (Instrument instrument = new Instrument())
			{
				instrument.Press("Save");
				DigitalVideoCommonExportPanel export = Assert.IsType<DigitalVideoCommonExportPanel>(instrument.Keys.ActivePanel);
				// The export buttons and the measurement result each carry their own help id; the
				// import panel checked below carries yet another.
				Assert.Equal(0x78A5, export.CaptureBufferBtn.HelpContext);
				Assert.Equal(0x78A2, export.ChanPlanBtn.HelpContext);
				Assert.Equal(0x78A4, export.MeasResultHelpMapID);

				instrument.Press("Recall");
				RecallPanel recall = Assert.IsType<RecallPanel>(instrument.Keys.ActivePanel);
				Assert.False(recall.TraceUpdateButton.Visible);
				Assert.Equal("", recall.StateButton.SupplementalText);

				// Pressing Recall left the RecallPanel active, so the import key is looked up
				// there.
				instrument.Keys.Press(instrument.Key("Data (Import)"));
				Assert.Equal(0x78A3, Assert.IsType<DigitalVideoCommonImportPanel>(instrument.Keys.ActivePanel).CaptureBufferBtn.HelpContext);
			}
		}

		[Fact]
		public void ClosingTheWindowStopsTheModeAndReleasesTheCaptureBuffer()
		{
			// Starts on WAV and stores a capture so the buffer is non-empty before the window
			// closes.
			using (Instrument instrument = new Instrument("WAV"))
			{
				DTMBApplication application = instrument.App;
				instrument.Scpi(":FEED:DATA:STORe");
				// A reference to the array is kept so the test can check the array itself is
				// emptied, not just dropped by the application.
				SingleArray captureBuffer = application.CaptureBuffer;
				Assert.True(captureBuffer.Length > 0);

				instrument.Form.Close();

				Assert.Null(application.CaptureBuffer);
				Assert.Equal(0, captureBuffer.Length);
				// Corrections, on at start, are off after close.
				Assert.False(application.DataDictionary.SafeGet<IBooleanParameter>("AmpcorApplyCorrections").Value);
				// After close, choosing CHP no longer disables the data source as it did in the
				// first test, showing the mode has stopped reacting to measurement changes.
				application.CurrentMeasurement = application.GetMeasurement("CHP");
				Assert.True(application.DataDictionary.SafeGet<IEnumParameter>("DataSource").Enabled);
			}
		}
	}
}
