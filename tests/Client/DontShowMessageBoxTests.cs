/*
 * Checks a message box with a "don't show again" box: Answer starts a timer that finds the open
 * box, ticks its first checkbox as asked and closes it with the given result while Show blocks the
 * test. MustShow and ClearCache read and reset what Show remembered per key, and that memory
 * outlives a single test.
 */
using System.Linq;
using System.Windows.Forms;
using TORRIVAN;
using Xunit;

namespace Tests.Client
{
	public class DontShowMessageBoxTests
	{
		// Answers the box from a timer, as a modal box blocks the test otherwise.
		static DialogResult Answer(string key, bool dontShow, DialogResult answer)
		{
			// A Windows Forms timer ticks on the message loop that the modal Show runs, so this
			// handler runs while Show is still waiting.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				Form box = Application.OpenForms.OfType<DontShowMessageBox>().FirstOrDefault();
				if (box != null)
				{
					// Stopped before answering, so one box is answered once.
					timer.Stop();
					box.Controls.OfType<CheckBox>().First().Checked = dontShow;
					box.DialogResult = answer;
				}
			};
			timer.Start();
			DialogResult result = DontShowMessageBox.Show(null, key, "text", "caption", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
			// When Show returns without opening a box, the timer never finds one; disposing it
			// ends its ticking.
			timer.Dispose();
			return result;
		}

		[Fact]
		public void KeyAnsweredDontShowIsSkippedUntilClearCache()
		{
			Assert.Equal(DialogResult.OK, Answer("SendAll", true, DialogResult.OK));
			Assert.False(DontShowMessageBox.MustShow("SendAll"));
			Assert.True(DontShowMessageBox.MustShow("RemoveFromOutbox"));
			// Not shown again, so the Cancel answer is never given.
			Assert.Equal(DialogResult.OK, Answer("SendAll", false, DialogResult.Cancel));

			DontShowMessageBox.ClearCache();
			Assert.True(DontShowMessageBox.MustShow("SendAll"));
		}

		[Theory]
		[InlineData(false, DialogResult.OK)]
		[InlineData(true, DialogResult.Cancel)]
		public void KeyStaysShownUnlessOkWithDontShow(bool dontShow, DialogResult answer)
		{
			// Cleared first because the other test may have left keys suppressed. Neither OK
			// without the tick nor Cancel with it stores the key.
			DontShowMessageBox.ClearCache();
			Assert.Equal(answer, Answer("RemoveLinks", dontShow, answer));
			Assert.True(DontShowMessageBox.MustShow("RemoveLinks"));
		}
	}
}
