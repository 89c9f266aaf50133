using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

// This scripts manages the Target Language Dropdown list.
// It populates it with one entry per language, assigning its Name and Value
// Finally this script listens to the dropdown's OnValueChange and calls the ChangeLanguage() method
public class SetLanguageDropdownExtended : MonoBehaviour
{
    [SerializeField]
    private string languageKeyPrefix;

    /// <summary>
    /// Index i in LanguagesEnglish, LanguagesNative and the dropdown options refers to the same
    /// language, because all three are filled in the same order. OnValueChanged relies on this.
    /// </summary>
    List<string> LanguagesEnglish = new List<string>();
    private readonly List<string> LanguagesNative = new List<string>();

    private void OnEnable()
    {
        Dropdown dropdown = GetComponent<Dropdown>();
        if (dropdown == null)
            return;

        // Save the current Language
        string CurrentLanguage = LocalizationManager.CurrentLanguage;

        // Languages can only be listed once a source is loaded.
        if (LocalizationManager.Sources.Count == 0)
            LocalizationManager.UpdateSources();

        LanguagesEnglish = LocalizationManager.GetAllLanguages(true);
        LanguagesNative.Clear();
        foreach(var language in LanguagesEnglish)
        {
            // The shown name comes from the localization entry languageKeyPrefix plus the English
            // language name.
            string nativeName = Loca.Get(languageKeyPrefix + language);
            LanguagesNative.Add(nativeName);
        }
        dropdown.ClearOptions();
        dropdown.AddOptions(LanguagesNative);

        // By Loading a new dropdown list from the options some how it also changes the language
        // so after this the language should be set to the desired one
        setCurrentLanguage(dropdown, CurrentLanguage);

        // Finally Assign the function that should be called when the Language is changed
        dropdown.onValueChanged.RemoveListener(OnValueChanged);
        dropdown.onValueChanged.AddListener(OnValueChanged);
        
    }

    private void setCurrentLanguage(Dropdown dropdown, string currentLanguage)
    {
        // IndexOf gives -1 when the current language is not in the list.
        dropdown.value = LanguagesEnglish.IndexOf(currentLanguage);
    }
    
    void OnValueChanged(int index)
    {
        Dropdown dropdown = GetComponent<Dropdown>();
        // A negative index, such as the -1 from IndexOf, falls back to the first language and is
        // written back to the dropdown.
        if (index < 0)
        {
            index = 0;
            dropdown.value = index;
        }
        
        LocalizationManager.CurrentLanguage = LanguagesEnglish[index];
    }
}
