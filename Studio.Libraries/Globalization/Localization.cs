namespace Studio.Libraries.Globalization
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// Puts the product's user-interface language on the calling thread, so that forms created
    /// after it load their resources in that language.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// Reads CultureName from the [Language] section of "Program Settings.ini" beside the
        /// program (the key the OEM settings tool writes) and makes it the thread's UI culture.
        /// With no file, no key or a name that is no culture, the UI culture stays as it is.
        /// </summary>
        public static void Localize()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Program Settings.ini");
            if (!File.Exists(path))
                return;

            bool inLanguage = false;
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                if (text.StartsWith("["))
                {
                    inLanguage = string.Compare(text, "[Language]", true) == 0;
                    continue;
                }
                int eq = text.IndexOf('=');
                if (inLanguage && eq > 0 && string.Compare(text.Substring(0, eq).Trim(), "CultureName", true) == 0)
                {
                    string name = text.Substring(eq + 1).Trim();
                    if (name.Length == 0)
                        return;
                    try
                    {
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(name);
                    }
                    catch (CultureNotFoundException)
                    {
                    }
                    return;
                }
            }
        }
    }
}
