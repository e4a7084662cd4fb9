/*
 * Saves and loads screen definitions as XML, and loads tag, alarm and driver lists, each read
 * checked first against an XSD in a Schemas folder next to the executing assembly. Screens use
 * DataContractSerializer: Save strips the data-contract default namespace from the written text,
 * and Load puts it back on the root before deserializing, so files on disk carry no namespace.
 * Tag, alarm and driver files are read with XmlSerializer once their own schema check passes. All
 * validators share one static invalid flag and one event handler. Failures are reported through
 * the static TraceMessage event and come back as false or null.
 */
using System;
using System.Xml;
using System.Reflection;

using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Text;


namespace ScreenDataContracts
{
  

  public class StudioXmlFile
  {
    /// <summary>
    /// Subscribers receive exception messages and every schema warning or error; with no
    /// subscriber, InternalTrace drops the message.
    /// </summary>
    public delegate void Trace( string msg );
    public static event Trace TraceMessage;

    private static void InternalTrace( string msg )
    {
      if (TraceMessage != null)
      {
        TraceMessage( msg );
      }
    } 

    /// <summary>
    /// Reset to false at the start of each validator and set to true by ValidationEventHandler on
    /// an Error-severity event; warnings leave it false.
    /// </summary>
    private static bool isSchemaInvalid = false;

    /// <summary>
    /// Returns true only if no error event fired and no exception occurred, such as a missing
    /// schema, an unreadable file or malformed XML.
    /// </summary>
    static bool ValidateXML(string file)
    {
      XmlReader reader = null;
      try
      {
        isSchemaInvalid = false;

        // Resolved from the assembly's location, so it does not depend on the current working
        // directory.
        string path = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), "Schemas\\screen.xsd" );

        XmlReaderSettings settings = new XmlReaderSettings();

        // Makes warnings reach the handler and the trace as well, though only errors fail
        // validation.
        settings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;
        settings.ValidationType = ValidationType.Schema;
        settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler( ValidationEventHandler );

        System.Xml.XmlReader schemaReader = System.Xml.XmlReader.Create( path );
        settings.Schemas.Add(null, schemaReader);

        reader = System.Xml.XmlReader.Create(file, settings );

        XmlDocument doc = new XmlDocument();
        // Loading drives the validating reader through the whole file, so validation events fire
        // during this call and the document itself is discarded.
        doc.Load( reader );
        
