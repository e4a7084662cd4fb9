/*
 * Merges sections of the OEM settings file into the program settings ini files. setProgramSettings
 * first updates the main settings file, then the common "Program Settings.ini" if it exists, then
 * each localized copy found under Bin and the common folder. updateProgramSettings picks the
 * sections to copy. Target and SoftPLC are numbered groups handled by copySubSections. The other
 * sections go through copySection, which uses copyKeysToSection for a keyCount-driven key list and
 * copyAllSection otherwise. Every method catches and logs its own exceptions, so one failing
 * section or file does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SetupTools;

namespace OEMSettings
{
    public class UpdateProgSettings
    {
        public static void setProgramSettings(string installPath, string fromPath, string language)
        {
            string progSecFiPath = Path.Combine(installPath, Resource.ProgSettingsPath);
            // The destination is passed twice, once as toPath and once as dPath; because they are
            // equal, updateProgramSettings also copies the optional Protection, StudioOleServer
            // and Compatibility sections.
            updateProgramSettings(fromPath, progSecFiPath, progSecFiPath);
            updateProgramSettingsExtra(fromPath, progSecFiPath);
            if(language != null)
            {
                // The language is written only when the caller supplied one; otherwise the
                // existing language keys are left as they are.
                setLanguage(progSecFiPath, language);
            }

            string progSecFiCommonPath = Path.Combine(installPath, Resource.ProgSettingsFI);
            string progSecFiCommonPathBin = Path.Combine(progSecFiCommonPath, "Program Settings.ini");
            if(File.Exists(progSecFiCommonPathBin))
            {
                updateProgramSettings(fromPath, progSecFiCommonPathBin, progSecFiCommonPathBin);
                updateProgramSettingsExtra(fromPath, progSecFiPath);
            }            

            string toPathcommon = Path.Combine(installPath, "Bin");
            foreach (string s in new List<string>() { 
                Path.Combine(toPathcommon, Resource.DePath),
                Path.Combine(toPathcommon, Resource.FrPath),
                Path.Combine(toPathcommon, Resource.JaPath),
                Path.Combine(toPathcommon, Resource.PtPath),
                Path.Combine(toPathcommon, Resource.EsPath),
                Path.Combine(toPathcommon, Resource.RuPath),
                Path.Combine(toPathcommon, Resource.CNPath),
                Path.Combine(toPathcommon, Resource.TWPath),
                Path.Combine(progSecFiCommonPath, Resource.DePath),
                Path.Combine(progSecFiCommonPath, Resource.FrPath),
                Path.Combine(progSecFiCommonPath, Resource.JaPath),
                Path.Combine(progSecFiCommonPath, Resource.PtPath),
                Path.Combine(progSecFiCommonPath, Resource.EsPath),
                Path.Combine(progSecFiCommonPath, Resource.RuPath),
                Path.Combine(progSecFiCommonPath, Resource.CNPath),
                Path.Combine(progSecFiCommonPath, Resource.TWPath)})
                {
                    if (File.Exists(s))
                    {
                        // The main settings file is passed as dPath, so the path differs from s
                        // and the optional sections are not copied into the localized files.
                        updateProgramSettings(fromPath, s, progSecFiPath);
                    }
                }
        }

        private static void setLanguage(string toPath, string language)
        {
            try
            {
                // Both culture keys in the Language section are set to the same value.
                CoreFunctions.IniWriteValue("Language", "Last-Studio-CultureName", language, toPath);
                CoreFunctions.IniWriteValue("Language", "CultureName", language, toPath);
            }
            catch
            {
                Exception ex = new Exception("Could not update the language in " + toPath);
                ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                ec.WriteLog();
            }
        }

        private static void updateProgramSettingsExtra(string fromPath, string toPath)
        {
            string enableVersionBackup = "";
            string disableTaskbar = "";
            try
            {
                enableVersionBackup = CoreFunctions.IniReadValue("Compatibility", "EnableVersionBackup", fromPath, "");
                // A key that is missing or empty in the source is left untouched in the
                // destination rather than cleared.
                if(enableVersionBackup != "")
                {
                    CoreFunctions.IniWriteValue("Compatibility", "EnableVersionBackup", enableVersionBackup, toPath);
                }
                disableTaskbar = CoreFunctions.IniReadValue("StudioOleServer", "DisableTaskbar", fromPath, "");
                if(disableTaskbar != "")
                {
                    CoreFunctions.IniWriteValue("StudioOleServer", "DisableTaskbar", disableTaskbar, toPath);
                }
            }
            catch
            {
                Exception ex = new Exception("Could not update Compabilty and StudiOleServer in " + toPath);
                ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                ec.WriteLog();
            }
        }

        private static void updateProgramSettings(string fromPath, string toPath, string dPath)
        {
            try
            {
                List<string> sectionsAvailable = CoreFunctions.GetSectionNames(fromPath);
                List<string> destSections = CoreFunctions.GetSectionNames(dPath);

                List<string> sections = new List<string>();
                sections.Add("OEM");
                sections.Add("Install");
                sections.Add("ISSymbol");
                sections.Add("Target");
                sections.Add("SoftPLC");
                sections.Add("Import");
                sections.Add("SpecialActiveXProperty");

                List<string> excludeCountKey = new List<string>();
                excludeCountKey.Add("Target");
                excludeCountKey.Add("SoftPLC");

                // This is an exact string comparison, so the same file written as a differently
                // cased or formatted path counts as a different file.
                if(dPath.Equals(toPath))
                {                    
                    if(sectionsAvailable.Contains("Protection"))
                    {
                        sections.Add("Protection");
                    }
                    if(sectionsAvailable.Contains("StudioOleServer"))
                    {
                        sections.Add("StudioOleServer");
                    }
                    if(sectionsAvailable.Contains("Compatibility"))
                    {
                        sections.Add("Compatibility");
                    }
                }

                foreach (string section in sections)
                {
                    // Target and SoftPLC hold numbered subsections such as Target1 and Target2, so
                    // they take the subsection path; every other section is copied as a single
                    // block.
                    if (excludeCountKey.Contains(section))
                    {                        
                        copySubSections(section, fromPath, toPath);
                    }
                    else
                    {
                        copySection(section, fromPath, toPath);
                    }
                }               
            }
            catch
            {
                Exception ex = new Exception("Could not update " + toPath);
                ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                ec.WriteLog();
            }
        }

        private static void copySection(string sSection, string fromPath, string toPath)
        {
            try
            {
                string count = CoreFunctions.IniReadValue(sSection, "keyCount", fromPath, "");
                // Import always goes to copyAllSection, even when it has a keyCount, because
                // copyAllSection handles indexed key names.
                if (count != "" && !sSection.Equals("Import"))
                {
                    copyKeysToSection(sSection, sSection, fromPath, toPath, count);
                }
                else
                {
                    copyAllSection(sSection, fromPath, toPath);
                }
            }
            catch
            {
                Exception ex = new Exception("Could not update " + toPath);
                ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                ec.WriteLog();
            }
        }

        private static void copyKeysToSection(string sSection, string mSection, string fromPath, string toPath, string count)
        {
            try
            {
                //Copy all the keys for the section but only one name
                string keyName;
                string value;
                // A count that is not an integer makes Convert.ToInt32 throw; the keys written
                // before that point remain, and the error is logged below.
                for (int i = 1; i <= Convert.ToInt32(count); i++)
                {
                    keyName = CoreFunctions.IniReadValue(mSection, "key" + i.ToString(), fromPath, "");
                    // Key names come from mSection and values from sSection. Example: for sSection
                    // "Target1" and mSection "Target", with key1=Name, the value read is
                    // Target1/Name.
                    value = CoreFunctions.IniReadValue(sSection, keyName, fromPath, "");
                    CoreFunctions.IniWriteValue(sSection, keyName, value, toPath);
                }
                //update this manually because is limited this number to 98
                if (sSection.Equals("OEM"))
                {
                    // This runs after the key loop, so a "No" that was just copied is replaced by
                    // "0".
                    value = CoreFunctions.IniReadValue(sSection, "CreateProjectFolder", fromPath, "");
                    if (value.Equals("No"))
                    {
                        CoreFunctions.IniWriteValue(sSection, "CreateProjectFolder", "0", toPath);
                    }
                }
            }
            catch
            {
                Exception ex = new Exception("Could not update " + toPath);
                ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                ec.WriteLog();
            }
        }

        private static void copySubSections(string sSection, string fromPath, string toPath)
        {
            string count;
            string keyCount;
            List<string> toSections;
            try
            {
                // The filter keeps destination sections that start with the prefix but do not end
                // with it. For "Target", it keeps Target1 and Target2 and drops Target itself.
                toSections = CoreFunctions.GetSectionNames(toPath);
                //search for the section that starts with sSection and is not just sSection
                toSections = toSections.FindAll(item => item.StartsWith(sSection) && !item.EndsWith(sSection));
                count = CoreFunctions.IniReadValue(sSection, "Count", toPath, "");
                // When the source has no Count, the method returns early and the destination
                // subsections are not touched.
                if (CoreFunctions.IniReadValue(sSection, "Count", fromPath, "") == "")
                {
                    return;
                }
                //Delete all sections from destination with section name
                foreach (string tS in toSections)
                {
                    // Old subsections are deleted before the new ones are written, so a
                    // destination with more numbered subsections than the source does not keep
                    // stale extras.
                    CoreFunctions.IniDeleteSection(tS, toPath);
                }
                count = CoreFunctions.IniReadValue(sSection, "Count", fromPath, "");
                CoreFunctions.IniWriteValue(sSection, "Count", count, toPath);
                keyCount = CoreFunctions.IniReadValue(sSection, "keyCount", fromPath, "");
                for (int i = 1; i <= Convert.ToInt32(count); i++)
                {
                    // Example: Count "2" with keyCount "3" rebuilds Target1 and Target2, each with
                    // the three key names listed in the Target section.
                    copyKeysToSection(sSection + i.ToString(), sSection, fromPath, toPath, keyCount);
                }
            }
            catch
            {
                Exception ex = new Exception("Could not update " + toPath);
                ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                ec.WriteLog();
            }
        }

        private static void copyAllSection(string sSection, string fromPath, string toPath)
        {
            string count;
            string keyCount;
            string value;
            string keyName;
            List<string> sectionKeys;
            try
            {
                keyCount = CoreFunctions.IniReadValue(sSection, "keyCount", fromPath, "");
                if (keyCount != "")
                {
                    // The destination section is cleared first, so after the copy it contains only
                    // Count and the indexed keys; key1..keyN and keyCount are not written back.
                    CoreFunctions.IniDeleteSection(sSection, toPath);
                    count = CoreFunctions.IniReadValue(sSection, "Count", fromPath, "");
                    CoreFunctions.IniWriteValue(sSection, "Count", count, toPath);
                    for (int i = 1; i <= Convert.ToInt32(count); i++)
                    {
                        for (int j = 1; j <= Convert.ToInt32(keyCount); j++)
                        {
                            keyName = CoreFunctions.IniReadValue(sSection, "key" + j.ToString(), fromPath, "");
                            // Each key name gets the row index appended. Example: Count 2 with
                            // key1=File and key2=Dest writes File1, Dest1, File2 and Dest2.
                            value = CoreFunctions.IniReadValue(sSection, keyName + i.ToString(), fromPath, "");
                            CoreFunctions.IniWriteValue(sSection, keyName + i.ToString(), value, toPath);
                        }
                    }
                }
                else
                {
                    sectionKeys = CoreFunctions.GetSectionKeysNames(sSection, fromPath);
                    foreach (string sectionKey in sectionKeys)
                    {
                        value = CoreFunctions.IniReadValue(sSection, sectionKey, fromPath, "");
                        // In Protection, empty source values are skipped so they do not overwrite
                        // destination values; in other sections, empty values are copied as they
                        // are.
                        if ((sSection.Equals("Protection") && (value != "")) || !(sSection.Equals("Protection")))
                        {
                            CoreFunctions.IniWriteValue(sSection, sectionKey, value, toPath);
                        }
                    }
                }
            }
            catch
            {
                Exception ex = new Exception("Could not update " + toPath);
                ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                ec.WriteLog();
            }
        }
    }
}
