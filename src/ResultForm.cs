/*
 * Form that lists the connections it is given, one panel item each, with departure and arrival on
 * the main line and the train below it.
 */
using StedySoft.SenseSDK;

namespace mobileConnections
{
	public class ResultForm : System.Windows.Forms.Form
	{
		public ResultForm(string[] connections)
		{
			InitializeComponent();
			startItems(connections);
		}

		// Each connection reads "departure|arrival|train", as DownloadConnection.load hands it on.
		private void startItems(string[] connections)
		{
			for(int i = 0; i < connections.Length; i++)
			{
				// For example "7:01|7:41|S 7" shows "7:01 - 7:41" over "S 7"; a string with fewer
				// than three parts makes the indexing throw.
				string[] connection = connections[i].Split('|');

				SensePanelItem item = new SensePanelItem("item" + i);
				item.ShowSeparator = true;
				item.PrimaryText = connection[0] + " - " + connection[1];
				item.SecondaryText = connection[2];
				this.senseListCtrl.AddItem(item);
			}
		}

		private void InitializeComponent()
		{
			this.senseHeaderCtrl = new StedySoft.SenseSDK.SenseHeaderControl();
			this.senseListCtrl = new StedySoft.SenseSDK.SenseListControl();
			this.SuspendLayout();
			// 
			// senseHeaderCtrl
			// 
			this.senseHeaderCtrl.Dock = System.Windows.Forms.DockStyle.Top;
			this.senseHeaderCtrl.Name = "senseHeaderCtrl";
			this.senseHeaderCtrl.Size = new System.Drawing.Size(240, 25);
			this.senseHeaderCtrl.Text = "Verbindungen";
			// 
			// senseListCtrl
			// 
			this.senseListCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.senseListCtrl.Name = "senseListCtrl";
			this.senseListCtrl.Size = new System.Drawing.Size(240, 289);
			// 
			// ResultForm
			// 
			this.ClientSize = new System.Drawing.Size(240, 314);
			this.Controls.Add(this.senseListCtrl);
			this.Controls.Add(this.senseHeaderCtrl);
			this.Name = "ResultForm";
			this.Text = "ResultForm";
			this.ResumeLayout(false);
		}

		private StedySoft.SenseSDK.SenseHeaderControl senseHeaderCtrl;
		private StedySoft.SenseSDK.SenseListControl senseListCtrl;
	}
}
