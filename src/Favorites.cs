/*
 * Form that lists the saved start and destination pairs from the favorites table, adds the pair
 * typed into its two text fields, and hands a chosen pair to the main window. The constructor
 * reads every row into the list. Adding inserts a row and appends one item, so the list matches
 * the table without a reload. Program.db's connection must be open before the form is built.
 */
using System;
using System.Data.SqlServerCe;
using StedySoft.SenseSDK;

namespace mobileConnections
{
	public class Favorites : System.Windows.Forms.Form
	{
		public Favorites()
		{
			InitializeComponent();
			// Runs after InitializeComponent, since addItem writes into senseListCtrl, which is
			// created there.
			startItems();
		}

		private void startItems()
		{
			SqlCeCommand command = new SqlCeCommand("SELECT start, destination FROM favorites", Program.db.connection);
			using (SqlCeDataReader reader = command.ExecuteReader())
			{
				while(reader.Read())
				{
					addItem(reader.GetString(0), reader.GetString(1));
				}
			}
		}

		private void addItem(string start, string destination)
		{
			// Names follow the list's count, so the third item added is "item2".
			SensePanelItem item = new SensePanelItem("item" + this.senseListCtrl.Controls.Count);
			item.ShowSeparator = true;
			item.PrimaryText = start;
			item.SecondaryText = destination;
			item.Click += new EventHandler(this.item_Click);
			this.senseListCtrl.AddItem(item);
		}

		private void item_Click(object sender, EventArgs e)
		{
			SensePanelItem item = (SensePanelItem)sender;
			Program.m.AddCitiesToGui(item.PrimaryText, item.SecondaryText);
			this.Close();
		}

		private void menuItem1_Click(object sender, EventArgs e)
		{
			// The table has no key, so adding the same pair twice stores two rows.
			SqlCeCommand command = new SqlCeCommand("INSERT INTO favorites (start, destination) VALUES (@start, @destination)", Program.db.connection);
			command.Parameters.AddWithValue("@start", this.start.Text);
			command.Parameters.AddWithValue("@destination", this.destination.Text);
			command.ExecuteNonQuery();
			addItem(this.start.Text, this.destination.Text);
		}

		private void menuItem2_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.senseHeaderCtrl = new StedySoft.SenseSDK.SenseHeaderControl();
			this.start = new StedySoft.SenseSDK.SenseTextboxControl();
			this.destination = new StedySoft.SenseSDK.SenseTextboxControl();
			this.senseListCtrl = new StedySoft.SenseSDK.SenseListControl();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Hinzufügen";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Zurück";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// senseHeaderCtrl
			// 
			this.senseHeaderCtrl.Dock = System.Windows.Forms.DockStyle.Top;
			this.senseHeaderCtrl.Name = "senseHeaderCtrl";
			this.senseHeaderCtrl.Size = new System.Drawing.Size(240, 25);
			this.senseHeaderCtrl.Text = "Favorites";
			// 
			// start
			// 
			this.start.Dock = System.Windows.Forms.DockStyle.Top;
			this.start.Name = "start";
			// 
			// destination
			// 
			this.destination.Dock = System.Windows.Forms.DockStyle.Top;
			this.destination.Name = "destination";
			// 
			// senseListCtrl
			// 
			this.senseListCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.senseListCtrl.Name = "senseListCtrl";
			this.senseListCtrl.Size = new System.Drawing.Size(240, 237);
			// 
			// Favorites
			// 
			this.ClientSize = new System.Drawing.Size(240, 314);
			this.Controls.Add(this.senseListCtrl);
			this.Controls.Add(this.destination);
			this.Controls.Add(this.start);
			this.Controls.Add(this.senseHeaderCtrl);
			this.Menu = this.mainMenu1;
			this.Name = "Favorites";
			this.Text = "Favorites";
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private StedySoft.SenseSDK.SenseHeaderControl senseHeaderCtrl;
		private StedySoft.SenseSDK.SenseTextboxControl start;
		private StedySoft.SenseSDK.SenseTextboxControl destination;
		private StedySoft.SenseSDK.SenseListControl senseListCtrl;
	}
}
