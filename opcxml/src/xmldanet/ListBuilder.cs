/*
 * Loads a definition file, deserialized as XML into DefinitionList, and turns its named lists into
 * XML-DA request objects. One of the Load methods or LoadEmbedded must run first; every other
 * public method throws "No list loaded" until then. Item lists become read, subscribe or write
 * requests or plain item identifiers, and properties lists yield sets of property names. Data-bind
 * lists are returned after their formats are resolved and linked to their bindings. Lookups go by
 * name and return null when the name or a fitting list type is missing.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using System.Web;
using xmldanet.dxtypes;
using xmldanet.xmlda;
using Type = System.Type;


namespace xmldanet
{
	public class ListBuilder
	{
		/// <summary>
		/// Root of the loaded definitions; null until the first load and replaced by every later
		/// one.
		/// </summary>
		private DefinitionList lists = null;

		public ListBuilder()
		{
		}


		/// <summary>
		/// A name starting with a backslash or with a colon as second character is used as is;
		/// otherwise it is resolved against the entry assembly's folder, or the web application's
		/// current folder when there is no entry assembly. Example: entry assembly C:\app\x.exe and
		/// "lists.xml" give C:\app\lists.xml. A name not starting with a backslash needs at least
		/// two characters.
		/// </summary>
		public void Load( string fileName)
		{
			string sFilename = "";
			if ( fileName.StartsWith("\\")  ||  fileName[1] == ':' )
				sFilename = fileName;
			else
			{
				Assembly entryAssemly = Assembly.GetEntryAssembly();
				if ( entryAssemly != null )
				{ 
					sFilename = entryAssemly.Location;
					int fnp = sFilename.LastIndexOf( "\\" );
					if ( fnp >= 0 )
					{
						// Keeps the trailing backslash so the file name can be appended directly.
						sFilename = sFilename.Substring( 0, fnp+1 );
					}
					else
                        sFilename = "";
				}
				else if ( HttpContext.Current != null )
					sFilename = HttpContext.Current.Server.MapPath(".") + "\\";

				// With neither an entry assembly nor an HTTP context, the name stays relative to
				// the process working directory.
				sFilename = sFilename + fileName;
			}
			XmlSerializer S = new XmlSerializer( typeof(DefinitionList) );
			TextReader txtReader = new StreamReader(sFilename);
			if ( txtReader == null )
				throw new Exception("The TextReader could not be created for "+ sFilename);
			XmlReaderSettings settings = new XmlReaderSettings();
			// DTDs are skipped and no resolver is set, so external references in the file are not
			// fetched.
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			lists = (DefinitionList)S.Deserialize( XmlReader.Create( txtReader, settings ) );
			txtReader.Close();
		}

		/// <summary>
		/// Reads the definitions from a manifest resource of the entry assembly, or of the calling
		/// assembly when there is none. The resource name is the first exported type's full name up
		/// to and including its first dot, followed by fileName: type App.Main and "lists.xml" give
		/// "App.lists.xml". With no exported types or no dot, fileName is used alone.
		/// </summary>
		public void LoadEmbedded(string fileName)
		{
			Assembly asm = Assembly.GetEntryAssembly();
			if ( asm == null )
				asm = Assembly.GetCallingAssembly();
			Type[] types = asm.GetExportedTypes();
			string space = "";
			if ( types != null && types.Length > 0 )
			{
				int dotpos = types[0].FullName.IndexOf(".");
				if ( dotpos > 0 )
					space = types[0].FullName.Substring(0, dotpos+1);
			}

			// GetManifestResourceStream returns null for an unknown name, and the StreamReader
			// constructor then throws ArgumentNullException.
			Stream str = asm.GetManifestResourceStream( space + fileName);
			TextReader txtReader = new StreamReader(str);
			System.Xml.Serialization.XmlSerializer S = new System.Xml.Serialization.XmlSerializer( typeof(DefinitionList) );
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			lists = (DefinitionList)S.Deserialize( XmlReader.Create( txtReader, settings ) );
			txtReader.Close();
		}

		/// <summary>
		/// Closing the reader at the end also closes the caller's stream.
		/// </summary>
		public void Load( Stream stream)
		{
			TextReader txtReader = new StreamReader(stream);
			if ( txtReader == null )
				throw new Exception("The TextReader could not be created");
			System.Xml.Serialization.XmlSerializer S = new System.Xml.Serialization.XmlSerializer( typeof(DefinitionList) );
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			lists = (DefinitionList)S.Deserialize( XmlReader.Create( txtReader, settings ) );
			txtReader.Close();
		}

		/// <summary>
		/// Returns one entry per item list followed by one per properties list, whose entries keep
		/// the default type. Example: 2 item lists and 3 properties lists give 5 entries, the
		/// properties ones at 2 to 4. Returns null when the file has neither kind.
		/// </summary>
		public DefinitionListInfo[] QueryLists()
		{
			if ( lists == null )
				throw new Exception("No list loaded");
			int numSubLists = 0;
			int numPropLists = 0;
			DefinitionListInfo[] rList = null;
			if ( lists.PropertiesDefLists != null )
				numPropLists = lists.PropertiesDefLists.Length;
			if ( lists.ItemDefLists != null )
			{
				numSubLists = lists.ItemDefLists.Length;
				rList = new DefinitionListInfo[ numSubLists+numPropLists ];
				for ( int i=0; i < numSubLists; i++ )
				{
					rList[i] = new DefinitionListInfo();
					rList[i].name = lists.ItemDefLists[i].name;
					rList[i].type = lists.ItemDefLists[i].type;
					// Each item list must carry an items array, as each properties list must carry
					// its properties.
					rList[i].numDefs = lists.ItemDefLists[i].items.Length;
				}
			}
			if ( lists.PropertiesDefLists != null )
			{
				for ( int i=0; i < numPropLists; i++ )
				{
					// Only taken when there are no item lists; otherwise rList already has room
					// for both kinds.
					if ( rList == null )
						rList = new DefinitionListInfo[ numPropLists ];
					rList[numSubLists+i] = new DefinitionListInfo();
					rList[numSubLists+i].name = lists.PropertiesDefLists[i].name;
					rList[numSubLists+i].numDefs = lists.PropertiesDefLists[i].properties.Length;
				}
			}
			return rList;
		}
		
		/// <summary>
		/// Builds a read request from an item list of type Read or Undefined, copying the
		/// list-level settings and each item's handle, name, path, max age and type; other types
		/// and unknown names give null.
		/// </summary>
		public ReadRequestItemList GetReadItemList( string listName )
		{
			if ( lists == null )
				throw new Exception("No list loaded");
			ItemList iList = lists.FindItemList( listName );
			if ( iList == null )
				return null;
			if ( (iList.type == ListType.Read) || (iList.type == ListType.Undefined) )
			{
				ReadRequestItemList rList = new ReadRequestItemList();
				rList.ItemPath = iList.ItemPath;
				rList.ReqType = iList.ReqType;
				rList.MaxAge = iList.MaxAge;
				rList.MaxAgeSpecified = iList.MaxAgeSpecified;
				rList.Items = new ReadRequestItem[ iList.items.Length ];
				for ( int i=0; i < iList.items.Length; i++)
				{
					rList.Items[i] = new ReadRequestItem();
					rList.Items[i].ClientItemHandle = iList.items[i].ClientHandle;
					rList.Items[i].ItemName = iList.items[i].ItemName;
					rList.Items[i].ItemPath = iList.items[i].ItemPath;
					rList.Items[i].MaxAge = iList.items[i].MaxAge;
					rList.Items[i].MaxAgeSpecified = iList.items[i].MaxAgeSpecified;
					rList.Items[i].ReqType = iList.items[i].ReqType;
				}
				return rList;
			}
			return null;
		}

		/// <summary>
		/// Works like GetReadItemList for Subscription or Undefined lists, copying deadband,
		/// buffering and sampling rate with their Specified flags; ReqSamplingRate maps to
		/// RequestedSamplingRate.
		/// </summary>
		public SubscribeRequestItemList GetSubscribeItemList( string listName )
		{
			if ( lists == null )
				throw new Exception("No list loaded");
			ItemList iList = lists.FindItemList( listName );
			if ( iList == null )
				return null;
			if ( (iList.type == ListType.Subscription) || (iList.type == ListType.Undefined) )
			{
				SubscribeRequestItemList rList = new SubscribeRequestItemList();
				rList.ItemPath = iList.ItemPath;
				rList.ReqType = iList.ReqType;
				rList.Deadband = iList.Deadband;
				rList.DeadbandSpecified = iList.DeadbandSpecified;
				rList.EnableBuffering = iList.EnableBuffering;
				rList.EnableBufferingSpecified = iList.EnableBufferingSpecified;
				rList.RequestedSamplingRate = iList.ReqSamplingRate;
				rList.RequestedSamplingRateSpecified = iList.ReqSamplingRateSpecified;
				rList.Items = new SubscribeRequestItem[ iList.items.Length ];
				for ( int i=0; i < iList.items.Length; i++)
				{
					rList.Items[i] = new SubscribeRequestItem();
					rList.Items[i].ClientItemHandle = iList.items[i].ClientHandle;
					rList.Items[i].ItemName = iList.items[i].ItemName;
					rList.Items[i].ItemPath = iList.items[i].ItemPath;
					rList.Items[i].ReqType = iList.items[i].ReqType;
					rList.Items[i].Deadband = iList.items[i].Deadband;
					rList.Items[i].DeadbandSpecified = iList.items[i].DeadbandSpecified;
					rList.Items[i].EnableBuffering = iList.items[i].EnableBuffering;
					rList.Items[i].EnableBufferingSpecified = iList.items[i].EnableBufferingSpecified;
					rList.Items[i].RequestedSamplingRate = iList.items[i].ReqSamplingRate;
					rList.Items[i].RequestedSamplingRateSpecified = iList.items[i].ReqSamplingRateSpecified;
				}
				return rList;
			}
			return null;
		}


		/// <summary>
		/// For Write or Undefined lists only the path and each item's handle, name and path are
		/// copied; values are filled in later with SetWriteValue.
		/// </summary>
		public WriteRequestItemList GetWriteItemList( string listName )
		{
			if ( lists == null )
				throw new Exception("No list loaded");
			ItemList iList = lists.FindItemList( listName );
			if ( iList == null )
				return null;
			WriteRequestItemList rList = new WriteRequestItemList();
			if ( (iList.type == ListType.Write) || (iList.type == ListType.Undefined) )
			{
				rList.ItemPath = iList.ItemPath;
				rList.Items = new ItemValue[ iList.items.Length ];
				for ( int i=0; i < iList.items.Length; i++)
				{
					rList.Items[i] = new ItemValue();
					rList.Items[i].ClientItemHandle = iList.items[i].ClientHandle;
					rList.Items[i].ItemName = iList.items[i].ItemName;
					rList.Items[i].ItemPath = iList.items[i].ItemPath;
				}
				return rList;
			}
			return null;
		}

		/// <summary>
		/// Accepts an item list of any type and returns only item names and paths.
		/// </summary>
		public ItemIdentifier[] GetPropertiesItemList( string listName )
		{
			if ( lists == null )
				throw new Exception("No list loaded");
			ItemList iList = lists.FindItemList( listName );
			if ( iList == null )
				return null;

			ItemIdentifier[] rList = new ItemIdentifier[ iList.items.Length ];
			for ( int i=0; i < iList.items.Length; i++)
			{
				rList[i] = new ItemIdentifier();
				rList[i].ItemName = iList.items[i].ItemName;
				rList[i].ItemPath = iList.items[i].ItemPath;
			}
			return rList;

		}

		public PropertiesList GetPropertiesList( string listName)
		{
			if ( lists == null )
				throw new Exception("No list loaded");
			return lists.FindPropertiesList( listName);
		}

		/// <summary>
		/// Returns the property names of set setName in properties list listName, or null when
		/// either is missing.
		/// </summary>
		public XmlQualifiedName[] GetPropertiesSet( string listName, string setName)
		{
			if ( lists == null )
				throw new Exception("No list loaded");
			PropertiesList pList = lists.FindPropertiesList( listName);
			if ( pList == null )
				return null;
			return pList.FindSet( setName);
		}

		/// <summary>
		/// Sets value, timestamp and quality on the first item whose ClientItemHandle equals
		/// ClientHandle by ordinal string compare and returns true, or returns false when none
		/// matches. Like the other members it throws until definitions are loaded, though it only
		/// edits reqList.
		/// </summary>
		public bool SetWriteValue( WriteRequestItemList reqList, string ClientHandle, object Value, DateTime Timestamp, OPCQuality quality)
		{
			if ( lists == null )
				throw new Exception("No list loaded");
			foreach (ItemValue valueItem in reqList.Items )
			{
				if ( ClientHandle == valueItem.ClientItemHandle )
				{
					valueItem.Value = Value;
					valueItem.Timestamp = Timestamp;
					valueItem.TimestampSpecified = true;
					valueItem.Quality = quality;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Works like the overload above but clears TimestampSpecified, so no timestamp is
		/// serialized with the value and any earlier Timestamp is ignored.
		/// </summary>
		public bool SetWriteValue( WriteRequestItemList reqList, string ClientHandle, object Value, OPCQuality quality)
		{
			if ( lists == null )
				throw new Exception("No list loaded");
			foreach (ItemValue valueItem in reqList.Items )
			{
				if ( ClientHandle == valueItem.ClientItemHandle )
				{
					valueItem.Value = Value;
					valueItem.TimestampSpecified = false;
					valueItem.Quality = quality;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Resolves each format's requestType from its type name, then points each binding that has
		/// a FormatName at the first format of that name; a binding whose name matches no format
		/// keeps its current Format. Both formatDefs and dataBinds must be present. The loaded
		/// objects themselves are changed, so each call redoes the work on the same instances.
		/// </summary>
		public DataBindList GetDataBindList( string listName )
		{
			if ( lists == null )
				throw new Exception("No list loaded");
			DataBindList dl = lists.FindDataBindList(listName);
			if ( dl == null )
				return null;
			// Link formats with bindings
			foreach ( DataBindFormat df in dl.formatDefs )
			{
				df.requestType = dxtypes.Type.GetSystemType(df.requestTypeName);
			}
			// Link bindings with formats
			foreach ( DataBindSubscription db in dl.dataBinds )
			{
				if ( db.FormatName != null )
				{
					foreach ( DataBindFormat df in dl.formatDefs )
					{
						if ( df.name == db.FormatName )
						{
							db.Format = df;
							break;
						}
					}
				}
			}

			return dl;
		}
	}


	/// <summary>
	/// Summary row returned by QueryLists for one item or properties list.
	/// </summary>
	public class DefinitionListInfo
	{
		public string name;
		public ListType type;
		public int numDefs;
		public DefinitionListInfo(){}

	}

	/// <summary>
	/// Root element of the definition file; each array is null when its section is absent.
	/// </summary>
	public class DefinitionList
	{
		public ItemList[] ItemDefLists = null;
		public PropertiesList[] PropertiesDefLists = null;
		public DataBindList[] DataBindLists = null;
		public DefinitionList(){}
		
		/// <summary>
		/// Linear search returning the first list with an equal name, or null when there is no
		/// match or no array.
		/// </summary>
		public ItemList FindItemList( string name )
		{
			if ( ItemDefLists == null )
				return null;
			foreach ( ItemList iList in ItemDefLists )
			{
				if ( iList.name == name )
					return iList;
			}
			return null;
		}
		public PropertiesList FindPropertiesList( string name )
		{
			if ( PropertiesDefLists == null )
				return null;
			foreach ( PropertiesList pList in PropertiesDefLists )
			{
				if ( pList.name == name )
					return pList;
			}
			return null;
		}
		public DataBindList FindDataBindList( string name )
		{
			if ( DataBindLists == null )
				return null;
			foreach ( DataBindList dList in DataBindLists )
			{
				if ( dList.name == name )
					return dList;
			}
			return null;
		}

	}
	
	/// <summary>
	/// Named data-bind list; GetDataBindList links its formats to its bindings.
	/// </summary>
	public class DataBindList
	{
		public string name;
		public DataBindSubscription[] dataBinds = null;
		public DataBindFormat[] formatDefs = null;
	}


	/// <summary>
	/// Named item list. Each Specified flag tells whether the value beside it was given, following
	/// the XmlSerializer convention, and is copied along with that value into the requests.
	/// </summary>
	public class ItemList
	{
		public string name;
		public ListType type;
		public string	ItemPath;
		public XmlQualifiedName ReqType;
		public int	MaxAge;
		public bool MaxAgeSpecified;
		public float	Deadband;
		public bool DeadbandSpecified;
		public bool EnableBuffering;
		public bool EnableBufferingSpecified;
		public int	ReqSamplingRate;
		public bool ReqSamplingRateSpecified;
		public ItemDef[] items = null;
	}

	/// <summary>
	/// One item of an ItemList; ClientHandle becomes the request's ClientItemHandle and is the key
	/// SetWriteValue matches on.
	/// </summary>
	public class ItemDef
	{
		public string name;
		public string ItemName;
		public string ItemPath;
		public string ClientHandle;
		public XmlQualifiedName ReqType;
		public int	MaxAge;
		public bool MaxAgeSpecified;
		public float	Deadband;
		public bool DeadbandSpecified;
		public bool EnableBuffering;
		public bool EnableBufferingSpecified;
		public int	ReqSamplingRate;
		public bool ReqSamplingRateSpecified;
	}



	public class PropertiesList
	{
		public string name;
		public PropertiesDef[] properties = null;


		/// <summary>
		/// Returns the property names of the first set named sName, or null; properties must not be
		/// null.
		/// </summary>
		public XmlQualifiedName[] FindSet( string sName )
		{
			foreach (PropertiesDef pDef in properties )
			{
				if ( pDef.name == sName )
					return pDef.properties;
			}
			return null;
		}
	}

	/// <summary>
	/// Named set of property names looked up by FindSet.
	/// </summary>
	public class PropertiesDef
	{
		public string name;
		public XmlQualifiedName[] properties;
	}


}
