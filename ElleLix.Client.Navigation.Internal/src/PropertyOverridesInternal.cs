using System.Collections.Generic;
using System.IO;
using ElleLix.Client.Navigation.Action;
using ElleLix.Client.ViewApp.CommonTypes;

namespace ElleLix.Client.Navigation.Internal
{
    /// <summary>
    /// The property overrides of a show content action. Streams before version 10 hold them after the action's
    /// fields, as a count and name/value pairs; from version 10 they are kept with the content, not the action.
    /// </summary>
    public class PropertyOverridesInternal : PropertyOverrides
    {
        private readonly List<KeyValuePair<string, IPropertyOverride>> olderVersionOverrides =
            new List<KeyValuePair<string, IPropertyOverride>>();

        public override void Load(BinaryReader reader, int version)
        {
            if (version >= 10)
            {
                return;
            }

            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string name = reader.ReadString();
                this.olderVersionOverrides.Add(
                    new KeyValuePair<string, IPropertyOverride>(name, new PropertyOverrideValue(reader.ReadString())));
            }
        }

        public override void LoadOlderversionProperty()
        {
            Content content = this.Action?.Content;
            if (content == null)
            {
                return;
            }

            foreach (KeyValuePair<string, IPropertyOverride> propertyOverride in this.olderVersionOverrides)
            {
                content.ContentPropertyOverride.Add(propertyOverride);
            }

            this.olderVersionOverrides.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.olderVersionOverrides.Clear();
            }

            base.Dispose(disposing);
        }
    }
}
