using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using mobileConnections;
using StedySoft.SenseSDK;
using Xunit;

namespace tests
{
	public class StartTests : App
	{
		[Fact]
		public void MainWindowShowsHeaderTodayAndTime()
		{
			Assert.Equal("DB Verkehrsinfo", find<SenseHeaderControl>(form, "senseHeaderCtrl").Text);
			Assert.Equal(DateTime.Now.ToLongDateString(), find<myPanelButton>(form, "pbDate").PrimaryText);
			// Hours and minutes are not padded, so at 8:05 the expected text is "8:5".
			Assert.Equal(DateTime.Now.Hour + ":" + DateTime.Now.Minute, find<SenseTextboxControl>(form, "zeit").Text);
		}

		[Fact]
		public void DateButtonFollowsTheFormsWidth()
		{
			form.Width = 300;
			Assert.Equal(300, find<myPanelButton>(form, "pbDate").Width);
		}
	}

	public class UpdateTests : App
	{
		// Runs the check as Program does once the window is shown and returns the status bar's texts until it hides
		// or shows the stop text.
		private List<string> statusTexts(string stop)
		{
			List<string> texts = new List<string>();
			// Built as startUpdate builds it, but with the culture set before Start.
			Thread update = new Thread(new ThreadStart(new Autoupdate().doUpdate));
			update.IsBackground = true;
			// As on a German phone, where a comma separates the decimals.
			update.CurrentCulture = new CultureInfo("de-DE");
			update.Start();
			Label label = find<Label>(form, "label");
			Assert.True(waitFor(() =>
			{
				// A text counts only while the panel is visible and only when it differs from the
				// last one recorded, so a text held over several polls is listed once.
				if (find<Panel>(form, "panel").Visible && (texts.Count == 0 || texts[texts.Count - 1] != label.Text))
					texts.Add(label.Text);
				// With a null stop, only the end of the update thread stops the wait.
				return !update.IsAlive || texts.Contains(stop);
			}));
			// The check takes the abort for an unreachable server and says so once more before it ends.
			update.Abort();
			waitFor(() => !update.IsAlive);
			return texts;
		}

		[Fact]
		public void SameVersionShowsActualVersionThenHides()
		{
			// The server's version.txt holds 1.0, as the next test's expected texts show, so it
			// equals Program.version.
			Assert.Equal(new[] { "Sie haben die aktuelle Version" }, statusTexts(null));
			Assert.False(find<Panel>(form, "panel").Visible);
		}

		[Fact]
		public void HigherVersionCyclesToTheDownloadAddress()
		{
			// Lowering the static version makes the server's 1.0 count as newer; finally puts it
			// back for later tests.
			Program.version = 0.9;
			try
			{
				Assert.Equal(new[] { "Eine neue Version ist verfügbar", "Lade Version 1.0 herunter unter:", "http://updates.example/m/mc.cab" },
					statusTexts("http://updates.example/m/mc.cab"));
			}
			finally
			{
				Program.version = 1.0;
			}
		}

		[Fact]
		public void NoServerShowsNoUpdateServer()
		{
			withoutServer();
			Assert.Equal(new[] { "Updateserver nicht erreichbar" }, statusTexts(null));
		}

		[Fact]
		public void LanguageEntriesAndMissingOnes()
		{
			Assert.Equal("Keine Internetverbindung", Program.xml.getXMLElement("no_inet"));
			// A key absent from language.xml gives the text "entry missing" rather than null or an
			// exception.
			Assert.Equal("entry missing", Program.xml.getXMLElement("nothing"));
		}
	}

	public class SearchTests : App
	{
		private List<string> search(string origin, string destination, string time)
		{
			find<SenseTextboxControl>(form, "Origin").Text = origin;
			find<SenseTextboxControl>(form, "zielOrt").Text = destination;
			find<SenseTextboxControl>(form, "zeit").Text = time;
			List<string> connections = new List<string>();
			// The result window's list is read inside onDialog before it closes; if no window
			// opens, connections stays empty, as NoServerSaysSo expects.
			using (onDialog(result =>
			{
				foreach (SensePanelItem item in find<SenseListControl>(result, "senseListCtrl").Controls)
					connections.Add(item.PrimaryText + " " + item.SecondaryText);
			}))
				find<SenseButtonControl>(form, "Search").PerformClick();
			return connections;
		}