        return ! isSchemaInvalid;
      }
      catch (Exception e)
      {
        InternalTrace(e.Message );
        return false;
      }
      finally
      {
        // Runs on success and on exception, so the file handle is released either way.
        if ((reader != null) && (reader.ReadState != ReadState.Closed))
          reader.Close();
      }
    }

    /// <summary>
    /// Display any warnings or errors.
    /// </summary>
    private static void ValidationEventHandler( object sender, System.Xml.Schema.ValidationEventArgs e )
    {

      if (e.Severity == System.Xml.Schema.XmlSeverityType.Error)
      {
        isSchemaInvalid = true;
      }
      // Produces a trace line with the severity, line and position, followed by the validator's
      // message.
      InternalTrace( string.Format( "Schema Validation {0}-Ln {1}, Pos {2}: {3}",
                                    e.Severity,
                                    e.Exception.LineNumber,
                                    e.Exception.LinePosition,
                                    e.Message ) ); 
      
      
     
    }

    /// <summary>
    /// Serializes in memory, removes the namespace, writes the file and then validates the written
    /// file. A false result can therefore still leave a new file on disk.
    /// </summary>
    public static bool Save(Screen scr, string file)
    {
      DataContractSerializer dcs = new DataContractSerializer(typeof (Screen));

      using (StringWriter sw = new StringWriter())
      {
        try
        {
          using (XmlWriter w = XmlWriter.Create(sw))
          {
            dcs.WriteObject(w, scr);
            w.Flush();
            w.Close();
          }

          string content = sw.ToString();

          // Three variants, from longest to shortest, remove the attribute together with its one
          // or two leading spaces, so `<Screen xmlns="...">` becomes `<Screen>` without a stray
          // space. Running the shorter patterns first would leave the extra spaces behind.
          content = content.Replace("  xmlns=\"http://schemas.datacontract.org/2004/07/ScreenDataContracts\"", "");
          content = content.Replace(" xmlns=\"http://schemas.datacontract.org/2004/07/ScreenDataContracts\"", "");
          content = content.Replace("xmlns=\"http://schemas.datacontract.org/2004/07/ScreenDataContracts\"", "");

          XmlDocument doc = new XmlDocument();
          // Reparsing confirms the edited text is still well-formed before anything is written,
          // and an exception here is traced and returns false.
          doc.LoadXml(content);

          doc.Save(file);

          return ValidateXML(file);
      

        }
        catch (Exception e)
        {
          InternalTrace(e.Message);
          return false;
        }
      }
    }

    /// <summary>
    /// Returns null if schema validation fails, if any step throws, or if the deserialized root is
    /// not a Screen.
    /// </summary>
    public static Screen Load(string file)
    {
      
      XmlTextReader reader = null;

      try
      {
        if (!ValidateXML(file))
          return null;


        DataContractSerializer dcs = new DataContractSerializer(typeof (Screen));

        reader = new XmlTextReader(file);
        // Prohibiting DTDs makes a file that declares one throw, so it is traced and yields null.
        reader.DtdProcessing = DtdProcessing.Prohibit;

        XmlDocument doc = new XmlDocument();
        doc.Load(reader);

        // Closed early because the rest of the load works from memory; the finally block skips it
        // once its state is Closed.
        reader.Close();

        // Puts back the namespace that Save removed, so DataContractSerializer sees the names it
        // was built with.
        XmlAttribute xmlns = doc.CreateAttribute("xmlns");
        xmlns.Value = "http://schemas.datacontract.org/2004/07/ScreenDataContracts";

        doc.DocumentElement.Attributes.Prepend(xmlns);

        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        // The document text is encoded as UTF-16 into a memory stream, which is rewound to 0 so
        // the new reader starts at the first byte.
        byte[] xmlBytes = Encoding.Unicode.GetBytes( doc.InnerXml );

        stream.Write( xmlBytes, 0, xmlBytes.Length );
        stream.Position = 0;

        XmlTextReader memoryReader = new XmlTextReader( stream );

        return dcs.ReadObject(memoryReader) as Screen;
      }
      catch (Exception e)
      {
        InternalTrace(e.Message);
        return null;
      }
      finally
      {
        if ((reader != null)&&(reader.ReadState != ReadState.Closed))
          reader.Close();
      }
    }

    /// <summary>
    /// Works like ValidateXML but adds tagl.xsd by path, and uses the same shared flag and handler.
    /// </summary>
    static bool ValidateTagXML( string file )
    {
      XmlReader reader = null;
      try
      {
        isSchemaInvalid = false;

        string path = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), "Schemas\\tagl.xsd" );

        XmlReaderSettings settings = new XmlReaderSettings();

        settings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;


        settings.Schemas.Add( null, path );

        settings.ValidationType = ValidationType.Schema;
        settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler( ValidationEventHandler );

        reader = System.Xml.XmlReader.Create( file, settings );
        new XmlDocument().Load( reader );

        return ! isSchemaInvalid;
      }
      catch (Exception e)
      {
        InternalTrace(e.Message );
        return false;
      }
      finally
      {
        if ((reader != null) && (reader.ReadState != ReadState.Closed))
          reader.Close();
      }
    }

    /// <summary>
    /// The stream is opened first but read only after validation passes. The finally block closes
    /// it on every return path, including the early null.
    /// </summary>
    public static ScreenDataContracts.Root LoadTagsXML( string file )
    {
      StreamReader sr = new StreamReader(file);
      try
      {
        if ( ! ValidateTagXML( file ) )
          return null;

        XmlSerializer xms = new XmlSerializer( typeof (ScreenDataContracts.Root) );
        return (ScreenDataContracts.Root)xms.Deserialize( sr );
      }
      catch (Exception e)
      {
        InternalTrace(e.Message);
        return null;
      }
      finally
      {
        if (sr != null)
          sr.Close();
      }
    }

    /// <summary>
    /// Works like ValidateTagXML with alarm.xsd in place of tagl.xsd.
    /// </summary>
    static bool ValidateAlarmXML( string file )
    {
      XmlReader reader = null;
      try
      {
        isSchemaInvalid = false;

        string path = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), "Schemas\\alarm.xsd" );

        XmlReaderSettings settings = new XmlReaderSettings();

        settings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;


        settings.Schemas.Add( null, path );

        settings.ValidationType = ValidationType.Schema;
        settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler( ValidationEventHandler );

        reader = System.Xml.XmlReader.Create( file, settings );
        new XmlDocument().Load( reader );

        return ! isSchemaInvalid;
      }
      catch (Exception e)
      {
        InternalTrace(e.Message );
        return false;
      }
      finally
      {
        if ((reader != null) && (reader.ReadState != ReadState.Closed))
          reader.Close();
      }
    }

    /// <summary>
    /// Validates with alarm.xsd, then deserializes into the alarm Root type, returning null on
    /// failure as LoadTagsXML does.
    /// </summary>
    public static ScreenDataContracts.alarm.Root LoadAlarmXML( string file )
    {
      StreamReader sr = new StreamReader( file );
      try
      {
        if ( ! ValidateAlarmXML( file ) )
          return null;

        XmlSerializer xms = new XmlSerializer( typeof (ScreenDataContracts.alarm.Root) );
        return (ScreenDataContracts.alarm.Root)xms.Deserialize( sr );
      }
      catch (Exception e)
      {
        InternalTrace(e.Message);
        return null;
      }
      finally
      {
        if (sr != null)
          sr.Close();
      }
    }

    /// <summary>
    /// Works like ValidateTagXML with Driver.xsd.
    /// </summary>
    static bool ValidateDriverXML( string file )
    {
      XmlReader reader = null;
      try
      {
        isSchemaInvalid = false;

        string path = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), "Schemas\\Driver.xsd" );

        XmlReaderSettings settings = new XmlReaderSettings();

        settings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;


        settings.Schemas.Add( null, path );

        settings.ValidationType = ValidationType.Schema;
        settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler( ValidationEventHandler );

        reader = System.Xml.XmlReader.Create( file, settings );
        new XmlDocument().Load( reader );

        return ! isSchemaInvalid;
      }
      catch (Exception e)
      {
        InternalTrace(e.Message );
        return false;
      }
      finally
      {
        if ((reader != null) && (reader.ReadState != ReadState.Closed))
          reader.Close();
      }
    }

    /// <summary>
    /// Validates with Driver.xsd, then deserializes into the driver Root type, returning null on a
    /// failed check or an exception.
    /// </summary>
    public static ScreenDataContracts.driver.Root LoadDriverXML( string file )
    {
      StreamReader sr = new StreamReader( file );

      try
      {
        if ( ! ValidateDriverXML( file ) )
          return null;

     
        XmlSerializer xms = new XmlSerializer( typeof (ScreenDataContracts.driver.Root) );
        return (ScreenDataContracts.driver.Root)xms.Deserialize( sr );
      }
      catch (Exception e)
      {
        InternalTrace(e.Message);
        return null;
      }
      finally
      {
        if (sr != null)
          sr.Close();
      }
    }
  }
}
