// Stand-in of the X-Series signal analyzer platform: its SCPI parser (the instrument's remote
// port) and the sharing of states between modes. Written from the DTMB mode's calls; not the maker's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Agilent.SA.Application;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using Keysight.SA.Data.Parameters;

namespace Keysight.Ccl.Api.UI
{
	public class StringDataElement
	{
		public StringDataElement(string value)
		{
			Value = value;
		}

		public string Value { get; set; }
	}
}

namespace Keysight.Ccl.Api.UI.UIAdapters
{
	/// <summary>Runs an action on the text a command's parameter received.</summary>
	public class CommandUIAction
	{
		private readonly Action<string> m_action;
		private readonly Func<bool> m_canExecute;
		private readonly StringDataElement m_data;

		public CommandUIAction(Action<string> action, Func<bool> canExecute, StringDataElement data)
		{
			m_action = action;
			m_canExecute = canExecute;
			m_data = data;
		}

		internal void Invoke()
		{
			if (m_canExecute == null || m_canExecute())
			{
				m_action(m_data.Value);
			}
		}
	}
}

namespace Keysight.Ccl.Api.UI.Scpi
{
	/// <summary>A SCPI error, its message in the instrument's form: code,"text".</summary>
	public class ScpiException : Exception
	{
		public ScpiException(int code, string text)
			: base(code + ",\"" + text + "\"")
		{
		}
	}

	public class StringParameter
	{
		public StringParameter(StringDataElement data)
		{
			Data = data;
		}

		public StringDataElement Data { get; private set; }
		public bool IsOptional { get; set; }
	}

	public class ScpiCommand
	{
		private readonly Action<string> m_execute;

		public ScpiCommand(StringParameter[] parameters, CommandUIAction action)
			: this(text =>
			{
				if (text.Length == 0 && parameters.Any(p => !p.IsOptional))
				{
					throw new ScpiException(-109, "Missing parameter");
				}
				foreach (StringParameter parameter in parameters)
				{
					parameter.Data.Value = text.Trim('"', '\'');
				}
				action.Invoke();
			})
		{
		}

		internal ScpiCommand(Action<string> execute)
		{
			m_execute = execute;
		}

		internal void Execute(string text)
		{
			m_execute(text);
		}
	}

	/// <summary>
	/// A header of the tree, as written in the manuals: "[:SENSe]:FEED:DATA" takes the long or the
	/// short (upper case) form of each node, and a node in brackets may be left out.
	/// </summary>
	public class ScpiNode
	{
		private readonly Regex m_header;

		public ScpiNode(string name, ScpiCommand command, Func<string> query)
		{
			Name = name;
			Command = command;
			Query = query;
			StringBuilder pattern = new StringBuilder("^");
			foreach (Match node in Regex.Matches(name, @"(\[)?:?([A-Za-z0-9]+)\]?"))
			{
				string longForm = node.Groups[2].Value;
				string shortForm = new string(longForm.TakeWhile(c => !char.IsLower(c)).ToArray());
				string alternatives = ":(?:" + longForm + "|" + shortForm + ")";
				pattern.Append(node.Groups[1].Success ? "(?:" + alternatives + ")?" : alternatives);
			}
			m_header = new Regex(pattern.Append("$").ToString(), RegexOptions.IgnoreCase);
		}

		public string Name { get; private set; }
		public ScpiCommand Command { get; private set; }
		public Func<string> Query { get; private set; }
		internal ScpiTree Tree { get; set; }

		public void AddChild(ScpiNode child)
		{
			Tree.Add(new ScpiNode(Name + ":" + child.Name, child.Command, child.Query));
		}

		internal bool Matches(string header)
		{
			return m_header.IsMatch(header.StartsWith(":") ? header : ":" + header);
		}
	}

	public class ScpiTree
	{
		private readonly List<ScpiNode> m_nodes = new List<ScpiNode>();

		public void Add(ScpiNode node)
		{
			node.Tree = this;
			m_nodes.Add(node);
		}

