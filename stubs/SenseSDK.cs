// Stand-in for the StedySoft SenseSDK phone UI library: its controls, colours and panel drawing calls,
// built on Windows Forms, with only the members the program calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using StedySoft.SenseSDK.DrawingCE;

namespace StedySoft.SenseSDK
{
	public enum ItemStatus
	{
		None,
		Checked
	}

	public class SenseHeaderControl : Label
	{
		public SenseHeaderControl()
		{
			Font = new Font(Font, FontStyle.Bold);
			BackColor = SystemColors.ActiveCaption;
			ForeColor = SystemColors.ActiveCaptionText;
		}
	}

	public class SenseTextboxControl : TextBox
	{
	}

	public class SenseButtonControl : Button
	{
	}

	public class SenseCheckboxControl : CheckBox
	{
		public delegate void StatusEventHandler(object Sender, ItemStatus Status);
		public event StatusEventHandler OnStatusChanged;

		public ItemStatus Status
		{
			get { return Checked ? ItemStatus.Checked : ItemStatus.None; }
			set { Checked = value == ItemStatus.Checked; }
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			if (OnStatusChanged != null)
				OnStatusChanged(this, Status);
		}
	}

	/// <summary>
	/// Radios group by GroupName among their siblings; the one leaving Checked raises OnStatusChanged
	/// before the one entering it.
	/// </summary>
	public class SenseRadioControl : RadioButton
	{
		public delegate void StatusEventHandler(object Sender, ItemStatus Status);
		public event StatusEventHandler OnStatusChanged;

		public SenseRadioControl()
		{
			AutoCheck = false;
		}

		public string GroupName { get; set; }

		public ItemStatus Status
		{
			get { return Checked ? ItemStatus.Checked : ItemStatus.None; }
			set
			{
				if (value == ItemStatus.Checked && Parent != null)
					foreach (Control control in Parent.Controls)
					{
						SenseRadioControl other = control as SenseRadioControl;
						if (other != null && other != this && other.GroupName == GroupName)
							other.Status = ItemStatus.None;
					}
				Checked = value == ItemStatus.Checked;
			}
		}

		// Not handed on: RadioButton's own click would toggle the radio under Mono.
		protected override void OnClick(EventArgs e)
		{
			Status = ItemStatus.Checked;
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			if (OnStatusChanged != null)
				OnStatusChanged(this, Status);
		}
	}

	/// <summary>
	/// A scrolling list that stacks its items from the top.
	/// </summary>
	public class SenseListControl : FlowLayoutPanel
	{
		public SenseListControl()
		{
			FlowDirection = FlowDirection.TopDown;
			WrapContents = false;
			AutoScroll = true;
		}

		/// <summary>
		/// These settings are only stored in this stub and change nothing, unlike SenseSDK's list,
		/// which uses them for its scrolling.
		/// </summary>
		public bool IsSecondaryScrollType { get; set; }
		public int MinimumMovement { get; set; }
		public bool ShowScrollIndicator { get; set; }
		public float Springback { get; set; }
		public int ThreadSleep { get; set; }
		public int TopIndex { get; set; }
		public float Velocity { get; set; }

		public void AddItem(SensePanelItem item)
		{
			item.Margin = Padding.Empty;
			item.Width = ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
			Controls.Add(item);
		}
	}

	public class SensePanelItem : Control
	{
		public SensePanelItem(string name)
		{
			Name = name;
			Height = 40;
			BackColor = SenseColors.List_Background;
			PrimaryText = string.Empty;
			SecondaryText = string.Empty;
		}

		public bool ShowSeparator { get; set; }
		public string PrimaryText { get; set; }
		public string SecondaryText { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle bounds = ClientRectangle;
			e.Graphics.Clear(BackColor);
			if (ShowSeparator)
				SenseAPIs.SenseImage.Panel.Draw.SeparatorImage(e.Graphics, bounds);
			SenseAPIs.SenseFont.Panel.Draw.PrimaryText(e.Graphics, PrimaryText, bounds, 0, 0, SecondaryText != "", Enabled, false);
			SenseAPIs.SenseFont.Panel.Draw.SecondaryText(e.Graphics, SecondaryText, bounds, 0, 0, PrimaryText != "", Enabled, false);
		}
	}

