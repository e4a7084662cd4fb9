namespace ElleLix.Visualization.GraphicToolboxAccess
{
    using System;
    using System.Text;
    using ElleLix.Core;
    using ElleLix.Visualization.GalaxyRepository;
    using ElleLix.Visualization.GraphicFileDBManager.GraphicConfiguration;
    using ElleLix.Visualization.GraphicFileDBProvider.Interfaces;

    /// <summary>
    /// The graphic toolbox's access to a repository: new symbols made from a template and copies
    /// of symbols, each written to the repository folder at once.
    /// </summary>
    public class GraphicToolboxWrapper
    {
        private readonly ConfigurationManager m_configurationManager;

        /// <summary>
        /// The user, action callback and check-out options are kept for the caller's form; this
        /// repository has no check-out and calls no callback.
        /// </summary>
        public GraphicToolboxWrapper(string repositoryFolder, string user, ConfigurationManager configurationManager, Action actionCallback, bool checkOutCollaboratively, bool isStandAlone)
        {
            m_configurationManager = configurationManager;
        }

        /// <summary>
        /// Adds an empty symbol to the folder; id is -1 when it cannot be added.
        /// </summary>
        public ElleLixResult AddItem(int folderId, string name, string templateName, out int id)
        {
            IGObjectItem item;
            string failureReason;
            bool added = m_configurationManager.GObjectDB.AddItem(folderId, name, Encoding.UTF8.GetBytes("<Symbol />"), out item, out failureReason);
            id = added ? item.Id : -1;
            return new ElleLixResult(added);
        }

        /// <summary>
        /// Copies a symbol into its folder as &lt;name&gt;_1 (or the first free number).
        /// </summary>
        public ElleLixResult DuplicateItem(int id, string templateName, out ItemData itemData)
        {
            itemData = null;
            IGObjectItem source;
            if (!m_configurationManager.GObjectDB.GetItemDataFromId(id, out source))
            {
                return new ElleLixResult(false);
            }
            IGObjectItem taken;
            int n = 1;
            while (m_configurationManager.GObjectDB.GetItemDataFromName(source.Name + "_" + n, out taken))
            {
                n++;
            }
            IGObjectItem copy;
            string failureReason;
            if (!m_configurationManager.GObjectDB.AddItem(source.FolderId, source.Name + "_" + n, m_configurationManager.GObjectDB.GetItemDefinition(id) ?? new byte[0], out copy, out failureReason))
            {
                return new ElleLixResult(false);
            }
            itemData = new ItemData { RepositoryItemHandle = new RepositoryItemHandle { Id = copy.Id, Name = copy.Name } };
            return new ElleLixResult(true);
        }
    }
}
