/*
 * Loads a localized string table from a per-language INI file and exposes it to WPF bindings. The
 * file path is a format string with the language name substituted in. The parameterless
 * constructor reads that format from the FilePath key of Uninstaller.ini next to the executable,
 * while the other constructor takes it directly. ChangeCulture switches the language, reloads the
 * table through UpdataResource, and refreshes the shared ObjectDataProvider found under the
 * "GetResource" application resource so that bound strings update.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Windows;
using System.Windows.Data;
using System.IO;
using System.Reflection;

namespace Uninstaller.Common
{
    class ResourceProvider
    {
        public static string defaultLanguageName = "en-US";
        /// <summary>
        /// usedLanguageName holds the requested language, while displayLangName holds the language
        /// actually loaded, which falls back to defaultLanguageName when the requested file does
        /// not exist.
        /// </summary>
        public string usedLanguageName = defaultLanguageName;
        public string displayLangName = defaultLanguageName;
        public IniFile stringResource;
        private string stringPathFormat = string.Empty;

        public ResourceProvider()
        {
            IniFile ini = new IniFile(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Uninstaller.ini"));
            Dictionary<string, string> section = ini.EnumKeyValues("LanguageInfo");
            if (section.ContainsKey("FilePath"))
            {
                stringPathFormat = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), section["FilePath"]);
            }
            string stringPath = string.Empty;
            
            if(!string.IsNullOrEmpty(stringPathFormat))
            {
                stringPath = string.Format(stringPathFormat, this.usedLanguageName);
            }

            stringResource = new IniFile(stringPath);
        }

        public ResourceProvider(string resourceFile, string LanguageName)
        {
            stringPathFormat = resourceFile;
            usedLanguageName = LanguageName;
            UpdataResource();
        }

        public Dictionary<string, string> GetResource()
        {
            return stringResource.EnumKeyValues("STRINGTABLE");
        }

        public static ObjectDataProvider dataProvider = null;

        public static ObjectDataProvider DataProvider
        {
            get
            {
                if (dataProvider == null && Application.Current != null)
                {
                    dataProvider = (ObjectDataProvider)
                        Application.Current.FindResource("GetResource");
                }
                return dataProvider;
            }
        }

        public void ChangeCulture(string newLanguageName)
        {
            // When the same name is passed again, nothing is reloaded and the bindings are not
            // refreshed.
            if (usedLanguageName.CompareTo(newLanguageName) != 0)
            {
                this.usedLanguageName = newLanguageName;
                UpdataResource();

                // refresh the bindings which are bound to the data provider
                DataProvider.Refresh();
            }
        }

        public void UpdataResource()
        {
            displayLangName = this.usedLanguageName;
            string stringPath = string.Empty;

            if (!string.IsNullOrEmpty(stringPathFormat))
            {
                // For example, the format "Lang\{0}.ini" with "fr-FR" gives "Lang\fr-FR.ini". If
                // that file does not exist, the path becomes "Lang\en-US.ini", and the fallback
                // file itself is not checked.
                stringPath = string.Format(stringPathFormat, this.displayLangName);

                if (!File.Exists(stringPath))
                {
                    displayLangName = defaultLanguageName;
                    stringPath = string.Format(stringPathFormat, displayLangName);
                }
            }

            stringResource = new IniFile(stringPath);
        }
    }
}
