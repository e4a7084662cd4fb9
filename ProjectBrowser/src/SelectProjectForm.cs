/*
 * A dialog lists project names and records the selected name when OK is clicked. The constructor
 * localizes, builds the controls, then fills the list box from projectList. selectedProject starts
 * empty and is set only by the OK handler, so Cancel or Escape leaves it empty.
 */
using System;
using System.Collections.Generic;

namespace ProjectBrowser
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public partial class SelectProjectForm : System.Windows.Forms.Form
    {
        #region Variable Declaration
          
        public string selectedProject;
        public List<string> projectList;

        #endregion

        #region Class Constructors and Methods

        //constructeur

        public SelectProjectForm(List<string> projectNames)
        {
            Studio.Libraries.Globalization.Localization.Localize();
            InitializeComponent();
            this.selectedProject = "";
            this.projectList = projectNames;
            UpdateControlData(true);
            // KeyPreview lets the form's KeyUp handler see Escape even when the list box has
            // focus.
            KeyPreview=true;
        }
      
        
        public void UpdateControlData(bool readValue)
        {
            try
            {
                if (readValue)
                {
                    foreach (string s in projectList)
                    {
                        listBoxProjects.Items.Add(s);
                    }
                }
                else
                    listBoxProjects.Items.Clear();
            }
            catch (Exception e)
            { }
        }

        #endregion


        
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With no item selected, selectedProject keeps its empty value, yet the OK button's
            // DialogResult still closes the dialog with OK.
            if(listBoxProjects.SelectedIndex>=0)
                this.selectedProject = listBoxProjects.SelectedItem.ToString();
        }

        private void SelectProjectForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }      
    }
}
