// Stand-in for the native alert plug-in (ZendaTra), a phone's dialog: Show writes the title, message
// and buttons, reads one line from standard input and runs the handler of the button with that
// title. Any other line, or the end of input, closes it untouched.
using System;
using System.Collections.Generic;

namespace ZendaTra {
	public class Alert {
		readonly string title;
		readonly string message;
		readonly List<AlertButton> buttons = new List<AlertButton>();

		public Alert(string title, string message) {
			this.title = title;
			this.message = message;
		}

		public Alert SetPositiveButton(string title, Action handler) {
			buttons.Add(new AlertButton(title, handler));
			return this;
		}

		public Alert SetNegativeButton(string title, Action handler) {
			buttons.Add(new AlertButton(title, handler));
			return this;
		}

		public void Show() {
			Console.WriteLine("Alert: " + title + " / " + message + " [" + string.Join("] [", buttons.ConvertAll(b => b.Title)) + "]");
			string line = Console.ReadLine();
			AlertButton chosen = buttons.Find(b => b.Title == line?.Trim());
			if (chosen != null) chosen.Handler();
		}
	}
}
