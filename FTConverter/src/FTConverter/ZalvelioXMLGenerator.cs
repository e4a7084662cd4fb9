/*
 * Converts the parser's application model into the XML worksheets the target project imports. It
 * writes one tag file, one file per screen, one alarm file, up to four driver files and a text
 * list of unmatched devices, plus empty script, math, report, recipe and scheduler files. Each
 * generator reads the model and the FtGlobal output paths, builds a tree of serializable objects,
 * and writes it with XmlSerializer after first creating or truncating its target file.
 * DriverGeneratorXML and TagGeneratorXML share FtGlobal.tagIwsDriverAdreessFT: entries added by
 * the driver pass are marked created, and the tag pass emits default real tags only for entries
 * that are not. Several generators change the model they read, rewriting tag type codes,
 * reordering alarm thresholds, and appending path points or changing line styles on screen
 * objects, so a second run over one model does not start from the original values. Most failures
 * are caught per item, logged through FtGlobal.Log, and generation carries on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using FTConverter.ObjectsScreen;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;

namespace FTConverter
{
    /// <summary>
    /// Generates the XML file from FactoryTalk pojects.
    /// </summary>
    public class ZalvelioXMLGenerator
    {
        //Generate Object Class
        public GenerateScreenObjects generateObjects;

        /// <summary>
        /// Initializes a new instance of the <see cref="ZalvelioXMLGenerator"/> class.
        /// </summary>
        /// <param name="facTalkApp">The fact talk app.</param>
        public ZalvelioXMLGenerator(FactoryTalkAplication facTalkApp)
        {
            // The application passed in is not stored. Only the shared object generator is made
            // here, and ScreenGeneratorXML sends every screen object through it, while the other
            // methods create their own local generators for converting expressions.
            generateObjects = new GenerateScreenObjects();
        }

        /// <summary>
        /// Tags the generator XML.
        /// </summary>
        /// <param name="facTalkParser">The fact talk parser.</param>
        public void TagGeneratorXML(FactoryTalkParser facTalkParser, bool generateTagsDriver = false)
        {
            // Nothing is written, not even an empty file, when there are no parsed tags and no
            // driver addresses.
            if (facTalkParser.factTalkApp.tagDictionaryFT.Count == 0 && FtGlobal.tagIwsDriverAdreessFT.Count == 0)
                return;
            // A local generator used in this method only for ConvertExpression calls, on tag names
            // and alarm expressions. It is separate from the generateObjects field.
            GenerateScreenObjects genObjects = new GenerateScreenObjects();
            // The root path is joined by plain string concatenation, so FtGlobal.pathOutXMLs must
            // already end with a separator, or the folder name runs into the last part of the
            // root.
            string outPath = FtGlobal.pathOutXMLs + "Tags\\";
            // One write index serves both groups of tags. It is the slot in tagRoot.Tag and also
            // becomes each tag's Position text, so numbering runs on from the driver-only tags
            // into the parsed tags.
            int countPosition = 0;

            // CreateDirectory also builds any missing parent folders, so the output root itself
            // does not have to exist beforehand.
            if (!Directory.Exists(outPath))
                Directory.CreateDirectory(outPath);
            // From here on outPath names the file itself, not the folder.
            outPath += "tags.xml";
            // Creating and closing the file here truncates any earlier tags.xml before it is
            // serialized below.
            File.Create(outPath).Close();

            Root tagRoot = new Root();
            // This first array is replaced a few lines below, once the number of driver-only tags
            // is known, so its size here never reaches the output.
            tagRoot.Tag = new TagType[facTalkParser.factTalkApp.tagDictionaryFT.Count];

            // countAlarm numbers SE alarms across the whole file. It is not reset per tag, so the
            // first matched alarm gets 0 and each later match, on any tag, gets the next number.
            int countAlarm = 0;
            // Counts map entries that still need a tag of their own. The count is used only to
            // size the final array.
            int countDriverTags = 0;

            // This counting pass and the filling loop below test wasCreated in the same way. If
            // the two tests ever differed, the filling loop could write past the end of the array.
            foreach (KeyValuePair<string, DriverTag> item in FtGlobal.tagIwsDriverAdreessFT)
            {
                if (!item.Value.wasCreated)
                    countDriverTags++;
            }

            // The array holds the driver-only tags first and then every parsed tag. Tags skipped
            // for containing "#" leave their trailing slots unset.
            tagRoot.Tag = new TagType[facTalkParser.factTalkApp.tagDictionaryFT.Count + countDriverTags];

            // Driver addresses without a tag get a real tag by default
            foreach (KeyValuePair<string, DriverTag> item in FtGlobal.tagIwsDriverAdreessFT)
            {
                // Driver-only tags come out in the map's enumeration order, and that order also
                // fixes their Position numbers.
                if (!item.Value.wasCreated)
                {
                    // Each slot gets fresh property and parameter objects. Nothing is shared
                    // between slots, so changing one tag later cannot affect another.
                    tagRoot.Tag[countPosition] = new TagType();
                    tagRoot.Tag[countPosition].TagProperties = new TagPropertiesType();
                    tagRoot.Tag[countPosition].TagParameters = new TagParametersType();
                    // Retention is disabled for driver-only tags, and nothing in this loop can
                    // turn it on.
                    tagRoot.Tag[countPosition].TagParameters.RetentiveValue = TagParametersTypeRetentiveValue.Disabled;
                    // The map key becomes the tag name. For entries added by DriverGeneratorXML,
                    // the key is the tag name already passed through ConvertExpression.
                    tagRoot.Tag[countPosition].TagProperties.Name = item.Key;
                    // Position is the running index across both groups, so parsed tags are
                    // numbered after the driver-only tags.
                    tagRoot.Tag[countPosition].TagProperties.Position = Convert.ToString(countPosition);
                    // Driver addresses that no parsed tag claims (wasCreated false) are written as
                    // type "2", the same code used below for float analog tags.
                    tagRoot.Tag[countPosition].TagProperties.Type = "2";
                    // The stored address text is embedded in the description, inside the closing
                    // bracket, so the imported tag shows which source address it stands for.
                    tagRoot.Tag[countPosition].TagProperties.Description = "Tag PLC, real by default - [FactoryTalk name: " + item.Value.address + "]";
                    countPosition++;
                }
            }

            // Tags with an address come first
            List<KeyValuePair<string, TagFT>> tagList = new List<KeyValuePair<string, TagFT>>();
            // Example: with dictionary order A (addressed), B (no address), C (addressed), the
            // list ends up as C, A, B.
            foreach (KeyValuePair<string, TagFT> item in facTalkParser.factTalkApp.tagDictionaryFT)
            {
                // Inserting at the front puts every addressed tag before the unaddressed ones, but
                // in reverse of their dictionary order.
                if (item.Value.address != "")
                    tagList.Insert(0, item);
                else
                    tagList.Add(item);
            }

            // Serialize Document Tags
            foreach (KeyValuePair<string, TagFT> item in tagList)
            {
                // The skip happens before countPosition moves, so Position numbers stay contiguous
                // over the tags that are actually written, and all unused slots gather at the end
                // of the array.
                if (item.Value.name.Contains("#"))
                    continue;

                // The try covers only this tag's own fields. If it throws, the error is logged and
                // the code still goes on to attach alarms to the same slot and advance
                // countPosition.
                try
                {
                    tagRoot.Tag[countPosition] = new TagType();
                    tagRoot.Tag[countPosition].TagProperties = new TagPropertiesType();
                    tagRoot.Tag[countPosition].TagParameters = new TagParametersType();
                    // This Disabled value is overwritten from the source retentive flag further
                    // down. If a step in between throws, this is the value that stays.
                    tagRoot.Tag[countPosition].TagParameters.RetentiveValue = TagParametersTypeRetentiveValue.Disabled;

                    // The source type codes are rewritten in place on the parsed tag: a float
                    // analog becomes "2", any other analog becomes "1", digital becomes "0" and
                    // string becomes "3". Any other code is passed through as it is. A second pass
                    // over the same tags would see the rewritten codes and leave them unchanged.
                    switch (item.Value.type)
                    {
                        case "A":
                            if (item.Value.nativeType == "F")
                                item.Value.type = "2";
                            else
                                item.Value.type = "1";
                            break;
                        case "D":
                            item.Value.type = "0";
                            break;
                        case "S":
                            item.Value.type = "3";
                            break;
                    }
                    // The tag name uses the flags (false, true), while alarm matching below
                    // converts trigger and alarm names with (false, false). A trigger attaches
                    // only when both conversions give exactly the same text.
                    tagRoot.Tag[countPosition].TagProperties.Name = genObjects.ConvertExpression(item.Value.name, false, true);
                    // Example: after two driver-only tags in slots 0 and 1, the third parsed tag
                    // written sits in slot 4 and gets Position "4".
                    tagRoot.Tag[countPosition].TagProperties.Position = Convert.ToString(countPosition);
                    tagRoot.Tag[countPosition].TagProperties.Type = item.Value.type;
                    // The description is copied unchanged from the parsed tag. Unlike the name, it
                    // is not converted.
                    tagRoot.Tag[countPosition].TagProperties.Description = item.Value.description;
                    // A value that fails to parse is written as 0 for the minimum, maximum and
                    // dead band.
                    Decimal.TryParse(item.Value.minAnalog, NumberStyles.Number, CultureInfo.InvariantCulture, out tagRoot.Tag[countPosition].TagParameters.MinValue);
                    // With the invariant culture, a dot is the decimal separator whatever the
                    // machine culture is. NumberStyles.Number also allows a sign, surrounding
                    // white space and group separators.
                    Decimal.TryParse(item.Value.maxAnalog, NumberStyles.Number, CultureInfo.InvariantCulture, out tagRoot.Tag[countPosition].TagParameters.MaxValue);
                    // The dead band follows the same parsing rule, and it also falls back to 0
                    // when the text is empty or null.
                    Decimal.TryParse(item.Value.deadBand, NumberStyles.Number, CultureInfo.InvariantCulture, out tagRoot.Tag[countPosition].TagParameters.DeadBandValue);
                    // Only "0" turns retention off; any other value, including an empty one,
                    // enables it.
                    tagRoot.Tag[countPosition].TagParameters.RetentiveValue = (TagParametersTypeRetentiveValue)(item.Value.retentive == "0" ? 0 : 1);
                }
                catch
                {
                    // The error is logged under the tag file path, with the raw, unconverted tag
                    // name, so it can be traced back to the source.
                    FtGlobal.Log(FtGlobal.pathTagXML, "TagGeneratorXML", "Error to generate tag", item.Value.name);
                }

                //if it's an alarmME
                if (Path.GetExtension(FtGlobal.pathAlarmXML).Equals(".xml"))
                {
                    // Every trigger is checked against every tag, and its expression is converted
                    // again for each check. The work therefore grows with the number of tags times
                    // the number of triggers.
                    foreach (Trigger trigger in facTalkParser.factTalkApp.alarmFT.Triggers)
                    {
                        // A trigger is attached to the tag whose converted name equals the
                        // converted trigger expression. When several triggers match, each replaces
                        // the previous alarm properties, so the last one wins.
                        if (!genObjects.ConvertExpression(trigger.exp, false, false).Equals(tagRoot.Tag[countPosition].TagProperties.Name))
                            continue;

                        try
                        {
                            tagRoot.Tag[countPosition].AlarmProperties = new AlarmPropertiesType[1];
                            tagRoot.Tag[countPosition].AlarmProperties[0] = new AlarmPropertiesType();
                            AlarmPropertiesType alarmProperties = tagRoot.Tag[countPosition].AlarmProperties[0];
                            alarmProperties.ClassMemberName = string.Empty;
                            // For ME, the array index and group number are the trigger's position
                            // in the trigger list.
                            alarmProperties.ArrayIndex = facTalkParser.factTalkApp.alarmFT.Triggers.IndexOf(trigger).ToString();
                            alarmProperties.Translation = AlarmPropertiesTypeTranslation.Disabled;
                            alarmProperties.DeadBandValue = 0m;
                            alarmProperties.DeviationDeadBand = 0m;
                            alarmProperties.DeviationSetPoint = string.Empty;
                            // The remote acknowledge expression is converted with the same flags
                            // as the trigger expression used for matching.
                            alarmProperties.RemoteAckTag = genObjects.ConvertExpression(trigger.remoteAckExp, false, false);
                            alarmProperties.MnemonicOFF = string.Empty;
                            alarmProperties.MnemonicON = string.Empty;
                            alarmProperties.MnemonicAck = string.Empty;
                            alarmProperties.Alarm = new AlarmType[1];
                            alarmProperties.Alarm[0] = new AlarmType();
                            // Every ME trigger becomes a HiOn alarm, with no choice by trigger.
                            // Because LimitSpecified is set below while Limit is never assigned,
                            // the serialized limit is the type's default value of 0.
                            alarmProperties.Alarm[0].AlarmType1 = AlarmTypeAlarmType.HiOn;
                            alarmProperties.Alarm[0].RateUnit = AlarmTypeRateUnit.Item1sec;
                            // The group number repeats the same list position used for ArrayIndex,
                            // so for ME both fields carry the same number.
                            alarmProperties.Alarm[0].GroupNumber = facTalkParser.factTalkApp.alarmFT.Triggers.IndexOf(trigger).ToString();
                            alarmProperties.Alarm[0].Priority = string.Empty;
                            // The trigger label fills the Selection text. ME alarms get no message
                            // text here.
                            alarmProperties.Alarm[0].Selection = trigger.label;
                            alarmProperties.Alarm[0].LimitSpecified = true;
                        }
                        catch
                        {
                            // Alarm errors go to the alarm path log entry, with the raw trigger
                            // expression, and the tag itself is still written.
                            FtGlobal.Log(FtGlobal.pathAlarmXML, "TagGeneratorXML", "Error to generate Alarm ME tag", trigger.exp);
                        }
                    }
                }
                //Alarm SE
                else
                {
                    // Analog alarms match tags by the same name comparison. Each match replaces
                    // the tag's earlier AlarmProperties but still uses up its own countAlarm
                    // number.
                    foreach (AnalogAlarms analogAlarm in facTalkParser.factTalkApp.alarmFT.analogAlarms)
                    {
                        if (!genObjects.ConvertExpression(analogAlarm.tagName, false, false).Equals(tagRoot.Tag[countPosition].TagProperties.Name))
                            continue;

                        try
                        {
                            tagRoot.Tag[countPosition].AlarmProperties = new AlarmPropertiesType[1];
                            tagRoot.Tag[countPosition].AlarmProperties[0] = new AlarmPropertiesType();
                            AlarmPropertiesType alarmProperties = tagRoot.Tag[countPosition].AlarmProperties[0];
                            alarmProperties.ClassMemberName = string.Empty;
                            // ArrayIndex, and every GroupNumber set below for this alarm, use the
                            // counter value before it is incremented for this alarm.
                            alarmProperties.ArrayIndex = countAlarm.ToString();
                            alarmProperties.Translation = AlarmPropertiesTypeTranslation.Disabled;
                            alarmProperties.DeadBandValue = 0m;
                            alarmProperties.DeviationDeadBand = 0m;
                            alarmProperties.DeviationSetPoint = string.Empty;
                            alarmProperties.RemoteAckTag = string.Empty;
                            alarmProperties.MnemonicOFF = string.Empty;
                            alarmProperties.MnemonicON = string.Empty;
                            alarmProperties.MnemonicAck = string.Empty;

                            // Sorts the eight thresholds by ascending numeric severity using
                            // insertion sort. This rearranges the alarm's own array. It expects
                            // exactly eight entries with integer severities; anything else throws
                            // and is logged by the catch. The same sort is repeated in
                            // AlarmGeneratorXML and leaves an already sorted array as it is.
                            for (int i = 1; i < 8; i++)
                            {
                                // Example: severities 3, 1, 2 in the first three slots become 1,
                                // 2, 3 by the end of i = 2. Equal severities keep their original
                                // relative order, because an entry moves only past a strictly
                                // larger severity.
                                var key = analogAlarm.thresholds[i];
                                int j1 = i;
                                // Convert.ToInt16 returns 0 for a null severity and throws on text
                                // that is not a whole number within the Int16 range. A throw ends
                                // this alarm in the catch below.
                                while (j1 > 0 && Convert.ToInt16(key.severity) < Convert.ToInt16(analogAlarm.thresholds[j1 - 1].severity))
                                {
                                    analogAlarm.thresholds[j1] = analogAlarm.thresholds[j1 - 1];
                                    j1--;
                                }
                                analogAlarm.thresholds[j1] = key;
                            }
                            // The list is a copy taken after sorting. Removing entries from it
                            // leaves the alarm's own array whole, and the filter loop below still
                            // reads that array by index.
                            List<Threshold> thresholdsList = analogAlarm.thresholds.ToList();

                            // indexHihi and indexHi hold the chosen threshold values as numbers
                            // and are used for comparisons. positionHihi and positionHi record
                            // where the chosen entries sit in the filtered list, and they are what
                            // the output reads.
                            int? indexHihi = null;
                            int? indexHi = null;
                            int? positionHihi = null;
                            int? positionHi = null;
                            // tInt only receives the parse result, and its value is never used.
                            int tInt = 0;
                            for (int k = 0; k < 8; k++)
                            {
                                // Thresholds that are not whole integers are dropped, so "12.5"
                                // and "" are both left out of the limit selection.
                                if (!int.TryParse(analogAlarm.thresholds[k].threshold, out tInt) || analogAlarm.thresholds[k].threshold.Equals(""))
                                    thresholdsList.Remove(analogAlarm.thresholds[k]);
                            }
                            // Only thresholds marked "I" compete for HiHi and Hi below. Each
                            // candidate becomes HiHi when none is set yet, or when it is higher
                            // than the current HiHi and the current HiHi has a larger severity
                            // number. Otherwise it becomes Hi under the same test against the
                            // current Hi. Positions are indices into this filtered list.
                            var thresholdsListIncreasing = thresholdsList.FindAll(thresholdsListAux => thresholdsListAux.direction.Equals("I"));
                            for (int k = 0; k < thresholdsListIncreasing.Count; k++)
                            {
                                // The currently chosen HiHi and Hi entries are found again by
                                // matching threshold text against the chosen number. With nothing
                                // chosen, a null int? turns into an empty string, and no kept
                                // threshold has an empty text.
                                Threshold thresholdHihi = thresholdsListIncreasing.Find(thresholdsListAux => thresholdsListAux.threshold.Equals(indexHihi.ToString()));
                                Threshold thresholdHi = thresholdsListIncreasing.Find(thresholdsListAux => thresholdsListAux.threshold.Equals(indexHi.ToString()));

                                // The last candidate is judged on its own, because it has no
                                // following entry to compare with.
                                if (k == thresholdsListIncreasing.Count - 1)
                                {
                                    // Comparing an int with a null int? gives false in C#. So
                                    // while nothing is chosen, the first term fails, the severity
                                    // lookup on the null entry is never reached, and the trailing
                                    // "indexHihi == null" picks the candidate.
                                    if (Convert.ToInt32(thresholdsListIncreasing[k].threshold) > indexHihi && indexHihi != null && Convert.ToInt32(thresholdHihi.severity) > Convert.ToInt32(thresholdsListIncreasing[k].severity) || indexHihi == null)
                                    {
                                        indexHihi = Convert.ToInt32(thresholdsListIncreasing[k].threshold);
                                        positionHihi = k;
                                    }
                                    else if ((Convert.ToInt32(thresholdsListIncreasing[k].threshold) > indexHi && indexHi != null && Convert.ToInt32(thresholdHi.severity) > Convert.ToInt32(thresholdsListIncreasing[k].severity)) || indexHi == null)
                                    {
                                        indexHi = Convert.ToInt32(thresholdsListIncreasing[k].threshold);
                                        positionHi = k;
                                    }
                                    break;
                                }
                                // When two neighbours share a severity, only the higher of the two
                                // threshold values is considered at this step.
                                if (thresholdsListIncreasing[k].severity == thresholdsListIncreasing[k + 1].severity)
                                {
                                    // Example: equal-severity neighbours 70 and 95 with nothing
                                    // chosen. Since 70 > 95 is false, 95 is judged and becomes
                                    // HiHi at position 0. It is then swapped to slot 0, and at the
                                    // last step 70 becomes Hi at position 1.
                                    if (Convert.ToInt32(thresholdsListIncreasing[k].threshold) > Convert.ToInt32(thresholdsListIncreasing[k + 1].threshold))
                                    {
                                        if (Convert.ToInt32(thresholdsListIncreasing[k].threshold) > indexHihi && indexHihi != null && Convert.ToInt32(thresholdHihi.severity) > Convert.ToInt32(thresholdsListIncreasing[k].severity) || indexHihi == null)
                                        {
                                            indexHihi = Convert.ToInt32(thresholdsListIncreasing[k].threshold);
                                            positionHihi = k;
                                        }
                                        else if (Convert.ToInt32(thresholdsListIncreasing[k].threshold) > indexHi && indexHi != null && Convert.ToInt32(thresholdHi.severity) > Convert.ToInt32(thresholdsListIncreasing[k].severity) || indexHi == null)
                                        {
                                            indexHi = Convert.ToInt32(thresholdsListIncreasing[k].threshold);
                                            positionHi = k;
                                        }
                                    }
                                    else
                                    {
                                        if (Convert.ToInt32(thresholdsListIncreasing[k + 1].threshold) > indexHihi && indexHihi != null && Convert.ToInt32(thresholdHihi.severity) > Convert.ToInt32(thresholdsListIncreasing[k + 1].severity) || indexHihi == null)
                                        {
                                            indexHihi = Convert.ToInt32(thresholdsListIncreasing[k + 1].threshold);
                                            positionHihi = k;
                                        }
                                        else if (Convert.ToInt32(thresholdsListIncreasing[k + 1].threshold) > indexHi && indexHi != null && Convert.ToInt32(thresholdHi.severity) > Convert.ToInt32(thresholdsListIncreasing[k + 1].severity) || indexHi == null)
                                        {
                                            indexHi = Convert.ToInt32(thresholdsListIncreasing[k + 1].threshold);
                                            positionHi = k;
                                        }
                                        // The value judged here moves to k, where its position names it, and the other one to
                                        // k + 1, which the next step judges, as in the branch above.
                                        Threshold judged = thresholdsListIncreasing[k + 1];
                                        thresholdsListIncreasing[k + 1] = thresholdsListIncreasing[k];
                                        thresholdsListIncreasing[k] = judged;
                                    }
                                }
                                else
                                {
                                    // Example: a sorted list [90 with severity 1, 80 with severity
                                    // 2]. At k = 0 the severities differ and nothing is chosen, so
                                    // 90 becomes HiHi at position 0. At the last step, 80 > 90
                                    // fails and Hi is empty, so 80 becomes Hi at position 1.
                                    if (Convert.ToInt32(thresholdsListIncreasing[k].threshold) > indexHihi && indexHihi != null && Convert.ToInt32(thresholdHihi.severity) > Convert.ToInt32(thresholdsListIncreasing[k].severity) || indexHihi == null)
                                    {
                                        indexHihi = Convert.ToInt32(thresholdsListIncreasing[k].threshold);
                                        positionHihi = k;
                                    }
                                    else if (Convert.ToInt32(thresholdsListIncreasing[k].threshold) > indexHi && indexHi != null && Convert.ToInt32(thresholdHi.severity) > Convert.ToInt32(thresholdsListIncreasing[k].severity) || indexHi == null)
                                    {
                                        indexHi = Convert.ToInt32(thresholdsListIncreasing[k].threshold);
                                        positionHi = k;
                                    }
                                }
                            }

                            // Only thresholds marked "D" are meant for the LoLo and Lo slots.
                            var thresholdsListDecreasing = thresholdsList.FindAll(thresholdsListAux => thresholdsListAux.direction.Equals("D"));
                            // The decreasing pass mirrors the increasing one. Every "greater" on
                            // threshold values becomes "less", so LoLo favours lower values, while
                            // the severity test stays unchanged.
                            int? indexLolo = null;
                            int? indexLo = null;
                            int? positionLolo = null;
                            int? positionLo = null;
                            for (int k = 0; k < thresholdsListDecreasing.Count; k++)
                            {
                                Threshold thresholdLolo = thresholdsListDecreasing.Find(thresholdsListAux => thresholdsListAux.threshold.Equals(indexLolo.ToString()));
                                Threshold thresholdLo = thresholdsListDecreasing.Find(thresholdsListAux => thresholdsListAux.threshold.Equals(indexLo.ToString()));
                                if (k == thresholdsListDecreasing.Count - 1)
                                {
                                    // Once LoLo and Lo are both set, a last candidate can replace
                                    // one of them only if its value is lower and its severity
                                    // number is strictly smaller than the current choice's.
                                    // Otherwise it is left out.
                                    if (Convert.ToInt32(thresholdsListDecreasing[k].threshold) < indexLolo && indexLolo != null && Convert.ToInt32(thresholdLolo.severity) > Convert.ToInt32(thresholdsListDecreasing[k].severity) || indexLolo == null)
                                    {
                                        indexLolo = Convert.ToInt32(thresholdsListDecreasing[k].threshold);
                                        positionLolo = k;
                                    }
                                    else if ((Convert.ToInt32(thresholdsListDecreasing[k].threshold) < indexLo && indexLo != null && Convert.ToInt32(thresholdLo.severity) > Convert.ToInt32(thresholdsListDecreasing[k].severity)) || indexLo == null)
                                    {
                                        indexLo = Convert.ToInt32(thresholdsListDecreasing[k].threshold);
                                        positionLo = k;
                                    }
                                    break;
                                }
                                // When neighbours share a severity, only the lower of the two
                                // values is judged at this step. This mirrors the higher-value
                                // rule of the increasing pass.
                                if (thresholdsListDecreasing[k].severity == thresholdsListDecreasing[k + 1].severity)
                                {
                                    if (Convert.ToInt32(thresholdsListDecreasing[k].threshold) < Convert.ToInt32(thresholdsListDecreasing[k + 1].threshold))
                                    {
                                        if (Convert.ToInt32(thresholdsListDecreasing[k].threshold) < indexLolo && indexLolo != null && Convert.ToInt32(thresholdLolo.severity) > Convert.ToInt32(thresholdsListDecreasing[k].severity) || indexLolo == null)
                                        {
                                            indexLolo = Convert.ToInt32(thresholdsListDecreasing[k].threshold);
                                            positionLolo = k;
                                        }
                                        else if (Convert.ToInt32(thresholdsListDecreasing[k].threshold) < indexLo && indexLo != null && Convert.ToInt32(thresholdLo.severity) > Convert.ToInt32(thresholdsListDecreasing[k].severity) || indexLo == null)
                                        {
                                            indexLo = Convert.ToInt32(thresholdsListDecreasing[k].threshold);
                                            positionLo = k;
                                        }
                                    }
                                    else
                                    {
                                        if (Convert.ToInt32(thresholdsListDecreasing[k + 1].threshold) < indexLolo && indexLolo != null && Convert.ToInt32(thresholdLolo.severity) > Convert.ToInt32(thresholdsListDecreasing[k + 1].severity) || indexLolo == null)
                                        {
                                            indexLolo = Convert.ToInt32(thresholdsListDecreasing[k + 1].threshold);
                                            positionLolo = k;
                                        }
                                        else if (Convert.ToInt32(thresholdsListDecreasing[k + 1].threshold) < indexLo && indexLo != null && Convert.ToInt32(thresholdLo.severity) > Convert.ToInt32(thresholdsListDecreasing[k + 1].severity) || indexLo == null)
                                        {
                                            indexLo = Convert.ToInt32(thresholdsListDecreasing[k + 1].threshold);
                                            positionLo = k;
                                        }
                                        // The value judged here moves to k, where its position names it, and the other one to
                                        // k + 1, which the next step judges, as in the branch above.
                                        Threshold judged = thresholdsListDecreasing[k + 1];
                                        thresholdsListDecreasing[k + 1] = thresholdsListDecreasing[k];
                                        thresholdsListDecreasing[k] = judged;
                                    }
                                }
                                else
                                {
                                    // Example: a sorted list [10 with severity 1, 20 with severity
                                    // 2]. At k = 0, 10 becomes LoLo at position 0. At the last
                                    // step, 20 < 10 fails and Lo is empty, so 20 becomes Lo at
                                    // position 1.
                                    if (Convert.ToInt32(thresholdsListDecreasing[k].threshold) < indexLolo && indexLolo != null && Convert.ToInt32(thresholdLolo.severity) > Convert.ToInt32(thresholdsListDecreasing[k].severity) || indexLolo == null)
                                    {
                                        indexLolo = Convert.ToInt32(thresholdsListDecreasing[k].threshold);
                                        positionLolo = k;
                                    }
                                    else if (Convert.ToInt32(thresholdsListDecreasing[k].threshold) < indexLo && indexLo != null && Convert.ToInt32(thresholdLo.severity) > Convert.ToInt32(thresholdsListDecreasing[k].severity) || indexLo == null)
                                    {
                                        indexLo = Convert.ToInt32(thresholdsListDecreasing[k].threshold);
                                        positionLo = k;
                                    }
                                }
                            }

                            // The four slots are fixed: 0 is HiHi, 1 is Hi, 2 is LoLo and 3 is Lo.
                            // A limit with no chosen threshold leaves its slot null.
                            alarmProperties.Alarm = new AlarmType[4];
                            if (positionHihi != null)
                            {
                                // Each limit gets a fresh AlarmType. This slot uses HiHi, while
                                // slots 1 and 3 use HiOn and LoOff, the same values that digital
                                // ON and OFF alarms use further down.
                                alarmProperties.Alarm[0] = new AlarmType();
                                alarmProperties.Alarm[0].RateUnit = AlarmTypeRateUnit.Item1sec;
                                // All four limits of one analog alarm share a single group number,
                                // taken from the counter value for this alarm.
                                alarmProperties.Alarm[0].GroupNumber = countAlarm.ToString();
                                alarmProperties.Alarm[0].LimitSpecified = true;
                                // The limit is converted with the current culture from the same
                                // integer text that was kept above.
                                alarmProperties.Alarm[0].Limit = Convert.ToDecimal(thresholdsListIncreasing[positionHihi.Value].threshold);
                                alarmProperties.Alarm[0].AlarmType1 = AlarmTypeAlarmType.HiHi;
                                // printerMsg becomes the alarm message and label becomes the
                                // selection text. The severity text is copied into Priority
                                // unchanged.
                                alarmProperties.Alarm[0].Message = thresholdsListIncreasing[positionHihi.Value].printerMsg;
                                alarmProperties.Alarm[0].Selection = thresholdsListIncreasing[positionHihi.Value].label;
                                alarmProperties.Alarm[0].Priority = thresholdsListIncreasing[positionHihi.Value].severity;
                            }
                            if (positionHi != null)
                            {
                                // The Hi slot is filled only when a second increasing threshold
                                // was chosen. Otherwise slot 1 stays null in the four-element
                                // array.
                                alarmProperties.Alarm[1] = new AlarmType();
                                alarmProperties.Alarm[1].RateUnit = AlarmTypeRateUnit.Item1sec;
                                alarmProperties.Alarm[1].GroupNumber = countAlarm.ToString();
                                alarmProperties.Alarm[1].LimitSpecified = true;
                                alarmProperties.Alarm[1].Limit = Convert.ToDecimal(thresholdsListIncreasing[positionHi.Value].threshold);
                                alarmProperties.Alarm[1].AlarmType1 = AlarmTypeAlarmType.HiOn;
                                alarmProperties.Alarm[1].Message = thresholdsListIncreasing[positionHi.Value].printerMsg;
                                alarmProperties.Alarm[1].Selection = thresholdsListIncreasing[positionHi.Value].label;
                                alarmProperties.Alarm[1].Priority = thresholdsListIncreasing[positionHi.Value].severity;
                            }
                            if (positionLolo != null)
                            {
                                // LoLo and Lo read from the decreasing list, because their
                                // positions were recorded against that list and not against the
                                // increasing one.
                                alarmProperties.Alarm[2] = new AlarmType();
                                alarmProperties.Alarm[2].RateUnit = AlarmTypeRateUnit.Item1sec;
                                alarmProperties.Alarm[2].GroupNumber = countAlarm.ToString();
                                alarmProperties.Alarm[2].LimitSpecified = true;
                                alarmProperties.Alarm[2].Limit = Convert.ToDecimal(thresholdsListDecreasing[positionLolo.Value].threshold);
                                alarmProperties.Alarm[2].AlarmType1 = AlarmTypeAlarmType.LoLo;
                                alarmProperties.Alarm[2].Message = thresholdsListDecreasing[positionLolo.Value].printerMsg;
                                alarmProperties.Alarm[2].Selection = thresholdsListDecreasing[positionLolo.Value].label;
                                alarmProperties.Alarm[2].Priority = thresholdsListDecreasing[positionLolo.Value].severity;
                            }
                            if (positionLo != null)
                            {
                                // Slot 3 uses LoOff, the same enum value that a digital "OFF"
                                // alarm gets below.
                                alarmProperties.Alarm[3] = new AlarmType();
                                alarmProperties.Alarm[3].RateUnit = AlarmTypeRateUnit.Item1sec;
                                alarmProperties.Alarm[3].GroupNumber = countAlarm.ToString();
                                alarmProperties.Alarm[3].LimitSpecified = true;
                                alarmProperties.Alarm[3].Limit = Convert.ToDecimal(thresholdsListDecreasing[positionLo.Value].threshold);
                                alarmProperties.Alarm[3].AlarmType1 = AlarmTypeAlarmType.LoOff;
                                alarmProperties.Alarm[3].Message = thresholdsListDecreasing[positionLo.Value].printerMsg;
                                alarmProperties.Alarm[3].Selection = thresholdsListDecreasing[positionLo.Value].label;
                                alarmProperties.Alarm[3].Priority = thresholdsListDecreasing[positionLo.Value].severity;
                            }
                        }
                        catch
                        {
                            // An analog alarm that fails is logged with its raw tag name. Any
                            // partly built AlarmProperties stays on the tag.
                            FtGlobal.Log(FtGlobal.pathAlarmXML, "TagGeneratorXML", "Error to generate Alarm SE Analog tag", analogAlarm.tagName);
                        }
                        // The alarm counter moves forward only for alarms that matched this tag,
                        // whether or not their generation succeeded. It numbers the alarm groups
                        // across all tags.
                        countAlarm++;
                    }

                    // Digital alarms are checked after analog ones. When both kinds match one tag,
                    // the digital alarm's properties are the ones kept, because each match
                    // replaces the tag's AlarmProperties.
                    foreach (DigitalAlarms digitalAlarm in facTalkParser.factTalkApp.alarmFT.digitalAlarms)
                    {
                        if (!genObjects.ConvertExpression(digitalAlarm.tagName, false, false).Equals(tagRoot.Tag[countPosition].TagProperties.Name))
                            continue;

                        try
                        {
                            tagRoot.Tag[countPosition].AlarmProperties = new AlarmPropertiesType[1];
                            tagRoot.Tag[countPosition].AlarmProperties[0] = new AlarmPropertiesType();
                            AlarmPropertiesType alarmProperties = tagRoot.Tag[countPosition].AlarmProperties[0];
                            alarmProperties.ClassMemberName = string.Empty;
                            // The numbering continues from the analog alarms, so digital alarms
                            // never reuse an analog alarm's index.
                            alarmProperties.ArrayIndex = countAlarm.ToString();
                            alarmProperties.Translation = AlarmPropertiesTypeTranslation.Disabled;
                            alarmProperties.DeadBandValue = 0m;
                            alarmProperties.DeviationDeadBand = 0m;
                            alarmProperties.DeviationSetPoint = string.Empty;
                            alarmProperties.RemoteAckTag = string.Empty;
                            alarmProperties.MnemonicOFF = string.Empty;
                            alarmProperties.MnemonicON = string.Empty;
                            alarmProperties.MnemonicAck = string.Empty;
                            alarmProperties.Alarm = new AlarmType[1];
                            alarmProperties.Alarm[0] = new AlarmType();
                            alarmProperties.Alarm[0].RateUnit = AlarmTypeRateUnit.Item1sec;
                            alarmProperties.Alarm[0].GroupNumber = countAlarm.ToString();
                            // The severity text is copied into Priority with no check or
                            // conversion.
                            alarmProperties.Alarm[0].Priority = digitalAlarm.severity;
                            alarmProperties.Alarm[0].Message = digitalAlarm.printerMsg;
                            alarmProperties.Alarm[0].Selection = digitalAlarm.label;
                            alarmProperties.Alarm[0].LimitSpecified = true;

                            // "ON" becomes a high alarm at limit 1 and "OFF" a low alarm at limit
                            // 0, compared without regard to letter case. Any other type leaves the
                            // alarm type and limit at their defaults.
                            switch (digitalAlarm.type.ToUpper())
                            {
                                case "ON":
                                    alarmProperties.Alarm[0].AlarmType1 = AlarmTypeAlarmType.HiOn;
                                    alarmProperties.Alarm[0].Limit = 1m;
                                    break;
                                case "OFF":
                                    alarmProperties.Alarm[0].AlarmType1 = AlarmTypeAlarmType.LoOff;
                                    alarmProperties.Alarm[0].Limit = 0m;
                                    break;
                            }
                        }
                        catch
                        {
                            // A failing digital alarm still uses up its counter number, because
                            // the increment below lies outside the try.
                            FtGlobal.Log(FtGlobal.pathAlarmXML, "TagGeneratorXML", "Error to generate Alarm SE Digital tag", digitalAlarm.tagName);
                        }
                        // The counter steps once for each matched digital alarm, after any analog
                        // alarms for this tag have already used their numbers.
                        countAlarm++;
                    }
                }

                // The position moves forward even when generation failed, so a failed tag keeps
                // its slot.
                countPosition++;
            }

            // Unlike the screen, alarm and driver files, this file uses StreamWriter's default
            // UTF-8 encoding and no namespace set, and any serialization error is not caught here.
            XmlSerializer serializerTag = new XmlSerializer(typeof(Root));
            using (StreamWriter sw = new StreamWriter(outPath))
                serializerTag.Serialize(sw, tagRoot);
        }

        /// <summary>
        /// Screens the generator XML.
        /// </summary>
        /// <param name="facTalkParser">The fact talk parser.</param>
        public void ScreenGeneratorXML(FactoryTalkParser facTalkParser)
        {
            // This method is the only place in this class that resets the log flag, and it does so
            // before any screen is processed.
            FtGlobal.logFileCreated = false;
            // Each screen file goes into a Screen subfolder of the output root, joined by the same
            // plain concatenation as the other generators.
            string outPath = FtGlobal.pathOutXMLs + "Screen\\";

            if (!Directory.Exists(outPath))
                Directory.CreateDirectory(outPath);
            // This local generator is used only for the title bar caption. Every screen object
            // goes through the shared generateObjects field instead.
            GenerateScreenObjects genObjects = new GenerateScreenObjects();

            // One Screen instance is reused for every screen file. Any attribute that a failed
            // attribute block below does not reach keeps the value it had for the previous screen.
            Screen screenLst = new Screen();
            // Background is rebuilt for each screen at the colour step, so gradient settings never
            // carry over from one screen to the next. The other attribute fields are overwritten
            // each time the attribute block runs to the end.
            screenLst.Attributes = new ScreenAttributesType();
            int countObjs;

            //Loop over the number of screens to be analyzed and generated
            for (int i = 0; i < facTalkParser.factTalkApp.screenListFT.Count; i++)
            {
                // Output files are numbered by position, giving screen1.xml, screen2.xml and so
                // on. FtGlobal.pathScreenXML is indexed in parallel with the screen list and is
                // used only for log and button names.
                string outPathFile = "screen" + (i + 1) + ".xml";
                // currentFileGenerating names the source screen file in the log calls made while
                // this screen is processed.
                FtGlobal.currentFileGenerating = Path.GetFileName(FtGlobal.pathScreenXML[i]);
                string strTrim;
                strTrim = outPath;

                //Trim the path with the concatenate objects and screen list
                strTrim += outPathFile;
                // Trim removes only leading and trailing white space from the whole path. The
                // generated file name itself has none.
                strTrim = strTrim.Trim();
                // Creating and closing the file here truncates any earlier copy before the
                // serializer writes it. A screen whose serialization fails is therefore left as an
                // empty file.
                File.Create(strTrim).Close();
                // Every screen gets the same script template, with empty open, while-open and
                // close procedures. No script from the source screen is carried over.
                screenLst.VBScript =
                        @"'Variables available on this screen can be declared and initialized here.


'Procedures available on this screen can be implemented here


'This procedure is executed just once when this screen is open.
Sub Screen_OnOpen()

End Sub

'This procedure is executed continuously while this screen is open.
Sub Screen_WhileOpen()

End Sub

'This procedure is executed just once when this screen is closed.
Sub Screen_OnClose()

End Sub";
                //Describe Attributes from Screen

                try
                {
                    // Height and width are copied as text, with no parsing, so this step cannot
                    // throw on their format.
                    screenLst.Attributes.SizeHeight = facTalkParser.factTalkApp.screenListFT[i].height;
                    screenLst.Attributes.SizeWidth = facTalkParser.factTalkApp.screenListFT[i].width;
                    // Convert.ToBoolean accepts "true" and "false" in any letter case. Any other
                    // text throws, and the catch below then skips every remaining attribute of
                    // this screen. An empty or null flag counts as false.
                    screenLst.Attributes.EnableTitleBar = (facTalkParser.factTalkApp.screenListFT[i].titleBar != string.Empty && facTalkParser.factTalkApp.screenListFT[i].titleBar != null ? Convert.ToBoolean(facTalkParser.factTalkApp.screenListFT[i].titleBar) : false);
                    // The caption is not parsed as a boolean, so empty text gives an empty title
                    // and any exception on this line comes from AnalyzeCaption.
                    screenLst.Attributes.TitleBar = (facTalkParser.factTalkApp.screenListFT[i].titleBarText == string.Empty || facTalkParser.factTalkApp.screenListFT[i].titleBarText == null ? "" : genObjects.AnalyzeCaption(facTalkParser.factTalkApp.screenListFT[i].titleBarText));
                    screenLst.Attributes.SystemMenu = (facTalkParser.factTalkApp.screenListFT[i].systemMenu != string.Empty && facTalkParser.factTalkApp.screenListFT[i].systemMenu != null ? Convert.ToBoolean(facTalkParser.factTalkApp.screenListFT[i].systemMenu) : false);
                    // With the Specified flags set to true, XmlSerializer writes MaximizeBox and
                    // MinimizeBox even when they are false. Without them, false values would be
                    // left out of the file.
                    screenLst.Attributes.MaximizeBoxSpecified = true;
                    screenLst.Attributes.MinimizeBoxSpecified = true;
                    screenLst.Attributes.MinimizeBox = (facTalkParser.factTalkApp.screenListFT[i].minimizeButton != string.Empty && facTalkParser.factTalkApp.screenListFT[i].minimizeButton != null ? Convert.ToBoolean(facTalkParser.factTalkApp.screenListFT[i].minimizeButton) : false);
                    screenLst.Attributes.MaximizeBox = (facTalkParser.factTalkApp.screenListFT[i].maximizeButton != string.Empty && facTalkParser.factTalkApp.screenListFT[i].maximizeButton != null ? Convert.ToBoolean(facTalkParser.factTalkApp.screenListFT[i].maximizeButton) : false);
                    screenLst.Attributes.LocationTop = facTalkParser.factTalkApp.screenListFT[i].positionX;
                    screenLst.Attributes.LocationLeft = facTalkParser.factTalkApp.screenListFT[i].positionY;
                    // StyleSpecified works in the same way, so the style chosen below is always
                    // written.
                    screenLst.Attributes.StyleSpecified = true;

                    // Only "onTop" gives a dialog. "replace" and any other value, including null,
                    // give ReplacePartial.
                    switch (facTalkParser.factTalkApp.screenListFT[i].displayType)
                    {
                        case "replace":
                            screenLst.Attributes.Style = ScreenAttributesTypeStyle.ReplacePartial;
                            break;
                        case "onTop":
                            screenLst.Attributes.Style = ScreenAttributesTypeStyle.Dialog;
                            break;
                        default:
                            screenLst.Attributes.Style = ScreenAttributesTypeStyle.ReplacePartial;
                            break;
                    }

                    screenLst.Attributes.Background = new ColorExType();
                    screenLst.Attributes.Background.Color = new ColorType();

                    Color colorFromHtml;
                    // A value starting with "#" is read as an HTML hex colour, and anything else
                    // is read as a known colour name. An unknown name gives a colour whose
                    // components are all 0.
                    if (facTalkParser.factTalkApp.screenListFT[i].backColor != null && facTalkParser.factTalkApp.screenListFT[i].backColor.StartsWith("#"))
                    {
                        // ColorTranslator.FromHtml reads "#RRGGBB" hex and throws on text it
                        // cannot read. The attribute catch then logs the error, and the screen
                        // keeps whatever attributes were already set.
                        colorFromHtml = ColorTranslator.FromHtml(facTalkParser.factTalkApp.screenListFT[i].backColor);
                    }
                    else
                    {
                        colorFromHtml = Color.FromName(facTalkParser.factTalkApp.screenListFT[i].backColor);
                    }

                    // The components are written as decimal text from 0 to 255, and the alpha
                    // channel is not written.
                    screenLst.Attributes.Background.Color.r = colorFromHtml.R.ToString();
                    screenLst.Attributes.Background.Color.g = colorFromHtml.G.ToString();
                    screenLst.Attributes.Background.Color.b = colorFromHtml.B.ToString();

                    // The gradient is used only when the flag parses as true. In that case the end
                    // colour and the direction pair choose the style. A pair with no listed
                    // combination leaves the style unset.
                    if (!facTalkParser.factTalkApp.screenListFT[i].useGradientStyle.Equals("") && Convert.ToBoolean(facTalkParser.factTalkApp.screenListFT[i].useGradientStyle) == true)
                    {
                        // The end colour follows the same rule as the back colour: "#" means hex,
                        // and anything else is read as a colour name.
                        if (facTalkParser.factTalkApp.screenListFT[i].endColor.StartsWith("#"))
                        {
                            colorFromHtml = ColorTranslator.FromHtml(facTalkParser.factTalkApp.screenListFT[i].endColor);
                        }
                        else
                        {
                            colorFromHtml = Color.FromName(facTalkParser.factTalkApp.screenListFT[i].endColor);
                        }
                        screenLst.Attributes.Background.End = new ColorType();
                        screenLst.Attributes.Background.End.r = colorFromHtml.R.ToString();
                        screenLst.Attributes.Background.End.g = colorFromHtml.G.ToString();
                        screenLst.Attributes.Background.End.b = colorFromHtml.B.ToString();
                        // The direction picks the axis family, and the shading style picks one of
                        // four variants within it. Each shading value is recognised only under its
                        // own direction.
                        switch (facTalkParser.factTalkApp.screenListFT[i].gradientDirection)
                        {
                            case "gradientDirectionHorizontal":
                                switch (facTalkParser.factTalkApp.screenListFT[i].gradientShadingStyle)
                                {
                                    case "gradientHorizontalFromRight":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.HorizontalBottomToTop;
                                        break;
                                    case "gradientHorizontalFromLeft":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.HorizontalTopToBottom;
                                        break;
                                    case "gradientHorizontalFromOutside":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.HorizontalTopBottomToCenter;
                                        break;
                                    case "gradientHorizontalFromInside":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.HorizontalCenterToTopBottom;
                                        break;
                                }
                                break;

                            case "gradientDirectionVertical":
                                switch (facTalkParser.factTalkApp.screenListFT[i].gradientShadingStyle)
                                {
                                    case "gradientVerticalFromBottom":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.VerticalRightToLeft;
                                        break;
                                    case "gradientVerticalFromTop":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.VerticalLeftToRight;
                                        break;
                                    case "gradientVerticalFromInside":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.VerticalCenterToLeftRight;
                                        break;
                                    case "gradientVerticalFromOutside":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.VerticalLeftRightToCenter;
                                        break;
                                }
                                break;

                            case "gradientDirectionDiagonalUp":
                                switch (facTalkParser.factTalkApp.screenListFT[i].gradientShadingStyle)
                                {
                                    case "gradientDiagonalUpFromRight":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.DiagonalUpLeftTopToRightBottom;
                                        break;
                                    case "gradientDiagonalUpFromLeft":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.DiagonalUpRightBottomToLeftTop;
                                        break;
                                    case "gradientDiagonalUpFromInside":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.DiagonalUpCenterToCorners;
                                        break;
                                    case "gradientDiagonalUpFromOutside":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.DiagonalUpCornersToCenter;
                                        break;
                                }
                                break;

                            case "gradientDirectionDiagonalDown":
                                switch (facTalkParser.factTalkApp.screenListFT[i].gradientShadingStyle)
                                {
                                    case "gradientDiagonalDownFromLeft":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.DiagonalDownRightTopToLeftBottom;
                                        break;
                                    case "gradientDiagonalDownFromRight":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.DiagonalDownLeftBottomToRightTop;
                                        break;
                                    case "gradientDiagonalDownFromInside":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.DiagonalDownCenterToCorners;
                                        break;
                                    case "gradientDiagonalDownFromOutside":
                                        screenLst.Attributes.Background.Style = ColorExTypeStyle.DiagonalDownCornersToCenter;
                                        break;
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        // With no gradient, a solid fill is written using only the back colour.
                        screenLst.Attributes.Background.Style = ColorExTypeStyle.Solid;
                    }
                }
                catch
                {
                    // Attribute errors are logged against the source screen file with no object
                    // name, and object generation for this screen still goes ahead.
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "ScreenGeneratorXML", "Invalid attribute", "");
                }

                //Describe objects from Screen
                countObjs = 0;
                // j walks the source objects while countObjs walks the output slots. The two drift
                // apart whenever one source object fills two slots.
                int j = 0;
                int numberObjs = facTalkParser.factTalkApp.screenListFT[i].objects.Count;
                // The array starts with one slot per source object. It grows by one slot each time
                // a filled polyline, filled freehand shape or filled arc needs a second slot.
                screenLst.ObjectsList = new ObjectBase[numberObjs];
                // Maps the source type names to the switch cases below. A type that is not listed,
                // or one with no case here such as index 19, leaves its slot empty. That slot is
                // dropped before serialization.
                var objectTypes = new Dictionary<string, int>(39)
                                {
            {"Rectangle", 0},
            {"Line", 1},
            {"Ellipse", 2},
            {"RoundedRectangle", 3},
            {"Polyline", 4},
            {"Polygon", 5},
            {"Freehand", 6},
            {"Arc", 7},
            {"Wedge", 8},
            {"Panel", 9},
            {"Text", 10},
            {"Image", 11},
            {"StringDisplay", 12},
            {"NumericDisplay", 13},
            {"NumericDisplaySE", 14},
            {"StringInput", 15},
            {"StringInputEnable", 16},
            {"NumericInput", 17},
            {"NumericInputEnable", 18},
            {"LocalMessageDisplay", 19},
            {"InterlockedButton", 20},
            {"RampButton", 21},
            {"BarGraph", 22},
            {"Gauge", 23},
            {"TimeAndDateDisplay", 24},
            {"MomentaryButton", 25},
            {"MaintainedButton", 26},
            {"LatchedButton", 27},
            {"MultistateButton", 28},
            {"MultistateIndicator", 29},
            {"ShutdownButton", 30},
            {"KeyButton", 31},
            {"Button", 32},
            {"GotoButton", 33},
            {"CloseButton", 34},
            {"ReturnToButton", 35},
            {"PrintButton", 36},
            {"Scale", 37},
            {"Group", 38},};

                // The loop stops on countObjs, not on j. numberObjs is raised each time an extra
                // slot is used at countObjs, so j still reaches every source object.
                while (countObjs < numberObjs)
                {
                    // Objects without a type name are skipped, but they still use up a slot and a
                    // tab order number.
                    if (facTalkParser.factTalkApp.screenListFT[i].objects[j].typeObject != null)
                    {
                        int n;
                        // The dictionary uses the default case-sensitive comparison, so a type
                        // name such as "rectangle" finds no entry and its slot stays empty.
                        if (objectTypes.TryGetValue(facTalkParser.factTalkApp.screenListFT[i].objects[j].typeObject, out n))
                        {
                            switch (n)
                            {
                                case 0:
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    // The slot is created first and then passed by ref, so the
                                    // generator can replace the object in the slot as well as fill
                                    // it in.
                                    generateObjects.GenerateScreenRectangle(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Rectangle)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 1:
                                    screenLst.ObjectsList[countObjs] = new LineType();
                                    generateObjects.GenerateScreenLine(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Line)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 2:
                                    // An ellipse becomes a polygon only when all six transform
                                    // values are present. It is sampled around a full turn, 0 to
                                    // 2π, giving 360 points. An ellipse without a complete
                                    // transform is emitted as a plain ellipse.
                                    if ((((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform != null)
                                                            && (((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.shearHeight != null)
                                                            && (((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.shearWidth != null)
                                                            && (((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleHeight != null)
                                                            && (((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleWidth != null)
                                                            && (((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.offsetHeight != null)
                                                            && (((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.offsetWidth != null)
                                    )
                                    {
                                        //ellipsis
                                        List<Point> ellipse = new List<Point>();
                                        // A start of 0 and an end of 2π are passed, so
                                        // CalculateArcPoints needs no wrap and samples the whole
                                        // ellipse.
                                        double start = 0;
                                        double end = 2 * Math.PI;
                                        // These values are parsed with the invariant culture,
                                        // like the angles and box values for arcs and wedges.
                                        double scaleHeight = Double.Parse(((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleHeight, CultureInfo.InvariantCulture);
                                        double scaleWidth = Double.Parse(((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleWidth, CultureInfo.InvariantCulture);
                                        double shearHeight = Double.Parse(((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.shearHeight, CultureInfo.InvariantCulture);
                                        double shearWidth = Double.Parse(((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.shearWidth, CultureInfo.InvariantCulture);
                                        double offsetWidth = Double.Parse(((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.offsetWidth, CultureInfo.InvariantCulture);
                                        double offsetHeight = Double.Parse(((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.offsetHeight, CultureInfo.InvariantCulture);
                                        // On this route, the transform alone sets the ellipse's
                                        // size and position. The object's left, top, width and
                                        // height are not read.
                                        ellipse = CalculateArcPoints(start, end, scaleWidth, scaleHeight, shearWidth, shearHeight, offsetWidth, offsetHeight, false);

                                        // The points are appended to the object's existing path
                                        // text as "x y " pairs. The source object itself is
                                        // changed, so any earlier path text stays in front of the
                                        // new points.
                                        foreach (var point in ellipse)
                                        {
                                            ((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).path += point.X + " ";
                                            ((ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]).path += point.Y + " ";
                                        }
                                        //translate to polygon
                                        screenLst.ObjectsList[countObjs] = new ClosedPolygonType();
                                        // The polygon generator receives the same source object,
                                        // which now carries the sampled path points.
                                        generateObjects.GenerateScreenPolygon(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Polygon)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                        break;
                                    }
                                    else
                                    {
                                        // This slot keeps the ellipse type, and the generator
                                        // reads the object's own fields.
                                        screenLst.ObjectsList[countObjs] = new EllipseType();
                                        generateObjects.GenerateScreenEllipse(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Ellipse)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                        break;
                                    }
                                case 3:
                                    screenLst.ObjectsList[countObjs] = new RoundedRectangleType();
                                    generateObjects.GenerateScreenRoundedRectangle(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.RoundedRectangle)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 4:
                                    screenLst.ObjectsList[countObjs] = new OpenPolygonType();
                                    // The open line is generated first, while the object still has
                                    // its original line style.
                                    generateObjects.GenerateScreenPolyline(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Polyline)facTalkParser.factTalkApp.screenListFT[i].objects[j]);

                                    //if polygon background, generate closedpolygon with transparent line
                                    if (facTalkParser.factTalkApp.screenListFT[i].objects[j].backStyle != "transparent")
                                    {
                                        // A filled polyline takes two output slots: the open line
                                        // first, and then a closed polygon with no outline for the
                                        // fill. Raising numberObjs together with countObjs keeps
                                        // the loop running until every source object, indexed by
                                        // j, has been visited.
                                        numberObjs++;
                                        // countObjs now points at the new second slot. The open
                                        // line stays one slot behind it.
                                        countObjs++;

                                        // Array.Resize makes a longer array and copies the
                                        // existing slots across, which is why the field must be
                                        // passed by ref.
                                        Array.Resize(ref screenLst.ObjectsList, screenLst.ObjectsList.Length + 1);
                                        screenLst.ObjectsList[countObjs] = new ClosedPolygonType();
                                        // Setting the line style to "none" before the fill polygon
                                        // is generated leaves only the fill. The value stays
                                        // changed on the source object afterwards.
                                        facTalkParser.factTalkApp.screenListFT[i].objects[j].lineStyle = "none";
                                        // The fill polygon is generated from the same source
                                        // object and path as the open line, so the two outlines
                                        // line up.
                                        generateObjects.GenerateScreenPolygon(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Polygon)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    }

                                    break;
                                case 5:
                                    screenLst.ObjectsList[countObjs] = new ClosedPolygonType();
                                    generateObjects.GenerateScreenPolygon(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Polygon)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 6:
                                    // Freehand shapes follow the polyline route, except for where
                                    // their fill polygon is placed.
                                    screenLst.ObjectsList[countObjs] = new OpenPolygonType();
                                    generateObjects.GenerateScreenPolyline(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Polyline)facTalkParser.factTalkApp.screenListFT[i].objects[j]);

                                    //if polygon background, generate closedpolygon with transparent line
                                    if (facTalkParser.factTalkApp.screenListFT[i].objects[j].backStyle != "transparent")
                                    {
                                        // Unlike the polyline case, this fill polygon is added in
                                        // a new last slot, while countObjs and numberObjs stay as
                                        // they are. The main loop never writes past numberObjs, so
                                        // this slot keeps the polygon.
                                        Array.Resize(ref screenLst.ObjectsList, screenLst.ObjectsList.Length + 1);
                                        screenLst.ObjectsList[screenLst.ObjectsList.Length - 1] = new ClosedPolygonType();
                                        // As with polylines, the "none" line style stays on the
                                        // source object after this.
                                        facTalkParser.factTalkApp.screenListFT[i].objects[j].lineStyle = "none";
                                        generateObjects.GenerateScreenPolygon(ref screenLst.ObjectsList[screenLst.ObjectsList.Length - 1], facTalkParser, (ScreenFT.Polygon)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    }
                                    break;
                                case 7:
                                    try
                                    {

                                        // The angles are used as radians. The quarter-turn steps
                                        // of π/2 and the one-turn wrap below depend on that.
                                        double startArc = double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).startAngle, CultureInfo.InvariantCulture);
                                        double endArc = double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).endAngle, CultureInfo.InvariantCulture);

                                        List<Point> curve = new List<Point>();

                                        // Only a complete transform takes the CalculateArcPoints
                                        // route. Anything less falls back to fitting the arc into
                                        // the object's box.
                                        if ((((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform != null)
                                                && (((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.shearHeight != null)
                                                && (((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.shearWidth != null)
                                                && (((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleHeight != null)
                                                && (((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleWidth != null)
                                                && (((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.offsetHeight != null)
                                                && (((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.offsetWidth != null)
                                            )
                                        {
                                            double scaleHeight = double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleHeight, CultureInfo.InvariantCulture);
                                            double scaleWidth = Double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleWidth, CultureInfo.InvariantCulture);
                                            double shearHeight = Double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.shearHeight, CultureInfo.InvariantCulture);
                                            double shearWidth = Double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.shearWidth, CultureInfo.InvariantCulture);
                                            double offsetWidth = Double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.offsetWidth, CultureInfo.InvariantCulture);
                                            double offsetHeight = Double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.offsetHeight, CultureInfo.InvariantCulture);

                                            // Like the ellipse, this route ignores left, top,
                                            // width and height.
                                            curve = CalculateArcPoints(startArc, endArc, scaleWidth, scaleHeight, shearWidth, shearHeight, offsetWidth, offsetHeight, false);
                                        }
                                        else
                                        {
                                            //arc
                                            if (((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleHeight != null)
                                            {
                                                // In the box-fit route, the scale values are used
                                                // only for their sign, to flip the angles. Their
                                                // size has no effect, because the box sets the
                                                // radius.
                                                double scaleHeight = double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleHeight, CultureInfo.InvariantCulture);
                                                // A negative vertical scale mirrors the arc across
                                                // the horizontal axis. The angles are negated and
                                                // swapped so that the sweep still runs
                                                // counter-clockwise; 0..π/2 becomes -π/2..0.
                                                if (scaleHeight < 0)
                                                {
                                                    var tempStart = startArc;
                                                    var tempEnd = endArc;
                                                    startArc = -tempEnd;
                                                    endArc = -tempStart;
                                                }
                                            }
                                            if (((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleWidth != null)
                                            {
                                                double scaleWidth = double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleWidth, CultureInfo.InvariantCulture);
                                                // A negative horizontal scale mirrors the arc across
                                                // the vertical axis. Each angle a becomes π - a, and
                                                // the two are swapped; 0..π/2 becomes π/2..π. When
                                                // both scales are negative, both flips apply in
                                                // turn.
                                                if (scaleWidth < 0)
                                                {
                                                    var tempStart = startArc;
                                                    var tempEnd = endArc;
                                                    startArc = Math.PI - tempEnd;
                                                    endArc = Math.PI - tempStart;
                                                }
                                            }
                                            // This arc branch wraps equal angles into a full turn.
                                            // The wedge branch below wraps only when the end is
                                            // strictly less than the start.
                                            if (endArc <= startArc)
                                            {
                                                endArc += 2 * Math.PI;
                                            }
                                            List<double> knotsX = new List<double>();
                                            List<double> knotsY = new List<double>();
                                            // The start and end of the sweep are always knots,
                                            // because the curve's extremes lie either at an end or
                                            // at a quarter-turn angle.
                                            knotsX.Add(Math.Cos(startArc));
                                            knotsY.Add(Math.Sin(startArc));
                                            // Every multiple of π/2 strictly inside the sweep is
                                            // added as a knot, because the circle reaches its
                                            // extreme x or y there. Without these knots, the
                                            // bounding extremes computed below would miss the
                                            // bulge of the curve. The start angle is not added
                                            // twice when it already lies on such a multiple.
                                            for (double i1 = Math.Ceiling(startArc / (Math.PI / 2)) * (Math.PI / 2); i1 < endArc; i1 += (Math.PI / 2))
                                            {
                                                if (i1 != startArc)
                                                {
                                                    knotsX.Add(Math.Cos(i1));
                                                    knotsY.Add(Math.Sin(i1));
                                                }
                                            }
                                            knotsX.Add(Math.Cos(endArc));
                                            knotsY.Add(Math.Sin(endArc));

                                            // The starting extremes lie outside the range -1 to 1,
                                            // so the first knot always replaces them.
                                            double minX = 2.0;
                                            double maxX = -2.0;
                                            double minY = 2.0;
                                            double maxY = -2.0;

                                            for (int i1 = 0; i1 < knotsX.Count; i1++)
                                            {
                                                minX = Math.Min(minX, knotsX[i1]);
                                                maxX = Math.Max(maxX, knotsX[i1]);
                                                minY = Math.Min(minY, knotsY[i1]);
                                                maxY = Math.Max(maxY, knotsY[i1]);
                                            }
                                            // w and h are the extent of the visible part of the
                                            // unit circle, so the box width divided by w is the
                                            // full radius. A half arc has w = 2 and h = 1, so a
                                            // box 100 wide and 50 high gives a radius of 50 in
                                            // both directions.
                                            double w = maxX - minX;
                                            double h = maxY - minY;
                                            // Left, top, width and height are parsed with the
                                            // invariant culture. Empty or malformed text throws
                                            // here and is handled by the arc catch.
                                            double x = double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).left, CultureInfo.InvariantCulture);
                                            double cw = double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).width, CultureInfo.InvariantCulture);
                                            double y = double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).top, CultureInfo.InvariantCulture);
                                            double ch = double.Parse(((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).height, CultureInfo.InvariantCulture);
                                            // The circle's centre is placed inside the object box
                                            // in proportion to where 0 lies between the knot
                                            // extremes. For an arc from 0 to π/2, the knots are
                                            // (1,0) and (0,1), so minX = 0, maxX = 1, minY = 0 and
                                            // maxY = 1. That gives w = h = 1, cx = left and cy =
                                            // top + height, so the box holds exactly that quarter
                                            // circle.
                                            double cx = x + (0 - minX) * cw / w;
                                            // Screen y grows downward, so the centre lies maxY
                                            // radii below the top edge of the box.
                                            double cy = y + (maxY - 0) * ch / h;
                                            double radiusx = cw / w;
                                            // The two radii can differ, which stretches the circle
                                            // into an ellipse when the box does not have the same
                                            // proportions as the unit arc.
                                            double radiusy = ch / h;
                                            // The step shrinks as the radius grows, so the spacing
                                            // along the curve stays about 3.5 pixels. A radius of
                                            // 100 gives about 0.035 rad, close to two degrees per
                                            // point.
                                            double angleStep = (200.0 * Math.PI / 180) / Math.Max(radiusx, radiusy);
                                            double angle = startArc;
                                            while (angle < endArc)
                                            {
                                                // The coordinates are truncated to whole pixels, and
                                                // y is subtracted because screen y grows downward
                                                // while the angles run counter-clockwise.
                                                var x2 = (int)(cx + (radiusx) * Math.Cos(angle));
                                                var y2 = (int)(cy - (radiusy) * Math.Sin(angle));
                                                curve.Add(new Point(x2, y2));
                                                angle = angle + angleStep;
                                            }
                                            if (angle < endArc)
                                            {
                                                var x2 = (int)(cx + (radiusx) * Math.Cos(endArc));
                                                var y2 = (int)(cy - (radiusy) * Math.Sin(endArc));
                                                curve.Add(new Point(x2, y2));
                                            }
                                        }
                                        // Each point is appended as two numbers followed by
                                        // spaces, so the path ends with a trailing space.
                                        foreach (var point in curve)
                                        {
                                            ((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).path += point.X + " ";
                                            ((ScreenFT.Arc)facTalkParser.factTalkApp.screenListFT[i].objects[j]).path += point.Y + " ";
                                        }
                                        // The line style is saved because the fill polygon needs
                                        // "none" and the visible arc line generated afterwards
                                        // needs the original style.
                                        var tempLineStyle = facTalkParser.factTalkApp.screenListFT[i].objects[j].lineStyle;
                                        if (facTalkParser.factTalkApp.screenListFT[i].objects[j].backStyle != "transparent")
                                        {
                                            // A filled arc takes two slots: the fill polygon
                                            // first, so that it is drawn beneath, and then the
                                            // open arc line at the next index.
                                            numberObjs++;
                                            // Unlike the polyline case, countObjs moves only after
                                            // the fill is generated. The fill takes the current
                                            // slot and the line takes the next one.
                                            Array.Resize(ref screenLst.ObjectsList, screenLst.ObjectsList.Length + 1);
                                            screenLst.ObjectsList[countObjs] = new ClosedPolygonType();
                                            facTalkParser.factTalkApp.screenListFT[i].objects[j].lineStyle = "none";
                                            generateObjects.GenerateScreenPolygon(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Polygon)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                            countObjs++;
                                        }

                                        // The original line style is restored so that the visible
                                        // arc keeps its outline after the fill polygon was
                                        // generated without one.
                                        facTalkParser.factTalkApp.screenListFT[i].objects[j].lineStyle = tempLineStyle;
                                        // The open arc line always gets a slot, whether or not a
                                        // fill polygon was added before it.
                                        screenLst.ObjectsList[countObjs] = new OpenPolygonType();
                                        generateObjects.GenerateScreenPolyline(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Polyline)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    }
                                    catch
                                    {
                                        // The log entry names the source object, so an arc that
                                        // was dropped can be traced.
                                        FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Arc", "Invalid attribute", facTalkParser.factTalkApp.screenListFT[i].objects[j].name);
                                        // A failed arc leaves its slot empty. The compaction pass
                                        // after the loop removes it.
                                        screenLst.ObjectsList[countObjs] = null;
                                    }
                                    break;
                                case 8:
                                    try {

                                        // A malformed angle throws at once, and the wedge catch
                                        // below leaves the slot empty.
                                        double startArc = double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).startAngle, CultureInfo.InvariantCulture);
                                        double endArc = double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).endAngle, CultureInfo.InvariantCulture);
                                        List<Point> wedge = new List<Point>();
                                        if ((((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform != null)
                                            && (((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.shearHeight != null)
                                            && (((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.shearWidth != null)
                                            && (((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleHeight != null)
                                            && (((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleWidth != null)
                                            && (((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.offsetHeight != null)
                                            && (((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.offsetWidth != null)
                                            )
                                        {
                                            double scaleHeight = Double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleHeight, CultureInfo.InvariantCulture);
                                            double scaleWidth = Double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleWidth, CultureInfo.InvariantCulture);
                                            double shearHeight = Double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.shearHeight, CultureInfo.InvariantCulture);
                                            double shearWidth = Double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.shearWidth, CultureInfo.InvariantCulture);
                                            double offsetWidth = Double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.offsetWidth, CultureInfo.InvariantCulture);
                                            double offsetHeight = Double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.offsetHeight, CultureInfo.InvariantCulture);

                                            // Passing true makes CalculateArcPoints start the
                                            // point list at the centre, so the transformed wedge
                                            // closes through it.
                                            wedge = CalculateArcPoints(startArc, endArc, scaleWidth, scaleHeight, shearWidth, shearHeight, offsetWidth, offsetHeight, true);


                                        }
                                        //wedge
                                        else
                                        {
                                            if (((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleHeight != null)
                                            {
                                                double scaleHeight = double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleHeight, CultureInfo.InvariantCulture);
                                                if (scaleHeight < 0)
                                                {
                                                    var tempStart = startArc;
                                                    var tempEnd = endArc;
                                                    startArc = -tempEnd;
                                                    endArc = -tempStart;
                                                }
                                            }
                                            if (((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleWidth != null)
                                            {
                                                double scaleWidth = double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).transform.scaleWidth, CultureInfo.InvariantCulture);
                                                if (scaleWidth < 0)
                                                {
                                                    var tempStart = startArc;
                                                    var tempEnd = endArc;
                                                    startArc = Math.PI - tempEnd;
                                                    endArc = Math.PI - tempStart;
                                                }
                                            }

                                            // With equal start and end angles, the sampling loop
                                            // below adds nothing, so the wedge path holds only its
                                            // centre point.
                                            if (endArc < startArc)
                                            {
                                                endArc += 2 * Math.PI;
                                            }
                                            // The knots work as for the arc: the start, each
                                            // quarter-turn angle inside the sweep, and the end.
                                            List<double> knotsX = new List<double>();
                                            List<double> knotsY = new List<double>();
                                            knotsX.Add(Math.Cos(startArc));
                                            knotsY.Add(Math.Sin(startArc));
                                            for (double i1 = Math.Ceiling(startArc / (Math.PI / 2)) * (Math.PI / 2); i1 < endArc; i1 += (Math.PI / 2))
                                            {
                                                if (i1 != startArc)
                                                {
                                                    knotsX.Add(Math.Cos(i1));
                                                    knotsY.Add(Math.Sin(i1));
                                                }
                                            }
                                            knotsX.Add(Math.Cos(endArc));
                                            knotsY.Add(Math.Sin(endArc));
                                            // The centre is part of a wedge's outline, so it must
                                            // take part in the bounding extremes. Otherwise a
                                            // small slice far from the centre would be stretched
                                            // to fill the whole box.
                                            knotsX.Add(0);
                                            // Adding the centre means a wedge never has a zero
                                            // width or height extent, even for a very small slice.
                                            knotsY.Add(0);

                                            double minX = 2.0;
                                            double maxX = -2.0;
                                            double minY = 2.0;
                                            double maxY = -2.0;

                                            for (int i1 = 0; i1 < knotsX.Count; i1++)
                                            {
                                                minX = Math.Min(minX, knotsX[i1]);
                                                maxX = Math.Max(maxX, knotsX[i1]);
                                                minY = Math.Min(minY, knotsY[i1]);
                                                maxY = Math.Max(maxY, knotsY[i1]);
                                            }
                                            double w = maxX - minX;
                                            double h = maxY - minY;
                                            double x = double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).left, CultureInfo.InvariantCulture);
                                            double cw = double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).width, CultureInfo.InvariantCulture);
                                            double y = double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).top, CultureInfo.InvariantCulture);
                                            double ch = double.Parse(((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).height, CultureInfo.InvariantCulture);
                                            // Example: a wedge from π/4 to 3π/4 gives w ≈ 1.414
                                            // and h = 1. That puts the centre at the middle of the
                                            // bottom edge, with a horizontal radius of about 0.707
                                            // of the box width and a vertical radius of the full
                                            // box height.
                                            double cx = x + (0 - minX) * cw / w;
                                            double cy = y + (maxY - 0) * ch / h;
                                            double radiusx = cw / w;
                                            double radiusy = ch / h;
                                            double angleStep = (200.0 * Math.PI / 180) / Math.Max(radiusx, radiusy);
                                            // The centre point starts the polygon, so the outline
                                            // runs from the centre along the arc and closes back
                                            // to the centre.
                                            wedge.Add(new Point((int)cx, (int)cy));
                                            // The sampling is the same as for the arc, but the
                                            // points follow the centre point already in the list.
                                            double angle = startArc;
                                            while (angle < endArc)
                                            {
                                                wedge.Add(new Point((int)(cx + (radiusx) * Math.Cos(angle)), (int)(cy - (radiusy) * Math.Sin(angle))));
                                                angle = angle + angleStep;
                                            }
                                            if (angle < endArc)
                                            {
                                                wedge.Add(new Point((int)(cx + (radiusx) * Math.Cos(endArc)), (int)(cy - (radiusy) * Math.Sin(endArc))));
                                            }
                                        }
                                        // The wedge points are appended to the object's path in
                                        // the same "x y " form as for arcs and ellipses.
                                        foreach (var point in wedge)
                                        {
                                            ((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).path += point.X + " ";
                                            ((ScreenFT.Wedge)facTalkParser.factTalkApp.screenListFT[i].objects[j]).path += point.Y + " ";
                                        }
                                        // A wedge always ends as a single closed polygon, and its
                                        // outline is the one from the source object.
                                        screenLst.ObjectsList[countObjs] = new ClosedPolygonType();
                                        // The polygon generator receives the wedge source object,
                                        // which now carries the sampled outline.
                                        generateObjects.GenerateScreenPolygon(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Polygon)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    }
                                    catch
                                    {
                                        FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Wedge", "Invalid attribute", facTalkParser.factTalkApp.screenListFT[i].objects[j].name);
                                        // A failed wedge leaves a null slot, which the compaction
                                        // pass after the loop removes.
                                        screenLst.ObjectsList[countObjs] = null;
                                    }
                                    break;
                                case 9:
                                    // A panel is written as a plain rectangle through the
                                    // rectangle generator.
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    generateObjects.GenerateScreenRectangle(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Rectangle)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 10:
                                    // A text object starts in a rectangle slot, and GenerateText
                                    // receives that slot by ref.
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    generateObjects.GenerateText(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Text)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 11:
                                    screenLst.ObjectsList[countObjs] = new LinkedPictureType();
                                    generateObjects.GenerateScreenImage(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Image)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 12:
                                    // String and numeric displays are also built by the rectangle
                                    // generator from the Rectangle source type.
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    generateObjects.GenerateScreenRectangle(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Rectangle)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 13:
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    generateObjects.GenerateScreenRectangle(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Rectangle)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 14:
                                    // The SE numeric display is the only display that gets a text
                                    // object slot, and it is read as a Text source object.
                                    screenLst.ObjectsList[countObjs] = new TextType();
                                    generateObjects.GenerateScreenNumericDisplaySE(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Text)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 15:
                                    // Both string and numeric inputs go into text box slots, each
                                    // built by its own generator.
                                    screenLst.ObjectsList[countObjs] = new TextBoxType();
                                    generateObjects.GenerateScreenStringInput(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.StringInput)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 16:
                                    // The "Enable" input variants become plain rectangles, not
                                    // text boxes.
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    generateObjects.GenerateScreenRectangle(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Rectangle)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 17:
                                    screenLst.ObjectsList[countObjs] = new TextBoxType();
                                    generateObjects.GenerateScreenNumericInput(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.NumericInput)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 18:
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    generateObjects.GenerateScreenRectangle(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Rectangle)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                //Case "LocalMessageDisplay" 'Not fount
                                case 20:
                                    // Interlocked buttons become radio button objects.
                                    screenLst.ObjectsList[countObjs] = new RadioButtonType();
                                    generateObjects.GenerateScreenInterLockedButton(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.InterlockedButton)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 21:
                                    // Ramp buttons are written as plain buttons by their own
                                    // generator.
                                    screenLst.ObjectsList[countObjs] = new ButtonType();
                                    generateObjects.GenerateScreenRampButton(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.RampButton)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 22:
                                    // The bar graph starts as a rectangle slot, which its
                                    // generator can replace through the ref.
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    generateObjects.GenerateScreenBarGraph(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.BarGraph)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 23:
                                    // The gauge goes into a linked symbol slot.
                                    screenLst.ObjectsList[countObjs] = new LinkedSymbolType();
                                    generateObjects.GenerateScreenGauge(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Gauge)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 24:
                                    // The time and date display is written as a plain rectangle.
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    generateObjects.GenerateScreenRectangle(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Rectangle)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 25:
                                    // Momentary, maintained, latched and multistate controls all
                                    // start as group slots.
                                    screenLst.ObjectsList[countObjs] = new GroupType();
                                    generateObjects.GenerateScreenMomentaryButton(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.MomentaryButton)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 26:
                                    screenLst.ObjectsList[countObjs] = new GroupType();
                                    generateObjects.GenerateScreenMaintainedButton(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.MaintainedButton)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 27:
                                    screenLst.ObjectsList[countObjs] = new GroupType();
                                    // The latched button generator also receives the whole screen.
                                    generateObjects.GenerateScreenLatchedButton(ref screenLst.ObjectsList[countObjs], screenLst, facTalkParser, (ScreenFT.LatchedButton)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 28:
                                    screenLst.ObjectsList[countObjs] = new GroupType();
                                    generateObjects.GenerateScreenMultistateButton(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.MultistateButton)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 29:
                                    screenLst.ObjectsList[countObjs] = new GroupType();
                                    generateObjects.GenerateScreenMultistateIndicator(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.MultistateIndicator)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 30:
                                    // The shutdown button is built into a rectangle slot.
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    generateObjects.GenerateScreenShutdownButton(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.ShutdownButton)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 31:
                                    screenLst.ObjectsList[countObjs] = new ButtonType();
                                    // Key buttons and plain buttons both use button slots, each
                                    // with its own generator.
                                    generateObjects.GenerateScreenKeyButton(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.KeyButton)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 32:
                                    screenLst.ObjectsList[countObjs] = new ButtonType();
                                    generateObjects.GenerateScreenButton(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Button)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 33:
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    // The goto button is built into a rectangle slot.
                                    generateObjects.GenerateScreenGotoButton(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.GotoButton)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 34:
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    // Once generated, the object's command animation at
                                    // AnimationsList index 1 gets its OnDown item set to the
                                    // current screen's source file name without its extension.
                                    generateObjects.GenerateScreenCloseButton(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.CloseButton)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    //where the close button is attached
                                    ((CommandType)screenLst.ObjectsList[countObjs].AnimationsList[1]).OnDown.Item = Path.GetFileNameWithoutExtension(FtGlobal.pathScreenXML[i]);
                                    break;
                                case 35:
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    generateObjects.GenerateScreenReturnToButton(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.ReturnToButton)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 36:
                                    screenLst.ObjectsList[countObjs] = new RectangleType();
                                    generateObjects.GenerateScreenPrintButton(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.PrintButton)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 37:
                                    screenLst.ObjectsList[countObjs] = new GroupType();
                                    // The scale is built into a group slot.
                                    generateObjects.GenerateScreenScale(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Scale)facTalkParser.factTalkApp.screenListFT[i].objects[j]);
                                    break;
                                case 38:
                                    var countGroups = ((ScreenFT.Group)facTalkParser.factTalkApp.screenListFT[i].objects[j]).objects.Count;
                                    // The group slot is created before its generator runs, so the
                                    // generator sees a non-null slot at countObjs.
                                    screenLst.ObjectsList[countObjs] = new GroupType();
                                    // The group generator also receives the whole screen and the
                                    // current slot index.
                                    generateObjects.GenerateScreenGroup(ref screenLst.ObjectsList[countObjs], facTalkParser, (ScreenFT.Group)facTalkParser.factTalkApp.screenListFT[i].objects[j], countObjs, screenLst);
                                    break;
                            }
                        }
                    }

                    //Tab Order
                    if (screenLst.ObjectsList[countObjs] != null)
                        screenLst.ObjectsList[countObjs].TabOrder = (countObjs + 1).ToString();

                    // Tab order is the 1-based slot number, set on the slot countObjs points at
                    // when the step ends. For a filled polyline or arc, that is the second of its
                    // two slots.
                    countObjs++;
                    j++;
                }

                // Empty slots are removed so that the serialized list holds only generated
                // objects. The index and the count both step back after each removal, because the
                // next element has shifted into the current index.
                for (int count = screenLst.ObjectsList.Length, index = 0; index < count; index++)
                {
                    if (screenLst.ObjectsList[index] == null)
                    {
                        // The loop expects the returned array to be one element shorter, with the
                        // later elements moved down one place.
                        screenLst.ObjectsList = FtGlobal.RemoveIndiceFromArray(screenLst.ObjectsList, index);
                        index--;
                        count--;
                    }
                }

                try
                {
                    // The "i" prefix is bound to the schema-instance namespace, so instance
                    // attributes written by the serializer use that prefix.
                    var ns = new XmlSerializerNamespaces();
                    ns.Add("i", "http://www.w3.org/2001/XMLSchema-instance");
                    var serializerScreen = new XmlSerializer(typeof(Screen));
                    // Screen files are written as UTF-16 and bound the "i" prefix to the XML
                    // Schema instance namespace.
                    using (var sw = new StreamWriter(strTrim, false, Encoding.Unicode))
                    {
                        // A fresh serializer is built for each screen and writes over the file
                        // that was truncated above.
                        serializerScreen.Serialize(sw, screenLst, ns);
                    }
                    // Clearing the path here means it is rebuilt from outPath for the next screen.
                    strTrim = null;
                }
                catch
                {
                    // A serialization failure is logged, and generation continues with the next
                    // screen.
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "ScreenGeneratorXML", "Error to create XML", "");
                }

            }

        }

        /// <summary>
        /// Alarms the generator XML.
        /// </summary>
        /// <param name="facTalkParser">The fact talk parser.</param>
        public void AlarmGeneratorXML(FactoryTalkParser facTalkParser)
        {

            // Alarm output goes into an Alarms subfolder, created on demand like the others.
            string outPath = FtGlobal.pathOutXMLs + "Alarms\\";
            string strTrim = string.Empty;
            // The ME and SE branches both fill this one root, which is serialized at the end no
            // matter what was logged along the way.
            alarm.Root alarmRoot = new alarm.Root();

            if (!Directory.Exists(outPath))
                Directory.CreateDirectory(outPath);

            // The file name is fixed, so each run replaces the previous alarm file.
            strTrim = outPath + "alarm.xml";
            strTrim = strTrim.Trim();
            // The file is truncated first, then overwritten by the serializer at the end of the
            // method.
            File.Create(strTrim).Close();
            // Log entries from this method name the source alarm file.
            FtGlobal.currentFileGenerating = Path.GetFileName(FtGlobal.pathAlarmXML);

            //if it's an alarmME
            if (Path.GetExtension(FtGlobal.pathAlarmXML).Equals(".xml"))
            {
                // The ME or SE choice depends on the source file extension, compared
                // case-sensitively, using the same test as TagGeneratorXML. numberRows stays 0 if
                // the header throws before the count is read, and then no lines are written.
                int numberRows = 0;
                GenerateScreenObjects genObjects = new GenerateScreenObjects();
                try
                {
                    // ME writes one worksheet line per trigger, in trigger order.
                    numberRows = facTalkParser.factTalkApp.alarmFT.Triggers.Count;

                    // The array holds exactly one line per trigger, so the row loop can index it
                    // by trigger position.
                    alarmRoot.Line = new alarm.AlarmWorkSheetLineType[numberRows];
                    alarmRoot.RemoteAck = new alarm.TagType();
                    FtGlobal.currentObjectGenerating = alarmRoot.RemoteAck.TagName;
                    // A single remote acknowledge tag for the whole worksheet is converted from
                    // the all-alarms expression.
                    alarmRoot.RemoteAck.TagName = genObjects.ConvertExpression(facTalkParser.factTalkApp.alarmFT.remoteAckAllExp, false,false);
                    // The history size text is written into the ConstantString field unchanged.
                    alarmRoot.ConstantString = facTalkParser.factTalkApp.alarmFT.historySize;
                    alarmRoot.WorkSheetID = alarm.RootWorkSheetID.alarm;
                    alarmRoot.Description = "FactoryTalk Imported Alarms";
                    alarmRoot.NumberOfLines = numberRows.ToString();
                    // Acknowledgement is enabled for the whole worksheet.
                    alarmRoot.Ack = true;
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.pathAlarmXML, "AlarmGeneratorXML", "Invalid attribute Alarm ME", alarmRoot.RemoteAck.TagName);
                }

                for (int i = 0; i < numberRows; i++)
                {
                    // The object being generated is recorded before the row is built, so a failure
                    // in the row can be logged against this trigger.
                    FtGlobal.currentObjectGenerating = facTalkParser.factTalkApp.alarmFT.Triggers[i].exp;
                    try
                    {
                        // Every row gets fresh one-element tag and type arrays.
                        alarmRoot.Line[i] = new alarm.AlarmWorkSheetLineType();
                        alarmRoot.Line[i].Tag = new alarm.TagType[1];
                        alarmRoot.Line[i].Tag[0] = new alarm.TagType();
                        alarmRoot.Line[i].Type = new alarm.AlarmTypeEnumeratorType[1];
                        alarmRoot.Line[i].Type[0] = new alarm.AlarmTypeEnumeratorType();

                        // These options belong to the whole worksheet, not to each line, so the
                        // same values are simply set again on every row.
                        alarmRoot.Beep = false;
                        alarmRoot.Summary = true;
                        alarmRoot.SendToPrinter = false;

                        // Trigger expressions are converted with the same flags as in the tag
                        // file, so line tag names match the converted tag names there.
                        alarmRoot.Line[i].Tag[0].TagName = genObjects.ConvertExpression(facTalkParser.factTalkApp.alarmFT.Triggers[i].exp, false, false);
                        alarmRoot.Line[i].Selection = facTalkParser.factTalkApp.alarmFT.Triggers[i].label;
                        // Every ME line is a Hi alarm, and no limit is set.
                        alarmRoot.Line[i].Type[0].AlarmTypeValues = alarm.AlarmTypeEnumeratorTypeAlarmTypeValues.Hi;

                        // Messages are read by the same index as the triggers. When there are
                        // fewer messages than triggers, the row throws and is logged, and its
                        // colours are not applied.
                        string colorMessage = facTalkParser.factTalkApp.alarmFT.Messages[i].foreColor;
                        // New colour objects replace the previous row's ones on the root.
                        alarmRoot.ForegroundColorStart = new alarm.ColorType();
                        alarmRoot.BackgroundColorStart = new alarm.ColorType();
                        Color colorFromHtml;
                        // Each row overwrites the worksheet colours, so the last row's message
                        // colours are the ones written out.
                        if (colorMessage.StartsWith("#"))
                        {
                            colorFromHtml = ColorTranslator.FromHtml(colorMessage);
                        }
                        else
                        {
                            colorFromHtml = Color.FromName(colorMessage);
                        }

                        alarmRoot.ForegroundColorStart.Red = colorFromHtml.R.ToString();
                        alarmRoot.ForegroundColorStart.Green = colorFromHtml.G.ToString();
                        alarmRoot.ForegroundColorStart.Blue = colorFromHtml.B.ToString();

                        // The background colour follows the same "#" or colour-name rule as the
                        // foreground colour.
                        colorMessage = facTalkParser.factTalkApp.alarmFT.Messages[i].backColor;
                        if (colorMessage.StartsWith("#"))
                        {
                            colorFromHtml = ColorTranslator.FromHtml(colorMessage);
                        }
                        else
                        {
                            colorFromHtml = Color.FromName(colorMessage);
                        }
                        alarmRoot.BackgroundColorStart.Red = colorFromHtml.R.ToString();
                        alarmRoot.BackgroundColorStart.Green = colorFromHtml.G.ToString();
                        alarmRoot.BackgroundColorStart.Blue = colorFromHtml.B.ToString();
                    }
                    catch
                    {
                        // A failing row is logged with its trigger expression, and its array slot
                        // may be left partly filled or null.
                        FtGlobal.Log(FtGlobal.pathAlarmXML, "AlarmGeneratorXML", "Invalid trigger Alarm ME", facTalkParser.factTalkApp.alarmFT.Triggers[i].exp);
                    }
                }
            }
            //Alarm SE
            else
            {
                // Capacity is sized for the largest case: four limits for each analog alarm and
                // two lines for each digital alarm. Lines that are not used stay null, and
                // NumberOfLines reports the number actually filled.
                int numberRows = (facTalkParser.factTalkApp.alarmFT.analogAlarms.Count * 4) + (facTalkParser.factTalkApp.alarmFT.digitalAlarms.Count * 2);
                // This local generator only converts tag names for the alarm lines.
                GenerateScreenObjects genObjects = new GenerateScreenObjects();
                // Slots that are not used remain null at the end of the array.
                alarmRoot.Line = new alarm.AlarmWorkSheetLineType[numberRows];
                alarmRoot.WorkSheetID = alarm.RootWorkSheetID.alarm;
                alarmRoot.Description = "FactoryTalk Imported Alarms";
                alarmRoot.Ack = true;
                alarmRoot.Summary = true;
                // j is the single write index across both the analog and the digital sections.
                var j = 0;

                #region Analog Alarms
                foreach (var analogAlarm in facTalkParser.factTalkApp.alarmFT.analogAlarms)
                {
                    try
                    {
                        // The name is recorded before the sort, so a failure anywhere in this
                        // alarm can be traced to its tag.
                        FtGlobal.currentObjectGenerating = analogAlarm.tagName;
                        // Repeats the severity insertion sort on the eight thresholds. This
                        // rearranges the alarm's array again, which is harmless when
                        // TagGeneratorXML has already sorted it.
                        for (int i = 1; i < 8; i++)
                        {
                            // Severities are parsed as Int16 here, as in the tag file, so
                            // severities that are not whole numbers end this alarm in the catch.
                            var key = analogAlarm.thresholds[i];
                            int j1 = i;
                            while (j1 > 0 && Convert.ToInt16(key.severity) < Convert.ToInt16(analogAlarm.thresholds[j1 - 1].severity))
                            {
                                analogAlarm.thresholds[j1] = analogAlarm.thresholds[j1 - 1];
                                j1--;
                            }
                            analogAlarm.thresholds[j1] = key;

                        }
                        // As in the tag file, the copy is filtered while the sorted array is still
                        // read by index.
                        List<Threshold> thresholdsList = analogAlarm.thresholds.ToList();
                        
                        int? indexHihi = null;
                        int? indexHi = null;
                        int? positionHihi = null;
                        int? positionHi = null;
                        int tInt = 0;
                        for (int k = 0; k < 8; k++)
                        {
                            // Unlike the tag file, the worksheet also drops thresholds with
                            // severity "9", in addition to non-integer ones.
                            if (!int.TryParse(analogAlarm.thresholds[k].threshold, out tInt) || analogAlarm.thresholds[k].threshold.Equals("") || analogAlarm.thresholds[k].severity.Equals("9"))
                                thresholdsList.Remove(analogAlarm.thresholds[k]);
                        }
                        // Because severity "9" thresholds are dropped here but not in the tag
                        // file, the HiHi and Hi chosen here can differ from the ones attached to
                        // the tag.
                        var thresholdsListIncreasing = thresholdsList.FindAll(thresholdsListAux => thresholdsListAux.direction.Equals("I"));
                        for (int k = 0; k < thresholdsListIncreasing.Count; k++)
                        {

                            // The lookup by threshold text works as in the tag file. With nothing
                            // chosen, the empty text matches no kept threshold.
                            Threshold thresholdHihi = thresholdsListIncreasing.Find(thresholdsListAux => thresholdsListAux.threshold.Equals(indexHihi.ToString()));
                            Threshold thresholdHi = thresholdsListIncreasing.Find(thresholdsListAux => thresholdsListAux.threshold.Equals(indexHi.ToString()));

                            if (k == thresholdsListIncreasing.Count - 1)
                            {
                                // The null short-circuit works as in the tag file, so the first
                                // candidate seen always becomes HiHi.
                                if (Convert.ToInt32(thresholdsListIncreasing[k].threshold) > indexHihi && indexHihi != null && Convert.ToInt32(thresholdHihi.severity) > Convert.ToInt32(thresholdsListIncreasing[k].severity) || indexHihi == null)
                                {
                                    indexHihi = Convert.ToInt32(thresholdsListIncreasing[k].threshold);
                                    positionHihi = k;
                                }
                                else if ((Convert.ToInt32(thresholdsListIncreasing[k].threshold) > indexHi && indexHi != null && Convert.ToInt32(thresholdHi.severity) > Convert.ToInt32(thresholdsListIncreasing[k].severity)) || indexHi == null)
                                {
                                    indexHi = Convert.ToInt32(thresholdsListIncreasing[k].threshold);
                                    positionHi = k;
                                }
                                break;
                            }
                            if (thresholdsListIncreasing[k].severity == thresholdsListIncreasing[k + 1].severity)
                            {

                                if (Convert.ToInt32(thresholdsListIncreasing[k].threshold) > Convert.ToInt32(thresholdsListIncreasing[k + 1].threshold))
                                {
                                    if (Convert.ToInt32(thresholdsListIncreasing[k].threshold) > indexHihi && indexHihi != null && Convert.ToInt32(thresholdHihi.severity) > Convert.ToInt32(thresholdsListIncreasing[k].severity) || indexHihi == null)
                                    {
                                        indexHihi = Convert.ToInt32(thresholdsListIncreasing[k].threshold);
                                        positionHihi = k;
                                    }
                                    else if (Convert.ToInt32(thresholdsListIncreasing[k].threshold) > indexHi && indexHi != null && Convert.ToInt32(thresholdHi.severity) > Convert.ToInt32(thresholdsListIncreasing[k].severity) || indexHi == null)
                                    {
                                        indexHi = Convert.ToInt32(thresholdsListIncreasing[k].threshold);
                                        positionHi = k;
                                    }
                                }
                                else
                                {
                                    if (Convert.ToInt32(thresholdsListIncreasing[k + 1].threshold) > indexHihi && indexHihi != null && Convert.ToInt32(thresholdHihi.severity) > Convert.ToInt32(thresholdsListIncreasing[k + 1].severity) || indexHihi == null)
                                    {
                                        indexHihi = Convert.ToInt32(thresholdsListIncreasing[k + 1].threshold);
                                        positionHihi = k;
                                    }
                                    else if (Convert.ToInt32(thresholdsListIncreasing[k + 1].threshold) > indexHi && indexHi != null && Convert.ToInt32(thresholdHi.severity) > Convert.ToInt32(thresholdsListIncreasing[k + 1].severity) || indexHi == null)
                                    {
                                        indexHi = Convert.ToInt32(thresholdsListIncreasing[k + 1].threshold);
                                        positionHi = k;
                                    }
                                    // The value judged here moves to k, where its position names it, and the other one to
                                    // k + 1, which the next step judges, as in the branch above.
                                    Threshold judged = thresholdsListIncreasing[k + 1];
                                    thresholdsListIncreasing[k + 1] = thresholdsListIncreasing[k];
                                    thresholdsListIncreasing[k] = judged;
                                }
                            }
                            else
                            {

                                if (Convert.ToInt32(thresholdsListIncreasing[k].threshold) > indexHihi && indexHihi != null && Convert.ToInt32(thresholdHihi.severity) > Convert.ToInt32(thresholdsListIncreasing[k].severity) || indexHihi == null)
                                {
                                    indexHihi = Convert.ToInt32(thresholdsListIncreasing[k].threshold);
                                    positionHihi = k;
                                }
                                else if (Convert.ToInt32(thresholdsListIncreasing[k].threshold) > indexHi && indexHi != null && Convert.ToInt32(thresholdHi.severity) > Convert.ToInt32(thresholdsListIncreasing[k].severity) || indexHi == null)
                                {
                                    indexHi = Convert.ToInt32(thresholdsListIncreasing[k].threshold);
                                    positionHi = k;
                                }
                            }
                        }

                        // The decreasing selection follows the tag file's rules, with "less" in
                        // place of "greater" on threshold values.
                        var thresholdsListDecreasing = thresholdsList.FindAll(thresholdsListAux => thresholdsListAux.direction.Equals("D"));
                        int? indexLolo = null;
                        int? indexLo = null;
                        int? positionLolo = null;
                        int? positionLo = null;
                        for (int k = 0; k < thresholdsListDecreasing.Count; k++)
                        {
                            Threshold thresholdLolo = thresholdsListDecreasing.Find(thresholdsListAux => thresholdsListAux.threshold.Equals(indexLolo.ToString()));
                            Threshold thresholdLo = thresholdsListDecreasing.Find(thresholdsListAux => thresholdsListAux.threshold.Equals(indexLo.ToString()));
                            if (k == thresholdsListDecreasing.Count - 1)
                            {
                                if (Convert.ToInt32(thresholdsListDecreasing[k].threshold) < indexLolo && indexLolo != null && Convert.ToInt32(thresholdLolo.severity) > Convert.ToInt32(thresholdsListDecreasing[k].severity) || indexLolo == null)
                                {
                                    indexLolo = Convert.ToInt32(thresholdsListDecreasing[k].threshold);
                                    positionLolo = k;
                                }
                                else if ((Convert.ToInt32(thresholdsListDecreasing[k].threshold) < indexLo && indexLo != null && Convert.ToInt32(thresholdLo.severity) > Convert.ToInt32(thresholdsListDecreasing[k].severity)) || indexLo == null)
                                {
                                    indexLo = Convert.ToInt32(thresholdsListDecreasing[k].threshold);
                                    positionLo = k;
                                }
                                break;
                            }
                            if (thresholdsListDecreasing[k].severity == thresholdsListDecreasing[k + 1].severity)
                            {

                                if (Convert.ToInt32(thresholdsListDecreasing[k].threshold) < Convert.ToInt32(thresholdsListDecreasing[k + 1].threshold))
                                {
                                    if (Convert.ToInt32(thresholdsListDecreasing[k].threshold) < indexLolo && indexLolo != null && Convert.ToInt32(thresholdLolo.severity) > Convert.ToInt32(thresholdsListDecreasing[k].severity) || indexLolo == null)
                                    {
                                        indexLolo = Convert.ToInt32(thresholdsListDecreasing[k].threshold);
                                        positionLolo = k;
                                    }
                                    else if (Convert.ToInt32(thresholdsListDecreasing[k].threshold) < indexLo && indexLo != null && Convert.ToInt32(thresholdLo.severity) > Convert.ToInt32(thresholdsListDecreasing[k].severity) || indexLo == null)
                                    {
                                        indexLo = Convert.ToInt32(thresholdsListDecreasing[k].threshold);
                                        positionLo = k;
                                    }
                                }
                                else
                                {
                                    if (Convert.ToInt32(thresholdsListDecreasing[k + 1].threshold) < indexLolo && indexLolo != null && Convert.ToInt32(thresholdLolo.severity) > Convert.ToInt32(thresholdsListDecreasing[k + 1].severity) || indexLolo == null)
                                    {
                                        indexLolo = Convert.ToInt32(thresholdsListDecreasing[k + 1].threshold);
                                        positionLolo = k;
                                    }
                                    else if (Convert.ToInt32(thresholdsListDecreasing[k + 1].threshold) < indexLo && indexLo != null && Convert.ToInt32(thresholdLo.severity) > Convert.ToInt32(thresholdsListDecreasing[k + 1].severity) || indexLo == null)
                                    {
                                        indexLo = Convert.ToInt32(thresholdsListDecreasing[k + 1].threshold);
                                        positionLo = k;
                                    }
                                    // The value judged here moves to k, where its position names it, and the other one to
                                    // k + 1, which the next step judges, as in the branch above.
                                    Threshold judged = thresholdsListDecreasing[k + 1];
                                    thresholdsListDecreasing[k + 1] = thresholdsListDecreasing[k];
                                    thresholdsListDecreasing[k] = judged;
                                }
                            }
                            else
                            {

                                if (Convert.ToInt32(thresholdsListDecreasing[k].threshold) < indexLolo && indexLolo != null && Convert.ToInt32(thresholdLolo.severity) > Convert.ToInt32(thresholdsListDecreasing[k].severity) || indexLolo == null)
                                {
                                    indexLolo = Convert.ToInt32(thresholdsListDecreasing[k].threshold);
                                    positionLolo = k;
                                }
                                else if (Convert.ToInt32(thresholdsListDecreasing[k].threshold) < indexLo && indexLo != null && Convert.ToInt32(thresholdLo.severity) > Convert.ToInt32(thresholdsListDecreasing[k].severity) || indexLo == null)
                                {
                                    indexLo = Convert.ToInt32(thresholdsListDecreasing[k].threshold);
                                    positionLo = k;
                                }
                            }
                        }
                        // Lines are appended in a fixed order, HiHi, Hi, LoLo, Lo, and each is
                        // written only when its threshold was chosen. The shared index j moves
                        // forward for each line written.
                        if (positionHihi != null)
                        {
                            // Four lines per analog alarm is enough, because each of the four
                            // chosen positions adds at most one line.
                            alarmRoot.Line[j] = new alarm.AlarmWorkSheetLineType();
                            alarmRoot.Line[j].Tag = new alarm.TagType[1];
                            alarmRoot.Line[j].Tag[0] = new alarm.TagType();
                            alarmRoot.Line[j].Type = new alarm.AlarmTypeEnumeratorType[1];
                            alarmRoot.Line[j].Type[0] = new alarm.AlarmTypeEnumeratorType();

                            alarmRoot.Line[j].Tag[0].TagName = genObjects.ConvertExpression(analogAlarm.tagName, false, false);
                            // The limit is written as the kept threshold text, not converted to a
                            // decimal as in the tag file.
                            alarmRoot.Line[j].Limit = thresholdsListIncreasing[positionHihi.Value].threshold;
                            alarmRoot.Line[j].Message = thresholdsListIncreasing[positionHihi.Value].printerMsg;
                            alarmRoot.Line[j].Selection = thresholdsListIncreasing[positionHihi.Value].label;
                            alarmRoot.Line[j].Priority = thresholdsListIncreasing[positionHihi.Value].severity;
                            alarmRoot.Line[j].Type[0].AlarmTypeValues = alarm.AlarmTypeEnumeratorTypeAlarmTypeValues.HiHi;
                            j++;
                        }
                        if (positionHi != null)
                        {
                            alarmRoot.Line[j] = new alarm.AlarmWorkSheetLineType();
                            alarmRoot.Line[j].Tag = new alarm.TagType[1];
                            alarmRoot.Line[j].Tag[0] = new alarm.TagType();
                            alarmRoot.Line[j].Type = new alarm.AlarmTypeEnumeratorType[1];
                            alarmRoot.Line[j].Type[0] = new alarm.AlarmTypeEnumeratorType();

                            // The tag name is converted again for each line, so every line of one
                            // alarm gets the same converted name.
                            alarmRoot.Line[j].Tag[0].TagName = genObjects.ConvertExpression(analogAlarm.tagName, false, false);
                            alarmRoot.Line[j].Limit = thresholdsListIncreasing[positionHi.Value].threshold;
                            alarmRoot.Line[j].Message = thresholdsListIncreasing[positionHi.Value].printerMsg;
                            alarmRoot.Line[j].Selection = thresholdsListIncreasing[positionHi.Value].label;
                            alarmRoot.Line[j].Priority = thresholdsListIncreasing[positionHi.Value].severity;
                            alarmRoot.Line[j].Type[0].AlarmTypeValues = alarm.AlarmTypeEnumeratorTypeAlarmTypeValues.Hi;
                            j++;
                        }
                        if (positionLolo != null)
                        {
                            alarmRoot.Line[j] = new alarm.AlarmWorkSheetLineType();
                            alarmRoot.Line[j].Tag = new alarm.TagType[1];
                            alarmRoot.Line[j].Tag[0] = new alarm.TagType();
                            alarmRoot.Line[j].Type = new alarm.AlarmTypeEnumeratorType[1];
                            alarmRoot.Line[j].Type[0] = new alarm.AlarmTypeEnumeratorType();

                            alarmRoot.Line[j].Tag[0].TagName = genObjects.ConvertExpression(analogAlarm.tagName, false, false);
                            alarmRoot.Line[j].Limit = thresholdsListDecreasing[positionLolo.Value].threshold;
                            alarmRoot.Line[j].Message = thresholdsListDecreasing[positionLolo.Value].printerMsg;
                            alarmRoot.Line[j].Selection = thresholdsListDecreasing[positionLolo.Value].label;
                            alarmRoot.Line[j].Priority = thresholdsListDecreasing[positionLolo.Value].severity;
                            alarmRoot.Line[j].Type[0].AlarmTypeValues = alarm.AlarmTypeEnumeratorTypeAlarmTypeValues.LoLo;
                            j++;
                        }
                        if (positionLo != null)
                        {
                            alarmRoot.Line[j] = new alarm.AlarmWorkSheetLineType();
                            alarmRoot.Line[j].Tag = new alarm.TagType[1];
                            alarmRoot.Line[j].Tag[0] = new alarm.TagType();
                            alarmRoot.Line[j].Type = new alarm.AlarmTypeEnumeratorType[1];
                            alarmRoot.Line[j].Type[0] = new alarm.AlarmTypeEnumeratorType();

                            alarmRoot.Line[j].Tag[0].TagName = genObjects.ConvertExpression(analogAlarm.tagName, false, false);
                            alarmRoot.Line[j].Limit = thresholdsListDecreasing[positionLo.Value].threshold;
                            alarmRoot.Line[j].Message = thresholdsListDecreasing[positionLo.Value].printerMsg;
                            alarmRoot.Line[j].Selection = thresholdsListDecreasing[positionLo.Value].label;
                            alarmRoot.Line[j].Priority = thresholdsListDecreasing[positionLo.Value].severity;
                            alarmRoot.Line[j].Type[0].AlarmTypeValues = alarm.AlarmTypeEnumeratorTypeAlarmTypeValues.Lo;
                            j++;
                        }

                    }
                    catch
                    {
                        // When an analog alarm throws part way through, the lines already written
                        // for it stay, and j keeps their count.
                        FtGlobal.Log(FtGlobal.pathAlarmXML, "AlarmGeneratorXML", "Invalid attribute Alarm SE Analog", analogAlarm.tagName);
                    }
                }
                #endregion
                #region Digital
                // Every digital alarm uses one line, and j moves forward even when the row failed,
                // which leaves a null line. "ON" maps to Hi with limit "1" and "OFF" to Lo with
                // limit "0". Any other type keeps the default type and has no limit.
                for (int i = 0; i < facTalkParser.factTalkApp.alarmFT.digitalAlarms.Count; i++)
                {
                    try
                    {
                        // The tag name is recorded before the line is built, so a failure here can
                        // be traced.
                        FtGlobal.currentObjectGenerating = facTalkParser.factTalkApp.alarmFT.digitalAlarms[i].tagName;
                        // Digital lines start right after the last analog line written, with no
                        // gap left for limits that were not chosen.
                        alarmRoot.Line[j] = new alarm.AlarmWorkSheetLineType();
                        alarmRoot.Line[j].Tag = new alarm.TagType[1];
                        alarmRoot.Line[j].Tag[0] = new alarm.TagType();
                        alarmRoot.Line[j].Type = new alarm.AlarmTypeEnumeratorType[1];
                        alarmRoot.Line[j].Type[0] = new alarm.AlarmTypeEnumeratorType();

                        // Digital tag names use the same conversion flags as analog tag names.
                        alarmRoot.Line[j].Tag[0].TagName = genObjects.ConvertExpression(facTalkParser.factTalkApp.alarmFT.digitalAlarms[i].tagName, false, false);
                        alarmRoot.Line[j].Message = facTalkParser.factTalkApp.alarmFT.digitalAlarms[i].printerMsg;
                        alarmRoot.Line[j].Selection = facTalkParser.factTalkApp.alarmFT.digitalAlarms[i].label;
                        alarmRoot.Line[j].Priority = facTalkParser.factTalkApp.alarmFT.digitalAlarms[i].severity;


                        // The comparison is case-insensitive through ToUpper, so "on" and "On"
                        // both give a Hi line.
                        switch (facTalkParser.factTalkApp.alarmFT.digitalAlarms[i].type.ToUpper())
                        {
                            case "ON":
                                alarmRoot.Line[j].Type[0].AlarmTypeValues = alarm.AlarmTypeEnumeratorTypeAlarmTypeValues.Hi;
                                alarmRoot.Line[j].Limit = "1";
                                break;
                            case "OFF":
                                alarmRoot.Line[j].Type[0].AlarmTypeValues = alarm.AlarmTypeEnumeratorTypeAlarmTypeValues.Lo;
                                alarmRoot.Line[j].Limit = "0";
                                break;

                        }
                    }
                    catch
                    {
                        FtGlobal.Log(FtGlobal.pathAlarmXML, "AlarmGeneratorXML", "Invalid attribute Alarm SE Digital", facTalkParser.factTalkApp.alarmFT.digitalAlarms[i].tagName);
                    }
                    //increment with the j counter
                    j++;
                }

                #endregion
                // The reported line count is the number of slots used, which can be lower than the
                // array length.
                alarmRoot.NumberOfLines = j.ToString();
            }
            // Both branches share this final write as UTF-16. Errors in the ME header or rows were
            // already logged, so a partly filled root is still written.
            var ns = new XmlSerializerNamespaces();
            ns.Add("i", "http://www.w3.org/2001/XMLSchema-instance");
            // The StreamWriter overwrites the file truncated at the start of the method.
            using (var sw = new StreamWriter(strTrim, false, Encoding.Unicode))
            {
                var serializerAlarm = new XmlSerializer(typeof(alarm.Root));
                serializerAlarm.Serialize(sw, alarmRoot, ns);
            }
            strTrim = null;

        }

        /// <summary>
        /// Drivers the generator XML.
        /// </summary>
        /// <param name="facTalkParser">The fact talk parser.</param>
        public void DriverGeneratorXML(FactoryTalkParser facTalkParser)
        {
            // Driver files go into a Drivers subfolder of the output root.
            string outPath = FtGlobal.pathOutXMLs + "Drivers\\";
            // The four paths are in protocol order: CIP, ENI, KE and TCP. This matches driver
            // codes "0" to "3" and the counters below.
            var strTrim = new string[4];
            // The not-found list sits directly in the output root, beside the subfolders.
            string PathNotFound = FtGlobal.pathOutXMLs + "DevicesNotFound.txt";
            // Starts from a fresh list of unmatched devices. File.Delete does nothing when the
            // file is absent.
            File.Delete(PathNotFound);

            if (!Directory.Exists(outPath))
                Directory.CreateDirectory(outPath);

            strTrim[0] = outPath + "driverABCIP.xml";
            strTrim[1] = outPath + "driverABENI.xml";
            strTrim[2] = outPath + "driverABKE.xml";
            strTrim[3] = outPath + "driverABTCP.xml";
            strTrim[0] = strTrim[0].Trim();
            strTrim[1] = strTrim[1].Trim();
            strTrim[2] = strTrim[2].Trim();
            strTrim[3] = strTrim[3].Trim();

            // The first four counters are filled in the counting pass and size the arrays. The
            // "Ifix" counters are write indices during the filling pass and should end equal to
            // them.
            int driverCipCount = 0;
            int driverEniCount = 0;
            int driverKECount = 0;
            int driverTcpCount = 0;
            int driverCipCountIfix = 0;
            int driverEniCountIfix = 0;
            int driverKECountIfix = 0;
            int driverTcpCountIfix = 0;

            // A root stays null unless its protocol had at least one match. The filling pass
            // writes only to protocols whose counter was raised by the same rule.
            driver.Root driverCip = null;
            driver.Root driverEni = null;
            driver.Root driverKE = null;
            driver.Root driverTcp = null;


            var genObjects = new GenerateScreenObjects();
            // Addresses from parsed tags are added to the shared map before matching, so the map
            // can also hold entries that were placed there elsewhere.
            foreach (KeyValuePair<string, TagFT> item in facTalkParser.factTalkApp.tagDictionaryFT)
            {
                FtGlobal.currentObjectGenerating = item.Value.name;
                // Only addressed tags are added, and addresses starting with "system" in any
                // letter case are left out. Tags already in the map are kept as they are, so an
                // earlier address wins for the same converted name.
                if (item.Value.address != "" && !(item.Value.address.ToLower().StartsWith("system")))
                    if (!FtGlobal.tagIwsDriverAdreessFT.ContainsKey(genObjects.ConvertExpression(item.Value.name, false, false))) //if it's not already in the list
                    {
                        // DriverTag is assigned field by field without new, which C# allows only
                        // for a struct, so each map entry holds its own copy of these values.
                        DriverTag driverTag;
                        // These entries are marked as created because a real parsed tag owns them.
                        // TagGeneratorXML emits a separate default real tag only for entries that
                        // are not marked this way.
                        driverTag.name = genObjects.ConvertExpression(item.Value.name, false, false);
                        // These entries are marked created so the tag pass does not write them a
                        // second time as driver-only tags.
                        driverTag.wasCreated = true;
                        // Addresses containing '#' go through the same expression conversion as
                        // tag names. All other addresses are stored exactly as written.
                        if (item.Value.address.Contains('#'))
                        {
                            // The ContainsKey check above guards this Add, which would otherwise
                            // throw on a duplicate key.
                            driverTag.address = genObjects.ConvertExpression(item.Value.address, false, false);
                            FtGlobal.tagIwsDriverAdreessFT.Add(driverTag.name, driverTag);
                        }
                        else
                        {
                            driverTag.address = item.Value.address;
                            FtGlobal.tagIwsDriverAdreessFT.Add(driverTag.name, driverTag);
                        }
                    }
            }
            // countDriver tracks the position in devicesListFT during the search, so a matched
            // device can be written back by index.
            int countDriver = 0;
            // The map is copied to a list first, so the pass below iterates over a snapshot.
            var driverTagListAux = FtGlobal.tagIwsDriverAdreessFT.ToList();
            // Iterating over the snapshot leaves the live map free to be read again by the filling
            // pass.
            foreach (KeyValuePair<string, DriverTag> item in driverTagListAux)
            {
                //only get the contents inside the brackets of i.e. "DF1:1:0:[6]DeviceName" -> "DeviceName"
                countDriver = 0;
                String address;
                // Only the text between the first '[' and the next ']' is compared with device
                // names. For example, "DF1:1:0:[6]DeviceName" gives "6". An address with no
                // brackets is compared as a whole, in any letter case.
                if (item.Value.address.Contains('[') && item.Value.address.Contains(']'))
                {
                    // Splitting on both bracket characters makes element 1 the text after the
                    // first "[" up to the next bracket of either kind. For example, "{[PLC1]N7:0}"
                    // gives "PLC1".
                    address = item.Value.address.Split('[', ']')[1];
                }
                else
                {
                    address = item.Value.address;
                }

                // Devices are searched in list order, and the first name that matches ends the
                // search.
                foreach (DriverFT device in facTalkParser.factTalkApp.devicesListFT)
                {
                    // Both sides are lower-cased, so the match ignores letter case.
                    if (address.ToLower().Equals(device.deviceName.ToLower()))
                    {
                        // The matched device is written back into the list by its index to set the
                        // flag. Devices left unflagged end up in the not-found file.
                        DriverFT newDriver = device;
                        newDriver.wasSpecifiedByCustomer = true;
                        // countDriver is reset for each address and raised only for devices that
                        // do not match, so it equals the matched device's index here.
                        facTalkParser.factTalkApp.devicesListFT[countDriver] = newDriver;

                        // Driver codes "0" to "3" select CIP, ENI, KE and TCP. A device with any
                        // other code is flagged as found but adds no line.
                        switch (device.driverType)
                        {
                            case "0":
                                driverCipCount++;
                                break;
                            case "1":
                                driverEniCount++;
                                break;
                            case "2":
                                driverKECount++;
                                break;
                            case "3":
                                driverTcpCount++;
                                break;
                        }
                        // Only the first matching device is flagged and counted. A later device
                        // with the same name is never reached for this address.
                        break;
                    }
                    countDriver++;
                }
            }
            // A driver file is created only when at least one address matched that protocol. The
            // line arrays are sized from these counts, so the second pass below must match devices
            // by exactly the same rule.
            if (driverCipCount > 0)
            {
                File.Create(strTrim[0]).Close();
                driverCip = new driver.Root();
                driverCip.DriverName = "ABCIP";
                driverCip.Description = "FactoryTalk Imported Drivers";
                // NumberOfLines is written from the count, before any line exists.
                driverCip.NumberOfLines = driverCipCount.ToString();
                driverCip.Line = new driver.DriverWorkSheetLineType[driverCipCount];
            }
            if (driverEniCount > 0)
            {
                File.Create(strTrim[1]).Close();
                driverEni = new driver.Root();
                driverEni.DriverName = "ABENI";
                driverEni.Description = "FactoryTalk Imported Drivers";
                driverEni.NumberOfLines = driverEniCount.ToString();
                driverEni.Line = new driver.DriverWorkSheetLineType[driverEniCount];
            }
            if (driverKECount > 0)
            {
                File.Create(strTrim[2]).Close();
                driverKE = new driver.Root();
                driverKE.DriverName = "ABKE";
                driverKE.Description = "FactoryTalk Imported Drivers";
                driverKE.NumberOfLines = driverKECount.ToString();
                driverKE.Line = new driver.DriverWorkSheetLineType[driverKECount];
            }
            if (driverTcpCount > 0)
            {
                File.Create(strTrim[3]).Close();
                driverTcp = new driver.Root();
                driverTcp.DriverName = "ABTCP";
                driverTcp.Description = "FactoryTalk Imported Drivers";
                driverTcp.NumberOfLines = driverTcpCount.ToString();
                driverTcp.Line = new driver.DriverWorkSheetLineType[driverTcpCount];
            }

            // Second pass over the same map with the same matching: each matching address fills
            // the next line of its protocol's worksheet.
            foreach (KeyValuePair<string, DriverTag> item in FtGlobal.tagIwsDriverAdreessFT)
            {
                //only get the contents inside the brackets of i.e. "DF1:1:0:[6]DeviceName" -> "DeviceName"
                String address;
                // The address is taken in the same way as in the counting pass, so both passes
                // match the same device for each entry.
                if (item.Value.address.Contains('[') && item.Value.address.Contains(']'))
                {
                    address = item.Value.address.Split('[', ']')[1];
                }
                else
                {
                    address = item.Value.address;
                }

                foreach (DriverFT device in facTalkParser.factTalkApp.devicesListFT)
                {

                    if (address.ToLower().Equals(device.deviceName.ToLower()))
                    {
                        // The match rule and device order are the same as in the counting pass, so
                        // each protocol's write index should end equal to its count.
                        switch (device.driverType)
                        {
                            case "0":

                                // Each line gets fresh one-element tag and address arrays.
                                driverCip.Line[driverCipCountIfix] = new driver.DriverWorkSheetLineType();
                                driverCip.Line[driverCipCountIfix].Tag = new driver.TagType[1];
                                driverCip.Line[driverCipCountIfix].Tag[0] = new driver.TagType();
                                // The map key is written as the tag name, and for entries added in
                                // this method it is already converted.
                                driverCip.Line[driverCipCountIfix].Tag[0].TagName = item.Key;
                                driverCip.Line[driverCipCountIfix].Address = new string[1];
                                driverCip.Line[driverCipCountIfix].Address[0] = item.Value.address;
                                // For CIP, the surrounding braces are removed, and then everything
                                // up to and including the first ']' is dropped. The rest is
                                // upper-cased, and "|" followed by the device station is appended.
                                // For example, "{[PLC1]n7:0}" becomes "N7:0|" followed by the
                                // station.
                                if (item.Value.address.StartsWith("{"))
                                {
                                    // This drops only the first character, so an address starting
                                    // with "{" loses just that brace.
                                    driverCip.Line[driverCipCountIfix].Address[0] = item.Value.address.Remove(0, 1);
                                }
                                if (driverCip.Line[driverCipCountIfix].Address[0].EndsWith("}"))
                                {
                                    driverCip.Line[driverCipCountIfix].Address[0] = driverCip.Line[driverCipCountIfix].Address[0].Remove(driverCip.Line[driverCipCountIfix].Address[0].Length - 1);
                                }
                                // When there is no ']', IndexOf returns -1, so Substring(0) keeps
                                // the whole address.
                                int index = driverCip.Line[driverCipCountIfix].Address[0].IndexOf("]");
                                // Example: after the braces are removed, "[PLC1]n7:0" has "]" at
                                // index 5, so Substring(6) gives "n7:0".
                                driverCip.Line[driverCipCountIfix].Address[0] = driverCip.Line[driverCipCountIfix].Address[0].Substring(index + 1);
                                driverCip.Line[driverCipCountIfix].Address[0] = driverCip.Line[driverCipCountIfix].Address[0].ToUpper();
                                // The device station follows a "|" separator. A null station adds
                                // nothing after the bar.
                                driverCip.Line[driverCipCountIfix].Address[0] += "|" + device.station;
                                driverCipCountIfix++;
                                break;
                            case "1":
                                // ENI, KE and TCP lines all use the same address rule, and unlike
                                // CIP the address is not upper-cased.
                                driverEni.Line[driverEniCountIfix] = new driver.DriverWorkSheetLineType();
                                driverEni.Line[driverEniCountIfix].Tag = new driver.TagType[1];
                                driverEni.Line[driverEniCountIfix].Tag[0] = new driver.TagType();
                                driverEni.Line[driverEniCountIfix].Tag[0].TagName = item.Key;
                                driverEni.Line[driverEniCountIfix].Address = new string[1];
                                // Example: "{[PLC1]N7:0}" splits into "{[PLC1]", "N7:0}" and an
                                // empty string, so element 1 is "N7:0}" with the closing brace
                                // kept.
                                if (item.Value.address.StartsWith("{"))
                                {
                                    // The split happens after every ']' or '}', and element 1 is
                                    // the text that follows the first one, up to and including the
                                    // next. An address with no such character makes the split
                                    // return one element, which throws here.
                                    driverEni.Line[driverEniCountIfix].Address[0] = Regex.Split(item.Value.address, @"(?<=[]}])")[1];
                                }
                                else
                                {
                                    // Without a leading brace, everything after the first ']' is
                                    // taken, or the whole address when there is none. The station
                                    // is then appended after "|".
                                    int index1 = item.Value.address.IndexOf("]");
                                    driverEni.Line[driverEniCountIfix].Address[0] = item.Value.address.Substring(index1 + 1);

                                }
                                // The station is appended after the address part, whichever branch
                                // produced it.
                                driverEni.Line[driverEniCountIfix].Address[0] += "|" + device.station;
                                driverEniCountIfix++;
                                break;
                            case "2":
                                // KE lines repeat the ENI address rule word for word.
                                driverKE.Line[driverKECountIfix] = new driver.DriverWorkSheetLineType();
                                driverKE.Line[driverKECountIfix].Tag = new driver.TagType[1];
                                driverKE.Line[driverKECountIfix].Tag[0] = new driver.TagType();
                                driverKE.Line[driverKECountIfix].Tag[0].TagName = item.Key;
                                driverKE.Line[driverKECountIfix].Address = new string[1];
                                if (item.Value.address.StartsWith("{"))
                                {
                                    // The same lookbehind split as for ENI. Element 1 is the text
                                    // after the first "]" or "}", up to and including the next
                                    // one.
                                    driverKE.Line[driverKECountIfix].Address[0] = Regex.Split(item.Value.address, @"(?<=[]}])")[1];
                                }
                                else
                                {
                                    int index1 = item.Value.address.IndexOf("]");
                                    driverKE.Line[driverKECountIfix].Address[0] = item.Value.address.Substring(index1 + 1);
                                }
                                driverKE.Line[driverKECountIfix].Address[0] += "|" + device.station;
                                driverKECountIfix++;
                                break;
                            case "3":
                                // TCP lines follow the ENI address rule as well.
                                driverTcp.Line[driverTcpCountIfix] = new driver.DriverWorkSheetLineType();
                                driverTcp.Line[driverTcpCountIfix].Tag = new driver.TagType[1];
                                driverTcp.Line[driverTcpCountIfix].Tag[0] = new driver.TagType();
                                driverTcp.Line[driverTcpCountIfix].Tag[0].TagName = item.Key;
                                driverTcp.Line[driverTcpCountIfix].Address = new string[1];
                                if (item.Value.address.StartsWith("{"))
                                {
                                    driverTcp.Line[driverTcpCountIfix].Address[0] = Regex.Split(item.Value.address, @"(?<=[]}])")[1];
                                }
                                else
                                {
                                    int index1 = item.Value.address.IndexOf("]");
                                    driverTcp.Line[driverTcpCountIfix].Address[0] = item.Value.address.Substring(index1 + 1);
                                }

                                driverTcp.Line[driverTcpCountIfix].Address[0] += "|" + device.station;
                                driverTcpCountIfix++;
                                break;
                        }
                        break;
                    }
                }
            }
            //PCCC-[Device]DATA_TABLE_ADDRESS

            var ns = new XmlSerializerNamespaces();
            // The one namespace set is shared by all four driver files.
            ns.Add("i", "http://www.w3.org/2001/XMLSchema-instance");
            // Only protocols that had matches are serialized, as UTF-16 with the "i" namespace
            // prefix bound, to the files created above.
            if (driverCipCount > 0)
            {
                // Each file is overwritten as UTF-16, on top of the empty file created when the
                // root was built.
                using (StreamWriter sw = new StreamWriter(strTrim[0], false, Encoding.Unicode))
                {
                    var serializerDriverCip = new XmlSerializer(typeof(driver.Root));
                    serializerDriverCip.Serialize(sw, driverCip, ns);
                }
            }
            if (driverEniCount > 0)
            {
                using (var sw = new StreamWriter(strTrim[1], false, Encoding.Unicode))
                {
                    var serializerDriverCip = new XmlSerializer(typeof(driver.Root));
                    serializerDriverCip.Serialize(sw, driverEni, ns);
                }
            }
            if (driverKECount > 0)
            {
                using (var sw = new StreamWriter(strTrim[2], false, Encoding.Unicode))
                {
                    var serializerDriverCip = new XmlSerializer(typeof(driver.Root));
                    serializerDriverCip.Serialize(sw, driverKE, ns);
                }
            }
            if (driverTcpCount > 0)
            {
                using (var sw = new StreamWriter(strTrim[3], false, Encoding.Unicode))
                {
                    var serializerDriverCip = new XmlSerializer(typeof(driver.Root));
                    serializerDriverCip.Serialize(sw, driverTcp, ns);
                }
            }

            // The path array is cleared here. The not-found file uses its own path variable, so
            // this does not affect the step below.
            strTrim = null;
            //write the list of devices not encountered into a file
            countDriver = 0;
            // The device list now carries the flags written back during the counting pass, and
            // devices without the flag are the unmatched ones.
            foreach (DriverFT device in facTalkParser.factTalkApp.devicesListFT)
            {
                // Only devices that no address matched are written, in device list order.
                if (device.wasSpecifiedByCustomer == false)
                {
                    // The first unmatched device recreates the file with a header. Every later one
                    // is appended as a single line.
                    if (!File.Exists(PathNotFound) || countDriver == 0)
                    {
                        if (countDriver == 0)
                        {
                            // countDriver is zero only for the first unmatched device, so the old
                            // list is removed once and then rebuilt with the header.
                            File.Delete(PathNotFound);
                        }

                        // File.CreateText overwrites any existing file, so the header is written
                        // exactly once per run.
                        using (StreamWriter sw = File.CreateText(PathNotFound))
                        {
                            
                            sw.WriteLine("// Import Drivers - Devices not found");
                            sw.WriteLine("");
                            sw.WriteLine("// Device names");
                            sw.WriteLine(device.deviceName);
                            sw.Close();
                        }

                    }
                    else
                    {
                        if (File.Exists(PathNotFound))
                        {
                            // Opening with append set to true adds the name below the existing
                            // lines.
                            using (StreamWriter sw = new StreamWriter(PathNotFound, true))
                            {   
                                sw.WriteLine(device.deviceName);
                                sw.Close();
                            }
                        }
                    }
                    // The counter counts unmatched devices written so far, not devices checked.
                    countDriver++;
                }
            }
        }

        /// <summary>
        /// Scripts the generator XML.
        /// </summary>
        public void ScriptGeneratorXML()
        {
            // Creates or truncates an empty script file as a placeholder for import; nothing is
            // serialized into it.
            string outPath = FtGlobal.pathOutXMLs + "Scripts\\";

            // Creates the Scripts folder if needed, in the same way as the other generators.
            if (!Directory.Exists(outPath))
                Directory.CreateDirectory(outPath);

            outPath += "script.xml";
            // Creating the file truncates any earlier script file, and closing it at once leaves
            // it empty.
            File.Create(outPath).Close();
        }

        /// <summary>
        /// Maths the genrator XML.
        /// </summary>
        public void MathGenratorXML()
        {
            // Creates or truncates an empty math file as a placeholder for import; nothing is
            // serialized into it.
            string outPath = FtGlobal.pathOutXMLs + "Math\\";

            if (!Directory.Exists(outPath))
                Directory.CreateDirectory(outPath);
            outPath += "math.xml";
            // The math file is left empty, like the script file.
            File.Create(outPath).Close();
        }

        /// <summary>
        /// Reports the generator XML.
        /// </summary>
        public void ReportGeneratorXML()
        {
            // Creates or truncates an empty report file as a placeholder for import; nothing is
            // serialized into it.
            string outPath = FtGlobal.pathOutXMLs + "Reports\\";

            if (!Directory.Exists(outPath))
                Directory.CreateDirectory(outPath);

            outPath += "report.xml";
            // The report file is left empty, like the script file.
            File.Create(outPath).Close();
        }

        /// <summary>
        /// Recipes the generator XML.
        /// </summary>
        public void RecipeGeneratorXML()
        {
            // Creates or truncates an empty recipe file as a placeholder for import; nothing is
            // serialized into it.
            string outPath = FtGlobal.pathOutXMLs + "Recipes\\";
            if (!Directory.Exists(outPath))
                Directory.CreateDirectory(outPath);
            outPath += "recipe.xml";
            // The recipe file is left empty, like the script file.
            File.Create(outPath).Close();
        }

        /// <summary>
        /// Sched the generator XML.
        /// </summary>
        public void SchedGeneratorXML()
        {
            // Creates or truncates an empty scheduler file as a placeholder for import; nothing is
            // serialized into it.
            string outPath = FtGlobal.pathOutXMLs + "Scheds\\";

            if (!Directory.Exists(outPath))
                Directory.CreateDirectory(outPath);

            outPath += "sched.xml";
            // The scheduler file is left empty, like the script file.
            File.Create(outPath).Close();
        }

        /// <summary>
        /// Samples the unit circle from startAngle to endAngle in one-degree steps. It then applies
        /// the source transform in a fixed order: scale, then shear (each axis is shifted by the
        /// other, already scaled, axis), then offset. It returns pixel points in that order. A
        /// wedge gets its centre as the first point.
        /// </summary>
        public List<Point> CalculateArcPoints(double startAngle, double endAngle, double scaleWidth, double scaleHeight, double shearWidth, double shearHeight, double offsetWidth, double offsetHeight, bool isWedge)
        {
            double x;
            double y;
            double angle;
            // Each stage works on its own list: unit points, scaled points, sheared points, and
            // then integer pixels after the offset.
            List<Tuple<double, double>> initialPoints = new List<Tuple<double, double>>();
            List<Tuple<double, double>> elipsePointsFirstMatrixOp = new List<Tuple<double, double>>();
            List<Tuple<double, double>> elipsePointsSecondMatrixOp = new List<Tuple<double, double>>();
            List<Point> elipsePointsThirdMatrixOp = new List<Point>();

            // The wedge centre (0, 0) stays at zero through scaling and shear, so after the offset
            // it lands exactly at (offsetWidth, offsetHeight).
            if ((startAngle != endAngle) && isWedge)
            {
                // For a wedge, the origin goes in first so that the polygon closes through the
                // centre. A wedge whose start and end angles are equal gets no centre point, so it
                // becomes a full ring.
                initialPoints.Add(new Tuple<double, double>(0, 0));
            }

            // An end angle that is not past the start is moved one turn forward. With start 3π/2
            // and end π/2, the end becomes 5π/2 and the sweep is π. Equal angles therefore give a
            // full circle.
            if (endAngle <= startAngle)
            {
                // The wrap happens only here, so callers can pass raw angles, including an end
                // angle smaller than the start.
                endAngle += 2 * Math.PI;
            }

            // One step is π/180, which is one degree, so a full turn from 0 to 2π gives 360 sample
            // points before scaling, shear and offset are applied.
            double angleStep = (Math.PI / (360 / 2));
            // Sampling starts exactly at the start angle, so the first point always lies on the
            // start edge of the arc.
            angle = startAngle;
            // Example: a sweep from 0 to π/2 takes samples at 0°, 1°, 2° and so on up to the last
            // step below π/2. Floating-point accumulation decides whether the 90° sample itself is
            // included.
            while (angle < endAngle)
            {
                x = Math.Cos(angle);
                // Y is negated because screen coordinates grow downward while the angles are
                // counted counter-clockwise.
                y = -Math.Sin(angle);

                initialPoints.Add(new Tuple<double, double>(x, y));
                angle += angleStep;
            }
            if (angle < endAngle)
            {
                x = Math.Cos(angle);
                y = -Math.Sin(angle);

                initialPoints.Add(new Tuple<double, double>(x, y));
            }
            // Scaling must come before shear, because the shear below divides by the scale to undo
            // it on the cross term.
            for (int i = 0; i < initialPoints.Count; i++)
            {
                // On the unit circle the scales act as radii. With scaleWidth 50, the point (1, 0)
                // becomes (50, 0).
                x = initialPoints[i].Item1 * scaleWidth;
                y = initialPoints[i].Item2 * scaleHeight;

                elipsePointsFirstMatrixOp.Add(new Tuple<double, double>(x, y));
            }
            for (int i = 0; i < elipsePointsFirstMatrixOp.Count; i++)
            {
                // The shear terms are divided by the opposite scale, so both scales are expected
                // to be nonzero. With a zero scale the result becomes infinite or NaN before the
                // int cast. For example, with scaleWidth = 50, scaleHeight = 20 and shearWidth =
                // 10, the point (50, 0) stays at x = 50, and the point (0, -20) moves to x = -20 *
                // 10 / 20 = -10.
                x = elipsePointsFirstMatrixOp[i].Item1 + (elipsePointsFirstMatrixOp[i].Item2 * (shearWidth / scaleHeight));
                // The same cross-term rule applies in y. With shearHeight 5 and scaleWidth 50, the
                // point (50, 0) moves to y = 50 × 5 / 50 = 5.
                y = elipsePointsFirstMatrixOp[i].Item2 + (elipsePointsFirstMatrixOp[i].Item1 * (shearHeight / scaleWidth));

                elipsePointsSecondMatrixOp.Add(new Tuple<double, double>(x, y));
            }
            for (int i = 0; i < elipsePointsSecondMatrixOp.Count; i++)
            {
                // The offset is the last stage, so it places the already scaled and sheared shape
                // without changing its size.
                x = elipsePointsSecondMatrixOp[i].Item1 + offsetWidth;
                y = elipsePointsSecondMatrixOp[i].Item2 + offsetHeight;

                // The cast truncates toward zero, so -0.7 and 0.7 both become 0. Points near the
                // axis can collapse onto one pixel.
                elipsePointsThirdMatrixOp.Add(new Point((int)x, (int)y));
            }


            // The list keeps the sampling order, with the wedge centre first when it was added,
            // which the callers rely on when they write the path.
            return elipsePointsThirdMatrixOp;

        }

    }
}
