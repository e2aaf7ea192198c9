// Stand-in for DHI's Mike1D result access (DHI.Mike1D.ResultDataAccess): only the members that Res1xData calls.
// In place of DHI's binary res1d file it reads a plain text file that holds only its time steps, one a line, yyyy-MM-dd HH:mm:ss.
using System;
using System.IO;
using DHI.Generic.MikeZero.DFS;

namespace DHI.Mike1D.ResultDataAccess
{
	public class ResultData
	{
		public DateTime StartTime { get; private set; }

		public DateTime EndTime { get; private set; }

		public void Load(string fileName)
		{
			DateTime[] times = new DfsTimeAxis(File.ReadAllText(fileName)).GetDateTimes();
			this.StartTime = times[0];
			this.EndTime = times[times.Length - 1];
		}
	}
}