	public class SensePanelDividerItem : SensePanelItem
	{
		public SensePanelDividerItem(string name, string text) : base(name)
		{
			Height = 22;
			BackColor = SystemColors.ControlLight;
			PrimaryText = text;
		}
	}

	public static class SenseCalendarBox
	{
		/// <summary>
		/// Lets the user pick a day; the date is changed only when the answer is OK.
		/// </summary>
		public static DialogResult Show(ref DateTime date)
		{
			using (Form box = new Form())
			{
				// A spinner: Mono's month calendar draws no days here.
				DateTimePicker picker = new DateTimePicker();
				picker.ShowUpDown = true;
				picker.Width = 220;
				picker.Value = date;
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.Location = new Point(0, picker.Bottom + 4);
				Button cancel = new Button();
				cancel.Text = "Abbrechen";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.Location = new Point(ok.Right + 4, ok.Top);
				box.Controls.AddRange(new Control[] { picker, ok, cancel });
				box.AcceptButton = ok;
				box.CancelButton = cancel;
				box.ClientSize = new Size(Math.Max(picker.Width, cancel.Right), ok.Bottom + 4);
				box.Text = "Datum";

				DialogResult result = box.ShowDialog();
				if (result == DialogResult.OK)
					date = picker.Value;
				return result;
			}
		}
	}

	public enum SenseMessageBoxButtons
	{
		OK
	}

	public static class SenseMessageBox
	{
		public static DialogResult Show(string text, string caption, SenseMessageBoxButtons buttons)
		{
			return MessageBox.Show(text, caption, (MessageBoxButtons)buttons);
		}
	}

	public static class SenseAPIs
	{
		public static class SenseImage
		{
			public static class Panel
			{
				public static class Draw
				{
					public static void SelectedImage(Graphics graphics, Rectangle bounds)
					{
						graphics.FillRectangle(SystemBrushes.Highlight, bounds);
					}

					public static void SeparatorImage(Graphics graphics, int x, int y)
					{
						graphics.DrawLine(SystemPens.ControlDark, x, y, graphics.VisibleClipBounds.Right, y);
					}

					public static void SeparatorImage(Graphics graphics, Rectangle bounds)
					{
						SeparatorImage(graphics, bounds.Left, bounds.Bottom - 1);
					}
				}
			}
		}

		public static class SenseFont
		{
			public static class Panel
			{
				/// <summary>
				/// The primary line takes the upper half and the secondary the lower half when the other
				/// line has text; alone, a line is centred in the bounds.
				/// </summary>
				public static class Draw
				{
					public static void PrimaryText(Graphics graphics, string text, Rectangle bounds, int x, int y, bool otherHasText, bool enabled, bool pressed)
					{
						Line(graphics, text, bounds, x, y, otherHasText ? 0 : -1, FontStyle.Bold, enabled, pressed);
					}

					public static void SecondaryText(Graphics graphics, string text, Rectangle bounds, int x, int y, bool otherHasText, bool enabled, bool pressed)
					{
						Line(graphics, text, bounds, x, y, otherHasText ? 1 : -1, FontStyle.Regular, enabled, pressed);
					}

					// half: 0 the upper, 1 the lower, -1 the whole bounds.
					private static void Line(Graphics graphics, string text, Rectangle bounds, int x, int y, int half, FontStyle style, bool enabled, bool pressed)
					{
						Rectangle line = half < 0 ? bounds : new Rectangle(bounds.X, bounds.Y + half * bounds.Height / 2, bounds.Width, bounds.Height / 2);
						line.Offset(x + 6, y);
						Color color = pressed ? SystemColors.HighlightText : enabled ? SystemColors.ControlText : SystemColors.GrayText;
						using (Font font = new Font(FontFamily.GenericSansSerif, 9, style))
						using (Brush brush = new SolidBrush(color))
						using (StringFormat format = new StringFormat())
						{
							format.LineAlignment = StringAlignment.Center;
							graphics.DrawString(text, font, brush, line, format);
						}
					}
				}
			}
		}
	}
}

namespace StedySoft.SenseSDK.DrawingCE
{
	public static class SenseColors
	{
		public static Color List_Background { get { return Color.White; } }
	}
}

namespace StedySoft.SenseSDK.DrawingCE.SenseAPIs
{
	public static class Resolution
	{
		public static bool ScreenIsVGA { get { return Screen.PrimaryScreen.Bounds.Width >= 480; } }
	}
}
