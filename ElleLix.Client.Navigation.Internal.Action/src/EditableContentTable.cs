using System.Collections.Generic;
using ElleLix.Client.ViewApp.CommonTypes;

namespace ElleLix.Client.ContentManager
{
    /// <summary>
    /// The contents of a navigation model that its actions share, each at the index the actions save.
    /// </summary>
    public class EditableContentTable : IContentTable
    {
        private readonly List<Content> contents = new List<Content>();

        /// <summary>
        /// Adds the content at the end and makes the table its owner.
        /// </summary>
        public void AddContent(Content content)
        {
            this.contents.Add(content);
            content.OwningContentTable = this;
        }

        /// <inheritdoc />
        public Content GetContent(int index)
        {
            return index >= 0 && index < this.contents.Count ? this.contents[index] : null;
        }

        /// <inheritdoc />
        public int GetIndex(Content content)
        {
            return this.contents.IndexOf(content);
        }

        /// <summary>
        /// The name, or when a content of the table has it, the name followed by the first number that makes it unique.
        /// </summary>
        public string GetUniqueContentName(string name)
        {
            string uniqueName = name;
            for (int number = 1; this.contents.Exists(content => content.ContentName == uniqueName); number++)
            {
                uniqueName = name + number;
            }

            return uniqueName;
        }
    }
}
