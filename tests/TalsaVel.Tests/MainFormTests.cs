/*
 * Drives the main window through App. Each test starts the program with config.xml and
 * savedLists.bin cleared, reaches controls by their field names through reflection, and acts on
 * them on the window's own thread. It then checks the contents of the home and away lists and
 * which side buttons are visible. Click only queues a PerformClick, so a later Do is queued behind
 * it on the same thread. A click that opens a modal box is ended by closing that box with
 * TakeMessage or CloseForm, and only then waiting on the click.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TalsaVel.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// The items are copied into an array on the window's thread, so the assertion never
        /// touches the ListBox from the test thread.
        /// </summary>
        private static object[] Items(App app, string list) => app.Do(() => app.Get<ListBox>(list).Items.Cast<object>().ToArray());

        /// <summary>Types text into the input box and presses a key there.</summary>
        private static void Type(App app, string text, char key)
        {
            // The text and the key go in one call on the window's thread, so the key always sees
            // the text just set.
            app.Do(() =>
            {
                TextBox input = app.Get<TextBox>("textBoxFieldInput");
                input.Text = text;
                App.Key(input, key);
            });
        }

        [Fact]
        public void AddItems_EnterAndArrowAddToCheckedList_TabSwitches_SpacesIgnored()
        {
            using (App app = new App().Start())
            {
                Assert.Equal("Unconfigured port", app.Do(() => app.Get<Label>("labelPortInfo").Text));
                // Trace: Eagles with Enter goes to home, and a spaces-only entry with Enter adds
                // nothing. Hawks with Tab only switches the target list. Hawks with Enter then
                // goes to away.
                Type(app, "Eagles", '\r');
                Type(app, "   ", '\r');
                Type(app, "Hawks", '\t');
                Type(app, "Hawks", '\r');
                // Owls is typed with no key and is added by clicking the home radio button, so
                // home ends as Eagles, Owls.
                app.Do(() => app.Get<TextBox>("textBoxFieldInput").Text = "Owls");
                app.Click("radioButtonAddHome");

                Assert.Equal(new object[] { "Eagles", "Owls" }, Items(app, "listBoxHome"));
                Assert.Equal(new object[] { "Hawks" }, Items(app, "listBoxAway"));
                Assert.True(app.Do(() => app.Get<Button>("buttonClearHome").Visible && app.Get<Button>("buttonClearAway").Visible));
            }
        }

        [Fact]
        public void MoveRemoveClear_ChangeListsAndSideButtons()
        {
            using (App app = new App().Start())
            {
                Type(app, "Eagles", '\r');
                Type(app, "Owls", '\r');
                Type(app, "Bears", '\r');

                // Trace: home holds Eagles, Owls, Bears. Moving index 0 sends Eagles to away,
                // leaving Owls, Bears. Index 1 is then Bears, and removing it leaves only Owls.
                app.Do(() => app.Get<ListBox>("listBoxHome").SelectedIndex = 0);
                Assert.True(app.Do(() => app.Get<Button>("buttonMoveToAway").Visible));
                app.Click("buttonMoveToAway");
                app.Do(() => app.Get<ListBox>("listBoxHome").SelectedIndex = 1);
                app.Click("buttonRemoveHome");
                Assert.Equal(new object[] { "Owls" }, Items(app, "listBoxHome"));
                Assert.Equal(new object[] { "Eagles" }, Items(app, "listBoxAway"));
                Assert.True(app.Do(() => app.Get<Button>("buttonClearAway").Visible));

                // Moving the only away item back leaves away empty, and the test expects its Clear
                // button to hide.
                app.Do(() => app.Get<ListBox>("listBoxAway").SelectedIndex = 0);
                app.Click("buttonMoveToHome");
                Assert.Empty(Items(app, "listBoxAway"));
                Assert.False(app.Do(() => app.Get<Button>("buttonClearAway").Visible));

                app.Do(() => app.Get<ListBox>("listBoxHome").SelectedIndex = 0);
                app.Click("buttonClearHome");
                Assert.Empty(Items(app, "listBoxHome"));
                // After Clear the list is empty, so the test expects the Clear, Remove and Move
                // buttons of that side all to be hidden.
                Assert.False(app.Do(() => app.Get<Button>("buttonClearHome").Visible || app.Get<Button>("buttonRemoveHome").Visible
                                          || app.Get<Button>("buttonMoveToAway").Visible));
            }
        }

        [Fact]
        public void Lists_SavedOnClose_LoadedAtNextStart()
        {
            using (App app = new App().Start())
            {
                Type(app, "Eagles", '\r');
                Type(app, "Hawks", '\t');
                Type(app, "Hawks", '\r');
                // Stop closes the window as a user would, which is when the lists are saved. The
                // files stay as they are until Dispose, so the second Start reads them back.
                app.Stop();

                // Start takes a fresh snapshot of the open forms, so the window from the first run
                // is never taken for the new one.
                app.Start();
                Assert.Equal(new object[] { "Eagles" }, Items(app, "listBoxHome"));
                Assert.Equal(new object[] { "Hawks" }, Items(app, "listBoxAway"));
                Assert.True(app.Do(() => app.Get<Button>("buttonClearHome").Visible));
            }
        }

        [Fact]
        public void Help_ShowsOperationInstructions()
        {
            using (App app = new App().Start())
            {
                // The help box is modal and holds the click open, so TakeMessage closes the box
                // first and then waits for the click to end.
                string[] message = App.TakeMessage(app.Click("buttonHelp"));
                Assert.Equal("Operation Instructions", message[0]);
                Assert.Contains("Setup Port", message[1]);
            }
        }

        [Fact]
        public void About_ShowsTitleAndBothVersions()
        {
            using (App app = new App().Start())
            {
                System.IAsyncResult click = app.Click("buttonAbout");
                Form about = App.WaitForForm(f => f.GetType().Name == "formAbout" && f.Visible);
                // The labels are read through Invoke on the dialog's thread before it is closed.
                // After CloseForm, Done confirms that the click which opened the dialog has
                // returned.
                string[] texts = (string[])about.Invoke((System.Func<string[]>)(() => new[] { App.Get<Label>(about, "labelTitle").Text, App.Get<Label>(about, "labelVersion").Text }));
                App.CloseForm(about);
                App.Done(click);
                Assert.Equal("TalsaVel", texts[0]);
                Assert.Equal("v. 1.0.0.0, (PortLibrary 1.0.0)", texts[1]);
            }
        }

        [Fact]
        public void Start_ErrorEscapingTheWindow_GivesCheckExceptionMessage()
        {
            using (App app = new App().Start())
            {
                // As a port that cannot be opened fails: the error leaves the window's message loop.
                app.Do(() =>
                {
                    // A WinForms Timer made on the window's thread ticks inside its message loop.
                    // Its handler stops the timer first, so it throws only once. The exception
                    // escapes the handler, as an error from a failed port would.
                    Timer timer = new Timer { Interval = 1 };
                    timer.Tick += (s, e) => { timer.Stop(); throw new System.IO.IOException("Access to the port '/dev/ttyS0' is denied."); };
                    timer.Start();
                });
                // No click opened this box, so TakeMessage is given none to wait on. The test
                // expects the raw IOException text to appear in the reworded form.
                Assert.Equal("Access to the port was denied; the requested port may already be in use.", App.TakeMessage()[1]);
            }
        }
    }
}
