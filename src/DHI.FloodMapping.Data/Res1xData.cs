using DHI.Mike1D.ResultDataAccess;

namespace DHI.FloodWorkbenchEditor.Data
{
	// The result of a 1D model run, read from its res1d file.
	public class Res1xData
	{
		public ResultData ResultData { get; private set; }

		/// <summary>
		/// Each Load replaces ResultData; before the first Load it is null.
		/// </summary>
		public void Load(string fileName)
		{
			this.ResultData = new ResultData();
			this.ResultData.Load(fileName);
		}
	}
}
