/*
 * Builds the DTMB analyzer mode: the constructor creates the mode's own parameters and preset
 * hook, and Initialize then registers seven measurements, state sharing and dependency rules, in
 * the order the later steps need. The current measurement decides whether the data-source selector
 * is usable: only measurements that implement IIQCaptureMeasurement can store raw data into the
 * application-owned CaptureBuffer, after which a validity flag is recomputed. AddScpi wires the
 * SCPI tree, and the MMEMory CHTable commands route to the waveform measurement's import and
 * export. DoStart and DoStop switch amplitude corrections on and off around the base calls, and
 * preset enables or disables the preamp controls from the platform table.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.Sa.System;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Acpr;
using Agilent.SA.Measurements.Ccdf;
using Agilent.SA.Serialize;
using Keysight.NativeMemory.Arrays;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;

using Keysight.SA.Data;
using MeasPresel = Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog.files.Common.ResourceStrings;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.Utils;
using Xsa.Measurement.Core;
using Agilent.SA.InstInterfaces.FrontEndProvider;
using Common.DR;


namespace Agilent.SA.DTMB
{
	/// <summary> Defines the DTMBApplication class.
	/// </summary>
	public partial class DTMBApplication : ApplicationBase, IIQCaptureApplication
	{
		/// <summary>
		/// Trace count passed to CalcDataCompPeak when it is built in InitializeComponent.
		/// </summary>
		public const int MAX_NUM_OF_TRACE_INDEX = 50;        
		public delegate void DoCurrentMeasToCaptureBufferDelegate();
		public const double DIVS_TO_CENTER_FREQ_STEP = 1000.0;
		public const double MAX_CENTER_FREQ_STEP = 1e9;
		public const double MIN_CENTER_FREQ_STEP = 1000.0;
		public const double STEP_CENTER_FREQ_STEP = 10000.0;
		public const double RPG_CENTER_FREQ_STEP = 1000.0;

		/// <summary>
		/// Raw capture storage owned by this application; ReleaseCaptureBuffer disposes it and
		/// resets it to null, and UpdateStatusForCaptureBuffer treats null or zero length as no
		/// valid capture.
		/// </summary>
		public SingleArray CaptureBuffer{get;set;}

        public Hashtable IQDataTable { get; set; }

		/// <summary>
		/// Private copy of the system platform table with this mode's CFDefault override; the
		/// preset handler reads PreampMaxFreq from it, so it must be set by GetPlatformInformation
		/// before any preset.
		/// </summary>
		Hashtable m_platformDB;
		/// <summary>
		/// Stays null until Initialize assigns DataDictionary to it; the preset handler and the
		/// climits lookup read through it.
		/// </summary>
		IDataDictionary m_data = null;
		CommonPreselectorCenter m_commonPreselCenter;
		private ScpiTree m_tree;
		private const double _TriggerDelayMin = -0.15;
		private const double _TriggerDelayMax = 0.5;
		private const double _TriggerDelayDef = 1e-06;
		/// <summary>
		/// Created at the end of InitializeComponent and asked in AddScpi to add the channel-number
		/// commands to the tree.
		/// </summary>
		private DVBCommonStateFactory m_ChanNumScpiUI;
		/// <summary>
		/// Mode-level time parameter built in InitializeModeParams and stored in DataDictionary
		/// under the same key it carries.
		/// </summary>
		protected ITimeParameter m_periodicTimerOffsetMUISave;
		private IEnumParameter m_extGainValueSelect;
		private IEnumParameter m_optAttenMinClip;
		private YAxisUnitsStateFactory m_yAxisUnitStateFactory;
		/// <summary>
		/// The measurement fields are filled by the Add* methods during Initialize;
		/// ConnectSpidermanExportImport depends on m_waveformMeasurement already being set.
		/// </summary>
		private Measurements.Acpr.DTMBAcpr m_acprMeasurement;
		private Measurements.Ccdf.DTMBCcdf m_ccdfMeasurement;
		private Measurements.MonitorSpectrum.DTMBMonitorSpectrum m_spectrumMeasurement;
		private Measurements.DTMBEvmMeasurement.DTMBEvmMeasurement m_EvmMeasurement;
		private Measurements.Waveform.DTMBWaveform m_waveformMeasurement;
		private Measurements.ChannelPower.DTMBChpMeasurement m_chpMeasurement;
		private Measurements.Sem.DTMBSem m_semMeasurement;
		private IOnOffParameter m_noiseFloorExtension;
		private NoiseReducParamEvents m_noiseReducParamEvents;
		private CalcDataCompPeak m_calcDataCompPeak;
		private CalcClimitsFail m_calcClimitsFail;
		/// <summary>
		/// Looked up by key after DependencyResolver.Init and forced to true on every measurement
		/// switch.
		/// </summary>
		private IBooleanParameter m_calcClimitsFailResult;
		/// <summary>
		/// Feed/data-source selector; MeasurementSwitched enables it only for IQ-capture
		/// measurements and otherwise pins it to Normal.
		/// </summary>
		private IEnumParameter m_dataSource;
		/// <summary>
		/// Action registered in DataDictionary and on the two STORe SCPI commands.
		/// </summary>
		private ImmediateAction m_currentMeasToCaptureBuffer;
		/// <summary>
		/// Recomputed by UpdateStatusForCaptureBuffer; never saved or recalled.
		/// </summary>
		private IBooleanParameter m_isCaptureBufferValid;
		private ImmediateAction m_preselectorCenter;
  
        /// <summary>
        /// The order matters: InitializeComponent creates the parameters, InitializeEvents
        /// subscribes to preset, and InitializeModeParams adds mode parameters, all before
        /// Initialize runs.
        /// </summary>
        public DTMBApplication()
        {
            ApplicationName = "DTMB";
            HelpContext = 3588;
            InitializeComponent();
            InitializeEvents();           
            InitializeModeParams();
        }

        /// <summary>
        /// The base initialization runs first so that DataDictionary and ScpiExtender exist. The
        /// platform table is copied into the dictionary before any measurement is built. The
        /// measurements are added before sharing, dependency rules and the measurement-switch hook,
        /// because those steps work from the registered measurements.
        /// </summary>
        public override void Initialize(IApplicationInfo appInfo, string measName)
        {
            base.Initialize(appInfo, measName);
			AssemblySettings appSetting = new AssemblySettings();
			// The version string becomes part of the "DTMB.<version>" key passed to every
			// measurement's ConstructRelationWithMac.
			String appVer = appSetting["ApplicationVersion"];

			GetPlatformInformation();

			// The factory manager is disposed at the end of this block; the state factory field is
			// kept so that AddScpi can add its SCPI later.
			using (var yAxisFactory = new StateFactoryManager(DataDictionary, ScpiExtender))
			{
				m_yAxisUnitStateFactory = new YAxisUnitsStateFactory(DataDictionary);
				yAxisFactory.Add(m_yAxisUnitStateFactory, true);
			}

			// All measurements should be added  to the application earlier than SCPI command creation etc., because it is based on measurements.
			AddChannelPower(appVer);
			AddAcpr(appVer);
			AddCcdf(appVer);
			AddSem(appVer);
			AddEvm(appVer);			
			AddMonitorSpectrum(appVer);
			AddWaveform(appVer);
			// Monitor spectrum and the requested measName are both passed; the base call chooses
			// between them.
			SetDefaultOrSelectedMeasurement(m_spectrumMeasurement, measName);

			m_data = DataDictionary;  // m_data avoids code change by copy

			// Runs only after all measurements are registered, so the climits fail object is
			// collected together with the full measurement set.
			Keysight.SA.Data.DataCollector.Collect(m_calcClimitsFail, this, false, ScpiExtender);

			ConfParameterSharing();
            InitializeDataObjectByMode();
			
			AddDependencyInfos();

			// Init runs only after AddDependencyInfos, so every rule registered there takes part.
			DependencyResolver.Init();

			// Climits Fail Dependency Management
			m_calcClimitsFailResult = m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail");

			// update for the overall application capability CR IQ session start

			this.MeasurementSwappedEvent += this.MeasurementSwitched;
			// Called once by hand so that the data-source and climits state match the starting
			// measurement before any swap event fires.
			MeasurementSwitched(this, EventArgs.Empty);
        }

		/// <summary>
		/// ACPR uses the plain amplitude-correction config; the numeric constructor and
		/// SetupHandler arguments are passed through unchanged.
		/// </summary>
		private void AddAcpr(string appVer)
		{
			m_acprMeasurement = new Measurements.Acpr.DTMBAcpr(this, CreateMeasConfig(), MeasMode.DTMB,
                12);
			m_acprMeasurement.ConstructRelationWithMac("DTMB."+appVer);
			m_acprMeasurement.SetupHandler(false, true, 0, false, OnOffAuto.Auto);   // default the single subslice DI for V1000 now
            AddMeasurement(m_acprMeasurement);
		}
		/// <summary>
		/// CCDF gets the IQ config, which adds BBIQ on top of amplitude correction, plus the aux
		/// wideband flag.
		/// </summary>
		private void AddCcdf(string appVer)
		{
			MeasConfig mc = CreateIqMeasConfig();
			mc.SupportAuxWB = true;	// CCDF ui states require knowledge of Aux path wide bandwidths, used by BBIQ only.

			m_ccdfMeasurement = new Measurements.Ccdf.DTMBCcdf(this, mc, MeasMode.DTMB);
			m_ccdfMeasurement.ConstructRelationWithMac("DTMB." + appVer);
			AddMeasurement(m_ccdfMeasurement);
		}
		/// <summary>
		/// SEM follows the same pattern as ACPR: plain config, version key, the same SetupHandler
		/// arguments, then registration.
		/// </summary>
		private void AddSem(string appVer)
		{
			m_semMeasurement = new Measurements.Sem.DTMBSem(this, CreateMeasConfig(), MeasMode.DTMB, 6);
			m_semMeasurement.ConstructRelationWithMac("DTMB." + appVer);
			m_semMeasurement.SetupHandler(false, true, 0, false, OnOffAuto.Auto);   // default the single subslice DI for V1000 now
			AddMeasurement(m_semMeasurement);
		}
		private void AddChannelPower(string appVer)
		{
			m_chpMeasurement = new Measurements.ChannelPower.DTMBChpMeasurement(this, CreateMeasConfig(), MeasMode.DTMB);
			m_chpMeasurement.ConstructRelationWithMac("DTMB." + appVer);
			m_chpMeasurement.SetupHandler(false, true, 0, false, OnOffAuto.Auto);   // default the single subslice DI for V1000 now
			AddMeasurement(m_chpMeasurement);
		}
        /// <summary>
        /// EVM is built with the IQ config, so BBIQ support is on for it.
        /// </summary>
        private void AddEvm(string appVer)
        {
            m_EvmMeasurement = new Measurements.DTMBEvmMeasurement.DTMBEvmMeasurement("EVM", this, CreateIqMeasConfig());
            m_EvmMeasurement.ConstructRelationWithMac("DTMB." + appVer);
            AddMeasurement(m_EvmMeasurement);
        }  
		/// <summary>
		/// The monitor spectrum instance built here is the one Initialize passes as the default
		/// measurement.
		/// </summary>
		private void AddMonitorSpectrum(string appVer)
		{
			m_spectrumMeasurement = new Measurements.MonitorSpectrum.DTMBMonitorSpectrum("SPEC", this, CreateMeasConfig());
			m_spectrumMeasurement.ConstructRelationWithMac("DTMB." + appVer);
			AddMeasurement(m_spectrumMeasurement);
		}
		/// <summary>
		/// Waveform uses its own config type with only amplitude correction set; its instance also
		/// serves the CHTable import and export commands.
		/// </summary>
		private void AddWaveform(string appVer)
		{
			m_waveformMeasurement = new Measurements.Waveform.DTMBWaveform(this, CreateWaveformMeasConfig());
			m_waveformMeasurement.ConstructRelationWithMac("DTMB." + appVer);
			AddMeasurement(m_waveformMeasurement);
		}
		
		/// <summary>
		/// Base config shared by every measurement: amplitude correction is always enabled.
		/// </summary>
		private MeasConfig CreateMeasConfig()
		{
			MeasConfig mc = new MeasConfig();
			mc.SupportAmpcor = true;
			return mc;
		}
		/// <summary>
		/// Builds on CreateMeasConfig, so IQ measurements get both amplitude correction and BBIQ
		/// support.
		/// </summary>
		private MeasConfig CreateIqMeasConfig()
		{
			MeasConfig mc = CreateMeasConfig();
			mc.SupportBBIQ = true;
			return mc;
		}
		private WaveformMeasConfig CreateWaveformMeasConfig()
		{
			WaveformMeasConfig mc = new WaveformMeasConfig();
			mc.SupportAmpcor = true;
			return mc;
		}

        /// <summary>
        /// Virtual so a derived mode can register more rules; it must finish before
        /// DependencyResolver.Init is called in Initialize.
        /// </summary>
        protected virtual void AddDependencyInfos()
        {
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary,
                "AmpcorTableEditorState", false));
            DependencyResolver.Add(new CorrectionStateDepInfo(DataDictionary));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary,
                "AmpcorApplyCorrections", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AmpcorAntennaUnit", false));
            DependencyResolver.Add(new AntennaUnitDepInfo(DataDictionary));
            DependencyResolver.Add(new VideoPresetEventDepInfo(this));
            DependencyResolver.Add(new YAxisUnitAntennaDepInfo(this, DataDictionary));
        }

        /// <summary>
        /// Does nothing when the current measurement does not implement IIQCaptureMeasurement;
        /// otherwise the measurement stores its raw data and the validity flag is refreshed
        /// afterwards.
        /// </summary>
        public void DoCurrentMeasToCaptureBuffer()
		{
			IIQCaptureMeasurement currentMeasurement = CurrentMeasurement as IIQCaptureMeasurement;
			if (currentMeasurement != null)
			{
				currentMeasurement.StoreRawdataToCaptureBuffer();
				UpdateStatusForCaptureBuffer();
			}
		}		

        public void UpdateStatusForCaptureBuffer()
		{
            // Example: a null buffer gives false, a zero-length buffer gives false, and any buffer
            // with one or more elements gives true.
            m_isCaptureBufferValid.Value = (this.CaptureBuffer != null) &&
                (CaptureBuffer.Length > 0);
		}

        private void MeasurementSwitched(object sender, EventArgs e)
		{
			m_calcClimitsFailResult.Value = true;   // reset calculation enforcement
			// Only IQ-capture measurements may choose a data source; others are returned to
			// Normal.
			IIQCaptureMeasurement currentMeasurement = CurrentMeasurement as IIQCaptureMeasurement;
			if (currentMeasurement != null)
			{
                m_dataSource.Enabled = true;
			}
			else
			{
				// The value is reset before the parameter is disabled, so a disabled selector
				// never holds a non-Normal source.
				m_dataSource.Value = Agilent.SA.Types.DataSourceSoapp.Normal;
                m_dataSource.Enabled = false;
			}
		}

        /// <summary>
        /// Creates the mode's parameters and actions. The data source is reachable through
        /// FEED:DATA and the FEED:SOURce alias; the capture-to-buffer action is added to
        /// DataDictionary under a fixed key and bound to both STORe commands. Noise floor extension
        /// gets its SCPI and event wiring. The preselector-center action is always added to the
        /// dictionary but gets its SCPI command only when IoUtils.PreselScpiAvailable is true. The
        /// mode and channel-number state factories come last.
        /// </summary>
        private void InitializeComponent()
        {
            #region Measurements

			m_calcClimitsFail = new CalcClimitsFail(this);
			m_calcClimitsFail.InitializeDataObject();

			m_calcDataCompPeak = new CalcDataCompPeak(MAX_NUM_OF_TRACE_INDEX, true, this);
            #endregion
            #region Data Source Scpi Setting
                
            m_dataSource = new EnumParameter<Agilent.SA.Types.DataSourceSoapp>(true, null);
            m_dataSource.Key = "DataSource";
            m_dataSource.DefaultValue = Agilent.SA.Types.DataSourceSoapp.Normal;
            m_dataSource.Value = m_dataSource.DefaultValue;   // do this and register to DataDictionary can trigger action.
            m_dataSource.SaveRecallType = SaveRecallTypes.Defer;   //Can be saved, but purposefully left out to show how it is done rather than doing it here

            ScpiExtender.SetScpiCommand(m_dataSource, "[:SENSe]:FEED:DATA");
            ScpiExtender.SetScpiQuery(m_dataSource, "[:SENSe]:FEED:DATA");          
            ScpiExtender.SetScpiAlias(m_dataSource, "[:SENSe]:FEED:SOURce", true, true);

			m_isCaptureBufferValid = new BooleanParameter();
			m_isCaptureBufferValid.Key = "IsCaptureBufferValid"; //no need to turely have a command since the std is not complete yet.
			m_isCaptureBufferValid.DefaultValue = false;
			m_isCaptureBufferValid.Value = m_isCaptureBufferValid.DefaultValue;
			// Note: valid capture status is always re-calculated upon preset or switching to a meas that does not support
			// live iq capture, so no point to be set to Defer.
			m_isCaptureBufferValid.SaveRecallType = SaveRecallTypes.Never;
            
			m_currentMeasToCaptureBuffer = new ImmediateAction(); //unique state
            DataDictionary.Add("Current Meas To Capture Buffer", m_currentMeasToCaptureBuffer);

			//command, the map stay the same all the time, so can register here.
			ScpiExtender.SetImmediateActionCommand(m_currentMeasToCaptureBuffer, "[:SENSe]:FEED:DATA:STORe");
			ScpiExtender.SetImmediateActionCommand(m_currentMeasToCaptureBuffer, "[:SENSe]:FEED:SOURce:STORe");


            m_optAttenMinClip = new EnumParameter<PowRfRangeOptCommandType>(true, null);

			m_optAttenMinClip.DefaultValue = PowRfRangeOptCommandType.IfGaussThenMin;
            m_optAttenMinClip.DisabledErrorMessage = "";
            m_optAttenMinClip.FormatProvider = null;
            m_optAttenMinClip.Key = "Optimize Mechanical Atten Range";
            m_optAttenMinClip.Value = m_optAttenMinClip.DefaultValue;			

            m_optAttenMinClip.WrapAround = true;
			m_optAttenMinClip.SaveRecallType = SaveRecallTypes.Never;
			#endregion

			#region Noise floor extension
			// create noise floor extension state 
			m_noiseFloorExtension = NoiseReducStateFactory.CreateNfeState(false);
			NoiseReducStateFactory.AddNfeScpi(ScpiExtender, m_noiseFloorExtension, null);

			m_noiseReducParamEvents = new NoiseReducParamEvents(m_noiseFloorExtension, EventsManager);
			#endregion Noise floor extension

            // Preselector Center ImmediateAction
			m_preselectorCenter = new ImmediateAction();
            DataDictionary.Add("Preselector Center", m_preselectorCenter);
            if (IoUtils.PreselScpiAvailable)
			{
				ScpiExtender.SetImmediateActionCommand(m_preselectorCenter, ScpiStrings.SensPowRfPcen);
			}
			using (StateFactoryManager factoryManager = new StateFactoryManager(DataDictionary, ScpiExtender))
			{
				factoryManager.Add(new DTMBModeParamStateFactory(m_data), true);
			}
            m_ChanNumScpiUI = new DVBCommonStateFactory(DataDictionary);
        }

        /// <summary>
        /// The preset subscription made here is removed in Dispose when disposing is true.
        /// </summary>
        private void InitializeEvents()
        {
			((ISaveRecallable) DataDictionary).Presetted += DataDictionary_Presetted;
		}

		/// <summary>
		/// Clones the shared system table and changes only the copy, so the CFDefault override
		/// affects this mode alone; the copy then replaces the dictionary's PlatformDatabase entry.
		/// </summary>
		private void GetPlatformInformation()
		{
			ISystemDataService service = InstrumentServiceProvider.GetService<ISystemDataService>();
			Hashtable platformDB = service.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

			// A) Modify the global platform hashtable from SystemDataService to be used by SA.X application layer
			m_platformDB = (Hashtable)platformDB.Clone();
			// Overwrites the default-center-frequency entry in the cloned table only.
			m_platformDB["CFDefault"] = 6.66e8;
			// B) Add the hash table to the Data Dictionary
			DataDictionary["PlatformDatabase"] = m_platformDB;
		}

		/// <summary>
		/// Builds two mode parameters and adds them to DataDictionary under keys that match their
		/// Key properties.
		/// </summary>
		private void InitializeModeParams()
		{
			#region Periodic Timer Offset
			// periodicTimerOffsetMUISave
			m_periodicTimerOffsetMUISave = new TimeParameter();
			// Seven fixed digits, matching the "{0:A7}s" display format set below.
			m_periodicTimerOffsetMUISave.Accuracy = AccuracyFactory.Fixed(7);
			m_periodicTimerOffsetMUISave.AllowReentrantCalls = false;
			m_periodicTimerOffsetMUISave.CustomerVisible = true;
			m_periodicTimerOffsetMUISave.DefaultValue = 0.0;
			m_periodicTimerOffsetMUISave.DisabledErrorMessage = "";
			m_periodicTimerOffsetMUISave.DisplayName = "Offset";
			m_periodicTimerOffsetMUISave.DynamicMax = null;
			m_periodicTimerOffsetMUISave.DynamicMin = null;
			m_periodicTimerOffsetMUISave.EntryQuantizer = null;
			m_periodicTimerOffsetMUISave.FormatString = "{0:A7}s";
			// Allowed offset range is −10 to +10 seconds, default 0, and NaN is rejected.
			m_periodicTimerOffsetMUISave.MinValue = -10.0;
			m_periodicTimerOffsetMUISave.MaxValue = 10.0;
			m_periodicTimerOffsetMUISave.Key = "Periodic Timer Offset MUI Save";
			m_periodicTimerOffsetMUISave.NanAllowed = false;
			m_periodicTimerOffsetMUISave.Value = m_periodicTimerOffsetMUISave.DefaultValue;
			#endregion
			// Preset to preamp controlable
			m_extGainValueSelect = new EnumParameter<ExtGain>(false, null);
			m_extGainValueSelect.Key = "ExternalGainValueSelection";
			m_extGainValueSelect.DefaultValue = ExtGain.PreAmp;
			m_extGainValueSelect.Value = m_extGainValueSelect.DefaultValue;
			m_extGainValueSelect.SaveRecallType = SaveRecallTypes.Defer;

			DataDictionary.Add("Periodic Timer Offset MUI Save", m_periodicTimerOffsetMUISave);
			DataDictionary.Add("ExternalGainValueSelection", m_extGainValueSelect);
		}

        /// <summary>
        /// Base SCPI is added first. The Y-axis unit SCPI must follow it and the measurements' unit
        /// SCPI, as the comment below says. The CHTable nodes need the waveform measurement, so
        /// this runs only after Initialize has added it.
        /// </summary>
        protected override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);

            AddInitPauResCommands(theTree);
            // This should be added after Y-Axis units are added to all measurements and ApplicationBase.
            // DO NOT CHANGE THIS ORDER
            m_yAxisUnitStateFactory.AddSCPI(theTree);

            m_calcClimitsFail.AddScpi(theTree);
			m_calcDataCompPeak.AddScpi(theTree);

			// The tree is kept on the instance for later use.
			this.m_tree = theTree;

            // add mmem captured scpi node
            MmemCapturedScpiNode.AddScpiMmemCapturedNode(theTree);

            // Adds CHTable under MMEMory:LOAD and MMEMory:STORe, but only when disk access is
            // licensed.
            ConnectSpidermanExportImport();

            m_ChanNumScpiUI.ConnectSpidermanStandard(theTree);
        }

        /// <summary>
        /// Selects preamp as the external gain source. The preamp gain value is enabled, the MS and
        /// BTS values are disabled, and the gain enum is set to PreAmp; each lookup is skipped if
        /// the key is missing. Parameters are then coupled, corrections turned on, and the base
        /// start runs last.
        /// </summary>
        protected override void DoStart()
        {
			var extGainPreampDb = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
			if (extGainPreampDb != null)
			{
				extGainPreampDb.Enabled = true;
			}
            var extGainMsDb = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");
			if (extGainMsDb != null)
			{
				extGainMsDb.Enabled = false;
			}

            var extGainBtsDb = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");
			if (extGainBtsDb != null)
			{
				extGainBtsDb.Enabled = false;
			}
            var extGainEnum = DataDictionary.SafeGet<IEnumParameter>("ExtGainEnum");
			if (extGainEnum != null)
			{
				extGainEnum.Value = ExtGain.PreAmp;
			}
            m_extGainValueSelect.Value = ExtGain.PreAmp;

			// Coupling must come before corrections are applied and the instrument is set up, as
			// the inline note says.
			CoupleParameters(); // Couple parameters BEFORE applying to instrument.
			SetAmplitudeCorrectionStates(true);

            base.DoStart();
        }

        /// <summary>
        /// Corrections are turned off before the base stop, so they are cleared even when the mode
        /// is stopped without an abort.
        /// </summary>
        protected override void DoStop()
        {
			// this needs to happen if this measurement is ever shut down by standby or ext app switch, because the meas frame can be exited
			// through mmem "standby" way without routed through "init:abort" so this will not work through initAbort()
			SetAmplitudeCorrectionStates(false);

            base.DoStop();
        }

        /// <summary>
        /// Maps dictionary keys to the SCPI paths used to share state with other modes, then hands
        /// the table to StateSharing.Configure. Entries whose hardware may be absent get an empty
        /// SCPI string when the matching IoUtils flag is false.
        /// </summary>
        private void ConfParameterSharing()
        {
            #region freq settings
            _sharingTable.Add("Center Frequency", new SharingInfo(ScpiStrings.SensFreqCent));
            _sharingTable.Add("Center Frequency Step", new SharingInfo(ScpiStrings.SensFreqCentStep));
            _sharingTable.Add("Center Frequency Step State", new SharingInfo(ScpiStrings.SensFreqCentStepAuto));

			// The DVB channel-number, channel-table and step keys are shared so that channel
			// tuning carries across to the channel-number commands set up in AddScpi.
			_sharingTable.Add("DVB Channel Number", new SharingInfo(":DIAGnostic:FREQuency:CHANnel:NUMber"));
			_sharingTable.Add("DVB Channel Table", new SharingInfo("[:SENSe]:FREQuency:CHANnel:TABLe[:SELect]"));
			_sharingTable.Add("DVB Channel Number Step", new SharingInfo("[:SENSe]:FREQuency:CHANnel:STEP"));

            _sharingTable.Add("DVB NTSC-M Table", new SharingInfo("[:SENSe]:FREQuency:CHANnel:TABLe:MNTSc[:SELect]"));
            _sharingTable.Add("DVB NTSC-J Table", new SharingInfo("[:SENSe]:FREQuency:CHANnel:TABLe:JNTSc[:SELect]"));
            _sharingTable.Add("DVB NTSC-B Table", new SharingInfo("[:SENSe]:FREQuency:CHANnel:TABLe:BNTSc[:SELect]"));
            _sharingTable.Add("DVB Pal-M Table", new SharingInfo("[:SENSe]:FREQuency:CHANnel:TABLe:MPAL[:SELect]"));
            _sharingTable.Add("DVB Pal-I Table", new SharingInfo("[:SENSe]:FREQuency:CHANnel:TABLe:IPAL[:SELect]"));
            _sharingTable.Add("DVB Pal-B/G Table", new SharingInfo("[:SENSe]:FREQuency:CHANnel:TABLe:BPAL[:SELect]"));
            _sharingTable.Add("DVB Pal-D/K Table", new SharingInfo("[:SENSe]:FREQuency:CHANnel:TABLe:DPAL[:SELect]"));

			#endregion
            #region Triggers

			// Video Trigger settings
			_sharingTable.Add("Video Trigger Level", new SharingInfo(ScpiStrings.TrigSeqVidLev));
			_sharingTable.Add("Video Trigger Slope", new SharingInfo(ScpiStrings.TrigSeqVidSlop));
			_sharingTable.Add("Video Trigger Delay", new SharingInfo(ScpiStrings.TrigSeqVidDel));
			_sharingTable.Add("Video Trigger Delay State", new SharingInfo(ScpiStrings.TrigSeqVidDelStat));
            // Line Trigger settings
            _sharingTable.Add("Line Trigger Slope", new SharingInfo(ScpiStrings.TrigSeqLineSlop));
            _sharingTable.Add("Line Trigger Delay", new SharingInfo(ScpiStrings.TrigSeqLineDel));
            _sharingTable.Add("Line Trigger Delay State", new SharingInfo(ScpiStrings.TrigSeqLineDelStat));
            // External Trigger settings
            _sharingTable.Add("External Array Trigger Level", new SharingInfo(ScpiStrings.TrigSeqExtLev));
            _sharingTable.Add("External Array Trigger Slope", new SharingInfo(ScpiStrings.TrigSeqExtSlop));
            _sharingTable.Add("External Array Trigger Delay", new SharingInfo(ScpiStrings.TrigSeqExtDel));
            _sharingTable.Add("External Array Trigger Delay State", new SharingInfo(ScpiStrings.TrigSeqExtDelStat));
			_sharingTable.Add("External Array Trigger Zero Span Delay Comp", new SharingInfo(ScpiStrings.TrigSeqExtDelComp));
			// RF Burst settings
			_sharingTable.Add("RFBurst Trigger Level Abs", new SharingInfo(ScpiStrings.TrigSeqRfbLevAbs));
			_sharingTable.Add("RFBurst Trigger Level Type", new SharingInfo(ScpiStrings.TrigSeqRfbLevType));
			_sharingTable.Add("RFBurst Trigger Level Rel", new SharingInfo(ScpiStrings.TrigSeqRfbLevRel));
			_sharingTable.Add("RFBurst Trigger Slope", new SharingInfo(ScpiStrings.TrigSeqRfbSlop));
			_sharingTable.Add("RFBurst Trigger Delay", new SharingInfo(ScpiStrings.TrigSeqRfbDel));
			_sharingTable.Add("RFBurst Trigger Delay State", new SharingInfo(ScpiStrings.TrigSeqRfbDelStat));
			_sharingTable.Add("RFBurst Trigger Zero Span Delay Comp", new SharingInfo(ScpiStrings.TrigSeqRfbDelComp));
			_sharingTable.Add("RFBurst Trigger Freq Selectivity", new SharingInfo(ScpiStrings.TrigSeqRfbFselStat));
			// Sync/Gate settings
			_sharingTable.Add("Periodic Timer Period", new SharingInfo(ScpiStrings.TrigSeqFramPer));
			_sharingTable.Add("Periodic Timer Offset RUI", new SharingInfo(ScpiStrings.TrigSeqFramAdj, false, true));
			_sharingTable.Add("Periodic Timer Offset MUI", new SharingInfo(ScpiStrings.TrigSeqFramOffs));
			_sharingTable.Add("Periodic Timer Reset Offset Display", new SharingInfo(ScpiStrings.TrigSeqFramOffsDispRes));
			_sharingTable.Add("Periodic Timer Sync Source", new SharingInfo(ScpiStrings.TrigSeqFramSync));
			_sharingTable.Add("GateFrameSyncHoldoff", new SharingInfo(ScpiStrings.TrigSeqFramSyncHold));
			_sharingTable.Add("GateFrameSyncHoldoffState", new SharingInfo(ScpiStrings.TrigSeqFramSyncHoldStat));
			_sharingTable.Add("Periodic Timer Trigger Delay", new SharingInfo(ScpiStrings.TrigSeqFramDel));
			_sharingTable.Add("Periodic Timer Trigger Delay State", new SharingInfo(ScpiStrings.TrigSeqFramDelStat));
            // Time Trigger settings
            _sharingTable.Add("Automatic Trigger Time", new SharingInfo(ScpiStrings.TrigSeqAtrTime));
            _sharingTable.Add("Automatic Trigger Time State", new SharingInfo(ScpiStrings.TrigSeqAtrStat));
            // Trigger Holdoff settings
            _sharingTable.Add("Trigger Holdoff", new SharingInfo(ScpiStrings.TrigSeqHold));
            _sharingTable.Add("Trigger Holdoff State", new SharingInfo(ScpiStrings.TrigSeqHoldStat));

			_sharingTable.Add("RFBurst Trigger Bandwidth", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:PATH")); //cmd only
			_sharingTable.Add("RFBurst Trigger Bandwidth Auto", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:PATH:AUTO")); //cmd only

			_sharingTable.Add("Period Timer RfBurst Trigger Bandwidth", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:PATH")); //cmd only
			_sharingTable.Add("Period Timer RfBurst Trigger Bandwidth Auto", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:PATH:AUTO")); //cmd only
			
			// Backplane, gate and other helpers add their own entries to the same table before
			// Configure runs at the end.
			BackplaneTriggerParamSharing.AddSharingInfo(_sharingTable);

			#endregion
            #region amptd
			// The attenuation entries keep their keys when attenuation hardware is absent; only
			// the SCPI string becomes empty.
			_sharingTable.Add("Mechanical Atten", new SharingInfo(IoUtils.AttenIsAvailable ? ScpiStrings.SensPowRfAtt : string.Empty));
			_sharingTable.Add("Mechanical Atten Auto", new SharingInfo(IoUtils.AttenIsAvailable ? ScpiStrings.SensPowRfAttAuto : string.Empty));
			_sharingTable.Add("Electrical Atten", new SharingInfo(IoUtils.AttenIsAvailable ? ScpiStrings.SensPowRfEatt : string.Empty));
			_sharingTable.Add("Electrical Atten State", new SharingInfo(IoUtils.AttenIsAvailable ? ScpiStrings.SensPowRfEattStat : string.Empty));
			_sharingTable.Add("Pre-Adjust Atten", new SharingInfo(ScpiStrings.SensPowRfRangOptAtt));    
			_sharingTable.Add("RF Input Range", new SharingInfo(IoUtils.AttenIsAvailable ? ScpiStrings.SensPowRfRangAuto : string.Empty));
			_sharingTable.Add("Mechanical Atten Step Size", new SharingInfo(IoUtils.AttenIsAvailable ? ScpiStrings.SensPowRfAttStep : string.Empty));
            // scpi for preamp control
			_sharingTable.Add("Internal Preamp", new SharingInfo(IoUtils.InternalPreampAvailable ? ScpiStrings.SensPowRfGainStat : string.Empty));
			_sharingTable.Add("Internal Preamp Band", new SharingInfo(IoUtils.InternalPreampAvailable ? ScpiStrings.SensPowRfGainBand : string.Empty));
			_sharingTable.Add("Preselector Adjust", new SharingInfo(IoUtils.PreselScpiAvailable ? ScpiStrings.SensPowRfPadj : string.Empty));
			// Shared with no SCPI path at all.
			_sharingTable.Add("IsBandZero", new SharingInfo(""));
            _sharingTable.Add("FrontEnd Gain", new SharingInfo(ScpiStrings.ServPowFeGain));
			_sharingTable.Add("FrontEnd Gain Mode", new SharingInfo(ScpiStrings.ServPowFeGainMode));

			// The range in dBm and the mixer level offset get SCPI only when RF input power
			// ranging is available.
			_sharingTable.Add("RangeInDbm", new SharingInfo(IoUtils.RFInputPowerRangingAvailable ? ScpiStrings.SensPowRfRange : string.Empty));
			_sharingTable.Add("Mixer Level Offset", new SharingInfo(IoUtils.RFInputPowerRangingAvailable ? ScpiStrings.SensPowRfRangeMixOffset : string.Empty));
			#endregion
            #region Gate

			GateParamFactory.AddStateSharing(_sharingTable, true);

			#endregion
			#region BB IQ part Input
			// BB I/Q Input Setting
			_sharingTable.Add("BBIQ Range Auto", new SharingInfo(ScpiStrings.SensVoltIqRangAuto));
			_sharingTable.Add("BBIQ Range QSameAsI", new SharingInfo(ScpiStrings.SensVoltIqMirr));
			_sharingTable.Add("BBIQ I Range", new SharingInfo(ScpiStrings.SensVoltIqIRangLev));
			_sharingTable.Add("BBIQ Q Range", new SharingInfo(ScpiStrings.SensVoltIqQRangLev));
			// BB IQ Trigger settings	
			_sharingTable.Add("BBIQ Mag Trigger Level" , new SharingInfo(ScpiStrings.TrigSeqIqmLev));
			_sharingTable.Add("BBIQ Mag Trigger Slope" , new SharingInfo(ScpiStrings.TrigSeqIqmSlop));
			_sharingTable.Add("BBIQ Mag Trigger Delay" , new SharingInfo(ScpiStrings.TrigSeqIqmDel));
			_sharingTable.Add("BBIQ Mag Trigger Delay State" , new SharingInfo(ScpiStrings.TrigSeqIqmDelStat));
			_sharingTable.Add("BBIQ I Trigger Level" , new SharingInfo(ScpiStrings.TrigSeqIdemLev));
			_sharingTable.Add("BBIQ I Trigger Slope" , new SharingInfo(ScpiStrings.TrigSeqIdemSlop));
			_sharingTable.Add("BBIQ I Trigger Delay" , new SharingInfo(ScpiStrings.TrigSeqIdemDel));
			_sharingTable.Add("BBIQ I Trigger Delay State" , new SharingInfo(ScpiStrings.TrigSeqIdemDelStat));
			_sharingTable.Add("BBIQ Q Trigger Level" , new SharingInfo(ScpiStrings.TrigSeqQdemLev));
			_sharingTable.Add("BBIQ Q Trigger Slope" , new SharingInfo(ScpiStrings.TrigSeqQdemSlop));
			_sharingTable.Add("BBIQ Q Trigger Delay" , new SharingInfo(ScpiStrings.TrigSeqQdemDel));
			_sharingTable.Add("BBIQ Q Trigger Delay State" , new SharingInfo(ScpiStrings.TrigSeqQdemDelStat));
					
			_sharingTable.Add("BBIQ I Input Trigger Level" , new SharingInfo(ScpiStrings.TrigSeqIinpLev));
			_sharingTable.Add("BBIQ I Input Trigger Slope" , new SharingInfo(ScpiStrings.TrigSeqIinpSlop));
			_sharingTable.Add("BBIQ I Input Trigger Delay" , new SharingInfo(ScpiStrings.TrigSeqIinpDel));
			_sharingTable.Add("BBIQ I Input Trigger Delay State" , new SharingInfo(ScpiStrings.TrigSeqIinpDelStat));
			_sharingTable.Add("BBIQ Q Input Trigger Level" , new SharingInfo(ScpiStrings.TrigSeqQinpLev));
			_sharingTable.Add("BBIQ Q Input Trigger Slope" , new SharingInfo(ScpiStrings.TrigSeqQinpSlop));
			_sharingTable.Add("BBIQ Q Input Trigger Delay" , new SharingInfo(ScpiStrings.TrigSeqQinpDel));
			_sharingTable.Add("BBIQ Q Input Trigger Delay State" , new SharingInfo(ScpiStrings.TrigSeqQinpDelStat));
			_sharingTable.Add("BBIQ Aux Mag Trigger Level" , new SharingInfo(ScpiStrings.TrigSeqAiqmLev));
			_sharingTable.Add("BBIQ Aux Mag Trigger Slope" , new SharingInfo(ScpiStrings.TrigSeqAiqmSlop));
			_sharingTable.Add("BBIQ Aux Mag Trigger Delay" , new SharingInfo(ScpiStrings.TrigSeqAiqmDel));
			_sharingTable.Add("BBIQ Aux Mag Trigger Delay State" , new SharingInfo(ScpiStrings.TrigSeqAiqmDelStat));
			_sharingTable.Add("BBIQ Aux Mag Trigger CF" , new SharingInfo(ScpiStrings.TrigSeqAiqmCent));
			_sharingTable.Add("BBIQ Aux Mag Trigger BW" , new SharingInfo(ScpiStrings.TrigSeqAiqmBand));

            // The microwave path and preselector bypass get SCPI only when
            // IoUtils.PreselScpiAvailable is true.
            _sharingTable.Add("Microwave Path Control", new SharingInfo(IoUtils.PreselScpiAvailable ? "[:SENSe]:POWer[:RF]:MW:PATH" : string.Empty));
			_sharingTable.Add("Microwave Preselector Bypass BWC", new SharingInfo(IoUtils.PreselScpiAvailable ? "[:SENSe]:POWer[:RF]:MW:PRESelector[:STATe]" : string.Empty));

			// Must run after every entry is added; entries added after this call would not be
			// configured.
			StateSharing.Configure(this, _sharingTable);
			#endregion BB IQ part Configuration

        }

		/// <summary>
		/// Runs on every dictionary preset and relies on m_platformDB and m_data, both set during
		/// Initialize. PreampMaxFreq must be a boxed double. A value of exactly 0.0 means no
		/// preamp, so both preamp parameters are disabled with the "not available" message. Any
		/// other value only swaps the disabled message and leaves Enabled as it is.
		/// </summary>
		private void DataDictionary_Presetted(object sender, EventArgs e)
		{
            double maxFreq = (double)m_platformDB["PreampMaxFreq"];
            bool isPreampPresent = true;

            // Only an exact 0.0 counts as absent; any nonzero value, even a very small one, keeps
            // the preamp treated as present.
            if(maxFreq == 0.0)
            {
                isPreampPresent = false;
            }

            IBooleanParameter intPreAmp = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter intPreAmpBand = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");

            if (isPreampPresent == false)
            {
                intPreAmp.Enabled = false;
                intPreAmpBand.Enabled = false;
                intPreAmp.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.KeywordNotAvailable);
                intPreAmpBand.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.KeywordNotAvailable);
            }
            else
            {
                // When a preamp is present, the disabled message uses the localized GetMessage;
                // the absent case uses GetEnglishMessage.
                intPreAmp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.SchemeItemToBeSpecified);
                intPreAmpBand.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.SchemeItemToBeSpecified);
            }
		}

		/// <summary>
		/// Both commands take one required string parameter and share the same string element; LOAD
		/// routes it to DoImportFile and STORe routes it to DoExportFile on the waveform
		/// measurement.
		/// </summary>
		private void ConnectSpidermanExportImport()
		{
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                var strData = new StringDataElement(string.Empty);
                var strParameter = new Keysight.Ccl.Api.UI.Scpi.StringParameter(strData) { IsOptional = false };

                var uiAction = new CommandUIAction(new Action<string>(this.m_waveformMeasurement.DoImportFile), null, strData);
                var scpiCmd = new ScpiCommand(new[] { strParameter }, uiAction);
                var node = ApplicationTree.FindNode("MMEMory:LOAD");
                node.AddChild(new ScpiNode("CHTable", scpiCmd, null));

                uiAction = new CommandUIAction(new Action<string>(this.m_waveformMeasurement.DoExportFile), null, strData);
                scpiCmd = new ScpiCommand(new[] { strParameter }, uiAction);
                node = ApplicationTree.FindNode("MMEMory:STORe");
                node.AddChild(new ScpiNode("CHTable", scpiCmd, null));
            }
        }        

		#region Override properties
		/// <summary>
		/// Overridden only to filter the setter.
		/// </summary>
		public override IMeasurement CurrentMeasurement
		{
			get
			{
				return base.CurrentMeasurement;
			}

			set
			{
				// Null assignments are ignored, so the previous measurement stays current.
				if (value != null)
				{
					base.CurrentMeasurement = value;
				}
			}
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Implements <see cref="IApplication.ReleaseResources"/>
		/// </summary>
		public override void ReleaseResources()
		{
			// release memory from application
			ReleaseCaptureBuffer();
			
			base.ReleaseResources();	// call at the end as per rule    
		}

		/// <summary>
		/// Safe to call more than once: after the first call the buffer is null and later calls do
		/// nothing. Both ReleaseResources and Dispose rely on this.
		/// </summary>
		private void ReleaseCaptureBuffer()
		{
			if (this.CaptureBuffer != null)
			{
				this.CaptureBuffer.Dispose();
				this.CaptureBuffer = null;
			}
		}
		#endregion

		/// <summary>
		/// Free resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Event unsubscription happens only when disposing is true; the capture buffer is
			// released in both cases before the base dispose.
			if (disposing)
			{
				// there are more subscriber for the event MeasurementSwappedEvent, probably because of the base class ApplicationBase with ClimitsApp.
				this.MeasurementSwappedEvent -= this.MeasurementSwitched;
				if (DataDictionary != null)
				{
					((ISaveRecallable) DataDictionary).Presetted -= this.DataDictionary_Presetted;
				}
			}

			ReleaseCaptureBuffer();

			base.Dispose(disposing);
		}
	}
}
