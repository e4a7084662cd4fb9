/*
 * Filters log messages by level and type before handing them to an ILogEngine, also writing them
 * to the console and optionally showing a message box. A message passes when its level does not
 * rank above Level and the flag for its type (LogError, LogWarning, LogInformation) is set. The
 * shorter Log overloads read the calling method's name from the stack and route to the
 * five-argument Log. SetLogConfiguration accepts only defined LogLevel values and can log a notice
 * of the change.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace GalviNix.System
{
    public class LogSystem
    {
        private ILogEngine _log_engine;
        private bool _allow_user_interface;

        /// <summary>
        /// Defaults to Level_1 with only errors logged; a null log_engine makes every Log call
        /// return without output.
        /// </summary>
        public LogSystem(ILogEngine log_engine, bool allow_user_interface)
        {
            _log_engine = log_engine;
            _allow_user_interface = allow_user_interface;
            this.Level = LogLevel.Level_1;
            this.LogError = true;
            this.LogWarning = false;
            this.LogInformation = false;
        }

        /// <summary>
        /// Builds text such as "Level: Verbose; Logging: Error, Warning"; with no type flags set
        /// only the "Level: ..." part remains, and Disabled and Verbose are named rather than
        /// numbered.
        /// </summary>
        private string GetCurrentLogConfigurationDescription()
        {
            string description = "";

            if (this.LogError) description += "Error";

            if (this.LogWarning) description += description == "" ? "Warning" : ", Warning";

            if (this.LogInformation) description += description == "" ? "Information" : ", Information";

            description = description == "" ? "" : "; Logging: " + description;

            string s = "Level: ";

            switch (this.Level)
            {
                case LogLevel.Disabled: { s += "Disabled"; break; }
                case LogLevel.Level_1: { s += ((int)this.Level).ToString(); break; }
                case LogLevel.Level_2: { s += ((int)this.Level).ToString(); break; }
                case LogLevel.Level_3: { s += ((int)this.Level).ToString(); break; }
                case LogLevel.Level_4: { s += ((int)this.Level).ToString(); break; }
                case LogLevel.Level_5: { s += ((int)this.Level).ToString(); break; }
                case LogLevel.Verbose: { s += "Verbose"; break; }
            }

            return s + description;
        }

        public bool SetLogConfiguration(int level, bool log_error, bool log_warning, bool log_information, bool show_log_status)
        {

            // Only an integer equal to a defined LogLevel value is accepted; any other value falls
            // through to the error path below.
            foreach (int item in Enum.GetValues(typeof(LogLevel)))
            {
                if (level == item) 
                { 
                    // Unchanged settings return true without logging anything.
                    if(this.Level == (LogLevel)item && this.LogError == log_error && this.LogWarning == log_warning && this.LogInformation == log_information) return true;

                    this.Level = (LogLevel)item;
                    this.LogError = log_error;
                    this.LogWarning = log_warning;
                    this.LogInformation = log_information;

                    if(!show_log_status) return true;

                    // The description is taken before the temporary override below, so it reports
                    // the new settings.
                    string s = this.GetCurrentLogConfigurationDescription();
                    
                    // Level and LogInformation are forced for this one call so the notice passes
                    // the filters, then set back to the requested values.
                    this.Level = LogLevel.Level_1;
                    this.LogInformation = true;
                    this.Log("Changed Log Configuration: " + s, LogType.Info, LogLevel.Level_1);
                    this.Level = (LogLevel)item;
                    this.LogInformation = log_information;

                    return true;
                }
            }

            // A rejected level leaves the settings unchanged; Level and LogError are forced
            // briefly so the error is logged even when errors are switched off, then restored.
            string current = this.GetCurrentLogConfigurationDescription();
            LogLevel tmp_level = this.Level;
            bool tmp_log_error = this.LogError;

            this.Level = LogLevel.Level_1;
            this.LogError = true;
            this.Log("Invalid Log Level: " + level.ToString() + " Current Log Configuration: " + current, LogType.Error, LogLevel.Level_1);
            this.Level = tmp_level;
            this.LogError = tmp_log_error;

            return false;
        }

        /// <summary>
        /// Always reports a change, since show_log_status is passed as true.
        /// </summary>
        public bool SetLogConfiguration(int level, bool log_error, bool log_warning, bool log_information)
        {
            if (!this.SetLogConfiguration(level, log_error, log_warning, log_information, true)) return false;

            return true;
        }

        public string GetObjectName()
        {
            if (_log_engine == null) return "";

            return _log_engine.GetObjectName();
        }

        public void Log(string function, string message, LogType type, LogLevel level, bool show_message_box)
        {
            if (_log_engine == null) return;

            // A message is dropped when its level ranks above the configured Level in enum order.
            if (this.Level < level) return;

            string name = this.GetObjectName();
            string s = name + " - " + function + ": " + type.ToString() + " - " + message;

            // The console line is written before the type flag is checked, so a type that is
            // switched off still reaches the console.
            Console.WriteLine(s);
            
            switch (type)
            {
                case LogType.Error:
                    {
                        if (!this.LogError) return;
                        
                        _log_engine.LogError(s);
                        break;
                    }
                case LogType.Info:
                    {
                        if (!this.LogInformation) return;
                        
                        _log_engine.LogInfo(s);
                        break;
                    }
                case LogType.Warning:
                    {   
                        if (!this.LogWarning) return;

                        _log_engine.LogWarning(s);
                        break;
                    }
            }

            // The box appears only when the instance allows UI, the caller asks for it and the
            // message passed every filter above.
            if (_allow_user_interface && show_message_box) MessageBox.Show(type.ToString() + " - " + message);

            return;
        }

        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so StackFrame(1) names the method
        /// that called it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log(string message, LogType type, LogLevel level)
        {
            // Checking the level here skips the stack walk for messages that would be dropped
            // anyway.
            if (this.Level < level) return;

            string function_name = (new StackFrame(1, true)).GetMethod().Name;
            this.Log(function_name, message, type, level, false);

            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log(string message, LogType type, LogLevel level, bool show_message_box)
        {
            if (this.Level < level) return;

            string function = (new StackFrame(1, true)).GetMethod().Name;
            this.Log(function, message, type, level, show_message_box);

            return;
        }

        /// <summary>
        /// A null ex throws when Source is read; the exception's Source and Message are appended
        /// and the entry is always logged as an error.
        /// </summary>
        public void Log(string message, Exception ex, LogLevel level, bool show_message_box)
        {
            message += " Source: " + ex.Source + ", Inner Error: " + ex.Message;
            this.Log(message, LogType.Error, level, show_message_box);
            return;
        }

        public void Log(string message, Exception ex, LogLevel level)
        {
            this.Log(message, ex, level, false);
            return;
        }

        /// <summary>
        /// A higher configured Level lets messages of higher levels through.
        /// </summary>
        public LogLevel Level { get; set; }
        public bool LogError { get; set; }
        public bool LogWarning { get; set; }
        public bool LogInformation { get; set; }
    }
}
