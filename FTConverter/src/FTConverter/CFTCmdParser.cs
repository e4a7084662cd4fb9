/*
 * Translates single command strings, recognised by a case-insensitive leading keyword, into calls
 * in the target script syntax such as $SetTagValue, $Open, $Close, $Logon and $Trace. Parse is the
 * only dispatcher. It sends any non-If command containing '=' to the assignment converter, picks
 * the first keyword branch whose prefix matches, and returns the input unchanged when nothing
 * matches. Generators split the command on single spaces, check the token count, and pass tag
 * names and expressions through the shared GenerateScreenObjects instance. Most keywords only give
 * back the input behind a //COMMAND_NOT_SUPPORTED: prefix, and several handled keywords return the
 * same for shapes they do not accept.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace FTConverter
{
    /// <summary>
    /// Holds no state of its own beyond genObj, so each call depends only on its argument and that
    /// converter. GenerateCmdAbort also reads FtGlobal.currentFileGenerating, so its output depends
    /// on what that field holds at the moment of the call.
    /// </summary>
    class CFTCmdParser
    {
        /// <summary>
        /// Converter shared by every generator here except GenerateCmdIf, which builds its own. Tag
        /// names and expressions pass through its ConvertExpression, always with the arguments true
        /// and false in this class.
        /// </summary>
        public ObjectsScreen.GenerateScreenObjects genObj = new ObjectsScreen.GenerateScreenObjects();

        public CFTCmdParser()
        {
        }

        /// <summary>
        /// Branches are tested top to bottom against the lowercased command, and the first
        /// StartsWith match wins, so branch order settles keywords that share a prefix. A null
        /// command throws NullReferenceException at the first Contains call. Matching ignores
        /// letter case only in the keyword; the text passed on keeps its original case.
        /// </summary>
        public string Parse(string cmd)
        {
            // Any command holding '=' anywhere goes to the assignment converter unless it begins
            // with "if", even one that starts with a listed keyword, as in "set X = 1". If
            // commands keep their '=' for the condition and fall through to GenerateCmdIf further
            // down.
            if (cmd.Contains('='))
            {
                if (!cmd.ToLower().StartsWith("if"))
                {
                    return GenerateCmdEqual(cmd);
                }
            }

            if (cmd.ToLower().StartsWith("ramp"))
            {
                return GenerateCmdRamp(cmd);
            }
            else if (cmd.ToLower().StartsWith("&set") || cmd.ToLower().StartsWith("set"))
            {
                // Both "set" and "&set" reach the set generator. For assignments, the leading '&'
                // is removed later by GenerateCmdEqual instead.
                return GenerateCmdSet(cmd);
            }
            else if (cmd.ToLower().StartsWith("toggle"))
            {
                return GenerateCmdToggle(cmd);
            }
            else if (cmd.ToLower().StartsWith("appabort"))
            {
                return GenerateCmdAppAbort(cmd);
            }
            else if (cmd.ToLower().StartsWith("appactive"))
            {
                return GenerateCmdAppActive(cmd);
            }
            else if (cmd.ToLower().StartsWith("appstart"))
            {
                return GenerateCmdAppStart(cmd);
            }
            else if (cmd.ToLower().StartsWith("ddeexecute"))
            {
                return GenerateCmdDDEExecute(cmd);
            }
            else if (cmd.ToLower().StartsWith("openrslogix5000"))
            {
                return GenerateCmdOpenRSLogix5000(cmd);
            }
            else if (cmd.ToLower().StartsWith("beep"))
            {
                return GenerateCmdBeep(cmd);
            }
            else if (cmd.ToLower().StartsWith("playwave"))
            {
                return GenerateCmdPlayWave(cmd);
            }
            else if (cmd.ToLower().StartsWith("define"))
            {
                return GenerateCmdDefine(cmd);
            }
            else if (cmd.ToLower().StartsWith("help"))
            {
                return GenerateCmdHelp(cmd);
            }
            else if (cmd.ToLower().StartsWith("pause"))
            {
                return GenerateCmdPause(cmd);
            }
            else if (cmd.ToLower().StartsWith("printdisplay"))
            {
                return GenerateCmdPrintDisplay(cmd);
            }
            else if (cmd.ToLower().StartsWith("screenprint"))
            {
                return GenerateCmdScreenPrint(cmd);
            }
            else if (cmd.ToLower().StartsWith("sendkeys"))
            {
                return GenerateCmdSendKeys(cmd);
            }
            else if (cmd.ToLower().StartsWith("undefine"))
            {
                return GenerateCmdUndefine(cmd);
            }
            else if (cmd.ToLower().StartsWith("language"))
            {
                return GenerateCmdLanguage(cmd);
            }
            else if (cmd.ToLower().StartsWith("login"))
            {
                return GenerateCmdLogin(cmd);
            }
            else if (cmd.ToLower().StartsWith("logout"))
            {
                return GenerateCmdLogout(cmd);
            }
            else if (cmd.ToLower().StartsWith("password"))
            {
                return GenerateCmdPassword(cmd);
            }
            else if (cmd.ToLower().StartsWith("remark"))
            {
                return GenerateCmdRemark(cmd);
            }
            else if (cmd.ToLower().StartsWith("abort"))
            {
                return GenerateCmdAbort(cmd);
            }
            else if (cmd.ToLower().StartsWith("displaynavigationhistory"))
            {
                // The three longer display keywords are tested before plain "display"; otherwise
                // the plain prefix test below would catch them first.
                return GenerateCmdDisplayNavigationHistory(cmd);
            }
            else if (cmd.ToLower().StartsWith("displaynextscreen"))
            {
                return GenerateCmdDisplayNextScreen(cmd);
            }
            else if (cmd.ToLower().StartsWith("displaypreviousscreen"))
            {
                return GenerateCmdDisplayPreviousScreen(cmd);
            }
            else if (cmd.ToLower().StartsWith("display") && !cmd.ToLower().StartsWith("displayclient"))
            {
                // The second test keeps "displayclient..." out of this branch, so
                // displayclientclose and displayclientopen reach their own branches further down.
                return GenerateCmdDisplay(cmd);
            }
            else if (cmd.ToLower().StartsWith("nextwindow"))
            {
                return GenerateCmdNextWindow(cmd);
            }
            else if (cmd.ToLower().StartsWith("prevwindow"))
            {
                return GenerateCmdPrevWindow(cmd);
            }
            else if (cmd.ToLower().StartsWith("pullforward"))
            {
                return GenerateCmdPullForward(cmd);
            }
            else if (cmd.ToLower().StartsWith("pushback"))
            {
                return GenerateCmdPushBack(cmd);
            }
            else if (cmd.ToLower().StartsWith("setfocus"))
            {
                return GenerateCmdSetFocus(cmd);
            }
            else if (cmd.ToLower().StartsWith("flushcache"))
            {
                return GenerateCmdFlushCache(cmd);
            }
            else if (cmd.ToLower().StartsWith("invoke"))
            {
                return GenerateCmdInvoke(cmd);
            }
            else if (cmd.ToLower().StartsWith("nextposition"))
            {
                return GenerateCmdNextPosition(cmd);
            }
            else if (cmd.ToLower().StartsWith("position"))
            {
                return GenerateCmdPosition(cmd);
            }
            else if (cmd.ToLower().StartsWith("prevposition"))
            {
                return GenerateCmdPrevPosition(cmd);
            }
            else if (cmd.ToLower().StartsWith("downloadall"))
            {
                // "downloadall" is tested before "download" because the shorter prefix would
                // otherwise catch it; uploadall and acknowledgeall are ordered before upload and
                // acknowledge for the same reason.
                return GenerateCmdDownloadAll(cmd);
            }
            else if (cmd.ToLower().StartsWith("download"))
            {
                return GenerateCmdDownload(cmd);
            }
            else if (cmd.ToLower().StartsWith("reciperestore"))
            {
                return GenerateCmdRecipeRestore(cmd);
            }
            else if (cmd.ToLower().StartsWith("recipesave"))
            {
                return GenerateCmdRecipeSave(cmd);
            }
            else if (cmd.ToLower().StartsWith("uploadall"))
            {
                return GenerateCmdUploadAll(cmd);
            }
            else if (cmd.ToLower().StartsWith("upload"))
            {
                return GenerateCmdUpload(cmd);
            }
            else if (cmd.ToLower().StartsWith("acknowledgeall"))
            {
                return GenerateCmdAcknowledgeAll(cmd);
            }
            else if (cmd.ToLower().StartsWith("acknowledge"))
            {
                return GenerateCmdAcknowledge(cmd);
            }
            else if (cmd.ToLower().StartsWith("alarmacceptedits"))
            {
                return GenerateCmdAlarmAcceptEdits(cmd);
            }
            else if (cmd.ToLower().StartsWith("alarmevent"))
            {
                return GenerateCmdAlarmEvent(cmd);
            }
            else if (cmd.ToLower().StartsWith("alarmlognewfile"))
            {
                return GenerateCmdAlarmLogNewFile(cmd);
            }
            else if (cmd.ToLower().StartsWith("alarmlogoff"))
            {
                return GenerateCmdAlarmLogOff(cmd);
            }
            else if (cmd.ToLower().StartsWith("alarmlogon"))
            {
                return GenerateCmdAlarmLogOn(cmd);
            }
            else if (cmd.ToLower().StartsWith("alarmlogremark"))
            {
                return GenerateCmdAlarmLogRemark(cmd);
            }
            else if (cmd.ToLower().StartsWith("alarmlogsendtoodbc"))
            {
                return GenerateCmdAlarmLogSendToOdbc(cmd);
            }
            else if (cmd.ToLower().StartsWith("alarmoff"))
            {
                return GenerateCmdAlarmOff(cmd);
            }
            else if (cmd.ToLower().StartsWith("alarmon"))
            {
                return GenerateCmdAlarmOn(cmd);
            }
            else if (cmd.ToLower().StartsWith("alarmprintoff"))
            {
                return GenerateCmdAlarmPrintOff(cmd);
            }
            else if (cmd.ToLower().StartsWith("alarmprinton"))
            {
                return GenerateCmdAlarmPrintOn(cmd);
            }
            else if (cmd.ToLower().StartsWith("handshakeoff"))
            {
                return GenerateCmdHandshakeOff(cmd);
            }
            else if (cmd.ToLower().StartsWith("handshakeon"))
            {
                return GenerateCmdHandshakeOn(cmd);
            }
            else if (cmd.ToLower().StartsWith("identify"))
            {
                return GenerateCmdIdentify(cmd);
            }
            else if (cmd.ToLower().StartsWith("silence"))
            {
                return GenerateCmdSilence(cmd);
            }
            else if (cmd.ToLower().StartsWith("silenceall"))
            {
                return GenerateCmdSilenceAll(cmd);
            }
            else if (cmd.ToLower().StartsWith("suppressoff"))
            {
                return GenerateCmdSuppressOff(cmd);
            }
            else if (cmd.ToLower().StartsWith("suppressoffall"))
            {
                return GenerateCmdSuppressOffAll(cmd);
            }
            else if (cmd.ToLower().StartsWith("suppresson"))
            {
                return GenerateCmdSuppressOn(cmd);
            }
            else if (cmd.ToLower().StartsWith("datalogchangerate"))
            {
                return GenerateCmdDataLogChangeRate(cmd);
            }
            else if (cmd.ToLower().StartsWith("datalogmergetoprimary"))
            {
                return GenerateCmdDataLogMergeToPrimary(cmd);
            }
            else if (cmd.ToLower().StartsWith("datalognewfile"))
            {
                return GenerateCmdDataLogNewFile(cmd);
            }
            else if (cmd.ToLower().StartsWith("datalogoff"))
            {
                return GenerateCmdDataLogOff(cmd);
            }
            else if (cmd.ToLower().StartsWith("datalogon"))
            {
                return GenerateCmdDataLogOn(cmd);
            }
            else if (cmd.ToLower().StartsWith("datalogrenamefile"))
            {
                return GenerateCmdDataLogRenameFile(cmd);
            }
            else if (cmd.ToLower().StartsWith("datalogsnapshot"))
            {
                return GenerateCmdDataLogSnapshot(cmd);
            }
            else if (cmd.ToLower().StartsWith("datalogswitchback"))
            {
                return GenerateCmdDataLogSwitchBack(cmd);
            }
            else if (cmd.ToLower().StartsWith("derivedoff"))
            {
                return GenerateCmdDerivedOff(cmd);
            }
            else if (cmd.ToLower().StartsWith("derivedon"))
            {
                return GenerateCmdDerivedOn(cmd);
            }
            else if (cmd.ToLower().StartsWith("displayclientclose"))
            {
                return GenerateCmdDisplayClientClose(cmd);
            }
            else if (cmd.ToLower().StartsWith("displayclientopen"))
            {
                return GenerateCmdDisplayClientOpen(cmd);
            }
            else if (cmd.ToLower().StartsWith("eventoff"))
            {
                return GenerateCmdEventOff(cmd);
            }
            else if (cmd.ToLower().StartsWith("eventon"))
            {
                return GenerateCmdEventOn(cmd);
            }
            else if (cmd.ToLower().StartsWith("if"))
            {
                // Only commands starting with "if" arrive here, including those with '=' that the
                // first test let through on purpose.
                return GenerateCmdIf(cmd);
            }
            else if (cmd.ToLower().StartsWith("key"))
            {
                return GenerateCmdKey(cmd);
            }
            else if (cmd.ToLower().StartsWith("macro"))
            {
                return GenerateCmdMacro(cmd);
            }

            // No keyword matched. The command comes back exactly as given, without the unsupported
            // marker.
            return cmd;
        }
        

        /// <summary>
        /// Treats the whole command as an assignment. Every '&amp;' anywhere in the text is
        /// removed, so "&amp;Tag = 5" becomes "Tag = 5", and the rest goes to ConvertExpression. An
        /// empty string from the converter is reported as unsupported; any other result is returned
        /// as is.
        /// </summary>
        public string GenerateCmdEqual(string cmd)
 
        {
            string temp = cmd.Replace("&", "");
            string result = genObj.ConvertExpression(temp, true, false);
            if (result.Equals(""))
                return "//COMMAND_NOT_SUPPORTED: " + cmd;
            else
                return result;
        }

        /// <summary>
        /// Expects "ramp tag step" (3 tokens) or a 4-token form whose second token is skipped, so
        /// the tag and step are always the last two tokens. The command is split on single spaces,
        /// so doubled spaces or a step containing spaces change the count and lead to the
        /// unsupported result. Every accepted form yields "T = T..." with T the converted tag.
        /// </summary>
        public string GenerateCmdRamp(string cmd)
        {
            string[] arrCmd = cmd.Split(' ');
            // The step decides the operator. A percentage step multiplies, and a braced step keeps
            // its leading character as the operator. A plain step is appended with no operator and
            // must carry its own sign, so "-5" gives "T = T-5".
            if (arrCmd.Length == 3)
            {
                // A percentage step scales the tag: "10%" becomes "((10/100) + 1)", giving "T = T
                // * ((10/100) + 1)". The number itself is not passed through the converter.
                if (arrCmd[2].Contains('%'))
                {
                    arrCmd[2] = arrCmd[2].Replace("%", "");
                    arrCmd[2] = "((" + arrCmd[2] + "/100) + 1)";
                    return genObj.ConvertExpression(arrCmd[1], true, false) + " = " + genObj.ConvertExpression(arrCmd[1], true, false) + " * " + arrCmd[2];
                }
                else if (arrCmd[2].Contains('{') && arrCmd[2].Contains('}'))
                {
                    // Only the text between the first '{' and the first '}' is converted, and the
                    // token's first character is kept in front of it. For example, "-{Rate}"
                    // yields "T = T-R" with R the converted Rate. If '}' comes before '{', the
                    // computed length is negative and Substring throws
                    // ArgumentOutOfRangeException.
                    string sign = arrCmd[2].Substring(0, 1);
                    int from = arrCmd[2].IndexOf('{');
                    int to = arrCmd[2].IndexOf('}');
                    arrCmd[2] = arrCmd[2].Substring(from + 1, to - from - 1);
                    arrCmd[2] = sign + genObj.ConvertExpression(arrCmd[2], true, false);
                    return genObj.ConvertExpression(arrCmd[1], true, false) + " = " + genObj.ConvertExpression(arrCmd[1], true, false) + arrCmd[2];
                }
                else
                    return genObj.ConvertExpression(arrCmd[1], true, false) + " = " + genObj.ConvertExpression(arrCmd[1], true, false) + arrCmd[2];
            }
            else if (arrCmd.Length == 4)
            {
                // Same three step forms as the 3-token case, with the tag at index 2 and the step
                // at index 3.
                if (arrCmd[3].Contains('%'))
                {
                    arrCmd[3] = arrCmd[3].Replace("%", "");
                    arrCmd[3] = "((" + arrCmd[3] + "/100) + 1)";
                    return genObj.ConvertExpression(arrCmd[2], true, false) + " = " + genObj.ConvertExpression(arrCmd[2], true, false) + " * " + arrCmd[3];
                }
                else if (arrCmd[3].Contains('{') && arrCmd[3].Contains('}'))
                {
                    string sign = arrCmd[3].Substring(0, 1);
                    int from = arrCmd[3].IndexOf('{');
                    int to = arrCmd[3].IndexOf('}');
                    arrCmd[3] = arrCmd[3].Substring(from + 1, to - from - 1);
                    arrCmd[3] = sign + genObj.ConvertExpression(arrCmd[3], true, false);
                    return genObj.ConvertExpression(arrCmd[2], true, false) + " = " + genObj.ConvertExpression(arrCmd[2], true, false) + arrCmd[3];
                }
                else
                    return genObj.ConvertExpression(arrCmd[2], true, false) + " = " + genObj.ConvertExpression(arrCmd[2], true, false) + arrCmd[3];
            }

            // Any other token count, including a bare "ramp", ends here.
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        /// <summary>
        /// Builds $SetTagValue("T" ,V), where T is the converted tag written inside quotes and V is
        /// the converted value. As in ramp, a 4-token form skips the second token, and any other
        /// count is unsupported.
        /// </summary>
        public string GenerateCmdSet(string cmd)
        {
            string[] arrCmd = cmd.Split(' ');
            if (arrCmd.Length == 3)
            {
                // A percentage value becomes a scaled copy of the tag itself: "set Tag 10%" gives
                // $SetTagValue("T" ,T*((10/100) + 1)), with the number left unconverted.
                if (arrCmd[2].Contains('%'))
                {
                    arrCmd[2] = arrCmd[2].Replace("%", "");
                    arrCmd[2] = "((" + arrCmd[2] + "/100) + 1)";
                    arrCmd[2] = genObj.ConvertExpression(arrCmd[1], true, false) + "*" + arrCmd[2];
                    return "$SetTagValue(\"" + genObj.ConvertExpression(arrCmd[1], true, false) + "\" ," + arrCmd[2] + ")";
                }
                else
                    return "$SetTagValue(\"" + genObj.ConvertExpression(arrCmd[1], true, false) + "\" ," + genObj.ConvertExpression(arrCmd[2], true, false) + ")";
            }
            else if (arrCmd.Length == 4)            
            {
                // The 4-token form applies the same two cases, with the tag at index 2 and the
                // value at index 3.
                if (arrCmd[3].Contains('%'))
                {
                    arrCmd[3] = arrCmd[3].Replace("%", "");
                    arrCmd[3] = "((" + arrCmd[3] + "/100) + 1)";
                    arrCmd[3] = genObj.ConvertExpression(arrCmd[2], true, false) + "*" + arrCmd[3];
                    return "$SetTagValue(\"" + genObj.ConvertExpression(arrCmd[2], true, false) + "\" ," + arrCmd[3] + ")";
                }
                else
                    return "$SetTagValue(\"" + genObj.ConvertExpression(arrCmd[2], true, false) + "\" ," + genObj.ConvertExpression(arrCmd[3], true, false) + ")";
            }

            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        /// <summary>
        /// "toggle tag", or a 3-token form whose middle token is skipped, becomes "T = $Toggle(T)"
        /// with T the converted tag. Any other token count is unsupported.
        /// </summary>
        public string GenerateCmdToggle(string cmd)
        {
            string[] arrCmd = cmd.Split(' ');
            if (arrCmd.Length == 2)
            {
                return genObj.ConvertExpression(arrCmd[1], true, false) + " = $Toggle(" + genObj.ConvertExpression(arrCmd[1], true, false) + ")";
            }
            else if (arrCmd.Length == 3)
            {
                return genObj.ConvertExpression(arrCmd[2], true, false) + " = $Toggle(" + genObj.ConvertExpression(arrCmd[2], true, false) + ")";
            }

            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        /// <summary>
        /// The application and system commands from here through GenerateCmdLanguage have no
        /// translation. Each returns the input behind the unsupported prefix, the same text the
        /// other generators produce for shapes they reject.
        /// </summary>
        public string GenerateCmdAppAbort(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdAppActive(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        /// <summary>
        /// Runs the first double-quoted string through $WinExec. Any text outside the quotes is
        /// dropped. A command without both an opening and a closing quote is not supported.
        /// </summary>
        public string GenerateCmdAppStart(string cmd)
        {
            // With no quote at all, IndexOf returns -1 and from becomes 0. The search for a
            // closing quote from the start then also returns -1, which leads to the unsupported
            // branch.
            int from = cmd.IndexOf("\"") + 1;
            int to = cmd.IndexOf("\"", from);
            if (to < 0)
                return "//COMMAND_NOT_SUPPORTED: " + cmd;
            // The quoted text is copied without conversion, so AppStart "prog /x" yields
            // $WinExec("prog /x").
            string str = cmd.Substring(from, to - from);
            return "$WinExec(\"" + str + "\")";
        }
        public string GenerateCmdDDEExecute(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdOpenRSLogix5000(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdBeep(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdPlayWave(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDefine(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdHelp(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdPause(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdPrintDisplay(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdScreenPrint(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdSendKeys(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdUndefine(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdLanguage(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        /// <summary>
        /// With exactly "login user password", the two tokens are copied verbatim as quoted
        /// arguments of $Logon. Any other count, including doubled spaces or a bare "login", yields
        /// $Logon() with no arguments.
        /// </summary>
        public string GenerateCmdLogin(string cmd)
        {
            string user = string.Empty;
            string pass = string.Empty;
            string[] arrCmd = cmd.Split(' ');
            if (arrCmd.Length == 3)
            {
                user = arrCmd[1];
                pass = arrCmd[2];
                return "$Logon(\"" + user + "\",\"" + pass + "\")";
            }
            else
                return "$Logon()";
        }
        /// <summary>
        /// Any arguments after the keyword are ignored.
        /// </summary>
        public string GenerateCmdLogout(string cmd)
        {
            return "$LogOff()";
        }
        /// <summary>
        /// Any arguments after the keyword are ignored, so the result never varies.
        /// </summary>
        public string GenerateCmdPassword(string cmd)
        {
            return "$SetPassword()";
        }
        /// <summary>
        /// Keeps everything after the first space as the trace text, so "Remark motor started"
        /// gives $Trace("motor started"). With no space, IndexOf returns -1, and with a leading
        /// space pos is 0; in both cases the whole command, keyword included, is traced.
        /// </summary>
        public string GenerateCmdRemark(string cmd)
        {
            int pos = cmd.IndexOf(" ");
            if (pos > 0)
            {
                cmd = cmd.Substring(pos + 1, cmd.Length - (pos + 1));
            }
            return "$Trace(\"" + cmd + "\")";
        }
        /// <summary>
        /// No target, or "ME" in any letter case, closes the file named in
        /// FtGlobal.currentFileGenerating. Exactly "*" and three or more tokens are unsupported.
        /// Any other single token is closed by that name, copied without conversion.
        /// </summary>
        public string GenerateCmdAbort(string cmd)
        {
            string[] arrCmd = cmd.Split(' ');
            switch (arrCmd.Length)
            {
                case 1:
                    return "$Close(\"" + FtGlobal.currentFileGenerating + "\")";
                case 2:
                    if (arrCmd[1].Equals("*"))
                        return "//COMMAND_NOT_SUPPORTED: " + cmd;
                    else if (arrCmd[1].ToUpper().Equals("ME"))
                        return "$Close(\"" + FtGlobal.currentFileGenerating + "\")";
                    else
                        return "$Close(\"" + arrCmd[1] + "\")";
                default:
                    return "//COMMAND_NOT_SUPPORTED: " + cmd;
            }
        }
        /// <summary>
        /// Parses "display file [flags]" into $Open("file",Y, X, H, W, 1, 0, "label"). Flags are
        /// matched case-sensitively. arrCmd[1] is read unconditionally, so a bare "display" throws
        /// IndexOutOfRangeException. When a flag repeats, the later occurrence overwrites the
        /// earlier one.
        /// </summary>
        public string GenerateCmdDisplay(string cmd)
        {
            string strFileOpen = string.Empty;
            string strTitle = string.Empty;
            string temp = string.Empty;
            string strLeft = string.Empty;
            string strTop = string.Empty;
            string strOriginX = string.Empty;
            string strOriginY = string.Empty;
            string strWidth = string.Empty;
            string strHeight = string.Empty;
            string strWindowPos = string.Empty;

            string[] arrCmd = cmd.Split(' ');
            strFileOpen = arrCmd[1];
            for (int i = 2; i < arrCmd.Length; i++)
            {
                switch (arrCmd[i])
                {
                    // These switches are matched exactly and add nothing to the output.
                    case "/B":
                    case "/E":
                    case "/U":
                    case "/O":
                    case "/Min":
                    case "/Max":
                    case "/Z":
                    case "/ZA":
                        break;
                    default:
                        // "/TA,B" becomes "#1:A #2:B ", trailing space kept, and empty pieces from
                        // doubled commas are dropped before numbering. Only the space-free token
                        // holding /T is used. A following word is dropped unless it happens to
                        // start with one of these flag prefixes.
                        if (arrCmd[i].StartsWith("/T"))
                        {
                            strTitle = arrCmd[i].Replace("/T", "");
                            string[] lstTitle = strTitle.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            strTitle = string.Empty;
                            for (int j = 0; j < lstTitle.Length; j++)
                            {
                                strTitle = strTitle + "#" + (j + 1) + ":" + lstTitle[j] + " ";
                            }
                        }
                        else if (arrCmd[i].StartsWith("/Q"))
                        {
                            temp = arrCmd[i].Replace("/Q", "");
                        }
                        else if (arrCmd[i].StartsWith("/H"))
                        {
                            // The /H value is stored as strTop and the /W value as strLeft. They
                            // serve only as the amounts added to the /Y and /X origins below.
                            temp = arrCmd[i].Replace("/H", "");
                            strTop = temp;
                        }
                        else if (arrCmd[i].StartsWith("/W"))
                        {
                            temp = arrCmd[i].Replace("/W", "");
                            strLeft = temp;
                        }
                        else if (arrCmd[i].StartsWith("/X"))
                        {
                            temp = arrCmd[i].Replace("/X", "");
                            strOriginX = temp;
                        }
                        else if (arrCmd[i].StartsWith("/Y"))
                        {
                            temp = arrCmd[i].Replace("/Y", "");
                            strOriginY = temp;
                        }
                        else if (arrCmd[i].StartsWith("/P"))
                        {
                            // The text after "/P" becomes the label. When it holds "::", the
                            // substring starts one character past the first of the two colons, so
                            // "/Pscr::Pos" becomes ":Pos".
                            strWindowPos = arrCmd[i].Replace("/P", "");
                            if (strWindowPos.Contains("::"))
                            {
                                strWindowPos = strWindowPos.Substring(strWindowPos.IndexOf("::") + 1);
                            }
                        }
                        break;
                }

            }

            // Height is the /Y origin plus the /H value, so /Y20 /H300 gives 320. Height stays
            // empty unless both flags are present. int.Parse throws FormatException on non-numeric
            // text, and that exception is not caught in this method.
            if (!strOriginY.Equals(string.Empty) && !strTop.Equals(string.Empty))
            {
                int intHeight = int.Parse(strOriginY) + int.Parse(strTop);
                strHeight = intHeight.ToString();
            }

            // Width is formed the same way: /X10 /W200 gives 210.
            if (!strOriginX.Equals(string.Empty) && !strLeft.Equals(string.Empty))
            {
                int intWidth = int.Parse(strOriginX) + int.Parse(strLeft);
                strWidth = intWidth.ToString();
            }
            // A title, when present, takes the last argument slot, and the /P value is then
            // dropped. Missing numbers leave empty slots, so "display Main" gives $Open("Main",, ,
            // , , 1, 0, "").
            if (!strTitle.Equals(string.Empty))
                return "$Open(\"" + strFileOpen + "\"," + strOriginY + ", " + strOriginX + ", " + strHeight + ", " + strWidth + ", 1, 0, \"" + strTitle + "\")";
            else
                return "$Open(\"" + strFileOpen + "\"," + strOriginY + ", " + strOriginX + ", " + strHeight + ", " + strWidth + ", 1, 0, \"" + strWindowPos + "\")";
        }
        /// <summary>
        /// The navigation and window commands here, apart from PullForward, have no translation.
        /// </summary>
        public string GenerateCmdDisplayNavigationHistory(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDisplayNextScreen(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDisplayPreviousScreen(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdNextWindow(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdPrevWindow(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        /// <summary>
        /// "pullforward name" becomes $Open("name") with the name copied verbatim. Other token
        /// counts are unsupported.
        /// </summary>
        public string GenerateCmdPullForward(string cmd)
        {
            string[] arrCmd = cmd.Split(' ');
            if (arrCmd.Length == 2)
                return "$Open(\"" + arrCmd[1] + "\")";
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdPushBack(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdSetFocus(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        /// <summary>
        /// FlushCache through UploadAll likewise only return the unsupported marker.
        /// </summary>
        public string GenerateCmdFlushCache(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdInvoke(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdNextPosition(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdPosition(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdPrevPosition(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDownload(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDownloadAll(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdRecipeRestore(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdRecipeSave(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdUpload(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdUploadAll(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        /// <summary>
        /// A single argument gives $ExecuteAlarmAck("tag"), copied without conversion. The literal
        /// placeholder "[tag]" (exact text), a bare "acknowledge" and extra tokens are unsupported.
        /// </summary>
        public string GenerateCmdAcknowledge(string cmd)
        {
            string[] arrCmd = cmd.Split(' ');
            if (arrCmd.Length == 2)
            {
                if (!arrCmd[1].Equals("[tag]"))
                    return "$ExecuteAlarmAck(\"" + arrCmd[1] + "\")";
            }           
            return "//COMMAND_NOT_SUPPORTED: " + cmd;            
        }
        /// <summary>
        /// AcknowledgeAll and every alarm, handshake, identify, silence and suppress command that
        /// follows return the unsupported marker.
        /// </summary>
        public string GenerateCmdAcknowledgeAll(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdAlarmAcceptEdits(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdAlarmEvent(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdAlarmLogNewFile(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdAlarmLogOff(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdAlarmLogOn(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdAlarmLogRemark(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdAlarmLogSendToOdbc(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdAlarmOff(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdAlarmOn(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdAlarmPrintOff(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdAlarmPrintOn(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdHandshakeOff(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdHandshakeOn(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdIdentify(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdSilence(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdSilenceAll(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdSuppressOff(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdSuppressOffAll(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdSuppressOn(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        /// <summary>
        /// The data-log, derived, display-client and event commands from here on are unsupported as
        /// well.
        /// </summary>
        public string GenerateCmdDataLogChangeRate(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDataLogMergeToPrimary(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDataLogNewFile(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDataLogOff(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDataLogOn(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDataLogRenameFile(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDataLogSnapshot(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDataLogSwitchBack(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDerivedOff(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDerivedOn(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDisplayClientClose(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdDisplayClientOpen(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdEventOff(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdEventOn(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        /// <summary>
        /// Splits a one-line If ... Then ... [Else ...] EndIf by keyword position. The condition
        /// goes through ConvertExpression and each branch through ConvertCommand. The pieces are
        /// rebuilt as "If C Then\n     T", an optional "Else\n     E", and a closing "End If\n". A
        /// missing Then, a missing EndIf, or an Else without an EndIf gives the unsupported result.
        /// </summary>
        public string GenerateCmdIf(string cmd)
        {
            // A fresh converter shadows the shared field, so every conversion in this method goes
            // through this local instance.
            ObjectsScreen.GenerateScreenObjects genObj = new ObjectsScreen.GenerateScreenObjects();
            // (?i) makes each keyword case-insensitive and \b makes it whole-word, so "End If"
            // written with a space does not match the EndIf pattern. The lookahead rejects only a
            // keyword directly followed by a double quote, because [^"]* may match nothing.
            string ifPattern = "(?i)(\\bIf\\b)(?!\"([^\"]*))";
            string thenPattern = "(?i)(\\bThen\\b)(?!\"([^\"]*))";
            string elsePattern = "(?i)(\\bElse\\b)(?!\"([^\"]*))";
            string endifPattern = "(?i)(\\bEndIf\\b)(?!\"([^\"]*))";
            int start = -1,
                end = -1;
            string cif = string.Empty;
            string cthen = string.Empty;
            string celse = string.Empty;
            

            try
            {
                // Regex.Match returns the first occurrence, so each part runs from the first If,
                // Then, Else and EndIf. With two Else keywords, the then-part stops at the first.
                // If no whole-word If is found, cif stays empty and the output carries an empty
                // condition.
                Match endifMatch = Regex.Match(cmd, ifPattern);
                if (endifMatch.Success)
                {
                    // Offsets add the keyword length to skip the keyword itself: 2 for If, and 4
                    // each for Then and Else. These lengths are the same in any letter case.
                    start = endifMatch.Index + ("if").Length;
                    endifMatch = Regex.Match(cmd, thenPattern);
                    if (endifMatch.Success)
                    {
                        end = endifMatch.Index;
                        cif = cmd.Substring(start, end - start);
                        cif = genObj.ConvertExpression(cif.Trim(), true, false);
                    }
                }
                // The Then search is repeated on its own, so branch parsing goes ahead whether or
                // not the condition was found.
                endifMatch = Regex.Match(cmd, thenPattern);
                if (endifMatch.Success)
                {
                    start = endifMatch.Index + ("Then").Length;
                    endifMatch = Regex.Match(cmd, elsePattern);
                    if (endifMatch.Success)
                    {
                        end = endifMatch.Index;
                        cthen = cmd.Substring(start, end - start);
                        cthen = genObj.ConvertCommand(cthen.Trim());
                        start = endifMatch.Index + ("Else").Length;
                        endifMatch = Regex.Match(cmd, endifPattern);
                        if (endifMatch.Success)
                        {
                            end = endifMatch.Index;
                            celse = cmd.Substring(start, end - start);
                            celse = genObj.ConvertCommand(celse.Trim());
                            // "If A=1 Then set B 1 Else set B 0 EndIf" yields "If " plus the
                            // converted condition, then " Then\n     " plus the converted "set B
                            // 1", then "Else\n     " plus the converted "set B 0", then "End
                            // If\n".
                            return "If " + cif +
                                " Then\n     " + cthen +
                                "Else\n     " + celse + "End If\n";
                        }
                        else
                            return "//COMMAND_NOT_SUPPORTED: " + cmd;
                    }
                    else
                    {
                        endifMatch = Regex.Match(cmd, endifPattern);
                        if (endifMatch.Success)
                        {
                            end = endifMatch.Index;
                            cthen = cmd.Substring(start, end - start);
                            cthen = genObj.ConvertCommand(cthen.Trim());
                            // Without an Else, the then-part runs from Then up to EndIf, and the
                            // result has no Else section.
                            return "If " + cif +
                                " Then\n     " + cthen + "End If\n";
                        }
                        else
                            return "//COMMAND_NOT_SUPPORTED: " + cmd;
                    }
                }
                else
                    return "//COMMAND_NOT_SUPPORTED: " + cmd;
            }
            catch
            {
                // Keywords out of order give a negative Substring length, which throws
                // ArgumentOutOfRangeException. That exception and any exception from the
                // converters are caught here and reported as unsupported.
                return "//COMMAND_NOT_SUPPORTED: " + cmd;
            }
        }
        /// <summary>
        /// Key and Macro are recognised by Parse but have no translation.
        /// </summary>
        public string GenerateCmdKey(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
        public string GenerateCmdMacro(string cmd)
        {
            return "//COMMAND_NOT_SUPPORTED: " + cmd;
        }
    }
}
