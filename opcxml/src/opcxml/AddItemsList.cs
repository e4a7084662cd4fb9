/*
 * Plain data holders with no behaviour: a SubsOpcGroup paired with an untyped item list, one
 * subscribe request item with its reply and sampling settings, and a handle pair with its UpdItem.
 */
using System.Collections;
namespace opcxml
{
  /// <summary>
  /// Summary of AddItemsList.
  /// </summary>
  internal class AddItemsList
  {
    internal SubsOpcGroup iGrp;
    internal ArrayList items;
  }

  internal class AddItemDef
  {
    internal xmldanet.xmlda.SubscribeRequestItem sri;
    internal xmldanet.xmlda.SubscribeItemValue replyItem;
    internal int iSampRate;
    internal double Deadband;
    internal bool DeadbandSpecified;
    internal bool EnableBuffering;
  }
   
  internal class scHandles
  {
    internal int srvHnd;
    internal int clHnd;
    internal UpdItem gItem;
  }
}
