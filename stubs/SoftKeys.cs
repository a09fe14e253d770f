// Stand-in of the X-Series signal analyzer platform: soft keys, soft panels and the front panel's
// soft-key column that shows and presses them. Written from the DTMB mode's calls; not the maker's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.SA.Data.Parameters;

namespace Agilent.SA.AppCommon
{
	public enum ImmediateActionStyle { Label, Striped, NormalAction }
	public enum OneOfNBranchStyle { Label, Combo }
	public enum BranchStyle { Label }
	public enum RotaryStyle { Label }
}

namespace Agilent.SA.Application
{
	public interface ISoftKeyInfo
	{
		string Name { get; set; }
		int Position { get; set; }
		int HelpContext { get; set; }
		bool UserEnabled { get; set; }
		bool Enabled { get; set; }
		bool Visible { get; set; }
		string LabelText1 { get; set; }
		string LabelText2 { get; set; }
		string SupplementalText { get; set; }
		EventHandler Click { get; set; }
	}

	public interface IBranchInfo : ISoftKeyInfo
	{
		SoftPanelActivationInfo BranchContext { get; set; }
	}

	public interface IBranchSoftKeyInfo : IBranchInfo
	{
		BranchStyle ButtonStyle { get; set; }
	}

	public interface IOneOfNBranchSoftKeyInfo : IBranchInfo
	{
		OneOfNBranchStyle ButtonStyle { get; set; }
		IEnumParameter SelectedDataParameter { get; set; }
	}

	public interface IRotarySoftKeyInfo : ISoftKeyInfo
	{
		RotaryStyle ButtonStyle { get; set; }
		IBooleanParameter SelectedBooleanParameter { get; set; }
		void AddElement(string label, object value);
	}

	public interface IImmediateActionSoftKeyInfo : ISoftKeyInfo
	{
		ImmediateActionStyle ButtonStyle { get; set; }
	}

	public interface IOneOfNSelectionInfo : ISoftKeyInfo
	{
		object ButtonData { get; set; }
	}

	public interface IOneOfNSelectionSoftKeyInfo : IImmediateActionSoftKeyInfo, IOneOfNSelectionInfo
	{
	}

	public class SoftKeyInfo : ISoftKeyInfo
	{
		public string Name { get; set; }
		public int Position { get; set; }
		public int HelpContext { get; set; }
		public bool UserEnabled { get; set; }
		public bool Enabled { get; set; } = true;
		public bool Visible { get; set; } = true;
		public string LabelText1 { get; set; }
		public string LabelText2 { get; set; }
		public string SupplementalText { get; set; }
		public EventHandler Click { get; set; }
	}

	public class BranchSoftKeyInfo : SoftKeyInfo, IBranchSoftKeyInfo
	{
		public SoftPanelActivationInfo BranchContext { get; set; }
		public BranchStyle ButtonStyle { get; set; }
	}

	public class OneOfNBranchSoftKeyInfo : SoftKeyInfo, IOneOfNBranchSoftKeyInfo
	{
		public SoftPanelActivationInfo BranchContext { get; set; }
		public OneOfNBranchStyle ButtonStyle { get; set; }
		public IEnumParameter SelectedDataParameter { get; set; }
	}

	public class RotarySoftKeyInfo : SoftKeyInfo, IRotarySoftKeyInfo
	{
		private readonly List<KeyValuePair<string, object>> m_elements = new List<KeyValuePair<string, object>>();

		public RotaryStyle ButtonStyle { get; set; }
		public IBooleanParameter SelectedBooleanParameter { get; set; }
		public IEnumerable<KeyValuePair<string, object>> Elements { get { return m_elements; } }

		public void AddElement(string label, object value)
		{
			m_elements.Add(new KeyValuePair<string, object>(label, value));
		}

		/// <summary>Sets the parameter to the element after the one it holds.</summary>
		internal void Step()
		{
			int current = m_elements.FindIndex(e => e.Value.Equals(SelectedBooleanParameter.Value));
			SelectedBooleanParameter.Value = (bool)m_elements[(current + 1) % m_elements.Count].Value;
		}
	}

	public class ImmediateActionSoftKeyInfo : SoftKeyInfo, IImmediateActionSoftKeyInfo
	{
		public ImmediateActionStyle ButtonStyle { get; set; }
	}

	public class OneOfNSelectionSoftKeyInfo : ImmediateActionSoftKeyInfo, IOneOfNSelectionSoftKeyInfo
	{
		public object ButtonData { get; set; }
	}

