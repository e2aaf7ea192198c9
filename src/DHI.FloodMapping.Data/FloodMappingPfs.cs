/*
 * Holds the settings of a flood-mapping tool and moves them to and from a PFS section tree. The
 * constructor fills defaults through RestoreDefault, WriteData emits sections for result files,
 * bathymetry, dikes, buildings, storage areas and output, and ReadData reads them back with
 * current values as fallbacks. 1D and 2D result entries share the OneDResultsFile list, told apart
 * by Item: 0 marks a 1D file, and a positive value is a 1-based item number in a 2D file.
 * ValidateData collects every error message and opens the first 1D and 2D files to check item
 * quantity and time overlap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DHI.FloodWorkbenchEditor.Data;
using DHI.Generic.MikeZero;
using DHI.Generic.MikeZero.DFS;
using DHI.Generic.MikeZero.DFS.Converters;
using DHI.Generic.MikeZero.DFS.dfs123;
using DHI.Generic.MikeZero.DFS.dfsu;

namespace DHI.FloodMapping.Data
{
	public class FloodMappingPfs : ToolsPfsBase
	{
		/// <summary>
		/// Holds both 1D entries (Item == 0) and 2D entries (Item &gt; 0); WriteData, ReadData and
		/// ValidateData all split it on Item.
		/// </summary>
		[Obfuscation]
		private List<OptionItem> m_OneDResultsFile;

		[Obfuscation]
		private bool m_UseDikes;

		[Obfuscation]
		private bool m_UseBuildings;

		[Obfuscation]
		private bool m_UseStorageAreas;

		[Obfuscation]
		private int m_OutputMesh;

		[Obfuscation]
		private double m_MaxArea;

		[Obfuscation]
		private int m_MaxNodes;

		[Obfuscation]
		private double m_MapAreaX1;

		[Obfuscation]
		private double m_MapAreaX2;

		[Obfuscation]
		private double m_MapAreaY1;

		[Obfuscation]
		private double m_MapAreaY2;

		[Obfuscation]
		private string m_OutputFileName;

		[Obfuscation]
		private bool m_OutputDfs2File;

		[Obfuscation]
		private DikesPfs m_Dike;

		[Obfuscation]
		private BuildingsPfs m_Building;

		[Obfuscation]
		private AdditionalFloodedAreaPfs m_Areas;

		[Obfuscation]
		private OptionItem m_BathySelected;

		[Obfuscation]
		private double m_OutputWidth;

		[Obfuscation]
		private double m_OutputHeight;

		[Obfuscation]
		private bool m_UserSpecifiedSize;

		public const string SP_General = "FloodMappingPfs.General";

		public const string SP_TabDrop = "FloodMappingPfs.TabDrop";

		public List<OptionItem> OneDResultsFile
		{
			get { return this.m_OneDResultsFile; }
			set { this.SetPropertyField<List<OptionItem>>("OneDResultsFile", ref this.m_OneDResultsFile, value); }
		}

		/// <summary>
		/// RestoreDefault and ReadData reset this to an empty list; 2D entries read from a file are
		/// added to OneDResultsFile instead.
		/// </summary>
		public List<OptionItem> TwoDResultsFile { get; set; }

		public string BathymetryFileName { get; set; }

		public int BathyItem { get; set; }

		public bool UseDikes
		{
			get { return this.m_UseDikes; }
			set { this.SetPropertyField<bool>("UseDikes", ref this.m_UseDikes, value); }
		}

		public string DikesFileName { get; set; }

		public string BuildingsFileName { get; set; }

		public bool UseBuildings
		{
			get { return this.m_UseBuildings; }
			set { this.SetPropertyField<bool>("UseBuildings", ref this.m_UseBuildings, value); }
		}

		public string StoreageAreasFileName { get; set; }

		public bool UseStorageAreas
		{
			get { return this.m_UseStorageAreas; }
			set { this.SetPropertyField<bool>("UseStorageAreas", ref this.m_UseStorageAreas, value); }
		}

		public string ProjString { get; set; }

		public int OutputMesh
		{
			get { return this.m_OutputMesh; }
			set { this.SetPropertyField<int>("OutputMesh", ref this.m_OutputMesh, value); }
		}

		public double MaxArea
		{
			get { return this.m_MaxArea; }
			set { this.SetPropertyField<double>("MaxArea", ref this.m_MaxArea, value); }
		}

		public int MaxNodes
		{
			get { return this.m_MaxNodes; }
			set { this.SetPropertyField<int>("MaxNodes", ref this.m_MaxNodes, value); }
		}

		public double MapAreaX1
		{
			get { return this.m_MapAreaX1; }
			set { this.SetPropertyField<double>("MapAreaX1", ref this.m_MapAreaX1, value); }
		}

		public double MapAreaX2
		{
			get { return this.m_MapAreaX2; }
			set { this.SetPropertyField<double>("MapAreaX2", ref this.m_MapAreaX2, value); }
		}

		public double MapAreaY1
		{
			get { return this.m_MapAreaY1; }
			set { this.SetPropertyField<double>("MapAreaY1", ref this.m_MapAreaY1, value); }
		}

		public double MapAreaY2
		{
			get { return this.m_MapAreaY2; }
			set { this.SetPropertyField<double>("MapAreaY2", ref this.m_MapAreaY2, value); }
		}

		public string OutputFileName
		{
			get { return this.m_OutputFileName; }
			set { this.SetPropertyField<string>("OutputFileName", ref this.m_OutputFileName, value); }
		}

		public bool OutputDfs2File
		{
			get { return this.m_OutputDfs2File; }
			set { this.SetPropertyField<bool>("OutputDfs2File", ref this.m_OutputDfs2File, value); }
		}

		public string OutputDfs2Name { get; set; }

		public DikesPfs Dike
		{
			get { return this.m_Dike; }
			set { this.SetPropertyField<DikesPfs>("Dike", ref this.m_Dike, value); }
		}

		public BuildingsPfs Building
		{
			get { return this.m_Building; }
			set { this.SetPropertyField<BuildingsPfs>("Building", ref this.m_Building, value); }
		}

		public AdditionalFloodedAreaPfs Areas
		{
			get { return this.m_Areas; }
			set { this.SetPropertyField<AdditionalFloodedAreaPfs>("Areas", ref this.m_Areas, value); }
		}

		public OptionItem BathySelected
		{
			get { return this.m_BathySelected; }
			set { this.SetPropertyField<OptionItem>("BathySelected", ref this.m_BathySelected, value); }
		}

		/// <summary>
		/// When true, ValidateData also checks the map-area extents, MaxArea and MaxNodes;
		/// RestoreDefault turns it on.
		/// </summary>
		public bool NeedVerifyMapArea { get; set; }

		public double OutputWidth
		{
			get { return this.m_OutputWidth; }
			set
			{
				// A zero or negative width is dropped without a message and the previous width
				// stays, including when ReadData passes such a value from a file.
				if (value <= 0)
				{
					return;
				}

				this.SetPropertyField<double>("OutputWidth", ref this.m_OutputWidth, value);
			}
		}

		public double OutputHeight
		{
			get { return this.m_OutputHeight; }
			set
			{
				// Same rule as OutputWidth: a non-positive height is ignored and the current one
				// kept.
				if (value <= 0)
				{
					return;
				}

				this.SetPropertyField<double>("OutputHeight", ref this.m_OutputHeight, value);
			}
		}

		public bool UserSpecifiedSize
		{
			get { return this.m_UserSpecifiedSize; }
			set { this.SetPropertyField<bool>("UserSpecifiedSize", ref this.m_UserSpecifiedSize, value); }
		}

		public FloodMappingPfs(RootPfs controller) : base(controller)
		{
			this.TargetName = "FWE_FloodMapping";
			this.SectionName = "FloodMapping";
			this.HelpTopicId = 1026;
			this.SetToolTitle("Flood Mapping");
			// Runs last; it passes this.Controller to the new DikesPfs, BuildingsPfs and
			// AdditionalFloodedAreaPfs and gives every property its starting value.
			this.RestoreDefault();
		}

		private void RestoreDefault()
		{
			this.OneDResultsFile = new List<OptionItem>();
			this.TwoDResultsFile = new List<OptionItem>();
			this.BathymetryFileName = string.Empty;
			this.BathyItem = 0;
			this.UseDikes = false;
			this.DikesFileName = string.Empty;
			this.BuildingsFileName = string.Empty;
			this.UseBuildings = false;
			this.StoreageAreasFileName = string.Empty;
			this.UseStorageAreas = false;
			this.ProjString = string.Empty;
			this.OutputMesh = 2;
			this.OutputDfs2File = false;
			this.OutputDfs2Name = string.Empty;
			this.MaxArea = 500;
			this.MaxNodes = 1000;
			this.MapAreaX1 = 0;
			this.MapAreaX2 = 0;
			this.MapAreaY1 = 0;
			this.MapAreaY2 = 0;
			this.OutputFileName = string.Empty;
			this.Dike = new DikesPfs(this.Controller);
			this.Building = new BuildingsPfs(this.Controller);
			this.Areas = new AdditionalFloodedAreaPfs(this.Controller);
			this.BathySelected = new OptionItem();
			this.NeedVerifyMapArea = true;
			// Assigns the fields directly, so the positive-value guard and SetPropertyField in the
			// OutputWidth and OutputHeight setters are bypassed.
			this.m_OutputWidth = this.m_OutputHeight = 10.0;
		}

		protected override void WriteData(IntPtr pfsRoot)
		{
			// Base data is written first, then each section opens with PfsAddSection and is closed
			// by a matching PfsEndSection before the next one starts.
			base.WriteData(pfsRoot);
			base.PfsAddSection(pfsRoot, "OneD_Results");
			// Entries with Item 0 go to OneD_Results; Count is written only when there is at least
			// one, and ReadData treats a missing Count as 0.
			List<OptionItem> oneD = this.OneDResultsFile.FindAll(r => r.Item == 0);
			if (oneD.Count > 0)
			{
				base.PfsWriteKeyword(pfsRoot, "Count", oneD.Count);
				// Subsections are numbered from 1, e.g. two entries give OneD_Result_1 and
				// OneD_Result_2, the same names ReadData builds.
				for (int i = 1; i <= oneD.Count; ++i)
				{
					base.PfsAddSection(pfsRoot, string.Format("OneD_Result_{0}", i));
					base.PfsWriteFilename(pfsRoot, "OneD_File", oneD[i - 1].FileName);
					base.PfsEndSection(pfsRoot);
				}
			}

			base.PfsEndSection(pfsRoot);
			base.PfsAddSection(pfsRoot, "TwoD_Results");
			// 2D entries come from the same OneDResultsFile list, picked by a positive Item, which
			// is stored as Item_Number.
			List<OptionItem> twoD = this.OneDResultsFile.FindAll(r => r.Item > 0);
			if (twoD.Count > 0)
			{
				base.PfsWriteKeyword(pfsRoot, "Count", twoD.Count);
				for (int i = 1; i <= twoD.Count; ++i)
				{
					base.PfsAddSection(pfsRoot, string.Format("TwoD_Result_{0}", i));
					base.PfsWriteFilename(pfsRoot, "TwoD_File", twoD[i - 1].FileName);
					base.PfsWriteKeyword(pfsRoot, "Item_Number", twoD[i - 1].Item);
					base.PfsEndSection(pfsRoot);
				}
			}

			base.PfsEndSection(pfsRoot);
			base.PfsAddSection(pfsRoot, "Bathymetry");
			// Bathymetry, dike, building and storage-area file names come from the sub-objects
			// BathySelected, Dike, Building and Areas, not from the string FileName properties.
			base.PfsWriteFilename(pfsRoot, "File_Name", this.BathySelected.FileName);
			base.PfsWriteKeyword(pfsRoot, "Bathy_Item", this.BathySelected.Item);
			base.PfsEndSection(pfsRoot);
			base.PfsAddSection(pfsRoot, "Dikes");
			base.PfsWriteFilename(pfsRoot, "File_Name", this.Dike.FileName);
			base.PfsWriteKeyword(pfsRoot, "Include", this.UseDikes);
			base.PfsEndSection(pfsRoot);
			base.PfsAddSection(pfsRoot, "Buildings");
			base.PfsWriteFilename(pfsRoot, "File_Name", this.Building.FileName);
			base.PfsWriteKeyword(pfsRoot, "Include", this.UseBuildings);
			base.PfsEndSection(pfsRoot);
			base.PfsAddSection(pfsRoot, "StorageAreas");
			base.PfsWriteFilename(pfsRoot, "File_Name", this.Areas.FileName);
			base.PfsWriteKeyword(pfsRoot, "Include", this.UseStorageAreas);
			base.PfsEndSection(pfsRoot);
			base.PfsAddSection(pfsRoot, "Output");
			base.PfsWriteKeyword(pfsRoot, "Output_Mesh", this.OutputMesh);
			base.PfsWriteKeyword(pfsRoot, "Proj_String", this.ProjString);
			base.PfsWriteKeyword(pfsRoot, "Max_Area", this.MaxArea);
			base.PfsWriteKeyword(pfsRoot, "Max_Nodes", this.MaxNodes);
			base.PfsWriteKeyword(pfsRoot, "Map_Area_X1", this.MapAreaX1);
			base.PfsWriteKeyword(pfsRoot, "Map_Area_X2", this.MapAreaX2);
			base.PfsWriteKeyword(pfsRoot, "Map_Area_Y1", this.MapAreaY1);
			base.PfsWriteKeyword(pfsRoot, "Map_Area_Y2", this.MapAreaY2);
			base.PfsWriteFilename(pfsRoot, "File_Name", this.OutputFileName);
			base.PfsWriteKeyword(pfsRoot, "Output_Dfs2", this.OutputDfs2File);
			base.PfsWriteFilename(pfsRoot, "Dfs2_File_Name", this.OutputDfs2Name);
			base.PfsWriteKeyword(pfsRoot, "OutputWidth", this.OutputWidth);
			base.PfsWriteKeyword(pfsRoot, "OutputHeight", this.OutputHeight);
			base.PfsWriteKeyword(pfsRoot, "UserSpecifiedSize", this.UserSpecifiedSize);
			base.PfsEndSection(pfsRoot);
		}

		protected override void ReadData(IntPtr pfsHandle)
		{
			// Every keyword falls back to the property's current value, or to 0 for counts, so
			// keys absent from the file leave defaults or earlier values in place.
			base.ReadData(pfsHandle);
			IntPtr oneDsect = base.PfsGetSection(pfsHandle, "OneD_Results");
			int cnt = base.PfsReadParam(oneDsect, "Count", 0);
			// The list is replaced, not merged, so entries held before reading are dropped.
			this.OneDResultsFile = new List<OptionItem>();
			for (int i = 1; i <= cnt; ++i)
			{
				var oneDRes = base.PfsGetSection(oneDsect, string.Format("OneD_Result_{0}", i));
				this.OneDResultsFile.Add(new OptionItem
				{
					FileName = base.PfsReadFilename(oneDRes, "OneD_File", string.Empty)
				});
			}

			IntPtr twoDSect = base.PfsGetSection(pfsHandle, "TwoD_Results");
			cnt = base.PfsReadParam(twoDSect, "Count", 0);
			this.TwoDResultsFile = new List<OptionItem>();
			for (int i = 1; i <= cnt; ++i)
			{
				IntPtr twoDRes = base.PfsGetSection(twoDSect, string.Format("TwoD_Result_{0}", i));
				// 2D entries are appended to OneDResultsFile with their Item_Number; they stay
				// apart from 1D entries only while that number is positive, since an entry read
				// with Item 0 counts as 1D afterwards.
				this.OneDResultsFile.Add(new OptionItem
				{
					FileName = base.PfsReadFilename(twoDRes, "TwoD_File", string.Empty),
					Item = base.PfsReadParam(twoDRes, "Item_Number", 0)
				});
			}

			IntPtr bathy = base.PfsGetSection(pfsHandle, "Bathymetry");
			// The chained assignment keeps BathymetryFileName and BathySelected.FileName equal;
			// the dike, building and storage-area lines below use the same pattern with their
			// sub-objects.
			this.BathymetryFileName = this.BathySelected.FileName = base.PfsReadFilename(bathy, "File_Name", this.BathymetryFileName);
			this.BathyItem = this.BathySelected.Item = base.PfsReadParam(bathy, "Bathy_Item", this.BathyItem);
			IntPtr dikesCfg = base.PfsGetSection(pfsHandle, "Dikes");
			this.DikesFileName = this.Dike.FileName = base.PfsReadFilename(dikesCfg, "File_Name", this.DikesFileName);
			this.UseDikes = base.PfsReadParam(dikesCfg, "Include", this.UseDikes);
			IntPtr buildings = base.PfsGetSection(pfsHandle, "Buildings");
			this.BuildingsFileName = this.Building.FileName = base.PfsReadFilename(buildings, "File_Name", this.BuildingsFileName);
			this.UseBuildings = base.PfsReadParam(buildings, "Include", this.UseBuildings);
			IntPtr areasSect = base.PfsGetSection(pfsHandle, "StorageAreas");
			this.StoreageAreasFileName = this.Areas.FileName = base.PfsReadFilename(areasSect, "File_Name", this.StoreageAreasFileName);
			this.UseStorageAreas = base.PfsReadParam(areasSect, "Include", this.UseStorageAreas);
			IntPtr outputSect = base.PfsGetSection(pfsHandle, "Output");
			this.ProjString = base.PfsReadParam(outputSect, "Proj_String", this.ProjString);
			this.OutputMesh = base.PfsReadParam(outputSect, "Output_Mesh", this.OutputMesh);

			this.MaxArea = base.PfsReadParam(outputSect, "Max_Area", this.MaxArea);
			this.MaxNodes = base.PfsReadParam(outputSect, "Max_Nodes", this.MaxNodes);

			this.MapAreaX1 = base.PfsReadParam(outputSect, "Map_Area_X1", this.MapAreaX1);
			this.MapAreaX2 = base.PfsReadParam(outputSect, "Map_Area_X2", this.MapAreaX2);
			this.MapAreaY1 = base.PfsReadParam(outputSect, "Map_Area_Y1", this.MapAreaY1);
			this.MapAreaY2 = base.PfsReadParam(outputSect, "Map_Area_Y2", this.MapAreaY2);
			this.OutputFileName = base.PfsReadFilename(outputSect, "File_Name", this.OutputFileName);
			this.OutputDfs2File = base.PfsReadParam(outputSect, "Output_Dfs2", this.OutputDfs2File);
			this.OutputDfs2Name = base.PfsReadFilename(outputSect, "Dfs2_File_Name", this.OutputDfs2Name);
			// Goes through the OutputWidth setter, so a non-positive stored value is ignored.
			this.OutputWidth = base.PfsReadParam(outputSect, "OutputWidth", this.OutputWidth);
			this.OutputHeight = base.PfsReadParam(outputSect, "OutputHeight", this.OutputHeight);
			this.UserSpecifiedSize = base.PfsReadParam(outputSect, "UserSpecifiedSize", this.UserSpecifiedSize);
		}

		public override string GetDlgRuntimeClassName(int nIDD)
		{
			// Returns the same name whatever dialog id is passed.
			return "FloodMappingControl";
		}

		public override string GetPropertyViewRuntimeClassName(int nIDD)
		{
			return "FloodMappingPropertyControl";
		}

		public override bool ValidateData(string head, List<string> errorMessages, int validationType)
		{
			// Each failed rule appends its message and checking continues; the result is false if
			// any rule failed, and head and validationType are not read.
			bool ok = true;
			// At least one entry with Item 0 is required, so a list holding only 2D entries fails
			// as well.
			if (this.OneDResultsFile.Count < 1 || this.OneDResultsFile.Find(r => r.Item == 0) == null)
			{
				errorMessages.Add("Please add at least one 1D result file.");
				ok = false;
			}

			if (string.IsNullOrEmpty(this.OutputFileName))
			{
				errorMessages.Add("Please input the output dfsu file name.");
				ok = false;
			}
			else
			{
				// Only the directory has to exist; the output file itself may still be missing.
				string path = Path.GetDirectoryName(this.OutputFileName);
				if (!Directory.Exists(path))
				{
					errorMessages.Add("The output file path or name is invalid.");
					ok = false;
				}
			}

			if (this.NeedVerifyMapArea)
			{
				// Both extents must exceed 0.00001 with X2 and Y2 as the larger coordinates; e.g.
				// X1 = 100, X2 = 100.000005 gives 0.000005 and fails, and so does X1 = 200, X2 =
				// 100.
				if ((this.MapAreaX2 - this.MapAreaX1) <= 0.00001 || (this.MapAreaY2 - this.MapAreaY1) <= 0.00001)
				{
					errorMessages.Add("The map area coordinates do not suit to define a map.");
					ok = false;
				}

				if (this.MaxArea <= 0)
				{
					errorMessages.Add("The max element area must larger than zero.");
					ok = false;
				}

				if (this.MaxNodes <= 0)
				{
					errorMessages.Add("The max number of nodes must larger than zero.");
					ok = false;
				}
			}

			// With an existing bathymetry file the 2D item must be water depth; without one it
			// must be water level or surface elevation.
			eumItem expectedItem = eumItem.eumIWaterLevel;
			if (this.BathySelected != null && File.Exists(this.BathySelected.FileName))
			{
				expectedItem = eumItem.eumIWaterDepth;
			}

			List<OptionItem> ones = this.OneDResultsFile.FindAll(r => r.Item == 0);
			List<OptionItem> twos = this.OneDResultsFile.FindAll(r => r.Item > 0);
			// Only the first 1D and the first 2D entries are checked, and only when both files
			// exist; otherwise the item and time checks are skipped.
			if (ones.Count > 0 && File.Exists(ones[0].FileName) && twos.Count > 0 && File.Exists(twos[0].FileName) && twos[0].Item > 0)
			{
				var parameters = DfsFileFactory.CreateDefaultParameters();
				parameters.Converters.Add(new DfsConvertToUbg());
				var dataFile = DfsFileFactory.DfsGenericOpen(twos[0].FileName, parameters);
				Res1xData res = new Res1xData();
				// The 1D file is loaded only to read its start and end times for the overlap test
				// below.
				res.Load(ones[0].FileName);
				if (Path.GetExtension(twos[0].FileName).ToLowerInvariant() == ".dfsu")
				{
					DfsuFile dfsu = new DfsuFile(dataFile);
					// Item is 1-based, so Item 1 selects ItemInfo[0].
					IDfsSimpleDynamicItemInfo item = dfsu.ItemInfo[twos[0].Item - 1];
					if (expectedItem == eumItem.eumIWaterDepth && expectedItem != item.Quantity.Item)
					{
						errorMessages.Add("Need a water depth item from the 2D input dfsu file.");
						ok = false;
					}
					else if (expectedItem == eumItem.eumIWaterLevel // not defines in bathymetry file
							 && item.Quantity.Item != eumItem.eumIWaterLevel && item.Quantity.Item != eumItem.eumIWaterSurfaceElevation)
					{
						errorMessages.Add("Need a water level item from the 2D input dfsu file.");
						ok = false;
					}

					var times = DfsuUtil.GetDateTimes(dfsu);
					DateTime start = times[0];
					DateTime end = times[times.Length - 1];
					// Fails only when the ranges are disjoint: 2D steps from 01:00 to 05:00 and a
					// 1D run from 06:00 to 08:00 fail, while a 1D run from 04:00 to 08:00 passes.
					// Despite the Warning text, ok is still set to false.
					if (res.ResultData.EndTime < start || res.ResultData.StartTime > end)
					{
						ok = false;
						errorMessages.Add("Warning: the 2D result dfsu file's timesteps don't overlap that of 1D result file.");
					}

					// The dfsu wrapper is closed here; the generic file it was built on is closed
					// after the branch.
					dfsu.Close();
				}
				else if (Path.GetExtension(twos[0].FileName).ToLowerInvariant() == ".dfs2")
				{
					Dfs2File dfs2 = new Dfs2File(dataFile);
					IDfsSimpleDynamicItemInfo item = dfs2.ItemInfo[twos[0].Item - 1];
					if (expectedItem == eumItem.eumIWaterDepth && expectedItem != item.Quantity.Item)
					{
						errorMessages.Add("Need a water depth item from the 2D input dfs2 file.");
						ok = false;
					}
					else if (expectedItem == eumItem.eumIWaterLevel // not defines in bathymetry file
							 && item.Quantity.Item != eumItem.eumIWaterLevel && item.Quantity.Item != eumItem.eumIWaterSurfaceElevation)
					{
						errorMessages.Add("Need a water level item from the 2D input dfs2 file.");
						ok = false;
					}

					// Same checks as the dfsu branch, with time steps taken from the file's time
					// axis.
					var times = dfs2.FileInfo.TimeAxis.GetDateTimes();
					DateTime start = times[0];
					DateTime end = times[times.Length - 1];
					if (res.ResultData.EndTime < start || res.ResultData.StartTime > end)
					{
						ok = false;
						errorMessages.Add("Warning: the 2D result dfs2 file's timesteps don't overlap that of 1D result file.");
					}

					dfs2.Close();
				}

				// Reached for any extension; a file that is neither .dfsu nor .dfs2 is opened and
				// closed with no item or time checks.
				dataFile.Close();
			}

			return ok;
		}

		public override string[] GetSyncStringList()
		{
			// Returns both SP_ keys declared above, SP_General first.
			return new[] { SP_General, SP_TabDrop };
		}
	}
}
