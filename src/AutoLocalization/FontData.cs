// FontData: the font used for one language.
using System;
using UnityEngine;

namespace AutoLocalization
{
    [Serializable]
    public class FontData
    {
        public AvailableLanguage Language;
        public Font Font;

        public FontData() { }

        public FontData(AvailableLanguage language, Font font)
        {
            Language = language;
            Font = font;
        }
    }
}
