// Stand-in of the X-Series signal analyzer platform: the shared pieces that the DTMB application
// sets up - states, their dependencies, messages and the instrument's capability flags. Written
// from the DTMB mode's calls; not the maker's code.
using System;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog.files.Common.ResourceStrings;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Keysight.SA.Data.Parameters;

namespace Agilent.SA.Types
{
	/// <summary>Where measurements take their data: Normal is the live input.</summary>
	public enum DataSourceSoapp { Inputs, Normal = Inputs, CaptureBuffer }
}

namespace Agilent.SA.InstInterfaces.FrontEndProvider
{
	public enum ExtGain { PreAmp }

	public enum PowRfRangeOptCommandType { IfGaussThenMin }
}

namespace Agilent.SA.Instrument.Shared
{
	/// <summary>What the analyzer stood in here has: attenuators, preselector, preamp, power ranging.</summary>
	public static class IoUtils
	{
		public static bool AttenIsAvailable { get { return true; } }
		public static bool PreselScpiAvailable { get { return true; } }
		public static bool InternalPreampAvailable { get { return true; } }
		public static bool RFInputPowerRangingAvailable { get { return true; } }
	}
}

namespace Agilent.SA.Application.ResourceCatalog.files.Common.ResourceStrings
{
	public enum CommonResources { KeywordNotAvailable, SchemeItemToBeSpecified }
}

namespace Agilent.SA.Application.ResourceCatalog.files.Common
{
	/// <summary>The platform's messages; this stand-in has them in English only.</summary>
	public static class ApplicationResourceHelper
	{
		private static readonly Dictionary<CommonResources, string> s_english = new Dictionary<CommonResources, string>
		{
			{ CommonResources.KeywordNotAvailable, "Keyword not available" },
			{ CommonResources.SchemeItemToBeSpecified, "Scheme item to be specified" },
		};

		public static string GetEnglishMessage(CommonResources message)
		{
			return s_english[message];
		}

		public static string GetMessage(CommonResources message)
		{
			return GetEnglishMessage(message);
		}
	}
}

namespace Common.DR
{
	/// <summary>A dependency between states that the resolver keeps.</summary>
	public class DependencyInfo
	{
	}

	public class DependencyResolver
	{
		private readonly List<DependencyInfo> m_dependencies = new List<DependencyInfo>();

		public void Add(DependencyInfo dependency)
		{
			m_dependencies.Add(dependency);
		}

		/// <summary>Resolves the amplitude-correction dependencies: the correction menus are not stood in.</summary>
		public void Init()
		{
		}
	}

	public class PureSuperiorDepInfo : DependencyInfo
	{
		public PureSuperiorDepInfo(IDataDictionary data, string key, bool superior) { }
	}

	public class CorrectionStateDepInfo : DependencyInfo
	{
		public CorrectionStateDepInfo(IDataDictionary data) { }
	}

	public class AntennaUnitDepInfo : DependencyInfo
	{
		public AntennaUnitDepInfo(IDataDictionary data) { }
	}

	public class VideoPresetEventDepInfo : DependencyInfo
	{
		public VideoPresetEventDepInfo(ApplicationBase application) { }
	}

	public class YAxisUnitAntennaDepInfo : DependencyInfo
	{
		public YAxisUnitAntennaDepInfo(ApplicationBase application, IDataDictionary data) { }
	}
}

namespace Agilent.SA.Measurements
{
	/// <summary>The preselector centering of the hardware: not stood in.</summary>
	public class CommonPreselectorCenter
	{
	}

	/// <summary>The channel number and channel table menus of the digital-video modes: not stood in.</summary>
	public class DVBCommonStateFactory
	{
		public DVBCommonStateFactory(IDataDictionary data) { }

		public void ConnectSpidermanStandard(ScpiTree theTree) { }
	}

	/// <summary>The Y-axis units menu of the measurements: not stood in, it has no states here.</summary>
	public class YAxisUnitsStateFactory : IStateFactory
	{
		public YAxisUnitsStateFactory(IDataDictionary data) { }

		public IEnumerable<IParameter> CreateStates() { yield break; }

		public void AddSCPI(ScpiTree theTree) { }
	}

	/// <summary>Whether a limit of the current measurement failed: :CALCulate:CLIMits:FAIL?</summary>
	public class CalcClimitsFail
	{
		private IBooleanParameter m_climitsFail;

		public CalcClimitsFail(ApplicationBase application) { }

		public void InitializeDataObject()
		{
			m_climitsFail = new BooleanParameter { Key = "Calculate Climits Fail" };
		}

		public void AddScpi(ScpiTree theTree)
		{
			theTree.Add(new ScpiNode(":CALCulate:CLIMits:FAIL", null, m_climitsFail.Format));
		}
	}

	/// <summary>The compressed trace data of the measurements, from the device: not stood in.</summary>
	public class CalcDataCompPeak
	{
		public CalcDataCompPeak(int maxTraceIndex, bool peaks, ApplicationBase application) { }

		public void AddScpi(ScpiTree theTree) { }
	}

	/// <summary>The MMEMory:STORe of captured data to disk: not stood in.</summary>
	public static class MmemCapturedScpiNode
	{
		public static void AddScpiMmemCapturedNode(ScpiTree theTree) { }
	}

	public static class NoiseReducStateFactory
	{
		/// <summary>The Noise Floor Extension state.</summary>
		public static IOnOffParameter CreateNfeState(bool on)
		{
			return new OnOffParameter { Key = "Noise Floor Extension", DefaultValue = on, Value = on };
		}

		public static void AddNfeScpi(ScpiExtender scpi, IOnOffParameter nfe, object options)
		{
			scpi.SetScpiAlias(nfe, "[:SENSe]:CORRection:NOISe:FLOor", true, true);
		}
	}

	/// <summary>Applies Noise Floor Extension to the hardware: not stood in.</summary>
	public class NoiseReducParamEvents
	{
		public NoiseReducParamEvents(IOnOffParameter nfe, object eventsManager) { }
	}
}
