using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor {

    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour {

        private Text textObject;

        /// <summary>
        /// The placeholder key stays in place until set in the Inspector.
        /// </summary>
        public string localizedKey = "INSERT_KEY_HERE";

        void Start() {

            textObject = GetComponent<Text>();

            LanguageManager languageManager = LanguageManager.Instance;

            // Register the delegate to the ChangeLanguage of the LanguageManager
            languageManager.OnChangeLanguage += OnChangeLanguage;

            // Call it the first time manually
            OnChangeLanguage(languageManager);
        }

        /// <summary>
        /// HasInstance keeps OnDestroy from touching a manager that was already destroyed.
        /// </summary>
        void OnDestroy() {

            // Avoid exceptions if the LanguageManager has been destroyed first
            if (LanguageManager.HasInstance) {
                // Unregister to avoid memory leaks
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
            }
        }
        
        void OnChangeLanguage(LanguageManager languageManager) {
            // Reads through LanguageManager.Instance, not the argument.
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }


    }
}
