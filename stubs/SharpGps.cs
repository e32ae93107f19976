// Stand-in for the SharpGps GPS receiver library: reads NMEA sentences from the port (a file works here)
// and raises NewGPSFix for each $GPGGA sentence whose fix quality is not 0.
using System;
using System.IO;
using System.Threading;

namespace SharpGps
{
	public class GPSHandler
	{
		public event EventHandler NewGPSFix;

		public void Start(string port)
		{
			StreamReader reader = new StreamReader(port);
			Thread thread = new Thread(delegate()
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string[] fields = line.Split(',');
					if (fields[0] == "$GPGGA" && fields.Length > 6 && fields[6] != "" && fields[6] != "0" && NewGPSFix != null)
						NewGPSFix(this, EventArgs.Empty);
				}
				reader.Close();
			});
			thread.IsBackground = true;
			thread.Start();
		}
	}
}
