/*
 * Holds alert dialog data: each button's title and handler, and Android options whose Cancelable
 * flag starts from a shared static default.
 */
namespace ZendaTra {
	public class AlertButton {
		public AlertButton(string title, System.Action handler)
		{
			Title = title;
			Handler = handler;
		}

		public string Title { get; private set; }
		public System.Action Handler { get; private set; }
	}

	public class AlertAndroidOptions {
		public AlertAndroidOptions() {
			// The default is copied when the object is built, so changing DefaultCancelable later
			// affects only options created after that.
			Cancelable = DefaultCancelable;
		}
		public bool Cancelable { get; set; }
		public static bool DefaultCancelable = true;
	}
}
