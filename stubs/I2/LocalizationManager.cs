// Stand-in for I2 Localization (I2.Loc): the LocalizationManager over the game's term table.
// The table is Data/I2Languages.csv next to the running assemblies (AppContext.BaseDirectory), UTF-8, one
// record a line, cells split on ';' (no quoting, so texts hold no ';'; "\n" in a cell is a line break):
//   Key;<Language1>;<Language2>...      first row: the word Key, then the language names (English names)
//   <term>;<text in Language1>;<text in Language2>...      one row per term
// Empty lines are skipped; a missing or empty cell means the term has no text in that language.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
	/// <summary>One loaded term table.</summary>
	public class LanguageSourceData
	{
		public readonly List<string> Languages = new List<string>();
		public readonly Dictionary<string, string[]> Terms = new Dictionary<string, string[]>();

		public static LanguageSourceData Load(string path)
		{
			var source = new LanguageSourceData();
			foreach (var line in File.ReadAllLines(path))
			{
				if (line.Length == 0) continue;
				var cells = line.Replace("\\n", "\n").Split(';');
				if (source.Languages.Count == 0)
					source.Languages.AddRange(cells[1..]);
				else
					source.Terms[cells[0]] = cells[1..];
			}
			return source;
		}

		/// <summary>The term's text in the language, or null when it has none.</summary>
		public string GetTranslation(string term, string language)
		{
			int i = Languages.IndexOf(language);
			return term != null && Terms.TryGetValue(term, out var texts) && i >= 0 && i < texts.Length && texts[i].Length > 0 ? texts[i] : null;
		}
	}

	public static class LocalizationManager
	{
		public static List<LanguageSourceData> Sources = new List<LanguageSourceData>();
		static string currentLanguage;

		/// <summary>The language terms are shown in; the table's first language until one is set.</summary>
		public static string CurrentLanguage
		{
			get { return currentLanguage ?? GetAllLanguages(true)[0]; }
			set { currentLanguage = value; }
		}

		/// <summary>(Re)loads the term table from Data/I2Languages.csv.</summary>
		public static void UpdateSources()
		{
			Sources.Clear();
			Sources.Add(LanguageSourceData.Load(Path.Combine(AppContext.BaseDirectory, "Data", "I2Languages.csv")));
		}

		/// <summary>The languages of all sources in table order; every language is enabled.</summary>
		public static List<string> GetAllLanguages(bool SkipDisabled = true)
		{
			if (Sources.Count == 0) UpdateSources();
			var languages = new List<string>();
			foreach (var source in Sources)
				foreach (var language in source.Languages)
					if (!languages.Contains(language)) languages.Add(language);
			return languages;
		}

		/// <summary>The term's text in the current language, or null when no source has it.</summary>
		public static string GetTranslation(string Term)
		{
			if (Sources.Count == 0) UpdateSources();
			var language = CurrentLanguage;
			foreach (var source in Sources)
			{
				var text = source.GetTranslation(Term, language);
				if (text != null) return text;
			}
			return null;
		}
	}
}
