// Stand-in for the host's SDK (BradeVel.BaseClasses.EditDriver): the HMI editor supplies the real one.
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	// IPv4 address box: takes digits and dots only.
	public class IPControl : TextBox
	{
		public IPControl()
		{
			MaxLength = 15;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
				e.Handled = true;
			base.OnKeyPress(e);
		}
	}
}
