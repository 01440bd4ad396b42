/*
 * Checks the on-screen keypad's insert-at-caret typing, its shift keymap and backspace, and
 * GlobalFunc.KeyInString's handling of the selection and MaxLength.
 */
using System.Windows.Forms;
using Xunit;

namespace Startup.Tests
{
	public class SetTextDlgTests
	{
		[Fact]
		public void KeysTypeAtTheCaretAndShiftSwitchesTheKeymap()
		{
			TestEnv.Init();
			using (SetTextDlg dlg = new SetTextDlg())
			{
				dlg.Show();
				dlg.Result = "ac";
				// The caret sits between a and c.
				dlg.SelectedIdx = 1;
				TestEnv.Press(TestEnv.Get<Control>(dlg, "Btn12"));   // q
				TestEnv.Press(TestEnv.Get<Control>(dlg, "BtnShift"));
				TestEnv.Press(TestEnv.Get<Control>(dlg, "Btn12"));   // Q
				Assert.Equal("aqQc", dlg.Result);
				// Shift again returns to lower case. Backspace then removes Q, and the space goes
				// in at index 2, which leaves the caret at 3.
				TestEnv.Press(TestEnv.Get<Control>(dlg, "BtnShift"));
				TestEnv.Press(TestEnv.Get<Control>(dlg, "BtnBS"));
				TestEnv.Press(TestEnv.Get<Control>(dlg, "BtnSpace"));
				Assert.Equal("aq c", dlg.Result);
				Assert.Equal(3, dlg.SelectedIdx);
			}
		}

		[Fact]
		public void KeyInStringReplacesTheSelectionAndKeepsMaxLength()
		{
			using (TextBox box = new TextBox())
			{
				box.MaxLength = 5;
				box.Text = "abcd";
				box.SelectionStart = 1;
				box.SelectionLength = 2;
				// Backspace with "bc" selected deletes only the selection.
				GlobalFunc.KeyInString(box, "\x8");
				Assert.Equal("ad", box.Text);
				// MaxLength 5 lets only WXY in after "ad", and the caret ends at 1 + 3 = 4.
				GlobalFunc.KeyInString(box, "WXYZ");
				Assert.Equal("aWXYd", box.Text);
				Assert.Equal(4, box.SelectionStart);
				box.SelectionStart = 0;
				// Backspace with the caret at the start changes nothing.
				GlobalFunc.KeyInString(box, "\x8");
				Assert.Equal("aWXYd", box.Text);
			}
		}
	}
}
