// Stand-in for the phone's radio interface (a device): the serving cell is read from the environment
// variable CELLTOWER as MCC,MNC,LAC,CellID; without it the radio has no cell and gives null.
using System;

public class RIL
{
	public class RILCELLTOWERINFO
	{
		public uint dwMobileCountryCode;
		public uint dwMobileNetworkCode;
		public uint dwLocationAreaCode;
		public uint dwCellID;
	}

	public static RILCELLTOWERINFO GetCellTowerInfo()
	{
		string cell = Environment.GetEnvironmentVariable("CELLTOWER");
		if (string.IsNullOrEmpty(cell))
			return null;

		string[] parts = cell.Split(',');
		RILCELLTOWERINFO info = new RILCELLTOWERINFO();
		info.dwMobileCountryCode = Convert.ToUInt32(parts[0]);
		info.dwMobileNetworkCode = Convert.ToUInt32(parts[1]);
		info.dwLocationAreaCode = Convert.ToUInt32(parts[2]);
		info.dwCellID = Convert.ToUInt32(parts[3]);
		return info;
	}
}
