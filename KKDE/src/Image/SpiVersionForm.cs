/*
 * A fixed-size dialog that shows, read-only, the plug-in information text PicturePanel.GetSpiInfo
 * returns when the form is built. The text box is added before the bottom-docked button, so
 * docking gives it only the space above the button; the OK button's DialogResult closes the form
 * when it is shown modally.
 */
using System.Drawing;
using System.Windows.Forms;

namespace KKDE.Image
{
	/// <summary>
	/// Susie Plug-in の情報を表示するウィンドウ
	/// </summary>
	public class SpiVersionForm : Form
	{
		public SpiVersionForm(PicturePanel picPanel)
		{
			TextBox infoText = new TextBox();
			infoText.Multiline = true;
			infoText.ReadOnly = true;
			infoText.Dock = DockStyle.Fill;
			infoText.Text = picPanel.GetSpiInfo();

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.Dock = DockStyle.Bottom;
			okButton.DialogResult = DialogResult.OK;

			Controls.Add(infoText);
			Controls.Add(okButton);
			AcceptButton = okButton;
			ClientSize = new Size(360, 200);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Susie Plug-in の情報";
		}
	}
}
