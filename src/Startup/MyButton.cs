using System;
using System.Drawing;
using System.Windows.Forms;

namespace Startup
{
	/// <summary>
	/// A button that raises ButtonClicked when it is pressed and, with AutoRepeat, again while it
	/// is held.
	/// </summary>
	public class MyButton : Button
	{
		public delegate void MyClickDelegate(Control sender);
		public event MyClickDelegate ButtonClicked;
		public bool AutoRepeat = false;
		private Timer m_Repeat = new Timer();

		public MyButton()
		{
			m_Repeat.Tick += new EventHandler(Repeat_Tick);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			Pressed();
			// A switch toggles once per press.
			if (AutoRepeat && !(this is BitButton))
			{
				m_Repeat.Interval = 500;
				m_Repeat.Enabled = true;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_Repeat.Enabled = false;
			base.OnMouseUp(e);
		}

		private void Repeat_Tick(object sender, EventArgs e)
		{
			m_Repeat.Interval = 100;
			Pressed();
		}

		protected virtual void Pressed()
		{
			if (ButtonClicked != null)
				ButtonClicked(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_Repeat.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// A MyButton that toggles Pushed on each press and raises SwitchClicked instead of
	/// ButtonClicked.
	/// </summary>
	public class BitButton : MyButton
	{
		public bool Pushed = false;
		public event MyClickDelegate SwitchClicked;

		protected override void Pressed()
		{
			Pushed = !Pushed;
			BackColor = Pushed ? Color.Gray : Color.Silver;
			if (SwitchClicked != null)
				SwitchClicked(this);
		}
	}

	/// <summary>
	/// A text box whose MouseDown is a plain EventHandler, raised when it is touched.
	/// </summary>
	public class MyTextBox : TextBox
	{
		public new event EventHandler MouseDown;

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (MouseDown != null)
				MouseDown(this, EventArgs.Empty);
		}
	}
}
