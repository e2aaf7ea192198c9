using System.Collections.Generic;
using System.IO;
using DHI.FloodMapping.Data;
using DHI.FloodWorkbenchEditor.Data;
using Xunit;

namespace DHI.FloodMapping.Data.Tests
{
	public class FloodMappingPfsTests
	{
		/// <summary>
		/// xUnit makes a new instance of the class for each test, so each test gets its own fresh
		/// folder.
		/// </summary>
		private readonly string m_Dir = Directory.CreateTempSubdirectory().FullName;

		[Fact]
		public void NewSetupHasDefaultsAndRaisesPropertyChanged()
		{
			FloodMappingPfs setup = new FloodMappingPfs(new RootPfs());
			Assert.Equal(new object[] { 2, 500.0, 1000, 10.0, 10.0, true }, new object[] { setup.OutputMesh, setup.MaxArea, setup.MaxNodes, setup.OutputWidth, setup.OutputHeight, setup.NeedVerifyMapArea });
			List<string> changed = new List<string>();
			setup.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
			setup.MaxNodes = 5;
			// Setting the same value again must raise no second event.
			setup.MaxNodes = 5;
			// A zero width and a negative height are expected to be refused: no event is raised
			// and the old values stay, as the last assert checks.
			setup.OutputWidth = 0;
			setup.OutputHeight = -1;
			setup.OutputHeight = 4;
			Assert.Equal(new[] { "MaxNodes", "OutputHeight" }, changed);
			Assert.Equal(new[] { 10.0, 4.0 }, new[] { setup.OutputWidth, setup.OutputHeight });
		}

		[Fact]
		public void SavedSetupOpensWithTheSameValues()
		{
			// Starts with a.res1d and b.dfsu using item 2, then appends a second 1D file.
			FloodMappingPfs setup = this.NewSetup(".dfsu", 2, true);
			setup.OneDResultsFile.Add(new OptionItem { FileName = "b.res1d" });
			setup.Dike.FileName = "dikes.xyz";
			setup.Building.FileName = "buildings.shp";
			setup.Areas.FileName = "areas.shp";
			setup.UseDikes = setup.UseStorageAreas = setup.OutputDfs2File = true;
			setup.OutputDfs2Name = "out.dfs2";
			setup.ProjString = "PROJCS[\"UTM-32\",GEOGCS[\"WGS 84\"],PARAMETER[\"Scale\",0.9996]]";
			setup.MaxArea = 12.5;
			string file = Path.Combine(this.m_Dir, "setup.pfs");
			setup.Save(file);
			// The OneD_Results section must sit one level inside the tool's section, at a
			// three-space indent.
			Assert.Contains("   [OneD_Results]", File.ReadAllLines(file));

			FloodMappingPfs opened = new FloodMappingPfs(new RootPfs());
			opened.Load(file);
			// Reopened, the list is expected as a.res1d, b.res1d, b.dfsu: the res1d files come
			// ahead of the 2D file.
			Assert.Equal(new[] { setup.OneDResultsFile[0].FileName, "b.res1d", setup.OneDResultsFile[1].FileName }, opened.OneDResultsFile.ConvertAll(r => r.FileName));
			// Item 2 is kept only on the 2D file; both res1d entries read back 0.
			Assert.Equal(new[] { 0, 0, 2 }, opened.OneDResultsFile.ConvertAll(r => r.Item));
			Assert.Equal(new object[] { setup.BathySelected.FileName, 1, "dikes.xyz", "buildings.shp", "areas.shp", true, false, true }, new object[] { opened.BathySelected.FileName, opened.BathySelected.Item, opened.Dike.FileName, opened.Building.FileName, opened.Areas.FileName, opened.UseDikes, opened.UseBuildings, opened.UseStorageAreas });
			Assert.Equal(new object[] { setup.BathySelected.FileName, "dikes.xyz", "buildings.shp", "areas.shp" }, new object[] { opened.BathymetryFileName, opened.DikesFileName, opened.BuildingsFileName, opened.StoreageAreasFileName });
			// The projection string, holding double quotes, brackets and commas, must come back
			// unchanged.
			Assert.Equal(new object[] { setup.ProjString, 12.5, 3, setup.OutputFileName, true, "out.dfs2", 2.5, true }, new object[] { opened.ProjString, opened.MaxArea, opened.OutputMesh, opened.OutputFileName, opened.OutputDfs2File, opened.OutputDfs2Name, opened.OutputWidth, opened.UserSpecifiedSize });
			string again = Path.Combine(this.m_Dir, "again.pfs");
			opened.Save(again);
			// Saving the reopened setup must give identical text, so a write and read cycle
			// changes nothing.
			Assert.Equal(File.ReadAllText(file), File.ReadAllText(again));
		}

		[Fact]
		public void MissingSectionsAndKeywordsKeepTheirDefaults()
		{
			string file = Path.Combine(this.m_Dir, "part.pfs");
			// Holds one keyword in one nested section; everything else must keep its default.
			File.WriteAllLines(file, new[] { "[FWE_FloodMapping]", "   [Output]", "      Max_Nodes = 7", "   EndSect  // Output", "EndSect  // FWE_FloodMapping" });
			FloodMappingPfs setup = new FloodMappingPfs(new RootPfs());
			setup.Load(file);
			Assert.Equal(new object[] { 7, 500.0, 0, string.Empty }, new object[] { setup.MaxNodes, setup.MaxArea, setup.OneDResultsFile.Count, setup.Dike.FileName });
		}

