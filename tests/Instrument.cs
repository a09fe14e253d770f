/*
 * Wraps a shown DTMBMainForm for tests: the constructor builds and shows the window, the
 * properties reach its display, application and soft-key panels through it, and the helpers read
 * parameters, press keys by label and send SCPI. The assembly attribute above makes every test run
 * one after another.
 */
using System;
using System.Linq;
using Agilent.SA.Application;
using Agilent.SA.DTMB;
using Keysight.SA.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DTMB.Tests
{
	/// <summary>The DTMB mode started as the program starts it: its window, shown.</summary>
	internal sealed class Instrument : IDisposable
	{
		public Instrument(string measurement = null)
		{
			// The measurement name is set before Show; StartTests shows null and unknown names
			// both start on SPEC.
			Form = new DTMBMainForm { MeasurementName = measurement };
			Form.Show();
		}

		public DTMBMainForm Form { get; private set; }
		/// <summary>
		/// Single throws unless the form holds exactly one DTMBAppDisplay.
		/// </summary>
		public DTMBAppDisplay Display { get { return Form.Controls.OfType<DTMBAppDisplay>().Single(); } }
		public DTMBApplication App { get { return (DTMBApplication)Display.Application; } }
		public SoftPanelContainer Keys { get { return Display.PanelBase; } }

		public T Parameter<T>(string key) where T : class
		{
			return App.DataDictionary.SafeGet<T>(key);
		}

		public object Value(string key)
		{
			return Parameter<IEnumParameter>(key).Value;
		}

		public ISoftKeyInfo Key(string label)
		{
			// Only the active panel is searched, and Single throws if no key or more than one key
			// has this label.
			return Keys.ActivePanel.SoftKeys.Single(k => k.LabelText1 == label);
		}

		/// <summary>Presses the hard key, then the soft keys of the menus it leads to, by label.</summary>
		public void Press(string hardKey, params string[] softKeys)
		{
			Display.PressHardKey(hardKey);
			// Each label is looked up on whatever panel the previous press left active, so the
			// labels must follow the menu path in order.
			foreach (string label in softKeys)
			{
				Keys.Press(Key(label));
			}
		}

		public string Scpi(string line)
		{
			return Form.ExecuteScpi(line);
		}

		public void Dispose()
		{
			// A test may already have closed the form itself; Close is then skipped but Dispose
			// still runs.
			if (!Form.IsDisposed)
			{
				Form.Close();
			}
			Form.Dispose();
		}
	}
}
