// Stand-in of the X-Series signal analyzer platform: the program's start, its window with the
// hard keys, the measurement area and the soft-key column, and the SCPI console that stands in
// for the remote port. Written from the DTMB mode's calls; not the maker's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Applications;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.Sa.SystemBase
{
	public class ApplicationMainBase
	{
		/// <summary>
		/// Runs the mode's window; the first argument names the measurement to start with. Each line
		/// of standard input is a SCPI command or query, answered on standard output.
		/// </summary>
		protected static void DoMain<TMain, TForm>(string[] args) where TForm : ApplicationFormBase, new()
		{
			TForm form = new TForm();
			form.MeasurementName = args.FirstOrDefault();
			form.Shown += delegate { new Thread(() => ReadScpi(form)) { IsBackground = true }.Start(); };
			Application.Run(form);
		}

		private static void ReadScpi(ApplicationFormBase form)
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string command = line;
				form.Invoke(new MethodInvoker(delegate
				{
					string answer = form.ExecuteScpi(command);
					if (answer != null)
					{
						Console.WriteLine(answer);
					}
				}));
			}
		}
	}
}

namespace Agilent.SA.Applications
{
	public class ApplicationFormBase : Form
	{
		protected ApplicationView _theAppView;
		protected ApplicationBase _theApp;

		public ApplicationFormBase()
		{
			ClientSize = new Size(900, 520);
		}

		/// <summary>The measurement to start with, or null for the mode's default.</summary>
		public string MeasurementName { get; set; }

		/// <summary>Creates and initializes the application, its SCPI and view, presets the mode and starts it.</summary>
		protected void Start<TApp>(string title) where TApp : ApplicationBase, new()
		{
			Text = title;
			_theApp = new TApp();
			_theApp.Initialize(null, MeasurementName);
			_theApp.AddScpi(_theApp.ApplicationTree);
			InstrumentServiceProvider.Register<IStateManager>(new StateManager((DataDictionary)_theApp.DataDictionary));
			CreateView();
			_theAppView.Dock = DockStyle.Fill;
			Controls.Add(_theAppView);
			InstrumentServiceProvider.GetService<IStateManager>().Preset(PresetType.Mode);
			_theApp.DoStart();
		}

		protected virtual void CreateView()
		{
		}

		public string ExecuteScpi(string line)
		{
			string answer = _theApp.ApplicationTree.Execute(line);
			_theAppView.PanelBase.Render();
			return answer;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (_theApp != null)
			{
				_theApp.DoStop();
				_theApp.ReleaseResources();
				_theApp.Dispose();
			}
			base.OnFormClosed(e);
		}
	}
}

namespace Agilent.SA.Application
{
	/// <summary>The mode's view: hard keys on top, the measurement area, the soft-key column beside it.</summary>
	public class ApplicationView : UserControl
	{
		protected IApplication _application;
		protected Control _currentMeasView;
		private readonly Dictionary<IMeasurement, Control> m_views = new Dictionary<IMeasurement, Control>();
		private readonly Panel m_measurementArea = new Panel { Dock = DockStyle.Fill };

		public ApplicationView()
		{
		}

		public ApplicationView(InstrumentStyle theStyle, IApplication theApp)
		{
			_application = theApp;
			PanelBase = new SoftPanelContainer(theApp.DataDictionary);
			FlowLayoutPanel hardKeys = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
			foreach (string name in new[] { "Mode Setup", "Meas", "Input/Output", "Save", "Recall" })
			{
				string hardKey = name;
				Button button = new Button { Text = hardKey, AutoSize = true };
				button.Click += delegate { PressHardKey(hardKey); };
				hardKeys.Controls.Add(button);
			}
			Controls.Add(m_measurementArea);
			Controls.Add(PanelBase);
			Controls.Add(hardKeys);
			theApp.MeasurementSwappedEvent += delegate { ActiveMeasurementView = m_views[_application.CurrentMeasurement] as IMeasurementViewContainer; };
		}

		public IApplication Application { get { return _application; } }
		public IDataDictionary DataDictionary { get { return _application.DataDictionary; } }
		public SoftPanelContainer PanelBase { get; private set; }

		public IMeasurementViewContainer ActiveMeasurementView
		{
			get { return _currentMeasView as IMeasurementViewContainer; }
			set
			{
				m_measurementArea.Controls.Clear();
				_currentMeasView = (Control)value;
				_currentMeasView.Dock = DockStyle.Fill;
				m_measurementArea.Controls.Add(_currentMeasView);
			}
		}

		/// <summary>Creates the measurement's view, with the arguments given or with the measurement.</summary>
		public void AddView(IMeasurement measurement, Type viewType, object[] args)
		{
			Control view = (Control)Activator.CreateInstance(viewType, args ?? new object[] { measurement });
			m_views[measurement] = view;
			if (measurement == _application.CurrentMeasurement)
			{
				_currentMeasView = view;
			}
		}

		protected virtual void ProcessModeSetup()
		{
		}

		/// <summary>Mode Setup, Meas, Input/Output, Save or Recall.</summary>
		public void PressHardKey(string name)
		{
			SaveRecallService saveRecall = (SaveRecallService)InstrumentServiceProvider.GetService<ISaveRecallService>();
			switch (name)
			{
				case "Mode Setup":
					ProcessModeSetup();
					break;
				case "Meas":
					PanelBase.SetContext(new SoftPanelActivationInfo(CreateMeasPanel()));
					break;
				case "Input/Output":
					PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo)));
					break;
				case "Save":
					PanelBase.SetContext(new SoftPanelActivationInfo(saveRecall.Panel(SaveRecallPanelType.Export)));
					break;
				case "Recall":
					PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RecallPanel)));
					break;
			}
		}

		private SoftPanelInfo CreateMeasPanel()
		{
			SoftPanelInfo panel = new SoftPanelInfo(DataDictionary) { Title = "Meas", Name = "Meas" };
			foreach (IMeasurement measurement in _application.Measurements)
			{
				IMeasurement selected = measurement;
				panel.Add(new ImmediateActionSoftKeyInfo
				{
					Name = measurement.Name,
					LabelText1 = measurement.Name,
					SupplementalText = measurement == _application.CurrentMeasurement ? "(selected)" : null,
					Position = panel.SoftKeys.Count(),
					Click = delegate { _application.CurrentMeasurement = selected; PanelBase.SetContext(new SoftPanelActivationInfo(CreateMeasPanel())); },
				});
			}
			return panel;
		}
	}
}