		/// <summary>The node at the path, added as a branch when the tree has none there yet.</summary>
		public ScpiNode FindNode(string path)
		{
			ScpiNode node = m_nodes.Find(n => n.Matches(path));
			if (node == null)
			{
				Add(node = new ScpiNode(path, null, null));
			}
			return node;
		}

		/// <summary>
		/// Runs one line, "HEADER value" or "HEADER?": returns a query's answer, null after a
		/// command, or the SCPI error.
		/// </summary>
		public string Execute(string line)
		{
			line = line.Trim();
			int space = line.IndexOf(' ');
			string header = space < 0 ? line : line.Substring(0, space);
			string text = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
			bool query = header.EndsWith("?");
			header = header.TrimEnd('?');
			ScpiNode node = m_nodes.Find(n => n.Matches(header) && (query ? n.Query != null : n.Command != null));
			try
			{
				if (node == null)
				{
					throw new ScpiException(-113, "Undefined header");
				}
				if (query)
				{
					return node.Query();
				}
				node.Command.Execute(text);
				return null;
			}
			catch (ScpiException e)
			{
				return e.Message;
			}
		}
	}
}

namespace Keysight.SA.Data
{
	/// <summary>Registers the SCPI commands and queries of the parameters and actions.</summary>
	public class ScpiExtender
	{
		public ScpiExtender()
		{
			Tree = new ScpiTree();
		}

		public ScpiTree Tree { get; private set; }

		public void SetScpiCommand(IParameter parameter, string header)
		{
			Tree.Add(new ScpiNode(header, new ScpiCommand(text => Set(parameter, text)), null));
		}

		public void SetScpiQuery(IParameter parameter, string header)
		{
			Tree.Add(new ScpiNode(header, null, parameter.Format));
		}

		public void SetScpiAlias(IParameter parameter, string header, bool command, bool query)
		{
			if (command)
			{
				SetScpiCommand(parameter, header);
			}
			if (query)
			{
				SetScpiQuery(parameter, header);
			}
		}

		public void SetImmediateActionCommand(ImmediateAction action, string header)
		{
			Tree.Add(new ScpiNode(header, new ScpiCommand(text => action.Execute()), null));
		}

		private static void Set(IParameter parameter, string text)
		{
			if (!parameter.Enabled)
			{
				throw new ScpiException(-221, "Settings conflict;" + parameter.DisabledErrorMessage);
			}
			if (text.Length == 0)
			{
				throw new ScpiException(-109, "Missing parameter");
			}
			try
			{
				parameter.Parse(text);
			}
			catch (FormatException)
			{
				throw new ScpiException(-224, "Illegal parameter value");
			}
		}
	}
}

namespace Xsa.Measurement.Core
{
	public class SharingInfo
	{
		public SharingInfo(string header, bool query = true, bool command = true)
		{
			Header = header;
			Query = query;
			Command = command;
		}

		public string Header { get; private set; }
		public bool Query { get; private set; }
		public bool Command { get; private set; }
	}

	public static class StateSharing
	{
		/// <summary>Registers the shared header of each parameter of the table that the application holds.</summary>
		public static void Configure(ApplicationBase application, IDictionary<string, SharingInfo> sharingTable)
		{
			foreach (KeyValuePair<string, SharingInfo> entry in sharingTable)
			{
				IParameter parameter = application.DataDictionary.SafeGet<IParameter>(entry.Key);
				if (parameter != null && !string.IsNullOrEmpty(entry.Value.Header))
				{
					application.ScpiExtender.SetScpiAlias(parameter, entry.Value.Header, entry.Value.Command, entry.Value.Query);
				}
			}
		}
	}

	/// <summary>The rear-panel trigger lines: none on this stand-in.</summary>
	public static class BackplaneTriggerParamSharing
	{
		public static void AddSharingInfo(IDictionary<string, SharingInfo> sharingTable)
		{
		}
	}

	/// <summary>The gate's shared states: the gate hardware is not stood in.</summary>
	public static class GateParamFactory
	{
		public static void AddStateSharing(IDictionary<string, SharingInfo> sharingTable, bool addScpi)
		{
		}
	}
}
