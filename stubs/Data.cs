// Stand-in of the X-Series signal analyzer platform: the data dictionary, its parameters and
// the state factories. Written from the DTMB mode's calls; not the maker's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Agilent.SA.Serialize;
using Keysight.SA.Data.Parameters;

namespace Agilent.SA.Serialize
{
	public enum SaveRecallTypes { Defer, Never }

	public interface ISaveRecallable
	{
		/// <summary>Raised after a preset has put every parameter back to its default.</summary>
		event EventHandler Presetted;
	}
}

namespace Keysight.SA.Data.Parameters
{
	/// <summary>What the host needs of any parameter: its key, its state, its value as SCPI text.</summary>
	public interface IParameter
	{
		string Key { get; set; }
		bool Enabled { get; set; }
		string DisabledErrorMessage { get; set; }
		SaveRecallTypes SaveRecallType { get; set; }
		void Preset();
		/// <summary>Sets the value from SCPI text; throws FormatException when the text names no value.</summary>
		void Parse(string text);
		string Format();
	}

	public abstract class Parameter<T> : IParameter
	{
		public string Key { get; set; }
		public bool Enabled { get; set; } = true;
		public string DisabledErrorMessage { get; set; }
		public SaveRecallTypes SaveRecallType { get; set; }
		public virtual T Value { get; set; }
		public T DefaultValue { get; set; }

		public void Preset()
		{
			Value = DefaultValue;
		}

		public abstract void Parse(string text);

		public virtual string Format()
		{
			return Convert.ToString(Value, CultureInfo.InvariantCulture);
		}
	}
}

namespace Keysight.SA.Data
{
	public interface IDataDictionary
	{
		object this[string key] { get; set; }
		void Add(string key, object value);
		/// <summary>The item under the key, or null when there is none of that type.</summary>
		T SafeGet<T>(string key) where T : class;
	}

	public interface IDataContainer
	{
		IDataDictionary DataDictionary { get; }
	}

	public class DataDictionary : IDataDictionary, ISaveRecallable
	{
		private readonly Dictionary<string, object> m_items = new Dictionary<string, object>();

		public event EventHandler Presetted;

		public object this[string key]
		{
			get { object item; m_items.TryGetValue(key, out item); return item; }
			set { m_items[key] = value; }
		}

		public void Add(string key, object value)
		{
			m_items.Add(key, value);
		}

		public T SafeGet<T>(string key) where T : class
		{
			return this[key] as T;
		}

		/// <summary>Puts every parameter back to its default, then raises Presetted.</summary>
		public void Preset()
		{
			foreach (IParameter parameter in m_items.Values.OfType<IParameter>())
			{
				parameter.Preset();
			}
			Presetted?.Invoke(this, EventArgs.Empty);
		}
	}

	public interface IEnumParameter : IParameter
	{
		object Value { get; set; }
		object DefaultValue { get; set; }
		IFormatProvider FormatProvider { get; set; }
		bool WrapAround { get; set; }
	}

	public class EnumParameter<T> : Parameter<object>, IEnumParameter
	{
		private object m_value;

		public EnumParameter(bool wrapAround, IFormatProvider formatProvider)
		{
			WrapAround = wrapAround;
			FormatProvider = formatProvider;
		}

		public IFormatProvider FormatProvider { get; set; }
		public bool WrapAround { get; set; }

		public override object Value
		{
			get { return m_value; }
			set { m_value = value == null ? null : Enum.ToObject(typeof(T), value); }
		}

		/// <summary>Takes the name of one of the values, in any case.</summary>
		public override void Parse(string text)
		{
			string name = Enum.GetNames(typeof(T)).FirstOrDefault(n => string.Equals(n, text, StringComparison.OrdinalIgnoreCase));
			if (name == null)
			{
				throw new FormatException(text);
			}
			Value = Enum.Parse(typeof(T), name);
		}

