// Stand-in of the X-Series signal analyzer platform: the application base that a mode derives
// from, the instrument's services and the platform database. Written from the DTMB mode's calls;
// not the maker's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Common.DR;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace Agilent.SA.InstInterfaces
{
	public enum InstrumentStyle { SA }

	public enum PresetType { Mode }

	public interface IApplicationInfo
	{
	}

	public interface IMeasurement
	{
		string Name { get; }
	}

	public interface IStateManager
	{
		void Preset(PresetType presetType);
	}

	public interface ISystemDataService
	{
		IDataDictionary DataDictionary { get; }
	}
}

namespace Agilent.SA.Application
{
	public interface IApplication
	{
		string Name { get; }
		IDataDictionary DataDictionary { get; }
		IEnumerable<IMeasurement> Measurements { get; }
		IMeasurement CurrentMeasurement { get; set; }
		event EventHandler MeasurementSwappedEvent;
		IMeasurement GetMeasurement(string name);
	}

	public interface IIQCaptureApplication
	{
		SingleArray CaptureBuffer { get; set; }
		void DoCurrentMeasToCaptureBuffer();
	}

	/// <summary>The front-end band of the internal preamp.</summary>
	public enum PreampBand { Low, Full }

	/// <summary>What every mode of the platform has: its dictionary, SCPI, measurements and start/stop.</summary>
	public abstract class ApplicationBase : IApplication, IDataContainer, IDisposable
	{
		private readonly DataDictionary m_dataDictionary = new DataDictionary();
		private readonly List<IMeasurement> m_measurements = new List<IMeasurement>();
		private IMeasurement m_currentMeasurement;
		protected readonly Dictionary<string, SharingInfo> _sharingTable = new Dictionary<string, SharingInfo>();

		protected ApplicationBase()
		{
			ScpiExtender = new ScpiExtender();
			DependencyResolver = new DependencyResolver();
			EventsManager = new object();
			// the front-end states that the platform shares between its modes
			m_dataDictionary.Add("Internal Preamp", new BooleanParameter { Key = "Internal Preamp" });
			m_dataDictionary.Add("Internal Preamp Band", new EnumParameter<PreampBand>(false, null) { Key = "Internal Preamp Band", DefaultValue = PreampBand.Low });
			m_dataDictionary.Add("AmpcorApplyCorrections", new BooleanParameter { Key = "AmpcorApplyCorrections" });
		}

		public string ApplicationName { get; protected set; }
		public string Name { get { return ApplicationName; } }
		public int HelpContext { get; set; }
		public IDataDictionary DataDictionary { get { return m_dataDictionary; } }
		public ScpiExtender ScpiExtender { get; private set; }
		public ScpiTree ApplicationTree { get { return ScpiExtender.Tree; } }
		public object EventsManager { get; private set; }
		public DependencyResolver DependencyResolver { get; private set; }
		public IEnumerable<IMeasurement> Measurements { get { return m_measurements; } }

		public event EventHandler MeasurementSwappedEvent;

