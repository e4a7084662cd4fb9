/*
 * A serializable member table whose Members property copies the current values into a new array,
 * in the table's value order.
 */
using System;
using System.Collections.Generic;

namespace TagSourceLibrary.Data
{
  [Serializable]
  public class Structure : MembersDictionary
  {
    public Structure()
    {
    }

    public Member[] Members
    {
      get
      {
        Member[] members = new Member[this.Count];
        this.Values.CopyTo(members, 0);
        return members;
      }
    }
  }
}