	public static class SoftKeyInfoFactory
	{
		/// <summary>A new key of the interface's kind: ISomeKeyInfo is made by SomeKeyInfo.</summary>
		public static T CreateInstance<T>(T key) where T : class
		{
			return (T)Activator.CreateInstance(typeof(T).Assembly.GetType(typeof(T).Namespace + "." + typeof(T).Name.Substring(1)));
		}
	}

	/// <summary>The one-of-N keys that set a parameter to their ButtonData.</summary>
	public class OneOfNInfoList
	{
		public OneOfNInfoList(params IOneOfNSelectionInfo[] keys)
		{
			Keys = keys;
		}

		public IOneOfNSelectionInfo[] Keys { get; private set; }
		public IEnumParameter BindParameter { get; set; }
	}

	public class SoftPanelActivationInfo
	{
		public SoftPanelActivationInfo(Type panelType)
		{
			PanelType = panelType;
		}

		public SoftPanelActivationInfo(SoftPanelInfo panel)
		{
			Panel = panel;
		}

		public Type PanelType { get; private set; }
		public SoftPanelInfo Panel { get; private set; }
	}

	public class SoftPanelInfo
	{
		protected IDataDictionary _dataDictionary;
		private readonly List<ISoftKeyInfo> m_softKeys = new List<ISoftKeyInfo>();

		public SoftPanelInfo(IDataDictionary data)
		{
			_dataDictionary = data;
			OneOfNInfoListCollection = new List<OneOfNInfoList>();
		}

		public int HelpContext { get; set; }
		public string Title { get; set; }
		public string Name { get; set; }
		/// <summary>Runs each time the panel becomes the active one.</summary>
		public EventHandler ActiveContext { get; set; }
		public List<OneOfNInfoList> OneOfNInfoListCollection { get; private set; }
		public IEnumerable<ISoftKeyInfo> SoftKeys { get { return m_softKeys; } }
		internal SoftPanelContainer Container { get; set; }

		public void Add(ISoftKeyInfo softKey)
		{
			m_softKeys.Add(softKey);
		}

		public ISoftKeyInfo GetSoftKeyInfo(string name)
		{
			return m_softKeys.Find(k => k.Name == name);
		}

		/// <summary>Returns to the panel that branched to this one.</summary>
		public void Previous()
		{
			Container.Previous();
		}
	}

	/// <summary>The Mode Setup menu: the mode adds its keys to the platform's own.</summary>
	public class ModeSetupPanelBaseInfo : SoftPanelInfo
	{
		public ModeSetupPanelBaseInfo(IDataDictionary data)
			: base(data)
		{
			InitializeComponent();
		}

		public IImmediateActionSoftKeyInfo RestoreModeDefaultsButton { get; private set; }

		protected virtual void InitializeComponent()
		{
			RestoreModeDefaultsButton = new ImmediateActionSoftKeyInfo { Name = "Restore Mode Defaults", LabelText1 = "Restore Mode", LabelText2 = "Defaults", Position = 5 };
			Add(RestoreModeDefaultsButton);
		}
	}

	public class PanelInfoCreatedEventArgs : EventArgs
	{
		public PanelInfoCreatedEventArgs(SoftPanelInfo panel)
		{
			SoftPanelInfo = panel;
		}

		public SoftPanelInfo SoftPanelInfo { get; private set; }
	}

	/// <summary>
	/// The front panel's soft-key column: shows the active panel's title and visible keys in
	/// position order, and presses them.
	/// </summary>
	public class SoftPanelContainer : FlowLayoutPanel
	{
		public delegate void CreatePanelInfoEventHandler(object sender, PanelInfoCreatedEventArgs ea);

		private readonly IDataDictionary m_data;
		private readonly Dictionary<Type, SoftPanelInfo> m_panels = new Dictionary<Type, SoftPanelInfo>();
		private readonly Stack<SoftPanelInfo> m_previous = new Stack<SoftPanelInfo>();

		public SoftPanelContainer(IDataDictionary data)
		{
			m_data = data;
			FlowDirection = FlowDirection.TopDown;
			Dock = DockStyle.Right;
			Width = 170;
		}

		public event CreatePanelInfoEventHandler PanelInfoCreated;

		public SoftPanelInfo ActivePanel { get; private set; }

		public SoftPanelContainer AppPanelProvider { get { return this; } }

		/// <summary>The panel of that type, created once with the data dictionary.</summary>
		public SoftPanelInfo this[Type panelType]
		{
			get
			{
				SoftPanelInfo panel;
				if (!m_panels.TryGetValue(panelType, out panel))
				{
					panel = (SoftPanelInfo)Activator.CreateInstance(panelType, m_data);
					m_panels.Add(panelType, panel);
					PanelInfoCreated?.Invoke(this, new PanelInfoCreatedEventArgs(panel));
				}
				return panel;
			}
		}