		[Fact]
		public void AsTheFormOpensItSearchesLocalArrivals()
		{
			// In arrive mode the server keeps the three latest arrivals not after 8:00 and returns
			// them earliest first, hence 7:41, 7:52, 7:55, all RB, RE or S trains.
			Assert.Equal(new[] { "7:01 - 7:41 S 7", "7:20 - 7:52 RB 21", "7:28 - 7:55 RE 1" }, search("Berlin Friedrichstraße", "Potsdam Hbf", "8:0"));
		}

		[Fact]
		public void DeparturesOfAllTrains()
		{
			find<SenseRadioControl>(form, "senseRadioControl1").PerformClick();
			find<SenseCheckboxControl>(form, "senseCheckboxControl2").Status = ItemStatus.None;
			// Departures at or after 7:10, earliest first and three at most; the ICE shows that
			// the train filter is off.
			Assert.Equal(new[] { "7:15 - 7:38 ICE 1001", "7:24 - 7:52 RB 21", "7:32 - 7:55 RE 1" }, search("Berlin Hbf", "Potsdam Hbf", "7:10"));
		}

		[Fact]
		public void NoServerSaysSo()
		{
			withoutServer();
			Assert.Empty(search("Berlin Hbf", "Potsdam Hbf", "7:10"));
			// Without a server no result window opens and the status label carries the message.
			Assert.Equal("Server nicht erreichbar", find<Label>(form, "label").Text);
		}
	}

	public class DateTests : App
	{
		[Fact]
		public void CalendarOkWritesTheDateBack()
		{
			myPanelButton date = find<myPanelButton>(form, "pbDate");
			using (onDialog(box =>
			{
				// Accepting sends OK, so SenseCalendarBox writes the picked day back and the
				// button shows it in the long date format of the current culture.
				box.Controls.OfType<DateTimePicker>().Single().Value = new DateTime(2027, 1, 15);
				((Button)box.AcceptButton).PerformClick();
			}))
				click(date);
			Assert.Equal(new DateTime(2027, 1, 15).ToLongDateString(), date.PrimaryText);
		}
	}

	public class LocateTests : App
	{
		private string locate(string cell)
		{
			// The radio finds the cell only after the button is pressed.
			Environment.SetEnvironmentVariable("CELLTOWER", null);
			SenseTextboxControl origin = find<SenseTextboxControl>(form, "Origin");
			find<SenseButtonControl>(form, "senseButtonControl1").PerformClick();
			// The panel showing means the lookup has begun while the radio still has no cell.
			waitFor(() => find<Panel>(form, "panel").Visible);
			Environment.SetEnvironmentVariable("CELLTOWER", cell);
			// Waits until the field is filled and the panel hidden; a timeout is not asserted and
			// just returns whatever the field holds.
			waitFor(() => origin.Text != "" && !find<Panel>(form, "panel").Visible);
			return origin.Text;
		}

		[Fact]
		public void NearestStationOfTheCell()
		{
			// cells.txt places this cell at a point whose nearest station within 5 km in
			// stations.txt is Berlin Hbf.
			Assert.Equal("Berlin Hbf", locate("262,2,1001,5001"));
		}

		[Fact]
		public void UnknownCellGivesFehler()
		{
			// The cell is missing from cells.txt, so the server answers 404 and the field shows
			// the error text.
			Assert.Equal("Fehler.", locate("262,2,1,1"));
		}

		[Fact]
		public void NoCellFromTheRadioGivesFehler()
		{
			// Null removes the variable, so the stub RIL returns no cell.
			Assert.Equal("Fehler.", locate(null));
		}
	}

	public class FavoritesTests : App
	{
		private void favorites(Action<Form> act)
		{
			using (onDialog(act))
				form.Menu.MenuItems[0].MenuItems[1].PerformClick();
		}

