// Stand-in for the phone's soft keyboard (a device): only Enabled, which the program turns on while a text field has focus.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : Component
	{
		public InputPanel(IContainer container)
		{
			container.Add(this);
		}

		public bool Enabled { get; set; }
	}
}