		public virtual IMeasurement CurrentMeasurement
		{
			get { return m_currentMeasurement; }
			set
			{
				m_currentMeasurement = value;
				MeasurementSwappedEvent?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>Collects the application's keyed parameter fields into its dictionary.</summary>
		public virtual void Initialize(IApplicationInfo appInfo, string measName)
		{
			DataCollector.Collect(this, this, false, ScpiExtender);
		}

		public void AddMeasurement(IMeasurement measurement)
		{
			m_measurements.Add(measurement);
		}

		public IMeasurement GetMeasurement(string name)
		{
			return m_measurements.Find(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>Makes the named measurement current, or the default one when there is none of that name.</summary>
		public void SetDefaultOrSelectedMeasurement(IMeasurement defaultMeasurement, string measName)
		{
			CurrentMeasurement = GetMeasurement(measName) ?? defaultMeasurement;
		}

		protected internal virtual void AddScpi(ScpiTree theTree)
		{
		}

		/// <summary>:INITiate:PAUSe and :RESume drive the measurement hardware: not stood in.</summary>
		protected void AddInitPauResCommands(ScpiTree theTree)
		{
		}

		protected internal virtual void DoStart()
		{
		}

		protected internal virtual void DoStop()
		{
		}

		/// <summary>Couples the hardware settings before they are applied: no hardware here.</summary>
		protected void CoupleParameters()
		{
		}

		protected void SetAmplitudeCorrectionStates(bool on)
		{
			m_dataDictionary.SafeGet<IBooleanParameter>("AmpcorApplyCorrections").Value = on;
		}

		/// <summary>Loads the mode's hardware data objects: no hardware here.</summary>
		protected void InitializeDataObjectByMode()
		{
		}

		public virtual void ReleaseResources()
		{
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	/// <summary>Whether the instrument is in help mode, where keys show help instead of acting.</summary>
	public static class AppHelpProvider
	{
		public static bool State { get; set; }
	}

	public enum SaveRecallPanelType { Export, Import }

	public interface ISaveRecallService
	{
	}

	public interface ISaveRecallUI
	{
		void Register(SaveRecallPanelType panelType, string name, SoftPanelInfo panel);
	}

	/// <summary>Keeps the Save (export) and Recall (import) panels of the mode that runs.</summary>
	internal class SaveRecallService : ISaveRecallService, ISaveRecallUI
	{
		private readonly Dictionary<SaveRecallPanelType, SoftPanelInfo> m_panels = new Dictionary<SaveRecallPanelType, SoftPanelInfo>();

		public void Register(SaveRecallPanelType panelType, string name, SoftPanelInfo panel)
		{
			m_panels[panelType] = panel;
		}

		internal SoftPanelInfo Panel(SaveRecallPanelType panelType)
		{
			SoftPanelInfo panel;
			m_panels.TryGetValue(panelType, out panel);
			return panel;
		}
	}

	internal class StateManager : IStateManager
	{
		private readonly DataDictionary m_data;

		public StateManager(DataDictionary data)
		{
			m_data = data;
		}

		public void Preset(PresetType presetType)
		{
			m_data.Preset();
		}
	}

	/// <summary>
	/// The platform database of the analyzer: it has an internal preamp up to 3.6 GHz, or up to
	/// the frequency in the XSA_PREAMP_MAX_FREQ environment variable (0: no preamp).
	/// </summary>
	internal class SystemDataService : ISystemDataService
	{
		public IDataDictionary DataDictionary
		{
			get
			{
				Hashtable platformDB = new Hashtable();
				platformDB["PreampMaxFreq"] = double.Parse(Environment.GetEnvironmentVariable("XSA_PREAMP_MAX_FREQ") ?? "3.6e9", CultureInfo.InvariantCulture);
				DataDictionary data = new DataDictionary();
				data["PlatformDatabase"] = platformDB;
				return data;
			}
		}
	}

	public static class InstrumentServiceProvider
	{
		private static readonly Dictionary<Type, object> s_services = new Dictionary<Type, object>
		{
			{ typeof(ISaveRecallService), new SaveRecallService() },
			{ typeof(ISystemDataService), new SystemDataService() },
		};

		public static T GetService<T>() where T : class
		{
			object service;
			s_services.TryGetValue(typeof(T), out service);
			return service as T;
		}

		internal static void Register<T>(T service)
		{
			s_services[typeof(T)] = service;
		}
	}
}

namespace Agilent.Sa.System
{
	/// <summary>The appSettings of the calling assembly's own .config file.</summary>
	public class AssemblySettings
	{
		private readonly KeyValueConfigurationCollection m_settings;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AssemblySettings()
		{
			m_settings = ConfigurationManager.OpenExeConfiguration(Assembly.GetCallingAssembly().Location).AppSettings.Settings;
		}

		public string this[string key]
		{
			get
			{
				KeyValueConfigurationElement setting = m_settings[key];
				return setting == null ? null : setting.Value;
			}
		}
	}
}

namespace Keysight.NativeMemory.Arrays
{
	/// <summary>A block of samples; disposing frees it.</summary>
	public class SingleArray : IDisposable
	{
		private float[] m_samples;

		public SingleArray(float[] samples)
		{
			m_samples = (float[])samples.Clone();
		}

		public int Length { get { return m_samples == null ? 0 : m_samples.Length; } }

		public void Dispose()
		{
			m_samples = null;
		}
	}
}

namespace Agilent.SA.Utils
{
	/// <summary>Licence stand-in: no licence server is reached, so disk access is always refused.</summary>
	public static class LicenseUtil
	{
		public static bool IsDiskAccessAllowed { get { return false; } }
	}
}
