/*
 * A Windows Mobile form that collects an origin, a destination, a time, a date and two options,
 * and passes them to Program.b.load to search for a connection; it shows the result in a modal
 * ResultForm. Loading the form opens the database through Program.db and fills in the current date
 * and time, and closing the form closes that connection. The locate button runs loadRIL on a
 * background thread, which reads the radio's cell tower, turns it into coordinates and a city
 * name, and writes that name into the origin box through setTextToField. The radio buttons and
 * checkboxes set flags that startSearch reads, and changeBottomPanel shows progress text in a
 * strip at the bottom.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using Microsoft.WindowsCE.Forms;
using StedySoft.SenseSDK.DrawingCE;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using System.Threading;

namespace mobileConnections
{
	using System.IO;
	using System.Reflection;
	using Microsoft.Drawing;

	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label;
		private StedySoft.SenseSDK.SenseHeaderControl senseHeaderCtrl;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.MenuItem menuItem2;
		private StedySoft.SenseSDK.SenseTextboxControl Origin;
		private StedySoft.SenseSDK.SenseButtonControl Search;
		private StedySoft.SenseSDK.SenseTextboxControl zielOrt;
		private System.Windows.Forms.Label Abfahrtsort;
		private System.Windows.Forms.Label label1;
		private StedySoft.SenseSDK.SenseRadioControl senseRadioControl2;
		private StedySoft.SenseSDK.SenseRadioControl senseRadioControl1;
		private StedySoft.SenseSDK.SenseTextboxControl zeit;
		private StedySoft.SenseSDK.SenseCheckboxControl senseCheckboxControl1;
		private StedySoft.SenseSDK.SenseCheckboxControl senseCheckboxControl2;
		private System.Windows.Forms.MenuItem menuItem1;

		/// <summary>
		/// Holds whatever Program.b.load returned for the latest search; each search replaces it,
		/// and it may become null.
		/// </summary>
		private string[] gotData = new string[3];
		private StedySoft.SenseSDK.SenseButtonControl senseButtonControl1;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem3;
		/// <summary>
		/// Set only by the two radio handlers; starts false, which matches the arrival radio being
		/// checked in the designer.
		/// </summary>
		private bool isdept=false;
		/// <summary>
		/// While true, startSearch appends "&amp;optimize=0" to the query; senseCheckboxControl1's
		/// handler flips it on each status change.
		/// </summary>
		private bool schnelleVerbindung=true;
		/// <summary>
		/// Starts true, which matches senseCheckboxControl2 being checked at startup; while true,
		/// startSearch appends "&amp;P=8".
		/// </summary>
		private bool nahverkehr=true;

		// true - departure : false - Arrival
		private myPanelButton pbDate;
	    /// <summary>
	    /// The soft keyboard: each of the three text boxes turns it on when it gets focus and off
	    /// when it loses focus.
	    /// </summary>
	    private Microsoft.WindowsCE.Forms.InputPanel sip;
	    /// <summary>
	    /// Context menu shared by Origin and zielOrt; its handlers act on whichever box opened it,
	    /// through SourceControl.
	    /// </summary>
	    private System.Windows.Forms.ContextMenu rightClick;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
    	

	


		private bool _isVGA()
		{
			return Resolution.ScreenIsVGA;
		}

		/// <summary>
		/// Casts the resource stream to MemoryStream so that GetBuffer can pass its raw bytes to
		/// the imaging factory; the resource name is built as the prefix plus the given name plus
		/// ".png".
		/// </summary>
		private IImage _getIImageFromResource(string resource)
		{
			IImage image = null;

			using (System.IO.MemoryStream stream = 
					 (MemoryStream)(Assembly.GetExecutingAssembly().
						GetManifestResourceStream(
							@"SenseSDKDemo.Resources." + resource + ".png")))
			{
				ImagingFactory.GetImaging().CreateImageFromBuffer(
						stream.GetBuffer(), (uint)stream.Length, BufferDisposalFlag.BufferDisposalFlagNone, out image);
			}
			return image;
		}

		/// <summary>
		/// Any exception thrown while disposing the components or the base form is caught and
		/// ignored.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			try{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			}catch(Exception)
			{}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The Click handlers for Search and pbDate are not wired here; MainForm_load attaches
		/// them.
		/// </summary>
		private void InitializeComponent()
		{
            this.pbDate = new myPanelButton();
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mobileConnections.MainForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.senseHeaderCtrl = new StedySoft.SenseSDK.SenseHeaderControl();
            this.Origin = new StedySoft.SenseSDK.SenseTextboxControl();
            this.rightClick = new System.Windows.Forms.ContextMenu();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.Search = new StedySoft.SenseSDK.SenseButtonControl();
            this.zielOrt = new StedySoft.SenseSDK.SenseTextboxControl();
            this.Abfahrtsort = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.label = new System.Windows.Forms.Label();
            this.senseRadioControl2 = new StedySoft.SenseSDK.SenseRadioControl();
            this.senseRadioControl1 = new StedySoft.SenseSDK.SenseRadioControl();
            this.zeit = new StedySoft.SenseSDK.SenseTextboxControl();
            this.senseCheckboxControl1 = new StedySoft.SenseSDK.SenseCheckboxControl();
            this.senseCheckboxControl2 = new StedySoft.SenseSDK.SenseCheckboxControl();
            this.senseButtonControl1 = new StedySoft.SenseSDK.SenseButtonControl();
            this.sip = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.Add(this.menuItem3);
            this.menuItem2.MenuItems.Add(this.menuItem4);
            this.menuItem2.MenuItems.Add(this.menuItem5);
            this.menuItem2.Text = "Menu";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Suchen";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click_1);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Favorites";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "About";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Beenden";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // senseHeaderCtrl
            // 
            this.senseHeaderCtrl.Dock = System.Windows.Forms.DockStyle.Top;
            this.senseHeaderCtrl.Location = new System.Drawing.Point(0, 0);
            this.senseHeaderCtrl.Name = "senseHeaderCtrl";
            this.senseHeaderCtrl.Size = new System.Drawing.Size(240, 25);
            this.senseHeaderCtrl.TabIndex = 1;
            this.senseHeaderCtrl.Text = "DB Verkehrsinfo";
            // 
            // Origin
            // 
            this.Origin.AcceptsReturn = false;
            this.Origin.AcceptsTab = false;
            this.Origin.ContextMenu = this.rightClick;
            this.Origin.HideSelection = false;
            this.Origin.Location = new System.Drawing.Point(8, 45);
            this.Origin.MaxLength = 32767;
            this.Origin.Multiline = false;
            this.Origin.Name = "Origin";
            this.Origin.PasswordChar = '\0';
            this.Origin.ReadOnly = false;
            this.Origin.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Origin.Size = new System.Drawing.Size(193, 26);
            this.Origin.TabIndex = 1;
            this.Origin.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.Origin.WordWrap = false;
            this.Origin.Click += new System.EventHandler(this.Origin_Click);
            this.Origin.LostFocus += new System.EventHandler(this.Origin_LostFocus);
            this.Origin.GotFocus += new System.EventHandler(this.Origin_GotFocus);
            // 
            // rightClick
            // 
            this.rightClick.MenuItems.Add(this.menuItem7);
            this.rightClick.MenuItems.Add(this.menuItem6);
            this.rightClick.MenuItems.Add(this.menuItem8);
            this.rightClick.MenuItems.Add(this.menuItem9);
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "Einfügen";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "Kopieren";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Text = "Ausschneiden";
            this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Text = "Löschen";
            this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
            // 
            // Search
            // 
            this.Search.Location = new System.Drawing.Point(10, 283);
            this.Search.Name = "Search";
            this.Search.Size = new System.Drawing.Size(223, 28);
            this.Search.TabIndex = 11;
            this.Search.Text = "Suchen";
            // 
            // zielOrt
            // 
            this.zielOrt.AcceptsReturn = false;
            this.zielOrt.AcceptsTab = false;
            this.zielOrt.ContextMenu = this.rightClick;
            this.zielOrt.HideSelection = false;
            this.zielOrt.Location = new System.Drawing.Point(8, 93);
            this.zielOrt.MaxLength = 32767;
            this.zielOrt.Multiline = false;
            this.zielOrt.Name = "zielOrt";
            this.zielOrt.PasswordChar = '\0';
            this.zielOrt.ReadOnly = false;
            this.zielOrt.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.zielOrt.Size = new System.Drawing.Size(223, 26);
            this.zielOrt.TabIndex = 2;
            this.zielOrt.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.zielOrt.WordWrap = false;
            this.zielOrt.LostFocus += new System.EventHandler(this.zielOrt_LostFocus);
            this.zielOrt.GotFocus += new System.EventHandler(this.zielOrt_GotFocus);
            // 
            // Abfahrtsort
            // 
            this.Abfahrtsort.Location = new System.Drawing.Point(10, 29);
            this.Abfahrtsort.Name = "Abfahrtsort";
            this.Abfahrtsort.Size = new System.Drawing.Size(100, 20);
            this.Abfahrtsort.Text = "Abfahrtsort";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Zielort";
            // 
            // senseRadioControl2
            // 
            this.senseRadioControl2.GroupName = "g1";
            this.senseRadioControl2.Location = new System.Drawing.Point(160, 133);
            this.senseRadioControl2.Name = "senseRadioControl2";
            this.senseRadioControl2.Size = new System.Drawing.Size(71, 18);
            this.senseRadioControl2.Status = StedySoft.SenseSDK.ItemStatus.Checked;
            this.senseRadioControl2.TabIndex = 5;
            this.senseRadioControl2.Text = "Ankunft";
            this.senseRadioControl2.OnStatusChanged += new StedySoft.SenseSDK.SenseRadioControl.StatusEventHandler(this.senseRadioControl2_OnStatusChanged);
            // 
            // senseRadioControl1
            // 
            this.senseRadioControl1.GroupName = "g1";
            this.senseRadioControl1.Location = new System.Drawing.Point(88, 133);
            this.senseRadioControl1.Name = "senseRadioControl1";
            this.senseRadioControl1.Size = new System.Drawing.Size(71, 18);
            this.senseRadioControl1.Status = StedySoft.SenseSDK.ItemStatus.None;
            this.senseRadioControl1.TabIndex = 4;
            this.senseRadioControl1.Text = "Abfahrt";
            this.senseRadioControl1.OnStatusChanged += new StedySoft.SenseSDK.SenseRadioControl.StatusEventHandler(this.senseRadioControl1_OnStatusChanged);
            // 
            // zeit
            // 
            this.zeit.AcceptsReturn = false;
            this.zeit.AcceptsTab = false;
            this.zeit.HideSelection = true;
            this.zeit.Location = new System.Drawing.Point(8, 129);
            this.zeit.MaxLength = 32767;
            this.zeit.Multiline = false;
            this.zeit.Name = "zeit";
            this.zeit.PasswordChar = '\0';
            this.zeit.ReadOnly = false;
            this.zeit.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.zeit.Size = new System.Drawing.Size(74, 26);
            this.zeit.TabIndex = 3;
            this.zeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.zeit.WordWrap = false;
            this.zeit.LostFocus += new System.EventHandler(this.zeit_LostFocus);
            this.zeit.GotFocus += new System.EventHandler(this.zeit_GotFocus);
            // 
            // senseCheckboxControl1
            // 
            this.senseCheckboxControl1.Enabled = false;
            this.senseCheckboxControl1.Location = new System.Drawing.Point(8, 203);
            this.senseCheckboxControl1.Name = "senseCheckboxControl1";
            this.senseCheckboxControl1.Size = new System.Drawing.Size(214, 19);
            this.senseCheckboxControl1.Status = StedySoft.SenseSDK.ItemStatus.None;
            this.senseCheckboxControl1.TabIndex = 9;
            this.senseCheckboxControl1.Text = "Schnelle Verbindung bevorzugen";
            this.senseCheckboxControl1.OnStatusChanged += new StedySoft.SenseSDK.SenseCheckboxControl.StatusEventHandler(this.senseCheckboxControl1_OnStatusChanged);
            // 
            // senseCheckboxControl2
            // 
            this.senseCheckboxControl2.Location = new System.Drawing.Point(8, 233);
            this.senseCheckboxControl2.Name = "senseCheckboxControl2";
            this.senseCheckboxControl2.Size = new System.Drawing.Size(214, 19);
            this.senseCheckboxControl2.Status = StedySoft.SenseSDK.ItemStatus.Checked;
            this.senseCheckboxControl2.TabIndex = 10;
            this.senseCheckboxControl2.Text = "Nur Nahverkehr";
            this.senseCheckboxControl2.OnStatusChanged += new StedySoft.SenseSDK.SenseCheckboxControl.StatusEventHandler(this.senseCheckboxControl2_OnStatusChanged);
            // 
            // pbDate
            // 
            this.pbDate.Location = new System.Drawing.Point(0, 159);
            this.pbDate.Name = "pbDate";
            this.pbDate.ShowBottomSeparator = false;
            this.pbDate.Size = new System.Drawing.Size(250, 36);
            this.pbDate.TabIndex = 3;
            this.pbDate.ShowTopSeparator = false;
            // 
            // senseButtonControl1
            // 
            this.senseButtonControl1.Location = new System.Drawing.Point(204, 43);
            this.senseButtonControl1.Name = "senseButtonControl1";
            this.senseButtonControl1.Size = new System.Drawing.Size(29, 28);
            this.senseButtonControl1.TabIndex = 13;
            this.senseButtonControl1.Text = "ʘ";
            this.senseButtonControl1.Click += new System.EventHandler(this.senseButtonControl1_Click);
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel.Controls.Add(this.label);
            this.panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel.Location = new System.Drawing.Point(0, 294);
            this.panel.Name = "panel";
            this.panel.Visible = false;
            this.panel.Size = new System.Drawing.Size(240, 20);
            // 
            // label
            // 
            this.label.Location = new System.Drawing.Point(4, 4);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(233, 16);
            this.label.Text = "";
            this.label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(201, 220, 233);
            this.ClientSize = new System.Drawing.Size(240, 314);
            this.ControlBox = false;
            this.Controls.Add(this.senseButtonControl1);
            this.Controls.Add(this.senseCheckboxControl2);
            this.Controls.Add(this.zielOrt);
            this.Controls.Add(this.Origin);
            this.Controls.Add(this.senseCheckboxControl1);
            this.Controls.Add(this.zeit);
            this.Controls.Add(this.senseRadioControl2);
            this.Controls.Add(this.senseRadioControl1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Abfahrtsort);
            this.Controls.Add(this.Search);
            this.Controls.Add(this.senseHeaderCtrl);
            this.Controls.Add(this.pbDate);
            this.Controls.Add(this.panel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "MainForm";
            this.Text = "MobileConnections";
            this.Load += new System.EventHandler(this.MainForm_load);
            this.Closed += new System.EventHandler(this.MainForm_Closed);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.ResumeLayout(false);

        }
		#endregion


		private void MainForm_load(object sender, System.EventArgs e)
		{
			Program.db.connect();
			this.BackColor = SenseColors.List_Background;
            // Date and Time Picker
			DateTime aktuellesDateTime = DateTime.Now;
			pbDate.PrimaryText = aktuellesDateTime.ToLongDateString();
			pbDate.Click += new EventHandler(this.pbDate_Click);

			int currentHour = aktuellesDateTime.Hour; 
			int currentMin = aktuellesDateTime.Minute;
			// Hour and minute are not zero-padded, so 9 hours 5 minutes becomes "9:5".
			zeit.Text     = currentHour + ":" + currentMin;

			Search.Click +=new EventHandler(this.startSearch);
		}

	
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Runs on the thread started by senseButtonControl1_Click, so every change to a control
		/// goes through setTextToField or changeBottomPanel.
		/// </summary>
		private void loadRIL()
		{
			this.changeBottomPanel("Lade deine Position");
			RIL.RILCELLTOWERINFO info = RIL.GetCellTowerInfo();
			// Asks the radio again every 10 ms until it reports a cell, for three seconds at most.
			int tries = 0;
			while(info == null && tries++ < 300)
			{
				System.Threading.Thread.Sleep(10);
				info = RIL.GetCellTowerInfo();
			}
			if(info == null)
			{
				setTextToField("Fehler.");
				changeBottomPanel(null);
				return;
			}

			myLocation loc = new myLocation();

			// The five values are country code, network code, area code and cell ID, followed by
			// the string "False".
			string[] data = {info.dwMobileCountryCode.ToString(), info.dwMobileNetworkCode.ToString(), info.dwLocationAreaCode.ToString(), info.dwCellID.ToString(), false.ToString()};

			string str = loc.GetLatLng(data);

			// Replacing commas with dots and splitting on '|' turns "48,1|11,5" into ["48.1",
			// "11.5"]; getCity is then called with "11.5" first and "48.1" second.
			str = str.Replace(",", ".");
		    string[] coordinates = str.Split('|');
			ArrayList cities = Program.b.getCity(coordinates[1],coordinates[0]);
			// If the city list is empty, cities[0] throws and the box shows "Fehler." instead.
			try
			{
				setTextToField( cities[0].ToString());
			}
			catch(Exception)
			{
				setTextToField("Fehler.");
			}

			changeBottomPanel(null);
		}

		private delegate void SetTextCallback(string text);

		/// <summary>
		/// Passing text shows the panel with that text, and passing null hides it; when called off
		/// the UI thread, the method re-runs itself through Program.m.Invoke.
		/// </summary>
		public void changeBottomPanel(string paneltitel)
		{
			// Asks the form: the panel has no handle while hidden, and under Mono such a control never asks for Invoke.
			if (this.InvokeRequired){ 

			SetTextCallback d = new SetTextCallback(changeBottomPanel); 
			Program.m.Invoke(d, new object[] { paneltitel }); 
				
			} else { 

				if(paneltitel!=null)
				{
					this.panel.Visible = true;
					this.label.Text=paneltitel;
				}else
				{
					this.panel.Visible=false;
				}
			}
		}

		private void OnDateTimeItemDateTimeChanged(object Sender, System.DateTime DateTime)
		{

		}

		private void startSearch(object Sender, System.EventArgs e)
		{
			
			

			this.changeBottomPanel("Starte Verbindungssuche");
			// Update repaints the panel now, because the load call below blocks the UI thread
			// until it returns.
			this.Update();

			try
			{
				// Reads the date back from the long date text on pbDate; if parsing fails, the
				// catch block shows "Fehler.".
				System.DateTime dt = DateTime.Parse(pbDate.PrimaryText);


				// replace string
				string date = dt.Day+"."+dt.Month+"."+dt.Year;
				string typ = "depart";
				if(!isdept)
				{ typ="arrive";}
				string nahverkehrOnly="";
					if(nahverkehr)
					{
						nahverkehrOnly="&P=8";
					}

				string optimize="";
					if(schnelleVerbindung)
					{
					 optimize="&optimize=0";
					}
				
				this.changeBottomPanel("Lade Daten vom Server");
				this.Update();

				gotData = Program.b.load(Origin.Text, zielOrt.Text, zeit.Text, date, typ,nahverkehrOnly,optimize);
				if(gotData!=null)
				{
					// The panel is hidden before the modal dialog opens, and the dialog is
					// disposed once it closes.
					using (ResultForm newResult = new ResultForm(gotData))
					{
						this.changeBottomPanel(null);
						newResult.ShowDialog();
					}
				}else
				{
					this.changeBottomPanel("Server nicht erreichbar");
					this.Update();
				}
			
			}catch(Exception)
			{
				this.changeBottomPanel("Fehler.");
			}


		}


		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			this.Show ();
		}

		/// <summary>
		/// Both radio handlers set the flag on any status change, whatever Status holds.
		/// </summary>
		private void senseRadioControl1_OnStatusChanged(object Sender, ItemStatus Status)
		{
			// selected departure
			this.isdept=true;
		}

		private void senseRadioControl2_OnStatusChanged(object Sender, ItemStatus Status)
		{
			this.isdept=false;
		}

		private void senseCheckboxControl2_OnStatusChanged(object Sender, ItemStatus Status)
		{
			// Toggles instead of reading Status, so this flag stays correct only while every
			// status change raises exactly one event.
			if(!this.nahverkehr)
			{
				this.nahverkehr=true;
			}else
			{
				this.nahverkehr=false;
			}
		}

		/// <summary>
		/// Opens the calendar on the date the button currently shows and writes the new date back
		/// only when the user confirms with OK.
		/// </summary>
		private void pbDate_Click(object sender, EventArgs e)
		{
			DateTime currentDate = DateTime.Parse((sender as myPanelButton).PrimaryText);
			DialogResult result = SenseCalendarBox.Show(ref currentDate);
			if(result == DialogResult.OK)
			{
				
				(sender as myPanelButton).PrimaryText = currentDate.ToLongDateString();
			}
		}

		
		/// <summary>
		/// Flips the flag the same way as the local-transport handler, again without reading
		/// Status.
		/// </summary>
		private void senseCheckboxControl1_OnStatusChanged(object Sender, ItemStatus Status)
		{
			if(!this.schnelleVerbindung)
			{
				this.schnelleVerbindung=true;
			}else
			{
				this.schnelleVerbindung=false;
			}
		}

		private void Origin_GotFocus(object sender, System.EventArgs e)
		{
			sip.Enabled = true;
		}

		private void Origin_LostFocus(object sender, System.EventArgs e)
		{
			sip.Enabled=false;
		}

		private void zielOrt_GotFocus(object sender, System.EventArgs e)
		{
			sip.Enabled = true;
		}

		private void zielOrt_LostFocus(object sender, System.EventArgs e)
		{
			sip.Enabled=false;
		}

		private void zeit_GotFocus(object sender, System.EventArgs e)
		{
			sip.Enabled = true;
		}

		private void zeit_LostFocus(object sender, System.EventArgs e)
		{
			sip.Enabled=false;
		}

		/// <summary>
		/// Detaches the date handler, calls Application.Exit while ignoring any exception, then
		/// closes this form.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			pbDate.Click -=new EventHandler(this.pbDate_Click);
			try{
				Application.Exit();
			}catch(Exception){}
			this.Close ();
		}

		/// <summary>
		/// Doing the cell lookup, which polls for up to three seconds, on a background thread keeps
		/// the form responsive; IsBackground lets the process exit without waiting for that thread.
		/// </summary>
		private void senseButtonControl1_Click(object sender, System.EventArgs e)
		{
			Thread newT = new Thread(new ThreadStart(loadRIL));
			newT.IsBackground = true;
			newT.Start();
		}

		/// <summary>
		/// Polls isFixed every 100 ms with no time limit, then writes its message into the origin
		/// box through Program.m.
		/// </summary>
		private void startGPS()
		{

			Console.Write("Fireing Up the GPS");
			GPSClass gpsClass = new GPSClass();

			while(!gpsClass.isFixed)
			{
			System.Threading.Thread.Sleep(100);
			}

			Program.m.setTextToField("GPS is Found");
		}

		/// <summary>
		/// Checks InvokeRequired on Origin and marshals the call through Program.m, so loadRIL can
		/// call this method from its worker thread.
		/// </summary>
		public void setTextToField(string input)
		{
			if (this.Origin.InvokeRequired){ 

				SetTextCallback d = new SetTextCallback(setTextToField); 
				Program.m.Invoke(d, new object[] { input }); 
				
			} else { 					
					this.Origin.Text=input;
			}
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			SenseMessageBox.Show("written by Sample Author - author.example", "About", SenseMessageBoxButtons.OK);
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			Favorites fav = new Favorites();
			
			fav.ShowDialog();
		}



		/// <summary>
		/// Closes the connection that Program.db.connect opened in MainForm_load.
		/// </summary>
		private void MainForm_Closed(object sender, System.EventArgs e)
		{
			Program.db.connection.Close();
		}

		/// <summary>
		/// Public, so other code can fill both the origin and destination boxes at once.
		/// </summary>
		public void AddCitiesToGui(string start, string end)
		{
			Origin.Text=start;
			zielOrt.Text=end;

		}

		/// <summary>
		/// Runs the same search as the Search button; startSearch does not use its sender or event
		/// arguments, so null works for both.
		/// </summary>
		private void menuItem3_Click_1(object sender, System.EventArgs e)
		{
			this.startSearch(null,null);
		}

		private void Origin_Click(object sender, System.EventArgs e)
		{
	
		}

		/// <summary>
		/// Casts the control that opened the menu to SenseTextboxControl; both boxes that use this
		/// menu are of that type.
		/// </summary>
		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			((SenseTextboxControl)rightClick.SourceControl).Paste();
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			((SenseTextboxControl)rightClick.SourceControl).Copy();
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			((SenseTextboxControl)rightClick.SourceControl).Cut();
		}

		/// <summary>
		/// Deletes the selection by replacing it with an empty string.
		/// </summary>
		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			((SenseTextboxControl)rightClick.SourceControl).SelectedText = "";
		}

		/// <summary>
		/// Keeps the date button as wide as the form after each resize.
		/// </summary>
		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			pbDate.Width=this.Width;
		}
	}
}
