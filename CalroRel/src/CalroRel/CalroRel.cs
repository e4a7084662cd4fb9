/*
 * Converts one published screen of an application into web output files. ConvertScreen reads the
 * screen's .ssma file from the application's web folder, decrypts its text, and passes it, with an
 * optional .xml file of the same name, to RENMENOScreenParser. The parser's HTML document is
 * written to a .hsma file. SaveScreenTaskData then loads the parser's script, commands,
 * expressions, data sources, open/while/close logic and security level into a ScreenWrapper, which
 * writes a .msrc file. The static ScreenTaskWrapper is initialised with the application's tag and
 * class lists before this step and ended after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalroRel.Util;
using ScreenTaskWrapper;

namespace CalroRel
{
    public class CalroRel
    {
        /// <summary>
        /// Returns true on success; any failure surfaces as a new exception wrapping the original
        /// and carrying its message. Paths are joined by plain concatenation, so app_path "c:/app"
        /// and screen_name "main" give input "c:/app/web/main.ssma" and outputs
        /// "c:/app/web/main.hsma" and "c:/app/web/main.msrc".
        /// </summary>
        public bool ConvertScreen(String app_path, String screen_name, bool obfuscate)
        {
            StreamReader sr = null;
            FileStream fs = null;
            StreamReader sr_xml = null;
            FileStream fs_xml = null;
            StreamWriter sw_html = null;
            String dir = app_path + "/web/";
            String fileData = null;

            RENMENOScreenParser renmenoScreenParser = null;
            string xml_data = null;

            try
            {
                // A screen that is not published has no .ssma file.
                if (!File.Exists(dir + screen_name + ".ssma"))
                {
                    throw new Exception("Screen not found, if the screen exists on your project, please make sure it is published.");
                }
                // FileShare.ReadWrite lets the file be opened even while another process holds it
                // open for writing.
                fs = new FileStream(dir + screen_name + ".ssma", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs);

                // The .xml file is optional; when it is absent, xml_data stays null and the parser
                // receives null.
                if (File.Exists(dir + screen_name + ".xml"))
                {
                    fs_xml = new FileStream(dir + screen_name + ".xml", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    sr_xml = new StreamReader(fs_xml);
                    
                    if (sr_xml == null)
                    {
                        throw new Exception("Error trying to read the Custom Widget Screen.");
                    }
                    xml_data = sr_xml.ReadToEnd();
                }
                // Creating the writer creates or truncates the .hsma file here, before the .ssma
                // text is decrypted and parsed.
                sw_html = new StreamWriter(dir + screen_name + ".hsma");
                
                // The decryption key comes from Crypto.GetAuxString applied to ProtectedData.CP.
                fileData = Crypto.Decrypt(sr.ReadToEnd(), Crypto.GetAuxString(ProtectedData.CP));
                sr.Close();
                
                renmenoScreenParser = new RENMENOScreenParser(fileData, xml_data);
                sw_html.Write(renmenoScreenParser.HtmlDocument.InnerXml);
                // The HTML is written before the task data is saved; the buffered writer's text
                // reaches disk when it is closed in finally.
                SaveScreenTaskData(renmenoScreenParser, app_path, screen_name, obfuscate);
                
                return true;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                // Each stream, the writer and the parser are released whether conversion succeeded
                // or threw. The null checks are needed because an exception can occur before some
                // of them were created.
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
                if (sr != null)
                {
                    sr.Dispose();
                }
                if (fs_xml != null)
                {
                    fs_xml.Close();
                    fs_xml.Dispose();
                }
                if (sr_xml != null)
                {
                    sr_xml.Close();
                    sr_xml.Dispose();
                }
                if (sw_html != null)
                {
                    sw_html.Close();
                    sw_html.Dispose();
                }
                if (renmenoScreenParser != null)
                {
                    renmenoScreenParser.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Copies built-in command line entries into (Tag, Expression) pairs in array order. A null
        /// array yields an empty list rather than null, so the ScreenWrapper logic setters always
        /// receive a list.
        /// </summary>
        private List<Tuple<string, string>> ToScreenList(StudioScreen.BuiltInCommandLineType[] list)
        {
            List<Tuple<string, string>> result = new List<Tuple<string, string>>();
            if (list == null)
            {
                return result;
            }

            for (int i = 0; i < list.Length; i++)
            {
                result.Add(new Tuple<string, string>(list[i].Tag, list[i].Expression));
            }

            return result;
        }

        /// <summary>
        /// Init is given app_path/database/tagl.txt and app_path/database/class.lst, and the result
        /// is saved to app_path/web/&lt;screen_name&gt;.msrc.
        /// </summary>
        private void SaveScreenTaskData(RENMENOScreenParser screen_parser, String app_path, String screen_name, bool obfuscate)
        {
            ScreenWrapper screen = null;
            ExpressionInfo expression_info = null;
            String tagl_path = app_path + "/database/tagl.txt";
            String class_path = app_path + "/database/class.lst";
            String output = app_path  + "/web/" + screen_name + ".msrc";
            bool init_returned = false;

            try
            {
                ScreenTaskWrapper.ScreenTaskWrapper.Init(EngineType.ET_EXECUTION, tagl_path, class_path, 0, false);
                // Set only after Init returns, so if Init itself throws, finally skips both the
                // wait and End.
                init_returned = true;
                screen = new ScreenWrapper(screen_name);

                screen.SetScript(screen_parser.ScreenScript);

                foreach(KeyValuePair<int, RENMENOScreenParserCommand> item in screen_parser.Commands)
                {
                    screen.AddCommand(item.Value.Id, item.Value.Security, item.Value.Context, item.Value.Command, null);
                }

                // Each expression is copied into a fresh ExpressionInfo. Min and max fields are
                // filled only when the parser supplied those bounds; otherwise they keep their
                // defaults.
                foreach (KeyValuePair<int, RENMENOScreenParserExpression> item in screen_parser.Expressions)
                {
                    expression_info = new ExpressionInfo();
                    expression_info.Expression = item.Value.Expression;
                    expression_info.Id = item.Value.Id;
                    expression_info.Context = item.Value.Context;
                    expression_info.Security = item.Value.Security;
                    expression_info.Writable = item.Value.Writable;

                    if (item.Value.MinExpression != null)
                    {
                        expression_info.MinExpression = item.Value.MinExpression.Expression;
                        expression_info.MinId = item.Value.MinExpression.Id;
                        expression_info.MinContext = item.Value.MinExpression.Context; 
                    }

                    if (item.Value.MaxExpression != null)
                    {
                        expression_info.MaxExpression = item.Value.MaxExpression.Expression;
                        expression_info.MaxId = item.Value.MaxExpression.Id;
                        expression_info.MaxContext = item.Value.MaxExpression.Context;
                    }

                    screen.AddExpression(expression_info);
                }


                foreach (KeyValuePair<int, RENMENOScreenParserExpression> item in screen_parser.StringExpressions)
                {
                    expression_info = new ExpressionInfo();
                    expression_info.Expression = item.Value.Expression;
                    expression_info.Id = item.Value.Id;
                    expression_info.Context = item.Value.Context;
                    expression_info.Security = item.Value.Security;
 
                    // String expressions are always registered as not writable, whereas the
                    // expressions above take Writable from the parser.
                    expression_info.Writable = false;

                    if (item.Value.MinExpression != null)
                    {
                        expression_info.MinExpression = item.Value.MinExpression.Expression;
                        expression_info.MinId = item.Value.MinExpression.Id;
                        expression_info.MinContext = item.Value.MinExpression.Context;
                    }
                    if (item.Value.MaxExpression != null)
                    {
                        expression_info.MaxExpression = item.Value.MaxExpression.Expression;
                        expression_info.MaxId = item.Value.MaxExpression.Id;
                        expression_info.MaxContext = item.Value.MaxExpression.Context;
                    }

                    screen.AddStringExpression(expression_info);
                }

                foreach (RENMENOScreenParserDataSource data_source in screen_parser.DataSources)
                {
                    // DSType is passed to the wrapper as its integer value.
                    screen.AddDataSource(data_source.Id, (int)data_source.DSType, data_source.Config, data_source.Reload, data_source.Columns);
                }

                screen.SetLogicOnOpen(ToScreenList(screen_parser.LogicOnOpen));
                screen.SetLogicOnWhile(ToScreenList(screen_parser.LogicOnWhile), screen_parser.LogicOnWhileTrigger);
                screen.SetLogicOnClose(ToScreenList(screen_parser.LogicOnClose));

                ScreenAttributes attributes = new ScreenAttributes();
                attributes.Security = screen_parser.SecurityLevel;
                screen.Attributes = attributes;
                // The boolean flag given to ConvertScreen is handed to SaveScreen unchanged.
                screen.SaveScreen(output, obfuscate);  
              
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                if (screen != null)
                {
                    // The screen is disposed before End is called on the wrapper.
                    screen.Dispose();
                    screen = null;
                }
                // Once Init has returned, busy-waits until the wrapper reports it is initialised
                // before End is called.
                if (init_returned)
                {
                    while (ScreenTaskWrapper.ScreenTaskWrapper.IsInitialized == false)
                    {
                    }
                    ScreenTaskWrapper.ScreenTaskWrapper.End();
                }
            }
        }
    }
}
