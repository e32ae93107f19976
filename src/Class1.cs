/*
 * Provides two Windows Forms UI types built on the Sense SDK drawing helpers. myPanelButton paints
 * itself into an off-screen bitmap that stays cached until a text or separator change, a press, a
 * release or a resize discards it, and OnPaint then rebuilds it. GpsResultSet is a form that takes
 * a flat ArrayList of alternating name and detail entries and shows each pair as one panel item
 * under a divider.
 */
using System;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using SharpGps;
using System.Drawing;
using System.Collections;
using System.Data.SqlServerCe;

namespace mobileConnections
{
	public class myPanelButton : Control
	{
		#region Constructor
		public myPanelButton()
		{
		}
		#endregion
		#region Destructor
		/// <summary>
		/// The finalizer releases the cached bitmap and its Graphics.
		/// </summary>
		~myPanelButton()
		{
			_destroyBufferGraphics();
		}
		#endregion

		#region Members
		/// <summary>
		/// The off-screen buffer; null means stale, and the next OnPaint redraws it from the
		/// current state.
		/// </summary>
		private Bitmap _bitmap = null;
		private Graphics _graphics = null;

		private bool _showPressed = false;
		private bool _showTopSeparator = false;
		private bool _showBottomSeparator = true;

		private string _primaryText = string.Empty;
		private string _secondaryText = string.Empty;
		#endregion

		#region Private Methods
		/// <summary>
		/// The bitmap takes the control's size at the time it is created, which is why OnResize
		/// discards it.
		/// </summary>
		private void _createBufferGraphics()
		{
			_bitmap = new Bitmap(base.Width, base.Height);
			_graphics = Graphics.FromImage(_bitmap);
		}

		private void _destroyBufferGraphics()
		{
			if (_graphics != null)
			{
				_graphics.Dispose();
				_graphics = null;
			}

			if (_bitmap != null)
			{
				_bitmap.Dispose();
				_bitmap = null;
			}
		}
		#endregion

		#region Public Properties
		public string PrimaryText
		{
			get { return _primaryText; }
			set
			{
				if (value != _primaryText)
				{
					_primaryText = value;
					_destroyBufferGraphics();
					Invalidate();
				}
			}
		}

		public string SecondaryText
		{
			get { return _secondaryText; }
			set
			{
				if (value != _secondaryText)
				{
					_secondaryText = value;
					_destroyBufferGraphics();
					Invalidate();
				}
			}
		}

		public bool ShowBottomSeparator
		{
			get { return _showBottomSeparator; }
			set	{ _showBottomSeparator = value; _destroyBufferGraphics(); Invalidate(); }
		}

		public bool ShowTopSeparator
		{
			get { return _showTopSeparator; }
			set	{ _showTopSeparator = value; _destroyBufferGraphics(); Invalidate(); }
		}

		#endregion

		#region Event Handlers
		/// <summary>
		/// Press and release only toggle _showPressed and drop the buffer, so the selected image
		/// appears or disappears on the next paint.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			_showPressed = true;
			_destroyBufferGraphics();
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			_showPressed = false;
			_destroyBufferGraphics();
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// All drawing happens only when the buffer was discarded; otherwise the cached bitmap
			// is reused as is.
			if (_bitmap == null)
			{
				Rectangle bounds = new Rectangle(0, 0, Width, Height);
				_createBufferGraphics();

				_graphics.Clear(SenseColors.List_Background);

				if (_showPressed)
					SenseAPIs.SenseImage.Panel.Draw.SelectedImage(_graphics, bounds);

				if (_showTopSeparator)
					SenseAPIs.SenseImage.Panel.Draw.SeparatorImage(_graphics, 0, 0);

				if (_showBottomSeparator)
					SenseAPIs.SenseImage.Panel.Draw.SeparatorImage(_graphics, bounds);

				SenseAPIs.SenseFont.Panel.Draw.PrimaryText(_graphics, _primaryText, bounds, 0, 0, !_secondaryText.Equals(""), Enabled, _showPressed);
				SenseAPIs.SenseFont.Panel.Draw.SecondaryText(_graphics, _secondaryText, bounds, 0, 0, !_primaryText.Equals(""), Enabled, _showPressed);
			}

