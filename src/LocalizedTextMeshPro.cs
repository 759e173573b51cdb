/*
 * Fills a TextMeshPro UI text with the localized string for ID on Start, and again whenever
 * LanguageManager reports a language change.
 */
using UnityEngine;
using SmartLocalization;
using TMPro;

public class LocalizedTextMeshPro : MonoBehaviour {
	
	public string ID = string.Empty;
	public bool JustChangeFont;

    private TextMeshProUGUI textMesh;
	private LanguageManager lang;

	void Start () {
		textMesh = GetComponent<TextMeshProUGUI>();
		lang = LanguageManager.Instance;
		lang.OnChangeLanguage += OnChangeLanguage;
		OnChangeLanguage(lang);
	}

	void OnDestroy() {
		lang.OnChangeLanguage -= OnChangeLanguage;
	}


	public void OnChangeLanguage(LanguageManager manager) {
		if (lang == null || ID.Length == 0) { return; }
		// When JustChangeFont is set, the text keeps whatever it was authored with.
		if (JustChangeFont) { return; }
		textMesh.text = lang.GetTextValue(ID);
	}
}
