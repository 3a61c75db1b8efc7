/*
 * Shows a per-language sprite on a UI2DSprite of the same GameObject. Language–sprite pairs live
 * in a serialized list that SetSprite edits and GetSprite reads. UpdateUI takes the current
 * language from LocalizationData.Entity, falls back to the default language when no pair matches,
 * then runs the base UpdateUI.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace AutoLocalization
{
    public class ImageLocalizer : UILocalizer, LocalizerInterface
    {
		[Serializable]
		public class SpriteData{
			public AvailableLanguage Language;
			public Sprite Sprite;

			public SpriteData(AvailableLanguage language, Sprite sprite){
				Language = language;
				Sprite = sprite;
			}
		}

        [SerializeField]
        private List<SpriteData> _spriteDataList = new List<SpriteData>();

        private UI2DSprite _image;

        public Sprite GetSprite(AvailableLanguage language)
        {
            foreach (var data in _spriteDataList)
            {
                if (data.Language == language) { return data.Sprite; }
            }

            return null;
        }

        /// <summary>
        /// Removes the last pair matching the language, if any, then appends a new one, so the
        /// edited entry moves to the end of the list.
        /// </summary>
        public void SetSprite(AvailableLanguage language, Sprite sprite)
        {
            SpriteData remove = null;

            foreach (var data in _spriteDataList)
            {
                if (data.Language == language)
                {
                    remove = data;
                }
            }

            if (remove != null) { _spriteDataList.Remove(remove); }
            _spriteDataList.Add(new SpriteData (language, sprite));
        }

        public override void UpdateUI()
        {
            if (_image == null) { _image = GetComponent<UI2DSprite>(); }
            _image.sprite2D = GetSprite(LocalizationData.Entity.CurrentLanguage);

            if (_image.sprite2D == null)
            {
                _image.sprite2D = GetSprite(LocalizationData.Entity.DefaultLanguage);
            }

            base.UpdateUI();
        }

        /// <summary>
        /// Reads the cached component, which is only set once UpdateUI has run.
        /// </summary>
        public Sprite GetSprite2D()
        {
            return _image.sprite2D;
        }
    }
}