		[Fact]
		public void ValidationWithoutDataFilesNamesEachFault()
		{
			FloodMappingPfs setup = new FloodMappingPfs(new RootPfs());
			// Together with the empty output name and default map area, these make five checks
			// fail.
			setup.MaxArea = 0;
			setup.MaxNodes = 0;
			List<string> messages = new List<string>();
			Assert.False(setup.ValidateData(string.Empty, messages, 0));
			// Messages are expected in check order: 1D files, output name, map area, element area,
			// node count.
			Assert.Equal(new[] { "Please add at least one 1D result file.", "Please input the output dfsu file name.", "The map area coordinates do not suit to define a map.", "The max element area must larger than zero.", "The max number of nodes must larger than zero." }, messages);

			// A folder that does not exist makes the output path invalid.
			setup.OutputFileName = Path.Combine(this.m_Dir, "missing", "out.dfsu");
			setup.NeedVerifyMapArea = false;
			messages.Clear();
			Assert.False(setup.ValidateData(string.Empty, messages, 0));
			// With the map area check turned off, only the missing 1D file and the bad path are
			// reported, with no message for the zero area or node count.
			Assert.Equal(new[] { "Please add at least one 1D result file.", "The output file path or name is invalid." }, messages);
		}

		/// <summary>
		/// Each row gives the 2D file's extension, the chosen item, whether a bathymetry file is
		/// set, the 2D first time step, and the one expected message, or null for a valid setup.
		/// </summary>
		[Theory]
		[InlineData(".dfsu", 1, false, "2026-01-01 03:00:00", null)]
		[InlineData(".dfsu", 2, false, "2026-01-01 03:00:00", "Need a water level item from the 2D input dfsu file.")]
		[InlineData(".dfsu", 2, true, "2026-01-01 03:00:00", null)]
		[InlineData(".dfsu", 1, false, "2026-01-02 03:00:00", "Warning: the 2D result dfsu file's timesteps don't overlap that of 1D result file.")]
		[InlineData(".dfs2", 3, false, "2026-01-01 03:00:00", null)]
		[InlineData(".dfs2", 1, true, "2026-01-01 03:00:00", "Need a water depth item from the 2D input dfs2 file.")]
		[InlineData(".dfs2", 1, false, "2025-12-31 03:00:00", "Warning: the 2D result dfs2 file's timesteps don't overlap that of 1D result file.")]
		public void ValidationChecksTheResultFiles(string extension, int item, bool withBathymetry, string twoDTime, string expected)
		{
			// The 1D result spans 00:00 to 06:00 on the first of January 2026.
			File.WriteAllLines(Path.Combine(this.m_Dir, "a.res1d"), new[] { "2026-01-01 00:00:00", "2026-01-01 06:00:00" });
			// Replace moves the second step six hours on, so 2026-01-01 03:00 to 09:00 overlaps
			// the 1D span, while the rows a day later or earlier do not.
			File.WriteAllLines(Path.Combine(this.m_Dir, "b" + extension), new[] { "eumIWaterLevel eumIWaterDepth eumIWaterSurfaceElevation", twoDTime, twoDTime.Replace("03:", "09:") });
			// A bathymetry file with one water-level item and no time steps.
			File.WriteAllText(Path.Combine(this.m_Dir, "bathy.dfsu"), "eumIWaterLevel");
			string file = Path.Combine(this.m_Dir, "setup.pfs");
			// Saved and reopened, so validation runs on values read back from the file.
			this.NewSetup(extension, item, withBathymetry).Save(file);
			FloodMappingPfs setup = new FloodMappingPfs(new RootPfs());
			setup.Load(file);

			List<string> messages = new List<string>();
			// Valid exactly when no message is expected, and the list must then be empty.
			Assert.Equal(expected == null, setup.ValidateData(string.Empty, messages, 0));
			Assert.Equal(expected == null ? new string[0] : new[] { expected }, messages);
		}

		// A setup that passes the checks that need no data files, with its 1D and 2D result files in the test's folder.
		private FloodMappingPfs NewSetup(string extension, int item, bool withBathymetry)
		{
			FloodMappingPfs setup = new FloodMappingPfs(new RootPfs());
			setup.OneDResultsFile.Add(new OptionItem { FileName = Path.Combine(this.m_Dir, "a.res1d") });
			// The 2D result file is listed among the 1D result files, carrying the item under
			// test.
			setup.OneDResultsFile.Add(new OptionItem { FileName = Path.Combine(this.m_Dir, "b" + extension), Item = item });
			setup.BathySelected = new OptionItem { FileName = withBathymetry ? Path.Combine(this.m_Dir, "bathy.dfsu") : string.Empty, Item = 1 };
			setup.OutputFileName = Path.Combine(this.m_Dir, "out.dfsu");
			// Sets the far corner to 100, 100, as the default coordinates fail the map area check.
			setup.MapAreaX2 = setup.MapAreaY2 = 100;
			setup.OutputMesh = 3;
			// The 2.5 width with a user-specified size is what the round-trip test expects back.
			setup.OutputWidth = 2.5;
			setup.UserSpecifiedSize = true;
			return setup;
		}
	}
}
