/*
 * Looks up a text by key through SmartLocalization's shared language manager.
 */
using SmartLocalization;

namespace ALVIMEX.Game
{
    public class LocalizationService
    {
        public string T(string key)
        {
            return LanguageManager.Instance.GetTextValue(key);
        }
    }
}
