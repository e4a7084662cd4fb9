using System;
using System.Collections.Generic;
using System.Linq;
using Logix5000TagProvider.DataStructures;

namespace Logix5000TagProvider.FileReaders
{
    class StringManipulation
    {


        /// Remove Blocks surrounded by start and end delimiters. If '(' and ')' are the delimiters then the blocks to remove
        /// are surrounded by parenthesis.
        public static String RemoveAllBlocks(String source, String startDelimiter, String endDelimiter)
        {
            // the way this works is we use indexof to find the entire block given our start 
            // and end delimiter and then replace that entire block with empty string, remove everything

            // We need to re-define begin and end each time since the blocks are being removed or it will loop forever
            for (int begin = StringManipulation.SafeIndexOf(source, startDelimiter), end = StringManipulation.SafeIndexOf(source, endDelimiter) + endDelimiter.Length;
                begin >= 0 && end >= endDelimiter.Length && end >= begin;
                  begin = StringManipulation.SafeIndexOf(source, startDelimiter),
                  end = StringManipulation.SafeIndexOf(source, endDelimiter) + endDelimiter.Length)
            {
                // Need the full string to replace
                String blockToBeRemoved = source.Substring(begin, end - begin);

                // replace it
                source = source.Replace(blockToBeRemoved, string.Empty);
            }

            // return the new string that does not have the removed blocks
            return source;
        }

        /// Find all string blocks that are delimited by a specific set of begin and end characters and then
        /// return a list of the strings inside the blocks.
        public static IList<String> GetAllBlocks(String source, String startDelimiter, String endDelimiter)
        {
            // List to pass info out
            List<String> blockList = new List<String>();

            // We need to re-define begin and end each time since the blocks are being removed or it will loop forever
            for (int begin = StringManipulation.SafeIndexOf(source, startDelimiter), end = source.IndexOf(endDelimiter) + endDelimiter.Length;
                begin >= 0 && end >= endDelimiter.Length && end >= begin;
                  begin = StringManipulation.SafeIndexOf(source, startDelimiter),
                  end = source.IndexOf(endDelimiter) + endDelimiter.Length)
            {
                // Need the full string to replace
                String blockToBeRemoved = source.Substring(begin, end - begin);

                // Remove this from source
                source = RemoveSubstring(source, blockToBeRemoved);

                // item to store in the list
                String itemToStore = blockToBeRemoved;

                // strip to right format
                itemToStore = RemoveSubstring(itemToStore, startDelimiter);
                // Only the first copy of each delimiter is removed, so a block is stored without
                // its opening keyword and closing keyword.
                itemToStore = RemoveSubstring(itemToStore, endDelimiter);

                // Remove leading and rear spaces
                itemToStore = itemToStore.Trim();

                // add to the list
                blockList.Add(itemToStore);
            }

            // Return the list
            return blockList;
        }

        /// Gets the first string delimited by begin and end blocks, strips the delimiters and returns the trimmed contents.
        public static String GetBlock(String source, String startDelimiter, String endDelimiter)
        {
            String result = "";
            int begin = StringManipulation.SafeIndexOf(source, startDelimiter);
            // The end search does not skip quoted text, unlike the start search. A missing end
            // gives endDelimiter.Length - 1 (for example 6 for "END_TAG"), and the
            // end >= endDelimiter.Length test stops that case.
            int end = source.IndexOf(endDelimiter) + endDelimiter.Length;

            if (begin >= 0 && end >= endDelimiter.Length && end >= begin)
            {
                result = source.Substring(begin, end - begin);
                result = RemoveSubstring(result, startDelimiter);
                result = RemoveSubstring(result, endDelimiter);
            }

            return result.Trim();
        }

        /// remove the first block delimited by the start and end delimiters
        public static String RemoveBlock(String source, String startDelimiter, String endDelimiter)
        {
            int begin = StringManipulation.SafeIndexOf(source, startDelimiter);
            int end = source.IndexOf(endDelimiter) + endDelimiter.Length;

            // Make sure that begin and end are valid positions of other functions die
            if (begin >= 0 && end >= endDelimiter.Length && end >= begin)
            {
                // Need the full string to replace
                String blockToBeRemoved = source.Substring(begin, end - begin);

                // replace it
                source = source.Replace(blockToBeRemoved, string.Empty);
            }
            return source;
        }

        public static String RemoveSubstring(String source, String removed)
        {
            // The removed text is assumed to be present; a missing one makes IndexOf return -1,
            // and Substring then throws.
            int removedstart = source.IndexOf(removed);
            int length = removed.Length;
            String firstPart = source.Substring(0, removedstart);
            String secondPart = source.Substring(removedstart + length);

            return firstPart + secondPart;
        }

        public static int SafeIndexOf(String val, String delimiter)
        {
            char insideQuote = (char)0;
            bool inQuote = false;

            // Single and double quotes both open a quoted run, which closes on the same quote or
            // at a newline; delimiters inside it are not matched.
            for (int i = 0; i < val.Length; i++)
            {
                if (!inQuote)
                {
                    if (val[i] == '"' || val[i] == '\'')
                    {
                        // Started a quote.
                        inQuote = true;
                        insideQuote = val[i];
                    }
                }
                else
                {
                    // Inside quote, see if we can close it.
                    if (val[i] == insideQuote || 
                        val[i] == '\n')    // Real quote strings never contain '\n'.
                        inQuote = false;
                }

                // Not inside a quote..
                // See if we can spot a delimiter.
                if (i + delimiter.Length > val.Length)
                {
                    return -1;
                }

                if (!inQuote)
                {
                    if (val.Substring(i, delimiter.Length) == delimiter)
                        return i;
                }
            }

            return -1;
        }

        public static String[] SafeSplit(String val, String delimiter)
        {
            string wholething = val;
            List<String> splitted = new List<String>();

            // while there is still a delimiter
            int delimiterPosition = (SafeIndexOf(wholething, delimiter));
            // A delimiter at position 0 ends the split, so text starting with the delimiter stays
            // in one piece. The whole delimiter is skipped past each split.
            while (delimiterPosition > 0)
            {
                splitted.Add(wholething.Substring(0, delimiterPosition));
                wholething = wholething.Substring(delimiterPosition + delimiter.Length);
                delimiterPosition = (SafeIndexOf(wholething, delimiter));
            }

            // add the last popped item
            if (!string.IsNullOrEmpty(wholething))
            {
                splitted.Add(wholething);
            }
            // return new array
            return splitted.ToArray();
        }
    }
}
