using System;
using System.Collections.Generic;
using DHI.FloodMapping.Data;
using DHI.FloodWorkbenchEditor.Data;

namespace DHI.FloodMapping.Host
{
	// Does the part of the workbench that hosts the Flood Mapping tool: opens a setup, validates it and saves it.
	public static class Program
	{
		public static int Main(string[] args)
		{
			// Exit codes: 2 for wrong usage, 1 for an invalid setup, 0 for a valid one.
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: FloodMappingHost <setup file> [<file to save the setup to>]");
				return 2;
			}

			FloodMappingPfs setup = new FloodMappingPfs(new RootPfs());
			setup.Load(args[0]);
			List<string> messages = new List<string>();
			bool valid = setup.ValidateData(setup.ToolTitle, messages, 0);
			messages.ForEach(Console.WriteLine);
			if (valid)
			{
				Console.WriteLine("The setup is valid.");
			}

			// The setup is saved even when validation failed.
			if (args.Length > 1)
			{
				setup.Save(args[1]);
			}

			return valid ? 0 : 1;
		}
	}
}
