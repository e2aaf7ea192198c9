/*
 * Keeps a tool's settings as a nested PFS text tree and raises change notices for its properties.
 * Save and Load each start a fresh tree with PfsOpen, then hand the tool's one top-level section,
 * named by TargetName, to the overridable WriteData or ReadData, which make the protected Pfs
 * write and read calls. Saving builds nodes under the open-section stack and PfsWriteSection
 * prints them. Loading parses the lines back into the same tree shape before ReadData looks values
 * up by handle. Handles and the stack are shared instance state, so the handles from one Save or
 * Load are lost when the next one calls PfsOpen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace DHI.FloodWorkbenchEditor.Data
{
	// The base of a workbench tool: its properties, and its data kept in a PFS text file.
	// The IntPtr handles stand for sections of an in-memory PFS tree: the write calls add to the section opened last,
	// the read calls look in the section whose handle they are given, and IntPtr.Zero stands for no section.
	public class ToolsPfsBase : INotifyPropertyChanged
	{
		/// <summary>
		/// Handle n refers to entry n-1, so no node is ever given the zero handle.
		/// </summary>
		private readonly List<PfsNode> m_Sections = new List<PfsNode>();

		/// <summary>
		/// After PfsOpen the bottom entry is the unnamed root, whose children PfsWriteSection
		/// prints at no indent.
		/// </summary>
		private readonly Stack<PfsNode> m_OpenSections = new Stack<PfsNode>();

		public event PropertyChangedEventHandler PropertyChanged;

		public RootPfs Controller { get; private set; }

		public string TargetName { get; protected set; }

		public string SectionName { get; protected set; }

		public int HelpTopicId { get; protected set; }

		public string ToolTitle { get; private set; }

		public string FileName { get; set; }

		public ToolsPfsBase(RootPfs controller)
		{
			this.Controller = controller;
			// Strings start empty so that none of these properties is ever null.
			this.TargetName = string.Empty;
			this.SectionName = string.Empty;
			this.ToolTitle = string.Empty;
			this.FileName = string.Empty;
		}

		public void Save(string fileName)
		{
			PfsNode root = this.PfsOpen();
			// The tool's whole data sits in one section under the root; WriteData must end every
			// section it adds, so that the PfsEndSection below closes this one.
			this.PfsAddSection(IntPtr.Zero, this.TargetName);
			// Registers the section just pushed, so WriteData receives its handle.
			this.WriteData(this.PfsHandle(this.m_OpenSections.Peek()));
			this.PfsEndSection(IntPtr.Zero);
			StringBuilder text = new StringBuilder();
			// Starts from the root's children, so the file begins with the TargetName section
			// header.
			PfsWriteSection(text, root, string.Empty);
			File.WriteAllText(fileName, text.ToString());
			// Set only after the text is written, so a failed write leaves FileName unchanged.
			this.FileName = fileName;
		}

		public void Load(string fileName)
		{
			// The root is registered as handle 1 here so that the target section can be found
			// under it once parsing ends.
			IntPtr root = this.PfsHandle(this.PfsOpen());
			// Lines are trimmed, so indentation carries no meaning; blank lines and any other line
			// that is not a header, EndSect or named keyword are skipped.
			foreach (string line in File.ReadAllLines(fileName).Select(l => l.Trim()))
			{
				int equals = line.IndexOf('=');
				// Tested before '=', so a header stays a section even if its name holds '=';
				// "[Output]" gives the name Output.
				if (line.StartsWith('['))
				{
					this.PfsAddSection(IntPtr.Zero, line.Substring(1, line.Length - 2));
				}
				else if (line.StartsWith("EndSect", StringComparison.Ordinal))
				{
					// The "// name" trailer that Save writes after EndSect is ignored; the section
					// closed is the one opened last.
					this.PfsEndSection(IntPtr.Zero);
				}
				else if (equals > 0)
				{
					// equals > 0 requires a name before '='; "Max_Nodes = 7" stores Max_Nodes with
					// value 7, and quoted values keep their quotes until PfsReadParam strips them.
					this.PfsAddKeyword(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim());
				}
			}

			// Without a top-level section named TargetName, ReadData gets IntPtr.Zero and every
			// read returns its default.
			this.ReadData(this.PfsGetSection(root, this.TargetName));
			this.FileName = fileName;
		}

		protected virtual void WriteData(IntPtr pfsRoot)
		{
		}

		protected virtual void ReadData(IntPtr pfsHandle)
		{
		}

		public virtual string GetDlgRuntimeClassName(int nIDD)
		{
			return string.Empty;
		}

		public virtual string GetPropertyViewRuntimeClassName(int nIDD)
		{
			return string.Empty;
		}

		/// <summary>
		/// The base tool adds no messages and reports the data as valid.
		/// </summary>
		public virtual bool ValidateData(string head, List<string> errorMessages, int validationType)
		{
			return true;
		}

		public virtual string[] GetSyncStringList()
		{
			return Array.Empty<string>();
		}

		protected void SetToolTitle(string title)
		{
			this.ToolTitle = title;
		}

		protected void SetPropertyField<T>(string propertyName, ref T field, T value)
		{
			// An equal value is neither stored nor announced, so setting a property to its current
			// value raises no PropertyChanged.
			if (EqualityComparer<T>.Default.Equals(field, value))
			{
				return;
			}

			field = value;
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected void PfsAddSection(IntPtr pfsRoot, string name)
		{
			PfsNode section = new PfsNode(name, null);
			// Throws if no Save or Load has opened a tree, since the stack is then empty.
			this.m_OpenSections.Peek().Children.Add(section);
			this.m_OpenSections.Push(section);
		}

		protected void PfsEndSection(IntPtr pfsRoot)
		{
			this.m_OpenSections.Pop();
		}

		protected void PfsWriteKeyword(IntPtr pfsRoot, string name, int value)
		{
			this.PfsAddKeyword(name, value.ToString(CultureInfo.InvariantCulture));
		}

		protected void PfsWriteKeyword(IntPtr pfsRoot, string name, double value)
		{
			// The invariant culture stores 12.5 as "12.5" whatever the machine's culture, matching
			// how PfsReadParam parses it.
			this.PfsAddKeyword(name, value.ToString(CultureInfo.InvariantCulture));
		}

		protected void PfsWriteKeyword(IntPtr pfsRoot, string name, bool value)
		{
			this.PfsAddKeyword(name, value ? "true" : "false");
		}

		protected void PfsWriteKeyword(IntPtr pfsRoot, string name, string value)
		{
			// Strings are stored in single quotes; PfsReadParam strips them again.
			this.PfsAddKeyword(name, "'" + value + "'");
		}

		protected void PfsWriteFilename(IntPtr pfsRoot, string name, string fileName)
		{
			// File names are stored between bars, which PfsReadParam strips.
			this.PfsAddKeyword(name, "|" + fileName + "|");
		}

		protected IntPtr PfsGetSection(IntPtr section, string name)
		{
			PfsNode child = this.PfsFind(section, name, false);
			// Every lookup registers a new handle, even for a node that already has one.
			return child == null ? IntPtr.Zero : this.PfsHandle(child);
		}

		// Reads an int, double, bool or string keyword; the default where the section or the keyword is absent.
		protected T PfsReadParam<T>(IntPtr section, string name, T defaultValue)
		{
			PfsNode keyword = this.PfsFind(section, name, true);
			if (keyword == null)
			{
				return defaultValue;
			}

			string value = keyword.Value;
			// Strips one outer pair only when both ends match: 'a.dfsu' gives a.dfsu, |dikes.xyz|
			// gives dikes.xyz, and a lone quote is kept.
			if (value.Length > 1 && (value[0] == '\'' || value[0] == '|') && value[value.Length - 1] == value[0])
			{
				value = value.Substring(1, value.Length - 2);
			}

			// A value that does not convert to T throws rather than falling back to the default.
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		protected string PfsReadFilename(IntPtr section, string name, string defaultValue)
		{
			return this.PfsReadParam(section, name, defaultValue);
		}

		private PfsNode PfsOpen()
		{
			PfsNode root = new PfsNode(string.Empty, null);
			// Clears the old handles and stack so that each Save or Load starts with only the root
			// open.
			this.m_Sections.Clear();
			this.m_OpenSections.Clear();
			this.m_OpenSections.Push(root);
			return root;
		}

		private IntPtr PfsHandle(PfsNode section)
		{
			this.m_Sections.Add(section);
			// The count after adding, so the first handle is 1 and zero stays free for no section.
			return new IntPtr(this.m_Sections.Count);
		}

		private PfsNode PfsFind(IntPtr section, string name, bool keyword)
		{
			if (section == IntPtr.Zero)
			{
				return null;
			}

			// Names match exactly and case-sensitively, and with duplicates the first wins; the
			// Value test keeps a section from being read as a keyword and the other way round.
			return this.m_Sections[section.ToInt32() - 1].Children.Find(n => n.Name == name && (n.Value != null) == keyword);
		}

		private void PfsAddKeyword(string name, string value)
		{
			this.m_OpenSections.Peek().Children.Add(new PfsNode(name, value));
		}

		private static void PfsWriteSection(StringBuilder text, PfsNode section, string indent)
		{
			foreach (PfsNode node in section.Children)
			{
				if (node.Value != null)
				{
					// The value is printed as stored, quotes or bars included.
					text.AppendLine(indent + node.Name + " = " + node.Value);
					continue;
				}

				text.AppendLine(indent + "[" + node.Name + "]");
				// Each nesting level adds three spaces, which Load trims off again.
				PfsWriteSection(text, node, indent + "   ");
				text.AppendLine(indent + "EndSect  // " + node.Name);
			}
		}

		// A section, or a keyword with its value as the file holds it (Value is null for a section).
		private class PfsNode
		{
			public string Name { get; private set; }

			public string Value { get; private set; }

			public List<PfsNode> Children { get; private set; }

			public PfsNode(string name, string value)
			{
				this.Name = name;
				this.Value = value;
				this.Children = new List<PfsNode>();
			}
		}
	}
}