		/// <summary>Shows a panel from a hard key: what branched before is forgotten.</summary>
		public void SetContext(SoftPanelActivationInfo info)
		{
			m_previous.Clear();
			Activate(info.Panel ?? this[info.PanelType]);
		}

		/// <summary>
		/// Presses a key: a branch shows its panel, a rotary key steps, a one-of-N key sets its list's
		/// parameter; then the key's Click runs. A key that is not enabled does nothing.
		/// </summary>
		public void Press(ISoftKeyInfo key)
		{
			if (!IsEnabled(key))
			{
				return;
			}
			IBranchInfo branch = key as IBranchInfo;
			if (branch != null && branch.BranchContext != null)
			{
				m_previous.Push(ActivePanel);
				Activate(branch.BranchContext.Panel ?? this[branch.BranchContext.PanelType]);
			}
			RotarySoftKeyInfo rotary = key as RotarySoftKeyInfo;
			if (rotary != null)
			{
				rotary.Step();
			}
			OneOfNInfoList list = ListOf(key);
			if (list != null)
			{
				list.BindParameter.Value = ((IOneOfNSelectionInfo)key).ButtonData;
			}
			key.Click?.Invoke(key, EventArgs.Empty);
			Render();
		}

		/// <summary>A key is enabled when it and the parameter it sets are.</summary>
		public bool IsEnabled(ISoftKeyInfo key)
		{
			IOneOfNBranchSoftKeyInfo oneOfN = key as IOneOfNBranchSoftKeyInfo;
			IRotarySoftKeyInfo rotary = key as IRotarySoftKeyInfo;
			OneOfNInfoList list = ListOf(key);
			IParameter parameter = oneOfN != null ? oneOfN.SelectedDataParameter
				: rotary != null ? (IParameter)rotary.SelectedBooleanParameter
				: list != null ? list.BindParameter : null;
			return key.Enabled && (parameter == null || parameter.Enabled);
		}

		/// <summary>A key's lines: its labels, then the value of what it sets (a selected one-of-N key is marked).</summary>
		public string KeyText(ISoftKeyInfo key)
		{
			IOneOfNBranchSoftKeyInfo oneOfN = key as IOneOfNBranchSoftKeyInfo;
			RotarySoftKeyInfo rotary = key as RotarySoftKeyInfo;
			OneOfNInfoList list = ListOf(key);
			string value = oneOfN != null && oneOfN.SelectedDataParameter != null ? Convert.ToString(oneOfN.SelectedDataParameter.Value)
				: rotary != null ? string.Join(" ", rotary.Elements.Select(e => e.Value.Equals(rotary.SelectedBooleanParameter.Value) ? "[" + e.Key + "]" : e.Key))
				: list != null && Equals(list.BindParameter.Value, ((IOneOfNSelectionInfo)key).ButtonData) ? "(selected)" : null;
			return string.Join(Environment.NewLine, new[] { key.LabelText1, key.LabelText2, key.SupplementalText, value }.Where(t => !string.IsNullOrEmpty(t)));
		}

		public void Render()
		{
			if (ActivePanel == null)
			{
				return;
			}
			SuspendLayout();
			while (Controls.Count > 0)
			{
				Controls[0].Dispose();
			}
			Controls.Add(new Label { Text = ActivePanel.Title, Width = 160 });
			foreach (ISoftKeyInfo key in ActivePanel.SoftKeys.Where(k => k.Visible).OrderBy(k => k.Position))
			{
				ISoftKeyInfo pressed = key;
				Button button = new Button { Text = KeyText(key), Enabled = IsEnabled(key), Tag = key, Width = 160, Height = 56 };
				button.Click += delegate { Press(pressed); };
				Controls.Add(button);
			}
			ResumeLayout();
		}

		internal void Previous()
		{
			if (m_previous.Count > 0)
			{
				Activate(m_previous.Pop());
			}
		}

		private void Activate(SoftPanelInfo panel)
		{
			ActivePanel = panel;
			panel.Container = this;
			panel.ActiveContext?.Invoke(panel, EventArgs.Empty);
			Render();
		}

		private OneOfNInfoList ListOf(ISoftKeyInfo key)
		{
			return ActivePanel == null ? null : ActivePanel.OneOfNInfoListCollection.Find(l => l.Keys.Contains(key));
		}
	}
}
