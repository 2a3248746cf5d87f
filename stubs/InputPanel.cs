// Stand-in for the Pocket PC's soft input panel (Microsoft.WindowsCE.Forms.InputPanel), which a
// desktop has not: it only keeps the Enabled flag that the forms set, and shows nothing.
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		public bool Enabled { get; set; }
	}
}