		public override string Format()
		{
			return Value.ToString().ToUpperInvariant();
		}
	}

	public interface IBooleanParameter : IParameter
	{
		bool Value { get; set; }
		bool DefaultValue { get; set; }
	}

	public class BooleanParameter : Parameter<bool>, IBooleanParameter
	{
		public override void Parse(string text)
		{
			switch (text.ToUpperInvariant())
			{
				case "ON": case "1": Value = true; break;
				case "OFF": case "0": Value = false; break;
				default: throw new FormatException(text);
			}
		}

		public override string Format()
		{
			return Value ? "1" : "0";
		}
	}

	public interface IOnOffParameter : IBooleanParameter
	{
	}

	public class OnOffParameter : BooleanParameter, IOnOffParameter
	{
	}

	public interface IRelativeAmplitudeParameter : IParameter
	{
	}

	public interface ITimeParameter : IParameter
	{
		double Value { get; set; }
		double DefaultValue { get; set; }
		string Accuracy { get; set; }
		bool AllowReentrantCalls { get; set; }
		bool CustomerVisible { get; set; }
		string DisplayName { get; set; }
		object DynamicMax { get; set; }
		object DynamicMin { get; set; }
		object EntryQuantizer { get; set; }
		string FormatString { get; set; }
		double MinValue { get; set; }
		double MaxValue { get; set; }
		bool NanAllowed { get; set; }
	}

	public class TimeParameter : Parameter<double>, ITimeParameter
	{
		public string Accuracy { get; set; }
		public bool AllowReentrantCalls { get; set; }
		public bool CustomerVisible { get; set; }
		public string DisplayName { get; set; }
		public object DynamicMax { get; set; }
		public object DynamicMin { get; set; }
		public object EntryQuantizer { get; set; }
		public string FormatString { get; set; }
		public double MinValue { get; set; }
		public double MaxValue { get; set; }
		public bool NanAllowed { get; set; }

		public override void Parse(string text)
		{
			Value = double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		public override string Format()
		{
			return Value.ToString(Accuracy, CultureInfo.InvariantCulture);
		}
	}

	public static class AccuracyFactory
	{
		/// <summary>A fixed number of decimal places, as a numeric format.</summary>
		public static string Fixed(int digits)
		{
			return "F" + digits;
		}
	}

	/// <summary>An action that menus and SCPI commands execute and its owner handles.</summary>
	public class ImmediateAction
	{
		public event EventHandler Executed;

		public void Execute()
		{
			Executed?.Invoke(this, EventArgs.Empty);
		}
	}

	public static class DataCollector
	{
		/// <summary>
		/// Adds the keyed parameters held in the source's fields to the container's dictionary;
		/// a key already there is kept unless replaceExisting.
		/// </summary>
		public static void Collect(object source, IDataContainer container, bool replaceExisting, ScpiExtender scpi)
		{
			for (Type type = source.GetType(); type != null; type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					IParameter parameter = field.GetValue(source) as IParameter;
					if (parameter != null && parameter.Key != null && (replaceExisting || container.DataDictionary[parameter.Key] == null))
					{
						container.DataDictionary[parameter.Key] = parameter;
					}
				}
			}
		}
	}

	public interface IStateFactory
	{
		IEnumerable<IParameter> CreateStates();
	}

	/// <summary>Puts the states of the factories added to it in the dictionary.</summary>
	public class StateFactoryManager : IDisposable
	{
		private readonly IDataDictionary m_data;

		public StateFactoryManager(IDataDictionary data, ScpiExtender scpi)
		{
			m_data = data;
		}

		public void Add(IStateFactory factory, bool replaceExisting)
		{
			foreach (IParameter parameter in factory.CreateStates())
			{
				if (replaceExisting)
				{
					m_data[parameter.Key] = parameter;
				}
				else
				{
					m_data.Add(parameter.Key, parameter);
				}
			}
		}

		public void Dispose()
		{
		}
	}
}
