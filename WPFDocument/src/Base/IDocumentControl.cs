/*
 * Declares what a document control offers: save and load by path, single-file and unsaved-change
 * status, property-change notification, search-content export, and a find-and-replace that returns
 * a list of Replacement items.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Xml.XPath;

namespace WPFDocument.Base
{
  public interface IDocumentControl : INotifyPropertyChanged
  {
    bool Save(string path);
    bool Load(string path);

    bool IsSingleFile { get; }
    string SingleFileRelativePath { get; }
    bool HasChanged { get; }

    bool SaveSearchContent(string path);
    List<Replacement> ReplaceAll(string find_text, string replace_text);
  }
}
