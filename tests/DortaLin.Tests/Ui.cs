using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// What the tests share: a fresh application-data folder for each test, a driver for modal dialogs,
// reflection on the forms' private members, and an xdg-open that records what it is asked to open.
public abstract class UiTest
{
	protected readonly string Home;

	protected UiTest()
	{
		Home = Path.Combine(Path.GetTempPath(), "dortalin-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Home);
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
		File.WriteAllText(Path.Combine(Home, "xdg-open"), "#!/bin/sh\necho \"$1\" >> \"" + OpenedList + "\"\n");
		System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(Home, "xdg-open") + "\"").WaitForExit();
		Environment.SetEnvironmentVariable("PATH", Home + ":" + Environment.GetEnvironmentVariable("PATH"));
	}

	protected string OpenedList => Path.Combine(Home, "opened.txt");

	// The paths handed to xdg-open so far, waiting a little for the process to write them.
	protected string Opened()
	{
		for (int tries = 0; tries < 100 && !File.Exists(OpenedList); ++tries) {
			Thread.Sleep(50);
		}
		Thread.Sleep(100);
		return File.Exists(OpenedList) ? File.ReadAllText(OpenedList).Trim() : "";
	}

	// Set when a form that the action should have closed was still open 3 s later and was closed here.
	protected static bool LeftOpen;

	// Runs the action on the first visible form of type T, from inside the modal loop that shows it.
	protected static void WhenShown<T>(Action<T> action) where T : Form
	{
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
		T shown = null;
		int ticks = 0;
		LeftOpen = false;
		timer.Tick += (sender, e) => {
			if (shown != null) {
				if (!shown.Visible || ++ticks > 60) {
					timer.Stop();
					timer.Dispose();
					LeftOpen = shown.Visible;
					shown.Close();
				}
				return;
			}
			foreach (Form form in Application.OpenForms) {
				if (form is T && form.Visible) {
					shown = (T)form;
					action(shown);
					return;
				}
			}
		};
		timer.Start();
	}

	protected static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
	}

	protected static object Call(object target, string name, params object[] args)
	{
		for (Type type = target.GetType(); type != null; type = type.BaseType) {
			foreach (MethodInfo method in type.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				if (method.Name == name && method.GetParameters().Length == args.Length) {
					return method.Invoke(target, args);
				}
			}
		}
		throw new MissingMethodException(name);
	}

	// A key typed into an edit box: its KeyDown, then whether its KeyPress lets the character through.
	protected static bool Types(object view, string edit, Keys key, char character)
	{
		Call(view, edit + "_KeyDown", null, new KeyEventArgs(key));
		KeyPressEventArgs press = new KeyPressEventArgs(character);
		Call(view, edit + "_KeyPress", null, press);
		return !press.Handled;
	}
}
