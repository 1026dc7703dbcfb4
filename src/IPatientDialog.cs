/*
 * Patient dialog base: closes when its patient is missing, inactive or not status 1.
 */
using System.Windows.Forms;

namespace TorvoTro
{
	public class IPatientDialog : Form
	{
		public Patient _patient;

		public virtual void CloseIfInvalid()
		{
			if (this._patient == null || this._patient.status != 1 || !this._patient.IS_PATIENT_ACTIVE)
			{
				base.Close();
			}
		}

		public virtual void ForceClose()
		{
			base.Close();
		}
	}
}
