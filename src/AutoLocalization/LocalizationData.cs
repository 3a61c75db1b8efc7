using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine.EventSystems;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace AutoLocalization
{
    [CreateAssetMenu(fileName = "LocalizationData", menuName = "AutoLocalization/LocalizationData")]
    public class LocalizationData : SingletonScriptableObject<LocalizationData>
    {
        private AvailableLanguage _currentLanguage;
        private const string CURRENT_LANGUAGE_SAVE_KEY = "UNI_LOCALIZATION_CURRENT_LANGUAGE_SAVE_KEY";

        public AvailableLanguage CurrentLanguage
        {
            get { return _currentLanguage; }
        }

        public AvailableLanguage DefaultLanguage
        {
            get { return (AvailableLanguage)Enum.ToObject(typeof(AvailableLanguage), 1); }
        }

        public event Action OnUpdateLocalizer = () => { };

        public List<FontData> FontDataList = new List<FontData>();
		public List<ExcelData> ExcelDataList = new List<ExcelData>();

        protected override void Init()
        {
            base.Init();

            var langName = PlayerPrefs.GetString(CURRENT_LANGUAGE_SAVE_KEY, Application.systemLanguage.ToString());//Use system-language as default
            if (!IsAvailableLanguage(langName)) { langName = DefaultLanguage.ToString(); }//Set DefaultLanguage when TextData doesn't exist.
            _currentLanguage = (AvailableLanguage)Enum.Parse(typeof(AvailableLanguage), langName); 
        }

        private bool IsAvailableLanguage(string languageName)
        {
            foreach (AvailableLanguage language in Enum.GetValues(typeof(AvailableLanguage)))
            {
                if (language.ToString() == languageName) { return true; }
            }

            return false;
        }

        ExcelData GetExcelData(string key){
			foreach (var data in ExcelDataList)
			{
				if (data.DataList[0] == key) { return data; }
			}

			Debug.LogError(string.Format("No data found.(Key : {0}, DataName : {1})", key, name));
			return null;
		}

        public List<string> GetAllText(LocalizedTextKey key)
        {
			return GetExcelData (key.ToString ()).DataList;
        }

        public string GetLocalizedText(LocalizedTextKey key)
        {
			return GetAllText (key) [(int)_currentLanguage];
        }

        public Font GetFont(AvailableLanguage language)
        {
            foreach (var data in FontDataList)
            {
                if (data.Language == language) { return data.Font; }
            }

            return null;
        }

        public Font GetLocalizedFont()
        {
            var font = GetFont(CurrentLanguage);
            if(font == null) { return GetFont(DefaultLanguage); }
            else { return font; }
        }

        public void SetFont(AvailableLanguage language, Font font)
        {
            FontData remove = null;

            foreach (var data in FontDataList)
            {
                if (data.Language == language)
                {
                    remove = data;
                    remove.Font = font;
                }
            }

            if(remove == null) { FontDataList.Add(new FontData(language, font)); }

            UpdateLocalizer();
        }

        public void ChangeLanguage(AvailableLanguage newLanguage)
        {
            _currentLanguage = newLanguage;
            PlayerPrefs.SetString(CURRENT_LANGUAGE_SAVE_KEY, _currentLanguage.ToString());
            UpdateLocalizer();
        }

        public void UpdateLocalizer()
        {
            if(Application.isPlaying) //When game is running
            {
                OnUpdateLocalizer();//Update all localized object
            }
            else //When game is stopping
            {
                var checkedGameObjectList = Resources.FindObjectsOfTypeAll(typeof(GameObject));//Get all GameObjects from memory.
                foreach (GameObject go in checkedGameObjectList)
                {
                    ExecuteEvents.Execute<LocalizerInterface>(go, null, (receiver, eventData) => receiver.UpdateUI());//Update all localized object
                }
            }
        }

        public int GetLanguagesCount()
        {
            return Enum.GetNames(typeof(AvailableLanguage)).Length;
        }

        public int GetLanguageID()
        {
            return (int)CurrentLanguage;
        }
    }
}
