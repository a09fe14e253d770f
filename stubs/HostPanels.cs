// Stand-in of the X-Series signal analyzer platform: its own menus that the DTMB mode extends -
// Input/Output, Data Source, Recall and the digital-video export/import menus. Written from the
// DTMB mode's calls; not the maker's code.
using System;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Application
{
	/// <summary>The Input/Output menu; its Data Source key is hidden until a mode sets it up.</summary>
	public class IOPanelInfo : SoftPanelInfo
	{
		public IOPanelInfo(IDataDictionary data)
			: base(data)
		{
			Title = "Input/Output";
			Name = "Input/Output";
			Add(new BranchSoftKeyInfo { Name = "_dataSourceBtn", LabelText1 = "Data Source", Visible = false });
		}
	}

	/// <summary>The Recall menu: State, the trace update, and a branch to the mode's import menu.</summary>
	public class RecallPanel : SoftPanelInfo
	{
		public RecallPanel(IDataDictionary data)
			: base(data)
		{
			Title = "Recall";
			Name = "Recall";
			StateButton = new ImmediateActionSoftKeyInfo { Name = "State", LabelText1 = "State", SupplementalText = "From File", Enabled = LicenseUtil.IsDiskAccessAllowed };
			TraceUpdateButton = new ImmediateActionSoftKeyInfo { Name = "Trace Update", LabelText1 = "Trace Update", Position = 1 };
			BranchSoftKeyInfo importData = new BranchSoftKeyInfo { Name = "Import Data", LabelText1 = "Data (Import)", Position = 2 };
			Add(StateButton);
			Add(TraceUpdateButton);
			Add(importData);
			ActiveContext = delegate
			{
				SaveRecallService saveRecall = (SaveRecallService)InstrumentServiceProvider.GetService<ISaveRecallService>();
				importData.BranchContext = new SoftPanelActivationInfo(saveRecall.Panel(SaveRecallPanelType.Import));
			};
		}

		public IImmediateActionSoftKeyInfo StateButton { get; private set; }
		public IImmediateActionSoftKeyInfo TraceUpdateButton { get; private set; }
	}
}

namespace Agilent.SA.Application.Controls
{
	/// <summary>The digital-video files menu: the capture buffer and the channel plan, on disk.</summary>
	public class DigitalVideoCommonFilePanel : SoftPanelInfo
	{
		public DigitalVideoCommonFilePanel(IDataDictionary data, string title)
			: base(data)
		{
			Title = title;
			Name = title;
			CaptureBufferBtn = new ImmediateActionSoftKeyInfo { Name = "Capture Buffer", LabelText1 = "Capture Buffer", Enabled = LicenseUtil.IsDiskAccessAllowed };
			ChanPlanBtn = new ImmediateActionSoftKeyInfo { Name = "Channel Plan", LabelText1 = "Channel Plan", Position = 1, Enabled = LicenseUtil.IsDiskAccessAllowed };
			Add(CaptureBufferBtn);
			Add(ChanPlanBtn);
		}

		public IImmediateActionSoftKeyInfo CaptureBufferBtn { get; private set; }
		public IImmediateActionSoftKeyInfo ChanPlanBtn { get; private set; }
	}

	public class DigitalVideoCommonExportPanel : DigitalVideoCommonFilePanel
	{
		public DigitalVideoCommonExportPanel(IDataDictionary data, IApplication application)
			: base(data, "Export Data")
		{
		}

		/// <summary>The help topic of the measurement results.</summary>
		public int MeasResultHelpMapID { get; set; }
	}

	public class DigitalVideoCommonImportPanel : DigitalVideoCommonFilePanel
	{
		public DigitalVideoCommonImportPanel(IDataDictionary data, IApplication application)
			: base(data, "Import Data")
		{
		}
	}
}

namespace Agilent.SA.Application.SoapService
{
	/// <summary>
	/// The Data Source menu: Inputs or Capture Buffer (pressable while a capture is valid), and
	/// Current Meas to Capture Buffer, whose action the application carries out.
	/// </summary>
	public class DataSourcePanel : SoftPanelInfo
	{
		public DataSourcePanel(IApplication application, IDataDictionary data)
			: base(data)
		{
			Title = "Data Source";
			Name = "Data Source";
			IBooleanParameter isCaptureBufferValid = data.SafeGet<IBooleanParameter>("IsCaptureBufferValid");
			ImmediateAction currentMeasToCaptureBuffer = data.SafeGet<ImmediateAction>("Current Meas To Capture Buffer");
			currentMeasToCaptureBuffer.Executed += delegate { ((IIQCaptureApplication)application).DoCurrentMeasToCaptureBuffer(); };
			InputsButton = new OneOfNSelectionSoftKeyInfo { Name = "Inputs", LabelText1 = "Inputs", ButtonData = DataSourceSoapp.Inputs };
			CaptureBufferButton = new OneOfNSelectionSoftKeyInfo { Name = "Capture Buffer", LabelText1 = "Capture Buffer", ButtonData = DataSourceSoapp.CaptureBuffer, Position = 1 };
			CurrentMeasToCaptureBufferButton = new ImmediateActionSoftKeyInfo { Name = "Current Meas To Capture Buffer", LabelText1 = "Current Meas", LabelText2 = "to Capture Buffer", Position = 2 };
			Add(InputsButton);
			Add(CaptureBufferButton);
			Add(CurrentMeasToCaptureBufferButton);
			OneOfNInfoListCollection.Add(new OneOfNInfoList(InputsButton, CaptureBufferButton) { BindParameter = data.SafeGet<IEnumParameter>("DataSource") });
			EventHandler update = delegate { CaptureBufferButton.Enabled = isCaptureBufferValid.Value; };
			CurrentMeasToCaptureBufferButton.Click = delegate { currentMeasToCaptureBuffer.Execute(); update(this, EventArgs.Empty); };
			ActiveContext = update;
		}

		public IOneOfNSelectionSoftKeyInfo InputsButton { get; private set; }
		public IOneOfNSelectionSoftKeyInfo CaptureBufferButton { get; private set; }
		public IImmediateActionSoftKeyInfo CurrentMeasToCaptureBufferButton { get; private set; }
	}
}
