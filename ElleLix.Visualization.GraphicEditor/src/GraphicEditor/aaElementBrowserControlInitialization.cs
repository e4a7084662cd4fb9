/*
 * Holds the inputs for the element browser page: the host element, the symbol name, the
 * initial-selection string, the compile context, the display mode and whether several list entries
 * may be chosen. The constructor sets all of them, and the properties can change them afterwards.
 * The browser control reads them throughout its lifetime and disposes this object in its
 * Uninitialize.
 */
using System;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.IDE.Extensibility;

namespace ElleLix.Visualization.GraphicEditor
{
   public class aaElementBrowserControlInitialization : IDisposable
   {
      #region Public Methods
      /// <summary>
      /// Multi-selection defaults to off, so callers that only pass the first five arguments get a
      /// single result pair.
      /// </summary>
      public aaElementBrowserControlInitialization(aaGraphicElement element, 
         string symbolName, 
         string initialSelection,
         aaCompileContext compileContext, 
         aaElementBrowserDisplayType displayType,
         bool wantMultiSelection = false)
      {
         m_graphicElement = element;
         m_symbolName = symbolName;
         m_initialSelection = initialSelection;
         m_compileContext = compileContext;
         m_displayType = displayType;
         m_wantMultiSelection = wantMultiSelection;
      }

      #endregion

      #region IDisposable Members

      /// <summary>
      /// Since this class is just a container of references to type data, there is nothing to
      /// clean up other than to NULL out the references.  Consumers of the class may have 
      /// additional class references that should be cleaned up via this call.
      /// </summary>
      public void Dispose()
      {
         // Only the element reference is cleared; the symbol name, selection, compile context and
         // flags keep their values.
         m_graphicElement = null;
      }

      #endregion

      #region Public Properties
      public aaGraphicElement Element
      {
         get { return m_graphicElement; }
         set { m_graphicElement = value; }
      }

      public aaElementBrowserDisplayType DisplayType
      {
         get { return m_displayType; }
         set { m_displayType = value; }
      }

      public string SymbolName
      {
         get { return m_symbolName; }
         set { m_symbolName = value; }
      }

      /// <summary>
      /// The browser control compares this to String.Empty to decide whether to resolve an initial
      /// selection, and also uses it to pick the initial list entry.
      /// </summary>
      public string InitialSelection
      {
         get { return m_initialSelection; }
         set { m_initialSelection = value; }
      }

      public aaCompileContext CompileContext
      {
         get { return m_compileContext; }
         set { m_compileContext = value; }
      }

      public bool WantMultiSelection
      {
         get { return m_wantMultiSelection; }
         set { m_wantMultiSelection = value; }
      }
      #endregion

      #region Private Members

      private aaGraphicElement m_graphicElement;
      private string m_symbolName;
      private string m_initialSelection;
      private aaCompileContext m_compileContext;
      private aaElementBrowserDisplayType m_displayType;

      private bool m_wantMultiSelection;
      #endregion
   }
}
