using System.Collections.Generic;
using Keysight.SA.Data;
using Keysight.SA.Data.Parameters;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Creates the DTMB mode parameters that the Mode Setup and Demod menus bind to.
	/// The parameters reach the data dictionary through the StateFactoryManager it is added to.
	/// </summary>
	public class DTMBModeParamStateFactory : IStateFactory
	{
		public enum enumRadioBW { RadioBW6MHz, RadioBW8MHz }
		public enum enumDeviceType { Transmitter, Exciter }
		public enum enumHeaderType { Header420, Header595, Header945 }
		public enum enumMode { CARR1, CARR3780 }
		public enum enumModType { ModType4QAMNR, ModType4QAM, ModType16QAM, ModType32QAM, ModType64QAM }

		public DTMBModeParamStateFactory(IDataDictionary data)
		{
		}

		/// <summary>
		/// Implements <see cref="IStateFactory.CreateStates"/>: the mode's parameters at their defaults.
		/// </summary>
		public IEnumerable<IParameter> CreateStates()
		{
			yield return CreateEnumParameter("Radio BW", enumRadioBW.RadioBW6MHz);
			yield return CreateEnumParameter("Device Type", enumDeviceType.Transmitter);
			yield return CreateEnumParameter("Header Type", enumHeaderType.Header420);
			yield return CreateEnumParameter("Mode", enumMode.CARR1);
			yield return CreateEnumParameter("ModType", enumModType.ModType4QAMNR);

			IBooleanParameter pilotInsertionFlag = new BooleanParameter();
			pilotInsertionFlag.Key = "PilotInsertionFlag";
			pilotInsertionFlag.DefaultValue = true;
			pilotInsertionFlag.Value = pilotInsertionFlag.DefaultValue;
			yield return pilotInsertionFlag;
		}

		private static IParameter CreateEnumParameter<T>(string key, T defaultValue)
		{
			IEnumParameter parameter = new EnumParameter<T>(false, null);
			parameter.Key = key;
			parameter.DefaultValue = defaultValue;
			parameter.Value = parameter.DefaultValue;
			return parameter;
		}
	}
}