			e.Graphics.DrawImage(_bitmap, 0, 0);
		}

		/// <summary>
		/// Left empty so the default background erase is skipped; the full-size bitmap covers the
		/// whole control.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			//Kill background drawing
		}

		protected override void OnResize(EventArgs e)
		{
			_destroyBufferGraphics();
			Invalidate();
		}
		#endregion
	}
	
	public class GpsResultSet : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		public GpsResultSet(ArrayList resultset)
		{
			
			InitializeComponent();
			startItems(resultset);
		}
		private void startItems(ArrayList resset)
		{
			SensePanelDividerItem dividerItem = new SensePanelDividerItem("Haltestellen in deiner Nähe", "Haltestellen in deiner Nähe");
			this.senseListCtrl.AddItem(dividerItem);

			int detailsIndex=0;
			int nameIndex=0;
			// Entries are read in pairs at nameIndex and nameIndex+1. For example, a Count of 5
			// gives 2 items from indices 0,1 and 2,3, and entry 4 is ignored.
			for(int i = 0 ; i < resset.Count/2;i++)
			{
				detailsIndex = nameIndex+1;
				
				SensePanelItem item = new SensePanelItem("item" + i);
				item.ShowSeparator = true;
				item.PrimaryText = resset[nameIndex].ToString();
				item.SecondaryText = resset[detailsIndex].ToString();
				this.senseListCtrl.AddItem(item);
				nameIndex = detailsIndex+1;
			}
		}


		/// <summary>
		/// Releases the components container when disposing is true, then defers to the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.senseHeaderCtrl = new StedySoft.SenseSDK.SenseHeaderControl();
			this.senseListCtrl = new StedySoft.SenseSDK.SenseListControl();
			this.SuspendLayout();
			// 
			// senseHeaderCtrl
			// 
			this.senseHeaderCtrl.Dock = System.Windows.Forms.DockStyle.Top;
			this.senseHeaderCtrl.Location = new System.Drawing.Point(0, 0);
			this.senseHeaderCtrl.Name = "senseHeaderCtrl";
			this.senseHeaderCtrl.Size = new System.Drawing.Size(240, 25);
			this.senseHeaderCtrl.TabIndex = 1;
			this.senseHeaderCtrl.Text = "Haltestellen in deiner Nähe";
			// 
			// senseListCtrl
			// 
			this.senseListCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.senseListCtrl.ForeColor = System.Drawing.SystemColors.AppWorkspace;
			this.senseListCtrl.IsSecondaryScrollType = false;
			this.senseListCtrl.Location = new System.Drawing.Point(0, 25);
			this.senseListCtrl.MinimumMovement = 15;
			this.senseListCtrl.Name = "senseListCtrl";
			this.senseListCtrl.ShowScrollIndicator = true;
			this.senseListCtrl.Size = new System.Drawing.Size(240, 289);
			this.senseListCtrl.Springback = 0.35f;
			this.senseListCtrl.TabIndex = 2;
			this.senseListCtrl.ThreadSleep = 100;
			this.senseListCtrl.TopIndex = 0;
			this.senseListCtrl.Velocity = 0.9f;
			// 
			// GpsResultSet
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 314);
			this.Controls.Add(this.senseListCtrl);
			this.Controls.Add(this.senseHeaderCtrl);
			this.Menu = this.mainMenu1;
			this.Name = "GpsResultSet";
			this.Text = "GpsResultSet";
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.MainMenu mainMenu1;
		private StedySoft.SenseSDK.SenseHeaderControl senseHeaderCtrl;
		private StedySoft.SenseSDK.SenseListControl senseListCtrl;
	}
}
