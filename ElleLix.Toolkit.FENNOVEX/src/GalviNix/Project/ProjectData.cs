/*
 * Serializable containers for a saved project: ProjectData holds a version, file name, save time
 * and a list of ProjectFileData, each carrying one file's attributes, timestamps, relative path
 * and content held in a MemoryStream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GalviNix.Project
{

    [Serializable()]
    public class ProjectFileData
    {
        public ProjectFileData()
        {
            this.attributes = 0;
            this.creation_time = new DateTime();
            this.accessed_time = new DateTime();
            this.saved_time = new DateTime();
            this.content = new MemoryStream();
        }

        public FileAttributes attributes { get; set; }
        public DateTime creation_time { get; set; }
        public DateTime accessed_time { get; set; }
        public DateTime saved_time { get; set; }
        public string relative_path;
        public MemoryStream content { get; set; }
    };

    [Serializable()]
    public class ProjectData
    {
        /// <summary>
        /// The list starts empty; project_file_name and project_saved_time are left at their
        /// defaults.
        /// </summary>
        public ProjectData() { this.version = 0; this.files = new List<ProjectFileData>(); }
        public int version { get; set; }
        public string project_file_name;
        public DateTime project_saved_time;
        public List<ProjectFileData> files;
    };
}
