// Stand-in for SmartLocalization's LanguageManager: texts come from the game's language file,
// Localization/Language.<code>.txt beside the program, one KEY=Text a line.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization {
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class LanguageManager {
		static LanguageManager instance;
		Dictionary<string, string> texts;

		public static LanguageManager Instance {
			get {
				if (instance == null) {
					instance = new LanguageManager();
					instance.ChangeLanguage("en");
				}
				return instance;
			}
		}

		public static bool HasInstance => instance != null;

		public event ChangeLanguageEventHandler OnChangeLanguage;

		public void ChangeLanguage(string languageCode) {
			texts = File.ReadLines(Path.Combine(System.AppContext.BaseDirectory, "Localization", $"Language.{languageCode}.txt"))
				.Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1]);
			OnChangeLanguage?.Invoke(this);
		}

		public string GetTextValue(string key) => texts.TryGetValue(key, out string text) ? text : null;
	}
}
