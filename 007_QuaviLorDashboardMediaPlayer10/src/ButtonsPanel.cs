using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.MediaPlayer10
{
	/// <summary>
	/// The transport buttons: back, play or pause (one place, one shown), stop and forward. Play
	/// and pause swap over when clicked.
	/// </summary>
	public class ButtonsPanel : UserControl
	{
		public event EventHandler BackButtonClicked;
		public event EventHandler PlayButtonClicked;
		public event EventHandler PauseButtonClicked;
		public event EventHandler StopButtonClicked;
		public event EventHandler ForwardButtonClicked;

		private Button btnBack;
		private Button btnPlay;
		private Button btnPause;
		private Button btnStop;
		private Button btnForward;

		public ButtonsPanel()
		{
			btnBack = AddButton("|<", 0);
			btnPlay = AddButton(">", 1);
			btnPause = AddButton("||", 1);
			btnStop = AddButton("[]", 2);
			btnForward = AddButton(">|", 3);
			EnablePlayButton();
		}

		/// <summary>
		/// A 28-pixel button in column nColumn that raises this panel's matching event.
		/// </summary>
		private Button AddButton(string strText, int nColumn)
		{
			Button btnNew = new Button();
			btnNew.Text = strText;
			btnNew.FlatStyle = FlatStyle.Flat;
			btnNew.Font = new Font("Verdana", 7F, FontStyle.Bold);
			btnNew.ForeColor = Color.White;
			btnNew.BackColor = Color.FromArgb(0, 0, 96);
			btnNew.Bounds = new Rectangle(nColumn * 28, 2, 27, 27);
			btnNew.Click += new EventHandler(Button_Click);
			Controls.Add(btnNew);
			return btnNew;
		}

		private void Button_Click(object sender, EventArgs e)
		{
			EventHandler ehClicked = null;
			if (sender == btnBack)
				ehClicked = BackButtonClicked;
			else if (sender == btnPlay)
			{
				EnablePauseButton();
				ehClicked = PlayButtonClicked;
			}
			else if (sender == btnPause)
			{
				EnablePlayButton();
				ehClicked = PauseButtonClicked;
			}
			else if (sender == btnStop)
				ehClicked = StopButtonClicked;
			else
				ehClicked = ForwardButtonClicked;
			if (ehClicked != null)
				ehClicked(this, EventArgs.Empty);
		}

		/// <summary>
		/// Shows the play button in place of pause.
		/// </summary>
		public void EnablePlayButton()
		{
			btnPause.Visible = false;
			btnPlay.Visible = true;
		}

		/// <summary>
		/// Shows the pause button in place of play.
		/// </summary>
		public void EnablePauseButton()
		{
			btnPlay.Visible = false;
			btnPause.Visible = true;
		}
	}
}
