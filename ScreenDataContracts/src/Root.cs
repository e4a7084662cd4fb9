using System;

using System.Xml;

namespace ScreenDataContracts
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.42" )]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute( "code" )]
  [System.Xml.Serialization.XmlTypeAttribute( AnonymousType = true )]
  [System.Xml.Serialization.XmlRootAttribute( Namespace = "", IsNullable = false )]
  public class Root {
    public string CommentHeader;
    [System.Xml.Serialization.XmlElementAttribute( "Tag" )]
    public TagType[] Tag;
  }
}
