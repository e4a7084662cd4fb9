using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The commands of the graphic editor by their type; each also stands in the editor's menu
    /// under the menu named for it.
    /// </summary>
    public class aaCommandManager
    {
        private readonly Dictionary<aaCommandType, aaCommand> m_commands = new Dictionary<aaCommandType, aaCommand>();
        private readonly MenuStrip m_menu;

        public aaCommandManager(MenuStrip menu)
        {
            m_menu = menu;
        }

        public aaCommand this[aaCommandType type]
        {
            get { return m_commands[type]; }
        }

        /// <summary>
        /// Adds the command, and an item for it to the menu of the given title.
        /// </summary>
        public void Add(string menuTitle, aaCommandType type, string text, EventHandler handler)
        {
            ToolStripMenuItem commandItem = new ToolStripMenuItem(text);
            aaCommand command = new aaCommand(handler, commandItem);
            m_commands[type] = command;
            ToolStripMenuItem menu = null;
            foreach (ToolStripMenuItem item in m_menu.Items)
            {
                if (item.Text == menuTitle)
                    menu = item;
            }
            if (menu == null)
            {
                menu = new ToolStripMenuItem(menuTitle);
                m_menu.Items.Add(menu);
            }
            commandItem.Name = type.ToString();
            commandItem.Click += command.OnCommand;
            menu.DropDownItems.Add(commandItem);
        }
    }

    /// <summary>
    /// A command of the graphic editor.
    /// </summary>
    public class aaCommand
    {
        private readonly EventHandler m_handler;
        private readonly ToolStripMenuItem m_menuItem;

        public aaCommand(EventHandler handler, ToolStripMenuItem menuItem)
        {
            m_handler = handler;
            m_menuItem = menuItem;
        }

        /// <summary>
        /// Whether the command can be run from the menu now.
        /// </summary>
        public bool Enabled
        {
            get { return m_menuItem.Enabled; }
            set { m_menuItem.Enabled = value; }
        }

        /// <summary>
        /// Runs the command; the event arguments may carry what it is to work on.
        /// </summary>
        public void OnCommand(object sender, EventArgs e)
        {
            m_handler(sender, e);
        }
    }
}
