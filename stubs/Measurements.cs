// Stand-in of the X-Series signal analyzer platform: the measurement engines (the device's) and
// their result views (the renderer's). A view names its measurement; an IQ measurement holds the
// device's last record of samples. Written from the DTMB mode's calls; not the maker's code.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.NativeMemory.Arrays;

namespace Agilent.SA.Measurements
{
	public enum MeasMode { DTMB, TDSCDMASem }

	public class MeasConfig
	{
		public bool SupportAmpcor { get; set; }
		public bool SupportBBIQ { get; set; }
		public bool SupportAuxWB { get; set; }
	}

	public class WaveformMeasConfig : MeasConfig
	{
	}

	public interface IIQCaptureMeasurement : IMeasurement
	{
		void StoreRawdataToCaptureBuffer();
	}

	public interface IMeasurementViewContainer
	{
	}

	public class Measurement : IMeasurement
	{
		public Measurement(string name, IApplication application, MeasConfig config)
		{
			Name = name;
			Application = application;
		}

		public string Name { get; private set; }
		protected IApplication Application { get; private set; }

		/// <summary>Ties the measurement to its engine on the device: not stood in.</summary>
		public void ConstructRelationWithMac(string relation)
		{
		}

		/// <summary>Sets up the engine's data handler on the device: not stood in.</summary>
		public void SetupHandler(bool async, bool average, int subslices, bool gated, OnOffAuto mode)
		{
		}
	}

	public class IQCaptureMeasurement : Measurement, IIQCaptureMeasurement
	{
		/// <summary>The last acquisition: I/Q pairs of a tone at an eighth of the sample rate.</summary>
		protected float[] m_record = Enumerable.Range(0, 2048).Select(i => (float)(i % 2 == 0 ? Math.Cos(Math.PI * (i / 2) / 4) : Math.Sin(Math.PI * (i / 2) / 4))).ToArray();

		public IQCaptureMeasurement(string name, IApplication application, MeasConfig config)
			: base(name, application, config)
		{
		}

		/// <summary>Copies the record into the application's capture buffer.</summary>
		public void StoreRawdataToCaptureBuffer()
		{
			IIQCaptureApplication application = (IIQCaptureApplication)Application;
			if (application.CaptureBuffer != null)
			{
				application.CaptureBuffer.Dispose();
			}
			application.CaptureBuffer = new SingleArray(m_record);
		}
	}

	public class MeasurementViewContainer : UserControl, IMeasurementViewContainer
	{
		public MeasurementViewContainer(IMeasurement measurement)
		{
			Controls.Add(new Label { Text = measurement.Name, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(FontFamily.GenericSansSerif, 24) });
		}
	}
}

namespace Agilent.SA.Types
{
	public enum OnOffAuto { Auto }
}

namespace Agilent.SA.Measurements.Acpr
{
	public class DTMBAcpr : Measurement
	{
		public DTMBAcpr(IApplication application, MeasConfig config, MeasMode mode, int offsets)
			: base("ACP", application, config)
		{
		}
	}

	public class DTMBAcprViewContainer : MeasurementViewContainer
	{
		public DTMBAcprViewContainer(IMeasurement measurement) : base(measurement) { }
	}
}

namespace Agilent.SA.Measurements.Ccdf
{
	public class DTMBCcdf : IQCaptureMeasurement
	{
		public DTMBCcdf(IApplication application, MeasConfig config, MeasMode mode)
			: base("PST", application, config)
		{
		}
	}

	public class DTMBCcdfViewContainer : MeasurementViewContainer
	{
		public DTMBCcdfViewContainer(IMeasurement measurement) : base(measurement) { }
	}
}

namespace Agilent.SA.Measurements.MonitorSpectrum
{
	public class DTMBMonitorSpectrum : Measurement
	{
		public DTMBMonitorSpectrum(string name, IApplication application, MeasConfig config)
			: base(name, application, config)
		{
		}
	}

	public class DTMBMonitorSpecViewContainer : MeasurementViewContainer
	{
		public DTMBMonitorSpecViewContainer(IMeasurement measurement) : base(measurement) { }
	}
}

namespace Agilent.SA.Measurements.Sem
{
	public class DTMBSem : Measurement
	{
		public DTMBSem(IApplication application, MeasConfig config, MeasMode mode, int offsets)
			: base("SEM", application, config)
		{
		}
	}

	public class DTMBSemViewContainer : MeasurementViewContainer
	{
		public DTMBSemViewContainer(IMeasurement measurement, ApplicationView view, MeasMode mode)
			: base(measurement)
		{
			Mode = mode;
		}

		public MeasMode Mode { get; private set; }
	}
}

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
	public class DTMBEvmMeasurement : IQCaptureMeasurement
	{
		public DTMBEvmMeasurement(string name, IApplication application, MeasConfig config)
			: base(name, application, config)
		{
		}
	}

	public class DTMBEvmViewContainer : MeasurementViewContainer
	{
		public DTMBEvmViewContainer(IMeasurement measurement) : base(measurement) { }
	}
}

namespace Agilent.SA.Measurements.ChannelPower
{
	public class DTMBChpMeasurement : Measurement
	{
		public DTMBChpMeasurement(IApplication application, MeasConfig config, MeasMode mode)
			: base("CHP", application, config)
		{
		}
	}

	public class DTMBChpViewContainer : MeasurementViewContainer
	{
		public DTMBChpViewContainer(IMeasurement measurement) : base(measurement) { }
	}
}

namespace Agilent.SA.Measurements.Waveform
{
	public class DTMBWaveform : IQCaptureMeasurement
	{
		public DTMBWaveform(IApplication application, WaveformMeasConfig config)
			: base("WAV", application, config)
		{
		}

		/// <summary>Reads a record, one sample a line.</summary>
		public void DoImportFile(string fileName)
		{
			m_record = File.ReadAllLines(fileName).Select(line => float.Parse(line, CultureInfo.InvariantCulture)).ToArray();
		}

		/// <summary>Writes the record, one sample a line.</summary>
		public void DoExportFile(string fileName)
		{
			File.WriteAllLines(fileName, m_record.Select(sample => sample.ToString("R", CultureInfo.InvariantCulture)));
		}
	}

	public class DTMBWaveformViewContainer : MeasurementViewContainer
	{
		public DTMBWaveformViewContainer(IMeasurement measurement) : base(measurement) { }
	}
}
