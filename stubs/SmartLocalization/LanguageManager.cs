// Stand-in for Smart Localization: each language's texts from Resources/Localization/<code>.json; the languages are the files there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class SmartCultureInfo
	{
		public string languageCode;

		public SmartCultureInfo(string languageCode) { this.languageCode = languageCode; }
	}

	public class LanguageManager : MonoBehaviour
	{
		private const string DefaultLanguage = "en";
		private const string SystemLanguageCodes = "Afrikaans af Arabic ar Basque eu Belarusian be Bulgarian bg Catalan ca Chinese zh-CHS Czech cs Danish da Dutch nl English en Estonian et Faroese fo Finnish fi French fr German de Greek el Hebrew he Hungarian hu Icelandic is Indonesian id Italian it Japanese ja Korean ko Latvian lv Lithuanian lt Norwegian no Polish pl Portuguese pt Romanian ro Russian ru SerboCroatian sr Slovak sk Slovenian sl Spanish es Swedish sv Thai th Turkish tr Ukrainian uk Vietnamese vi ChineseSimplified zh-CHS ChineseTraditional zh-CHT";
		private static LanguageManager _instance;
		private static bool _keep, _quitting;
		private List<SmartCultureInfo> _cultures;
		private Dictionary<string, string> _texts = new Dictionary<string, string>();

		public event ChangeLanguageEventHandler OnChangeLanguage;
		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

		static LanguageManager() { Engine.WorldReset += delegate { _quitting = false; }; }

		public static LanguageManager Instance
		{
			get
			{
				if (_instance == null && !_quitting) new GameObject("LanguageManager").AddComponent<LanguageManager>();
				return _instance;
			}
		}

		public static void SetDontDestroyOnLoad()
		{
			_keep = true;
			if (_instance != null) DontDestroyOnLoad(_instance.gameObject);
		}

		private void Awake()
		{
			if (_instance != null && _instance != this) { Destroy(this); return; }
			_instance = this;
			if (_keep) DontDestroyOnLoad(gameObject);
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization");
			_cultures = (Directory.Exists(dir) ? Directory.GetFiles(dir, "*.json") : new string[0]).OrderBy(f => f)
				.Select(f => new SmartCultureInfo(Path.GetFileNameWithoutExtension(f))).ToList();
			ChangeLanguage(DefaultLanguage);
		}

		private void OnApplicationQuit() { _quitting = true; }

		public void ChangeLanguage(string languageCode)
		{
			SmartCultureInfo culture = GetCultureInfo(languageCode);
			if (culture == null) Debug.LogError(string.Format("LanguageManager: the language {0} is not available", languageCode));
			else ChangeLanguage(culture);
		}

		public void ChangeLanguage(SmartCultureInfo cultureInfo)
		{
			TextAsset file = Resources.Load("Localization/" + cultureInfo.languageCode) as TextAsset;
			_texts = JsonSerializer.Deserialize<Dictionary<string, string>>(file.text);
			CurrentlyLoadedCulture = cultureInfo;
			if (OnChangeLanguage != null) OnChangeLanguage(this);
		}

		public string GetTextValue(string key)
		{
			string text;
			return key != null && _texts.TryGetValue(key, out text) ? text : null;
		}

		public SmartCultureInfo GetCultureInfo(string languageCode)
		{
			return _cultures.Find(c => c.languageCode == languageCode);
		}

		public SmartCultureInfo GetDeviceCultureIfSupported()
		{
			string[] pairs = SystemLanguageCodes.Split(' ');
			int i = Array.IndexOf(pairs, Application.systemLanguage.ToString());
			return i >= 0 && i % 2 == 0 ? GetCultureInfo(pairs[i + 1]) : null;
		}

		public string GetSupportedSystemLanguageCode()
		{
			SmartCultureInfo culture = GetDeviceCultureIfSupported();
			return culture == null ? string.Empty : culture.languageCode;
		}
	}
}
