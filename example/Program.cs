// The example's start: sets what the device tells (--systemLanguage Japanese, --platform Android,
// --deviceModel iPad8,1, --internetReachability NotReachable, --isShowingSplashScreen true, --version
// 1.0), keeps PlayerPrefs in playerprefs.json of the working folder, launches, then runs one typed
// line a frame until the end of input or Application.Quit.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

for (int i = 0; i + 1 < args.Length; i += 2) {
	string name = args[i].TrimStart('-');
	FieldInfo field = typeof(Application).GetField(name) ?? typeof(SystemInfo).GetField(name) ?? throw new ArgumentException("no setting " + name);
	field.SetValue(null, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, args[i + 1]) : Convert.ChangeType(args[i + 1], field.FieldType, CultureInfo.InvariantCulture));
}
PlayerPrefs.file = "playerprefs.json";
Host.Launch();

string line;
while (!Host.quit && (line = Console.ReadLine()) != null) {
	if (Console.IsInputRedirected) Console.WriteLine("> " + line);
	try {
		Host.Run(line);
		Host.Frame();
	} catch (Exception e) {
		Console.WriteLine(e.GetBaseException().Message);
	}
}
