/*
 * Shows a modal list of project names and returns the folder mapped to the name the user picks.
 * BrowseProject passes the dictionary's keys to SelectProjectForm, then looks the chosen name back
 * up in the same dictionary.
 */
using System.Collections.Generic;

namespace ProjectBrowser
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Resources;
    using Studio.Libraries.Globalization;

    public class CProjectBrowser : IProjectBrowser
    {
        #region Constructor

        public  CProjectBrowser()
        {            
        }

        public string BrowseProject(Dictionary<string, string> projects)
        {
            // This stays empty when the dialog is cancelled or nothing is selected, so callers get
            // an empty string rather than null.
            string projectDirectory= "";
            List<string> projectNames = new List<string>();
            List<string> projectFolders=new List<string>();
            
            foreach (KeyValuePair<string,string> item in projects)
            {
                projectNames.Add(item.Key);
                projectFolders.Add(item.Value);
            }
              
            SelectProjectForm fenetre = new SelectProjectForm(projectNames);
            if (fenetre.ShowDialog() == DialogResult.OK)
            {
                string result;
                result = fenetre.selectedProject;
                if (!string.IsNullOrEmpty(result))
                {
                    projectDirectory=projects[result];
                }
            }
           
            return projectDirectory;
        }

        #endregion

        
    }
}
