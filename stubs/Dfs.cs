// Stand-in for DHI's MIKE Core DFS library (DHI.Generic.MikeZero.DFS): only the members that the library calls.
// In place of DHI's binary dfsu and dfs2 files it reads a plain text layout: the first line names the items'
// eumItem quantities, separated by spaces; each further line is one time step, yyyy-MM-dd HH:mm:ss.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DHI.Generic.MikeZero;

namespace DHI.Generic.MikeZero.DFS
{
	public interface IDfsSimpleDynamicItemInfo
	{
		eumQuantity Quantity { get; }
	}

	public class DfsParameters
	{
		public List<object> Converters { get; private set; }

		public DfsParameters()
		{
			this.Converters = new List<object>();
		}
	}

	public static class DfsFileFactory
	{
		public static DfsParameters CreateDefaultParameters()
		{
			return new DfsParameters();
		}

		public static DfsFile DfsGenericOpen(string fileName, DfsParameters parameters)
		{
			return new DfsFile(new StreamReader(fileName));
		}
	}

	public class DfsFile
	{
		private readonly StreamReader m_Reader;

		public IList<IDfsSimpleDynamicItemInfo> ItemInfo { get; private set; }

		public DfsFileInfo FileInfo { get; private set; }

		public DfsFile(StreamReader reader)
		{
			this.m_Reader = reader;
			this.ItemInfo = reader.ReadLine().Split(' ', StringSplitOptions.RemoveEmptyEntries)
				.Select(name => (IDfsSimpleDynamicItemInfo)new DfsItemInfo(new eumQuantity(Enum.Parse<eumItem>(name)))).ToList();
			this.FileInfo = new DfsFileInfo(new DfsTimeAxis(reader.ReadToEnd()));
		}

		protected DfsFile(DfsFile file)
		{
			this.m_Reader = file.m_Reader;
			this.ItemInfo = file.ItemInfo;
			this.FileInfo = file.FileInfo;
		}

		public void Close()
		{
			this.m_Reader.Dispose();
		}
	}

	public class DfsItemInfo : IDfsSimpleDynamicItemInfo
	{
		public eumQuantity Quantity { get; private set; }

		public DfsItemInfo(eumQuantity quantity)
		{
			this.Quantity = quantity;
		}
	}

	public class DfsFileInfo
	{
		public DfsTimeAxis TimeAxis { get; private set; }

		public DfsFileInfo(DfsTimeAxis timeAxis)
		{
			this.TimeAxis = timeAxis;
		}
	}

	public class DfsTimeAxis
	{
		private readonly DateTime[] m_Times;

		// One time step a line, yyyy-MM-dd HH:mm:ss; blank lines are passed over.
		public DfsTimeAxis(string lines)
		{
			this.m_Times = lines.Split('\n').Select(line => line.Trim()).Where(line => line.Length > 0)
				.Select(line => DateTime.ParseExact(line, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).ToArray();
		}

		public DateTime[] GetDateTimes()
		{
			return this.m_Times;
		}
	}
}

namespace DHI.Generic.MikeZero.DFS.Converters
{
	public class DfsConvertToUbg
	{
	}
}

namespace DHI.Generic.MikeZero.DFS.dfsu
{
	public class DfsuFile : DfsFile
	{
		public DfsuFile(DfsFile file) : base(file)
		{
		}
	}

	public static class DfsuUtil
	{
		public static DateTime[] GetDateTimes(DfsuFile dfsu)
		{
			return dfsu.FileInfo.TimeAxis.GetDateTimes();
		}
	}
}

namespace DHI.Generic.MikeZero.DFS.dfs123
{
	public class Dfs2File : DfsFile
	{
		public Dfs2File(DfsFile file) : base(file)
		{
		}
	}
}
