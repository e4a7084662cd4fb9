/*
 * Builds command animations for screen objects read from a source screen model, filling their
 * press, release and repeat events with generated script text. GenerateScreenAnimationCommand
 * creates a CommandType with fixed defaults, then tests the object's typeObject string to fill
 * OnDown, OnUp or OnWhile. It calls ConvertExpression for single tag expressions and
 * ConvertCommand for command text. AnalyzeCaption uses SplitAndKeep to cut a caption into
 * marker-delimited blocks and plain text, then rewrites each block as a braced expression. Shared
 * FtGlobal state supplies the tag prefix and the names used in log entries, and errors are logged
 * while the caller keeps whatever was built before the failure.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;


namespace FTConverter.ObjectsScreen
{
    /// <summary>
    /// Generate Screen Objects
    /// </summary>
    public partial class GenerateScreenObjects
    {
        /// <summary>
        /// Gera um objeto da animação do tipo Comando
        /// </summary>
        /// <param name="animationList"></param>
        /// <param name="obj"></param>
        public void GenerateScreenAnimationCommand(ref AnimationBase animationList, ScreenFT.Base obj, FactoryTalkParser facTalkParser)
        {
            // Casts, bool.Parse and int.Parse below can all throw; every such exception lands in
            // the single catch at the end, which logs and leaves animationList holding the partly
            // configured command.
            try
            {
                // Kept in shared state as the object being converted; nothing here clears it, so
                // after the call it still names the last object processed.
                FtGlobal.currentObjectGenerating = obj.name;

                // The caller's reference is replaced outright, so anything animationList held
                // before is dropped. These defaults, each set with its Specified flag, hold for
                // every object type; the branches below change only Beep and the event slots.
                animationList = new CommandType();
                ((CommandType)animationList).EnableFocusSpecified = true;
                ((CommandType)animationList).EnableFocus = true;
                ((CommandType)animationList).ReleaseSpecified = true;
                ((CommandType)animationList).Release = true;
                ((CommandType)animationList).BeepSpecified = true;
                ((CommandType)animationList).Beep = false;
                ((CommandType)animationList).GestureEnableSpecified = true;
                ((CommandType)animationList).GestureEnable = false;
                ((CommandType)animationList).GestureInertiaSpecified = true;
                ((CommandType)animationList).GestureInertia = false;
                ((CommandType)animationList).Security = "0";


                // The type checks are separate ifs, not an else chain, and each one casts obj to
                // the concrete type its string names; if typeObject does not match the real type,
                // the cast throws into the outer catch.
                if (obj.typeObject.Equals("RampButton"))
                {
                    ((CommandType)animationList).BeepSpecified = true;
                    // Equals is ordinal and case-sensitive, so only the exact text "true" turns
                    // the beep on.
                    if (((ScreenFT.RampButton)obj).audio.Equals("true"))
                    {
                        ((CommandType)animationList).Beep = true;
                    }
                    else
                    {
                        ((CommandType)animationList).Beep = false;
                    }

                    // Each default is the two-character quoted empty string, not empty text, so a
                    // missing connection still leaves a value in the script. Only Value later
                    // passes through ConvertExpression; Ramp and Limit are pasted in as they
                    // stand.
                    string variableValue = "\"\"";
                    string variableRamp = "\"\"";
                    string variableLimit = "\"\"";

                    // Connections are matched by name, unknown names are ignored, and a repeated
                    // name keeps the later expression. The inner try discards an error from one
                    // entry, such as a null one, and moves on.
                    for (int i = 0; i < ((ScreenFT.RampButton)obj).connections.connection.Count; i++)
                    {
                        try
                        {
                            switch (((ScreenFT.RampButton)obj).connections.connection[i].name)
                            {
                                case "Value":
                                    variableValue = ((ScreenFT.RampButton)obj).connections.connection[i].expression;
                                    break;
                                case "Ramp":
                                    variableRamp = ((ScreenFT.RampButton)obj).connections.connection[i].expression;
                                    break;
                                case "Limit":
                                    variableLimit = ((ScreenFT.RampButton)obj).connections.connection[i].expression;
                                    break;
                            }
                        }
                        catch
                        {

                        }
                    }

                    ((CommandType)animationList).OnDown = new CommandEventType();
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.VBScript;

                    // Generate the conversion of ramp button
                    if (((ScreenFT.RampButton)obj).rampType.Equals("up"))
                    {
                        //up to limit
                        if (((ScreenFT.RampButton)obj).useVariableLimit.Equals("false"))
                        {
                            // The four up branches differ only in the limit (fixed limitValue or
                            // the Limit connection) and the step (fixed rampValue or the Ramp
                            // connection). Example: Value converting to T1, limitValue 100 and
                            // rampValue 5 give three lines: If T1 < 100 Then, then T1 = T1 + 5
                            // indented five spaces, then End If.
                            if (((ScreenFT.RampButton)obj).useVariableRamp.Equals("false"))
                            {
                                ((CommandType)animationList).OnDown.Item = "If " + ConvertExpression(variableValue, true) + " < " + ((ScreenFT.RampButton)obj).limitValue + " Then" + "\n     " + ConvertExpression(variableValue, true) + " = " + ConvertExpression(variableValue, true) + " + " + ((ScreenFT.RampButton)obj).rampValue + "\n" + "End If";
                            }
                            else
                            {
                                ((CommandType)animationList).OnDown.Item = "If " + ConvertExpression(variableValue, true) + " < " + ((ScreenFT.RampButton)obj).limitValue + " Then" + "\n     " + ConvertExpression(variableValue, true) + " = " + ConvertExpression(variableValue, true) + " + " + variableRamp + "\n" + "End If";
                            }
                        }
                        else
                        {
                            // Any useVariableLimit text other than "false" selects the Limit
                            // connection; useVariableRamp selects the Ramp connection by the same
                            // rule.
                            if (((ScreenFT.RampButton)obj).useVariableRamp.Equals("false"))
                            {
                                ((CommandType)animationList).OnDown.Item = "If " + ConvertExpression(variableValue, true) + " < " + variableLimit + " Then" + "\n     " + ConvertExpression(variableValue, true) + " = " + ConvertExpression(variableValue, true) + " + " + ((ScreenFT.RampButton)obj).rampValue + "\n" + "End If";
                            }
                            else
                            {
                                ((CommandType)animationList).OnDown.Item = "If " + ConvertExpression(variableValue, true) + " < " + variableLimit + " Then" + "\n     " + ConvertExpression(variableValue, true) + " = " + ConvertExpression(variableValue, true) + " + " + variableRamp + "\n" + "End If";
                            }
                        }
                    }
                    else
                    {
                        //down to limit
                        if (((ScreenFT.RampButton)obj).useVariableLimit.Equals("false"))
                        {
                            // Any rampType other than "up" reaches this branch, which mirrors the
                            // up case with > and subtraction. Example: Value T1, limitValue 0 and
                            // rampValue 2 give If T1 > 0 Then, T1 = T1 - 2, End If, so a value of
                            // 1 becomes -1: the limit bounds the test, not the result.
                            if (((ScreenFT.RampButton)obj).useVariableRamp.Equals("false"))
                            {
                                ((CommandType)animationList).OnDown.Item = "If " + ConvertExpression(variableValue, true) + " > " + ((ScreenFT.RampButton)obj).limitValue + " Then" + "\n     " + ConvertExpression(variableValue, true) + " = " + ConvertExpression(variableValue, true) + " - " + ((ScreenFT.RampButton)obj).rampValue + "\n" + "End If";
                            }
                            else
                            {
                                ((CommandType)animationList).OnDown.Item = "If " + ConvertExpression(variableValue, true) + " > " + ((ScreenFT.RampButton)obj).limitValue + " Then" + "\n     " + ConvertExpression(variableValue, true) + " = " + ConvertExpression(variableValue, true) + " - " + variableRamp + "\n" + "End If";
                            }
                        }
                        else
                        {
                            if (((ScreenFT.RampButton)obj).useVariableRamp.Equals("false"))
                            {
                                ((CommandType)animationList).OnDown.Item = "If " + ConvertExpression(variableValue, true) + " > " + variableLimit + " Then" + "\n     " + ConvertExpression(variableValue, true) + " = " + ConvertExpression(variableValue, true) + " - " + ((ScreenFT.RampButton)obj).rampValue + "\n" + "End If";
                            }
                            else
                            {
                                ((CommandType)animationList).OnDown.Item = "If " + ConvertExpression(variableValue, true) + " > " + variableLimit + " Then" + "\n     " + ConvertExpression(variableValue, true) + " = " + ConvertExpression(variableValue, true) + " - " + variableRamp + "\n" + "End If";
                            }
                        }
                    }
                }

                // Press writes one state; release first runs $Wait with holdTime and then writes
                // the opposite, so OnUp is a two-line script.
                if (obj.typeObject.Equals("MomentaryButton"))
                {
                    ((CommandType)animationList).OnDown = new CommandEventType();
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.VBScript;

                    ((CommandType)animationList).OnUp = new CommandEventType();
                    ((CommandType)animationList).OnUp.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animationList).OnUp.ItemElementName = ItemChoiceType.VBScript;

                    // With buttonAction "value" both events exist but get no Item. Otherwise only
                    // the first connection is read; an empty list throws inside the inner try,
                    // leaving both scripts unset without reaching the outer log.
                    if (((ScreenFT.MomentaryButton)obj).buttonAction != "value")
                    {
                        try
                        {
                            // Any action other than "normallyOpen" is the inverse. Example: the
                            // first connection converting to T1 and holdTime 500 give OnDown "T1 =
                            // 1" and OnUp "$Wait(500)" then "T1 = 0" on the next line; the inverse
                            // swaps 1 and 0.
                            if (((ScreenFT.MomentaryButton)obj).buttonAction == "normallyOpen")
                            {
                                ((CommandType)animationList).OnDown.Item = ConvertExpression(((ScreenFT.MomentaryButton)obj).connections.connection[0].expression, true) + " = 1";
                                ((CommandType)animationList).OnUp.Item = "$Wait(" + ((ScreenFT.MomentaryButton)obj).holdTime + ")" + "\n" + ConvertExpression(((ScreenFT.MomentaryButton)obj).connections.connection[0].expression, true) + " = 0";
                            }
                            else
                            {
                                ((CommandType)animationList).OnDown.Item = ConvertExpression(((ScreenFT.MomentaryButton)obj).connections.connection[0].expression, true) + " = 0";
                                ((CommandType)animationList).OnUp.Item = "$Wait(" + ((ScreenFT.MomentaryButton)obj).holdTime + ")" + "\n" + ConvertExpression(((ScreenFT.MomentaryButton)obj).connections.connection[0].expression, true) + " = 1";
                            }
                        }
                        catch
                        {

                        }
                    }
                }

                // These three types get a VBScript OnDown event with no Item; no script text is
                // produced for them here.
                if (obj.typeObject.Equals("MaintainedButton") || obj.typeObject.Equals("MultistateButton") || obj.typeObject.Equals("LatchedButton"))
                {
                    ((CommandType)animationList).OnDown = new CommandEventType();
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.VBScript;
                }

                // A Button with an action becomes a built-in tag operation or a VBScript
                // assignment pair; a Button without one converts its command block's press,
                // release and repeat actions.
                if (obj.typeObject.Equals("Button"))
                {
                    ((CommandType)animationList).OnDown = new CommandEventType();
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;
                    // A null action selects the else branch, which reads command instead; there
                    // each action may hold several statements and keeps ConvertCommand's trailing
                    // newlines. An unlisted action type leaves OnDown as BuiltInScript with no
                    // Item.
                    if (((ScreenFT.Button)obj).action != null)
                    {
                        switch (((ScreenFT.Button)obj).action.type)
                        {
                            // ConvertCommand ends each statement with a newline, so these three
                            // built-in operations keep it in Item, while the two press-and-release
                            // cases trim it before appending the assignment.
                            case "setToOne":
                                ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.SetTag;
                                ((CommandType)animationList).OnDown.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag);
                                break;
                            case "setToZero":
                                ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.ResetTag;
                                ((CommandType)animationList).OnDown.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag);
                                break;
                            case "toggle":
                                ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.ToggleTag;
                                ((CommandType)animationList).OnDown.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag);
                                break;
                            // TrimEnd removes every trailing newline so the assignment directly
                            // follows the tag. Example: a tag converting to T1 gives OnDown "T1 =
                            // 0" and OnUp "T1 = 1"; the next case swaps the values.
                            case "setToZeroOnPressOneOnRelease":
                                ((CommandType)animationList).OnUp = new CommandEventType();
                                ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.VBScript;
                                ((CommandType)animationList).OnUp.ItemElementName = ItemChoiceType.VBScript;
                                ((CommandType)animationList).OnUp.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag).TrimEnd('\n') + " = 1";
                                ((CommandType)animationList).OnDown.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag).TrimEnd('\n') + " = 0";
                                break;
                            case "setToOneOnPressZeroOnRelease":
                                ((CommandType)animationList).OnUp = new CommandEventType();
                                ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.VBScript;
                                ((CommandType)animationList).OnUp.ItemElementName = ItemChoiceType.VBScript;
                                ((CommandType)animationList).OnUp.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag).TrimEnd('\n') + " = 0";
                                ((CommandType)animationList).OnDown.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag).TrimEnd('\n') + " = 1";
                                break;
                        }
                    }
                    else
                    {
                        ((CommandType)animationList).OnUp = new CommandEventType();
                        ((CommandType)animationList).OnWhile = new CommandEventType();

                        ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.VBScript;
                        ((CommandType)animationList).OnUp.ItemElementName = ItemChoiceType.VBScript;
                        ((CommandType)animationList).OnWhile.ItemElementName = ItemChoiceType.VBScript;

                        ((CommandType)animationList).OnUp.Item = ConvertCommand(((ScreenFT.Button)obj).command.releaseAction);
                        ((CommandType)animationList).OnDown.Item = ConvertCommand(((ScreenFT.Button)obj).command.pressAction);
                        ((CommandType)animationList).OnWhile.Item = ConvertCommand(((ScreenFT.Button)obj).command.repeatAction);
                    }
                }

                // bool.Parse accepts "true" or "false" in any letter case and throws on other text
                // or null, which sends the whole object to the outer catch.
                if (obj.typeObject.Equals("GotoButton"))
                {
                    // Set when either parameter field is filled, and a null field also counts
                    // since it is unequal to ""; it switches the event from an OpenScreen item
                    // holding just the screen name to a VBScript $Open call.
                    bool isAdvanced = false;

                    ((CommandType)animationList).Beep = bool.Parse(((ScreenFT.GotoButton)obj).audio);
                    ((CommandType)animationList).OnDown = new CommandEventType();
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;
                    if (((ScreenFT.GotoButton)obj).parameterFile != "" || ((ScreenFT.GotoButton)obj).parameterList != "")
                    {
                        isAdvanced = true;
                        ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.VBScript;
                    }
                    else
                    {
                        ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.OpenScreen;
                    }

                    // With UseVariableDisplay exactly "true", the screen name comes from the
                    // Display Name connection, converted as VBScript; otherwise the display field
                    // is used as written.
                    if (((ScreenFT.GotoButton)obj).UseVariableDisplay.Equals("true"))
                    {
                        // ConvertExpression returns empty input unchanged, so with no Display Name
                        // connection the non-advanced case yields the Item "{}".
                        string displayName = string.Empty;
                        string topPosition = string.Empty;
                        string leftPosition = string.Empty;

                        for (int i = 0; i < ((ScreenFT.GotoButton)obj).connections.connection.Count; i++)
                        {
                            try
                            {
                                switch (((ScreenFT.GotoButton)obj).connections.connection[i].name)
                                {
                                    case "Display Name":
                                        displayName = ((ScreenFT.GotoButton)obj).connections.connection[i].expression;
                                        break;
                                    case "Top Position":
                                        topPosition = ((ScreenFT.GotoButton)obj).connections.connection[i].expression;
                                        break;
                                    case "Left Position":
                                        leftPosition = ((ScreenFT.GotoButton)obj).connections.connection[i].expression;
                                        break;
                                }
                            }
                            catch
                            {

                            }
                        }
                        // The converted name is wrapped in braces: a Display Name converting to
                        // ScreenTag gives "{ScreenTag}".
                        if (!isAdvanced)
                        {
                            ((CommandType)animationList).OnDown.Item = "{" + ConvertExpression(displayName, true) + "}";
                        }
                        else
                        {
                            // parameterType "parameterFile" passes parameterFile as the last $Open
                            // argument; any other value uses the rewritten parameterList. The
                            // remaining $Open arguments are the same fixed values in every branch.
                            if (((ScreenFT.GotoButton)obj).parameterType.Equals("parameterFile"))
                            {
                                ((CommandType)animationList).OnDown.Item = "$Open(\"" + ConvertExpression(displayName, true) + "\",-1, -1, -1, -1, 1, 0,\"" + ((ScreenFT.GotoButton)obj).parameterFile + "\")";
                            }
                            else
                            {
                                // The comma list becomes numbered entries, each followed by a
                                // space, and is stored back into obj.parameterList, so the object
                                // itself changes and a second conversion would start from the
                                // rewritten text. Example: "A,B" becomes "#1:A #2:B ", then gains
                                // quotes, and $Open wraps that in its own quotes.
                                string[] param = ((ScreenFT.GotoButton)obj).parameterList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                ((ScreenFT.GotoButton)obj).parameterList = string.Empty;
                                // Empty entries were dropped by the split, so "A,,B" numbers B as
                                // #2.
                                for (int i = 0; i < param.Length; i++)
                                {
                                    ((ScreenFT.GotoButton)obj).parameterList += "#" + (i + 1) + ":" + param[i] + " ";
                                }

                                ((ScreenFT.GotoButton)obj).parameterList = "\"" + ((ScreenFT.GotoButton)obj).parameterList + "\"";
                                ((CommandType)animationList).OnDown.Item = "$Open(\"" + ConvertExpression(displayName, true) + "\",-1, -1, -1, -1, 1, 0,\"" + ((ScreenFT.GotoButton)obj).parameterList + "\")";
                            }
                        }
                    }
                    else
                    {
                        if (!isAdvanced)
                        {
                            ((CommandType)animationList).OnDown.Item = ((ScreenFT.GotoButton)obj).display;
                        }
                        else
                        {
                            if (((ScreenFT.GotoButton)obj).parameterType.Equals("parameterFile"))
                            {
                                ((CommandType)animationList).OnDown.Item = "$Open(\"" + ((ScreenFT.GotoButton)obj).display + "\",-1, -1, -1, -1, 1, 0,\"" + ((ScreenFT.GotoButton)obj).parameterFile + "\")";
                            }
                            else
                            {
                                // Same parameter rewriting as in the variable-display branch,
                                // including the change to obj.parameterList.
                                string[] param = ((ScreenFT.GotoButton)obj).parameterList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                ((ScreenFT.GotoButton)obj).parameterList = string.Empty;
                                for (int i = 0; i < param.Length; i++)
                                {
                                    ((ScreenFT.GotoButton)obj).parameterList += "#" + (i + 1) + ":" + param[i] + " ";
                                }

                                ((ScreenFT.GotoButton)obj).parameterList = "\"" + ((ScreenFT.GotoButton)obj).parameterList + "\"";
                                ((CommandType)animationList).OnDown.Item = "$Open(\"" + ((ScreenFT.GotoButton)obj).display + "\",-1, -1, -1, -1, 1, 0,\"" + ((ScreenFT.GotoButton)obj).parameterList + "\")";
                            }
                        }
                    }
                }

                // CloseScreen is a built-in action with no Item; Beep follows audio as for the
                // goto button.
                if (obj.typeObject.Equals("CloseButton"))
                {
                    ((CommandType)animationList).Beep = bool.Parse(((ScreenFT.CloseButton)obj).audio);

                    ((CommandType)animationList).OnDown = new CommandEventType();
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.CloseScreen;
                }

                // Runs on release, not press; only OnUp is created.
                if (obj.typeObject.Equals("ReturnToButton"))
                {
                    ((CommandType)animationList).Beep = bool.Parse(((ScreenFT.ReturnToButton)obj).audio);
                    ((CommandType)animationList).OnUp = new CommandEventType();
                    ((CommandType)animationList).OnUp.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animationList).OnUp.ItemElementName = ItemChoiceType.VBScript;
                    ((CommandType)animationList).OnUp.Item = "$OpenPrevious()";
                }

                if (obj.typeObject.Equals("PrintButton"))
                {
                    ((CommandType)animationList).OnUp = new CommandEventType();
                    ((CommandType)animationList).OnUp.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animationList).OnUp.ItemElementName = ItemChoiceType.VBScript;
                    ((CommandType)animationList).OnUp.Item = "$PrintSetup()";
                }

                // The input settings are read through the Rectangle type, so an object tagged
                // NumericInputEnable must be a ScreenFT.Rectangle with numericInputEnable filled
                // in.
                if (obj.typeObject.Equals("NumericInputEnable"))
                {
                    ((CommandType)animationList).OnDown = new CommandEventType();
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.VBScript;

                    string variableValue = "\"\"";
                    string variableMinimum = "\"\"";
                    string variableMaximum = "\"\"";

                    for (int i = 0; i < ((ScreenFT.Rectangle)obj).connections.connection.Count; i++)
                    {
                        try
                        {
                            switch (((ScreenFT.Rectangle)obj).connections.connection[i].name)
                            {
                                case "Value":
                                    variableValue = (((ScreenFT.Rectangle)obj).connections.connection[i].expression);
                                    break;
                                case "Minimum":
                                    variableMinimum = (((ScreenFT.Rectangle)obj).connections.connection[i].expression);
                                    break;
                                case "Maximum":
                                    variableMaximum = (((ScreenFT.Rectangle)obj).connections.connection[i].expression);
                                    break;
                            }
                        }
                        catch (Exception exc)
                        {

                        }
                    }

                    string label = ((ScreenFT.Rectangle)obj).numericInputEnable.captionText.caption;

                    // Only the exact text "keypad" selects $Keypad with the converted Value,
                    // Minimum and Maximum; any other value produces $ShowInplaceInput positioned
                    // from the object's rectangle.
                    if (((ScreenFT.Rectangle)obj).numericInputEnable.numericPopup == "keypad")
                    {
                        ((CommandType)animationList).OnDown.Item = "$Keypad(\"" + ConvertExpression(variableValue, true) + "\",\"Keypad\",0,\"\"," + ConvertExpression(variableMinimum, true) + "," + ConvertExpression(variableMaximum, true) + ",0)";

                    }
                    else
                    {
                        // left, top and height are text parsed with int.Parse, which throws on
                        // empty or decimal input. kpY is top plus the rounded-up half of height,
                        // minus 15: top 100 and height 41 give 41 / 2 = 20 by integer division, so
                        // 100 + 41 - 20 - 15 = 106.
                        int kpX = int.Parse(((ScreenFT.Rectangle)obj).left);
                        int kpY = int.Parse(((ScreenFT.Rectangle)obj).top) + int.Parse(((ScreenFT.Rectangle)obj).height) - (int.Parse(((ScreenFT.Rectangle)obj).height) / 2) - 15;
                        ((CommandType)animationList).OnDown.Item = "$ShowInplaceInput(\"" + ConvertExpression(variableValue, true) + "\"," + kpX.ToString() + "," + kpY.ToString() + "," + ConvertExpression(variableMinimum, true) + "," + ConvertExpression(variableMaximum, true) + ",0,0)";
                    }
                }

                // Same shape as the numeric case, with only the Value connection and no range
                // arguments.
                if (obj.typeObject.Equals("StringInputEnable"))
                {
                    ((CommandType)animationList).OnDown = new CommandEventType();
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animationList).OnDown.ItemElementName = ItemChoiceType.VBScript;

                    string variableValue = "\"\"";

                    for (int i = 0; i < ((ScreenFT.Rectangle)obj).connections.connection.Count; i++)
                    {
                        try
                        {
                            if (((ScreenFT.Rectangle)obj).connections.connection[i].name.Equals("Value"))
                            {
                                variableValue = (((ScreenFT.Rectangle)obj).connections.connection[i].expression);
                            }
                        }
                        catch (Exception exc)
                        {

                        }
                    }

                    string label = ((ScreenFT.Rectangle)obj).stringInputEnable.captionText.caption;

                    // Only "keyboard" opens the alphanumeric keypad; other values use in-place
                    // input at the numeric case's position, with the range arguments fixed at
                    // zero.
                    if (((ScreenFT.Rectangle)obj).stringInputEnable.stringPopup == "keyboard")
                    {
                        ((CommandType)animationList).OnDown.Item = "$Keypad(\"" + ConvertExpression(variableValue, true) + "\",\"AlphaNumeric\",0,\"\",0,0,0,0)";
                    }
                    else
                    {
                        int kpX = int.Parse(((ScreenFT.Rectangle)obj).left);
                        int kpY = int.Parse(((ScreenFT.Rectangle)obj).top) + int.Parse(((ScreenFT.Rectangle)obj).height) - (int.Parse(((ScreenFT.Rectangle)obj).height) / 2) - 15;
                        ((CommandType)animationList).OnDown.Item = "$ShowInplaceInput(\"" + ConvertExpression(variableValue, true) + "\"," + kpX.ToString() + "," + kpY.ToString() + ",0,0,0,0)";
                    }
                }
            }
            catch
            {
                // The method returns normally after logging, leaving the caller the partial
                // animation.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Command", "Invalid attribute", obj.name);
            }
        }

        /// <summary>
        /// Separe o texto em diferentes partes ("VariavelVBScript", "Texto", "Formatação")
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public List<string> SplitAndKeep(string s)
        {
            // The working list starts with the whole text and grows while it is walked: a piece
            // containing the marker is split in two, the front goes to the result and the back is
            // inserted next, to be examined on the following pass.
            List<string> splitList = new List<string>
                    {
                        s
                    };
            // The first working item is never added whole, so text with no marker at all yields an
            // empty list.
            List<string> newDelimeter = new List<string>();
            string h1 = string.Empty;
            string h2 = string.Empty;
            string delimeter = "/*";

            for (int j = 0; j < splitList.Count; j++)
            {
                int i = splitList[j].IndexOf(delimeter);
                if (i > -1)
                {
                    if (splitList[j].Length > i + 1)
                    {
                        // A piece starting with the marker is cut just after the first closing
                        // marker, so the block with both markers becomes one item. With no closing
                        // marker IndexOf returns -1 and the cut falls after the first character.
                        if ((delimeter == "/*") && (i == 0))
                        {
                            h1 = splitList[j].Substring(0, splitList[j].IndexOf("*/") + 2);
                            h2 = splitList[j].Substring(splitList[j].IndexOf("*/") + 2);
                        }
                        else
                        {
                            // Otherwise the text before the marker becomes an item and the rest,
                            // starting at the marker, is examined next.
                            h1 = splitList[j].Substring(0, i);
                            h2 = splitList[j].Substring(i);
                        }
                        newDelimeter.Add(h1);
                        splitList.Insert(j + 1, h2);
                    }
                }
                else if (j > 0)
                {
                    newDelimeter.Add(splitList[j]);
                }
            }

            return newDelimeter;
        }

        /// <summary>
        /// Analisa o texto da legenda quando há alguma formatação
        /// </summary>
        /// <param name="caption"></param>
        /// <returns></returns>
        public string AnalyzeCaption(string caption)
        {
            try
            {
                // Captions lacking either marker come back unchanged; a null caption throws here,
                // is logged, and null is returned.
                if (caption.Contains("/*") && caption.Contains("*/"))
                {
                    List<string> newList = SplitAndKeep(caption);
                    // From here on, an error leaves the partly rebuilt text in both the log entry
                    // and the returned value.
                    caption = string.Empty;
                    for (int i = 0; i < newList.Count; i++)
                    {
                        // "N:" and "S:" also match inside "LN:" and "LS:", so the branches below
                        // test LN, then N, then LS, and the final else takes the S blocks.
                        if (newList[i].Contains("LN:") || newList[i].Contains("LS:") || newList[i].Contains("N:") || newList[i].Contains("S:"))
                        {
                            // Only complete marker blocks are rewritten; a piece holding a code
                            // without both markers falls through to plain-text handling.
                            if (newList[i].StartsWith("/*") && newList[i].EndsWith("*/"))
                            {
                                newList[i] = newList[i].Replace("/*", "").Replace("*/", "");
                                // Space-separated positional items: item 1 is the value or
                                // expression, item 3 the digit count after DP:, and item 0, once
                                // its code is stripped, is read only by LS. Item 2 is never read.
                                var newItems = newList[i].Split(' ');
                                // Longer codes are removed first, so "LN:" is stripped whole
                                // instead of leaving "L".
                                newItems[0] = newItems[0].Replace("LN:", "").Replace("LS:", "").Replace("N:", "").Replace("S:", "");
                                // With fewer than four items the DP: strip is skipped, but the LN
                                // and N branches read item 3 again and then throw into the outer
                                // catch.
                                try
                                {
                                    newItems[3] = newItems[3].Replace("DP:", "");
                                }
                                catch
                                {

                                }

                                if (newList[i].Contains("LN:"))
                                {
                                    if (newItems[1].Contains("{") && newItems[1].Contains("}"))
                                        caption += "{Format(\"%." + newItems[3] + "f\"," + ConvertExpression(newItems[1]) + ")}";
                                    else
                                        caption += "{Format(\"%." + newItems[3] + "f\"," + newItems[1] + ")}";
                                }
                                else if (newList[i].Contains("N:"))
                                {
                                    caption += "{Format(\"%." + newItems[3] + "f\"," + ConvertExpression(newItems[1]) + ")}";
                                }
                                else if (newList[i].Contains("LS:"))
                                {
                                    // LS parses item 0 as an integer: 0 inserts the text or
                                    // expression directly, any other number n wraps it in Format
                                    // with "%.ns", so 5 gives "%.5s". Non-numeric text throws into
                                    // the outer catch.
                                    if (int.Parse(newItems[0]) == 0)
                                    {
                                        if (newItems[1].Contains("{") && newItems[1].Contains("}"))
                                            caption += "{" + ConvertExpression(newItems[1]) + "}";
                                        else
                                            caption += "{\"" + newItems[1] + "\"}";
                                    }
                                    else
                                    {
                                        if (newItems[1].Contains("{") && newItems[1].Contains("}"))
                                            caption += "{Format(\"%." + newItems[0] + "s\"," + ConvertExpression(newItems[1]) + ")}";
                                        else
                                            caption += "{Format(\"%." + newItems[0] + "s\",\"" + newItems[1] + "\")}";
                                    }
                                }
                                else
                                {
                                    caption += "{" + ConvertExpression(newItems[1]) + "}";
                                }

                                continue;
                            }
                        }

                        // Non-block pieces lose their markers; each of the six codes listed
                        // becomes the same clock expression, and anything else is appended as
                        // plain text.
                        newList[i] = newList[i].Replace("/*", "").Replace("*/", "");
                        if (newList[i].Equals("SD") || newList[i].Equals("LD") || newList[i].Equals("SDT") || newList[i].Equals("LDT")
                            || newList[i].Equals("T") || newList[i].Equals("TLD"))
                        {
                            caption += "{ClockGetDate(GetClock()) + \" \" + ClockGetTime(GetClock(),GetTimeZone())}";
                        }
                        else
                        {
                            caption += newList[i];
                        }
                    }
                }
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, "AnalyzeCaption", "Error translating caption", caption);
            }

            return caption;
        }

        /// <summary>
        /// Converte a expressão
        /// </summary>
        /// <param name="sExpression"></param>
        /// <returns></returns>
        public string ConvertExpression(string sExpression, bool isVbScript = false, bool isTagGenerator = false)
        {
            try
            {
                if (!string.IsNullOrEmpty(sExpression))
                {
                    // Tag generation only prefixes, without parsing: prefix "P1" turns "Tank" into
                    // "P1_Tank"; with no prefix the text is unchanged.
                    if (isTagGenerator == true)
                    {
                        return (FtGlobal.prefix == null ? "" : FtGlobal.prefix + "_") + sExpression;
                    }

                    string strAux = string.Empty;
                    string strAuxCommandConverted = string.Empty;
                    int nIndex = 0;

                    CFTExpParser pParser = new CFTExpParser();

                    // Parsing starts at position 0. A null tree means the text was not accepted,
                    // and the result is a line starting "//EXPRESSION_NOT_SUPPORTED: " plus the
                    // original text, which goes into the generated script.
                    FTExprNode mExpr = pParser.Parse(sExpression, ref strAux, nIndex);

                    if (mExpr == null)
                    {
                        return "//EXPRESSION_NOT_SUPPORTED: " + sExpression;
                    }

                    // The flag picks the VBScript rendering or the other output form; both get the
                    // prefix plus an underscore, or nothing when no prefix is set.
                    if (isVbScript)
                    {
                        strAuxCommandConverted = pParser.GetVBScriptExpression(mExpr, (FtGlobal.prefix == null ? "" : FtGlobal.prefix + "_"));
                    }
                    else
                    {
                        strAuxCommandConverted = pParser.GetIWSExpression(mExpr, (FtGlobal.prefix == null ? "" : FtGlobal.prefix + "_"));
                    }

                    return strAuxCommandConverted;
                }
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Convert Expression", "Error translating expression", sExpression);
            }

            // Reached for null or empty input and after an exception, so a failed conversion
            // returns the original text.
            return sExpression;
        }

        /// <summary>
        /// Converte o comando
        /// </summary>
        /// <param name="sCommand"></param>
        /// <returns></returns>
        public string ConvertCommand(string sCommand)
        {
            try
            {
                if (!string.IsNullOrEmpty(sCommand))
                {
                    CFTCmdParser pCmdParser = new CFTCmdParser();

                    int ifIndex = -1;
                    int endifIndex = -1;
                    List<string> placeHolder = new List<string>();

                    Dictionary<int, string> ifs = new Dictionary<int, string>();
                    string sCommandConvert = string.Empty;

                    // Both patterns are case-insensitive and bounded by \b, so the If inside EndIf
                    // does not match. The lookahead rejects only a keyword directly followed by a
                    // double quote, since its [^"]* part may match nothing.
                    string pattern_If = @"(?i)(\bIf\b)(?!""([^""]*))";
                    string pattern_EndIf = @"(?i)(\bEndIf\b)(?!""([^""]*))";
                    string startTag = string.Empty;

                    Match Idx_If = Regex.Match(sCommand, pattern_If);
                    Match Idx_EndIf = Regex.Match(sCommand, pattern_EndIf);

                    // A block that spans several lines matches as one substring, and its
                    // newlines become spaces. Each pass pairs the first remaining If with the
                    // first remaining EndIf.
                    while (Idx_If.Success && Idx_EndIf.Success)
                    {
                        ifIndex = Idx_If.Index;
                        // The first EndIf must lie after the first If; otherwise Substring gets a
                        // negative length and the exception ends the conversion in the catch.
                        endifIndex = Idx_EndIf.Index + "EndIf".Length;

                        // Keys are positions in the string as shortened by earlier cuts, and they
                        // never decrease, because each search restarts from the left and the text
                        // before the last cut is unchanged. Two blocks cut at the same position
                        // share a key, and Add then throws.
                        ifs.Add(ifIndex, sCommand.Substring(ifIndex, (endifIndex - ifIndex)).Replace("\n", " "));
                        sCommand = sCommand.Remove(ifIndex, endifIndex - ifIndex);
                        Idx_If = Regex.Match(sCommand, pattern_If);
                        Idx_EndIf = Regex.Match(sCommand, pattern_EndIf);
                    }

                    // Outside If blocks, a newline separates commands as a ';' does.
                    string[] commands = sCommand.Split(new char[] { ';', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    // auxChar totals command lengths without the separators Split removed; a block
                    // goes before the first command whose total passes its key. Example: "a=1;If b
                    // EndIf;d=2" leaves "a=1;;d=2" with a block at key 4; after "a=1" the total is
                    // 3, after "d=2" it is 6, so the block precedes "d=2".
                    int auxChar = 0;
                    foreach (string s in commands)
                    {
                        auxChar += s.Length;
                        if (ifs.Count > 0)
                        {
                            if (ifs.First().Key < auxChar)
                            {
                                // Every block with a key below the running total is emitted before
                                // the current command, in key order.
                                while (ifs.Count > 0 && ifs.First().Key < auxChar)
                                {
                                    placeHolder.Add(ifs.First().Value);
                                    ifs.Remove(ifs.First().Key);
                                }
                                placeHolder.Add(s);
                            }
                            else
                            {
                                placeHolder.Add(s);
                            }
                        }
                        else
                        {
                            placeHolder.Add(s);
                        }
                    }

                    // Blocks past the last command, or every block when the text holds nothing
                    // else, go at the end.
                    while (ifs.Count > 0)
                    {
                        placeHolder.Add(ifs.First().Value);
                        ifs.Remove(ifs.First().Key);
                    }

                    foreach (string commandUnique in placeHolder)
                    {
                        // Each statement or block is parsed on its own and followed by a newline,
                        // so a non-empty result always ends with "\n".
                        sCommandConvert += pCmdParser.Parse(commandUnique) + "\n";
                    }
                    return sCommandConvert;
                }
            }
            catch
            {
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Convert Command", "Error translating command", sCommand);
            }

            // A null or empty command comes back unchanged. After an exception, the command comes
            // back as modified so far, with any extracted If blocks cut out.
            return sCommand;
        }
    }
}
