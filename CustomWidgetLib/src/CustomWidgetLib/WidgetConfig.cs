/*
 * Data-contract shape of a widget configuration, read from members such as version, size, events
 * and properties. The serialized events and properties maps stay private. The public properties
 * expose them re-keyed by each entry's own Name, building that dictionary once under a lock and
 * caching it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CustomWidgetLib
{
	[DataContract]
	public class WidgetConfig
	{
		/// <summary>
		/// Caches built by Events and Properties; they are not data members, so they start null
		/// after deserialization.
		/// </summary>
		private Dictionary<string, WidgetEvent> events;
		private Dictionary<string, WidgetProperty> properties;

		[DataMember(Name = "version")]
		public int Version { get; set; }

		[DataMember(Name = "useSDK", IsRequired=false)]
		public bool UseSDK { get; set; }

		[DataMember(Name = "useBrowserPlugin", IsRequired = false)]
		public bool UseBrowserPlugin { get; set; }

		[DataMember(Name = "height")]
		public double Height { get; set; }

		[DataMember(Name = "width")]
		public double Width { get; set; }

		[DataMember(Name = "events")]
		private Dictionary<string, WidgetEvent> EventsInternal { get; set; }

		[DataMember(Name = "properties")]
		private Dictionary<string, WidgetProperty> PropertiesInternal { get; set; }

		/// <summary>
		/// Not a data member, so the serializer neither reads nor writes it.
		/// </summary>
		public Dictionary<int, bool> SecurityLevel { get; set; }

		/// <summary>
		/// A missing events map yields a new empty dictionary on each call, which is not cached.
		/// Otherwise the first build keeps the first entry enumerated for each Name; for example,
		/// two entries both named click produce one click key. Later calls return the same cached
		/// instance.
		/// </summary>
		public Dictionary<string, WidgetEvent> Events
		{
			get
			{
				if (this.EventsInternal == null)
				{
					return new Dictionary<string, WidgetEvent>();
				}

				lock (this.EventsInternal)
				{
					if (this.events != null)
					{
						return this.events;
					}

					this.events = new Dictionary<string, WidgetEvent>();
					foreach (WidgetEvent evt in this.EventsInternal.Values)
					{
						if (!this.events.ContainsKey(evt.Name))
						{
							this.events.Add(evt.Name, evt);
						}
					}
				}

				return this.events;
			}
		}

		/// <summary>
		/// Same re-keying and caching as Events, applied to the properties map.
		/// </summary>
		public Dictionary<string, WidgetProperty> Properties
		{
			get
			{
				if (this.PropertiesInternal == null)
				{
					return new Dictionary<string, WidgetProperty>();
				}

				lock (this.PropertiesInternal)
				{
					if (this.properties != null)
					{
						return this.properties;
					}

					this.properties = new Dictionary<string, WidgetProperty>();
					foreach (WidgetProperty prop in this.PropertiesInternal.Values)
					{
						if (!this.properties.ContainsKey(prop.Name))
						{
							this.properties.Add(prop.Name, prop);
						}
					}
				}

				return this.properties;
			}
		}
	}

	[DataContract]
	public class WidgetEvent
	{
		[DataMember(Name = "name")]
		public string Name { get; set; }
	}

	[DataContract]
	public class WidgetProperty
	{
		[DataMember(Name = "name")]
		public string Name { get; set; }

		[DataMember(Name = "type")]
		public string Type { get; set; }

		[DataMember(Name = "value")]
		public string Value { get; set; }

		[DataMember(Name = "desc")]
		public Dictionary<string, string> DescriptionList { get; set; }
	}
}
