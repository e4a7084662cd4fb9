/*
 * Holds up to a fixed number of ItemValue entries in first-in, first-out order, dropping the
 * oldest entry when a write arrives while full. writeIndex and readIndex wrap at size, count
 * tracks how many entries are unread, and Overflow records that a drop happened since the last
 * read.
 */
namespace opcxml
{
  /// <summary>
  /// Summary of RingBuffer.
  /// </summary>
  internal class RingBuffer
  {
    internal bool Overflow;

    private int size;
    private int count;
    private int writeIndex;
    private int readIndex;

    private xmldanet.xmlda.ItemValue[] Values;

    internal RingBuffer (int len)
    {
      size = len;
      count = 0;
      writeIndex = 0;
      readIndex = 0;
      Values = new xmldanet.xmlda.ItemValue[len];
      Overflow = false;
    }

    internal void writeOver (xmldanet.xmlda.ItemValue val)
    {
      lock (this)
      {
        // Stores a new ItemValue with each field copied across, so later assignments to the
        // caller's object fields do not alter the buffered entry.
        Values[writeIndex] = new xmldanet.xmlda.ItemValue();
        Values[writeIndex].ClientItemHandle = val.ClientItemHandle;
        Values[writeIndex].DiagnosticInfo = val.DiagnosticInfo;
        Values[writeIndex].ResultID = val.ResultID;
        Values[writeIndex].ItemName = val.ItemName;
        Values[writeIndex].ItemPath = val.ItemPath;
        Values[writeIndex].Quality = val.Quality;
        Values[writeIndex].Timestamp = val.Timestamp;
        Values[writeIndex].TimestampSpecified = val.TimestampSpecified;
        Values[writeIndex].Value = val.Value;
        Values[writeIndex].ValueTypeQualifier = val.ValueTypeQualifier;

        writeIndex ++;
        if (writeIndex >= size)
        {
          writeIndex = 0;
        }
        // With size 3 and four writes, the fourth overwrites slot 0 and moves readIndex to 1, so
        // reads then return the second, third and fourth values.
        if (count < size)
        {
          count++;
        }
        else // overwrite old value in the buffer
        {
          // Set buffer overflow flag
          Overflow = true;

          readIndex ++;
          if (readIndex >= size)
          {
            readIndex = 0;
          }
        }
      }
    }

    internal xmldanet.xmlda.ItemValue read ()
    {
      // Returns null on an empty buffer; every successful read clears Overflow.
      if (count > 0)
      {
        lock (this)
        {
          xmldanet.xmlda.ItemValue tmp = Values[readIndex];
          readIndex ++;
          if (readIndex >= size)
          {
            readIndex = 0;
          }
          count--;
          Overflow = false;
          return (tmp);
        }
      }
      else
      {
        return null;
      }
    }

    internal int GetCount ()
    {
      return (count);
    }
  }
}