		[Fact]
		public void AddedRouteIsKeptAndChoosingItFillsTheFields()
		{
			// The database outlives the run, so the route is new each time.
			string start = "Berlin Hbf " + DateTime.Now.Ticks;
			favorites(dialog =>
			{
				find<SenseTextboxControl>(dialog, "start").Text = start;
				find<SenseTextboxControl>(dialog, "destination").Text = "Potsdam Hbf";
				// The form's first menu item inserts the typed pair into the table.
				dialog.Menu.MenuItems[0].PerformClick();
			});
			// Closing and reopening shows that the row lives in favorites.sdf, not in the window.
			form.Close();

			open();
			// SensePanelItem has no PerformClick, so click invokes OnClick; item_Click then fills
			// the main window's fields and closes the dialog.
			favorites(dialog => click(find<SenseListControl>(dialog, "senseListCtrl").Controls.Cast<SensePanelItem>().Single(item => item.PrimaryText == start)));
			Assert.Equal(start, find<SenseTextboxControl>(form, "Origin").Text);
			Assert.Equal("Potsdam Hbf", find<SenseTextboxControl>(form, "zielOrt").Text);
		}
	}

	public class MenuTests : App
	{
		[Fact]
		public void AboutShowsItsBox()
		{
			string caption = null;
			using (onDialog(box => caption = box.Text))
				form.Menu.MenuItems[0].MenuItems[2].PerformClick();
			Assert.Equal("About", caption);
		}
	}

	public class TextFieldTests : App
	{
		[Fact]
		public void ContextMenuPastesCopiesCutsAndDeletes()
		{
			SenseTextboxControl origin = find<SenseTextboxControl>(form, "Origin"), destination = find<SenseTextboxControl>(form, "zielOrt");
			ContextMenu menu = origin.ContextMenu;
			// Which field the menu was opened on, as a right click there would set it.
			Action<TextBox, string, int, int> on = (field, item, from, length) =>
			{
				// Sets Mono's private src_control so the menu's handlers act on the chosen field.
				typeof(ContextMenu).GetField("src_control", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, field);
				field.Select(from, length);
				menu.MenuItems.Cast<MenuItem>().Single(menuItem => menuItem.Text == item).PerformClick();
			};
			origin.Text = "Berlin Hbf";
			// Copies "Berlin", the first six characters of "Berlin Hbf".
			on(origin, "Kopieren", 0, 6);
			on(destination, "Einfügen", 0, 0);
			Assert.Equal("Berlin", destination.Text);
			// Cuts " Hbf" (from 6, length 4), leaving "Berlin" in the origin field.
			on(origin, "Ausschneiden", 6, 4);
			Assert.Equal("Berlin", origin.Text);
			// Pasting " Hbf" at the end of "Berlin" gives "Berlin Hbf".
			on(destination, "Einfügen", 6, 0);
			Assert.Equal("Berlin Hbf", destination.Text);
			// Deleting the first seven characters, "Berlin ", leaves "Hbf".
			on(destination, "Löschen", 0, 7);
			Assert.Equal("Hbf", destination.Text);
		}

		[Fact]
		public void SoftKeyboardOnlyWhileATextFieldHasFocus()
		{
			// The soft keyboard is a private field of MainForm, so it is read by reflection.
			InputPanel sip = (InputPanel)typeof(MainForm).GetField("sip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			find<SenseTextboxControl>(form, "zielOrt").Focus();
			Assert.True(sip.Enabled);
			find<SenseButtonControl>(form, "Search").Focus();
			Assert.False(sip.Enabled);
		}
	}

	public class GpsResultSetTests
	{
		[Fact]
		public void ListsFlatPairsAndSkipsAnUnpairedRest()
		{
			// The list alternates name and distance; five entries give two pairs, and the unpaired
			// "rest" is dropped.
			using (GpsResultSet stops = new GpsResultSet(new ArrayList { "Berlin Hbf", "29 m", "Berlin Friedrichstraße", "1325 m", "rest" }))
			{
				Control.ControlCollection items = stops.Controls.OfType<SenseListControl>().Single().Controls;
				// The heading item has no secondary text, so Trim removes the trailing space from
				// its joined text.
				Assert.Equal(new[] { "Haltestellen in deiner Nähe", "Berlin Hbf 29 m", "Berlin Friedrichstraße 1325 m" },
					items.Cast<SensePanelItem>().Select(item => (item.PrimaryText + " " + item.SecondaryText).Trim()));
			}
		}
	}
}
