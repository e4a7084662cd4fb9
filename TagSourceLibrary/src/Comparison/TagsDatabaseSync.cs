using System;
using System.Collections.Generic;
using System.Linq;
using TagSourceLibrary.Data;

namespace TagSourceLibrary.Comparison
{
    /// <summary>
    /// Synchronizes the ifx with the provider tags.
    /// </summary>
    public class TagsDatabaseSync
    {
        /// <summary>
        /// Both collections are kept by reference, so GetDifferences reflects their contents at the
        /// time it is called, not at construction.
        /// </summary>
        IEnumerable<ImportedTag> _studioTags;
        IAddressSpace _providerTags;

        /// <summary>
        /// Initializes a new instance of the <see cref="TagsDatabaseSync"/> class.
        /// </summary>
        /// <param name="studioTags">The studio tags.</param>
        /// <param name="providerTags">The provider tags.</param>
        public TagsDatabaseSync(IEnumerable<ImportedTag> studioTags, IAddressSpace providerTags)
        {
            _studioTags = studioTags;
            _providerTags = providerTags;
        }

        /// <summary>
        /// Gets all the differences between the provider tags and the ifx.
        /// </summary>
        public List<SyncDifference> GetDifferences()
        {
            // The lock is taken on this instance, so concurrent calls on the same object run one
            // at a time. Exit is not in a finally block, so an exception inside the loop leaves
            // the monitor held.
            System.Threading.Monitor.Enter(this);

            List<SyncDifference> differences = new List<SyncDifference>();
            SyncDifference difference;
            
            //Find collection of changed tags:
            foreach (ImportedTag studioTag in _studioTags.ToList())
            {
                // A deleted tag yields exactly one Delete difference and skips the size and type
                // checks, since there is no provider tag to compare against.
                difference = CheckTagDeleted(studioTag);

                if (difference == null) 
                {
                    // This is reached only when TagDetails is non-null, so dereferencing
                    // SourceName here cannot hit a null TagDetails.
                    var providerTag = _providerTags.GetTagCreate(studioTag.TagDetails.SourceName);

                    difference = CheckSizeChanged(studioTag, providerTag);

                    if (difference != null)
                    {
                        differences.Add(difference);
                    }
                    
                    // A tag can contribute a size difference plus up to two type-related
                    // differences in one pass.
                    differences.AddRange(CheckTypeChanged(studioTag, providerTag));
                }
				else 
				{
					differences.Add(difference);
				}
            }

            System.Threading.Monitor.Exit(this);
            return differences;
        }

        /// <summary>
        /// Checks the if the size of the tag has changed.
        /// </summary>
        /// <param name="studioTag">The studio tag.</param>
        /// <param name="providerTag">The corresponding provider tag.</param>
        private SyncDifference CheckSizeChanged(ImportedTag studioTag, Tag providerTag)
        {
            // Any mismatch counts, larger or smaller. The studio value is reported as the current
            // value and the provider value as the single suggestion.
            if (providerTag.Size != studioTag.StudioSize)
            {
                return new SyncDifference(studioTag.ProviderSourceName, studioTag.StudioName, DifferenceType.Size, studioTag.StudioSize.ToString(), new string[] { providerTag.Size.ToString() });
            }

            return null;
        }

        /// <summary>
        /// Checks the type of the tag.
        /// </summary>
        /// <param name="studioTag">The studio tag.</param>
        /// <param name="providerTag">The provider tag.</param>
        private IEnumerable<SyncDifference> CheckTypeChanged(ImportedTag studioTag, Tag providerTag)
        {
        	List<SyncDifference> typeDifferences = new List<SyncDifference>();
                    
			if (studioTag.StudioType != providerTag.Type)
			{
				typeDifferences.Add(new SyncDifference(studioTag.ProviderSourceName, studioTag.StudioName, DifferenceType.Type, studioTag.StudioType.ToString(), new string[] { providerTag.Type.ToString() }));
			}	
			
			// A Structure difference is added in two cases: both sides are structures but their
			// structure names differ, or the provider type changed to a structure. A change from a
			// structure to another type gives only the Type difference.
			if ((studioTag.StudioType == TagType.Structure && studioTag.StudioType == providerTag.Type && providerTag.StructureName != studioTag.StudioStructureName) 
			     || (studioTag.StudioType != providerTag.Type && providerTag.Type == TagType.Structure))
			{			
				typeDifferences.Add(new SyncDifference(studioTag.ProviderSourceName, studioTag.StudioName, DifferenceType.Structure, studioTag.StudioStructureName, new string[] { providerTag.StructureName }));	
			}
			
			return typeDifferences;
        }

        /// <summary>
        /// Checks if the tag has been deleted.
        /// </summary>
        /// <param name="studioTag">The studio tag.</param>
        private SyncDifference CheckTagDeleted(ImportedTag studioTag)
        {
            // A tag with no details is treated as deleted without querying the provider.
            if (studioTag.TagDetails == null)
            {
                return GenerateDeletedDifference(studioTag);
            }
            Tag t = _providerTags.FindUniqueElement(studioTag.UniqueName);
            if (t == null)
            {
                return GenerateDeletedDifference(studioTag);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Generates the deleted difference.
        /// </summary>
        /// <param name="studioTag">The studio tag.</param>
        /// <returns></returns>
        private SyncDifference GenerateDeletedDifference(ImportedTag studioTag)
        {
            // Suggestions are chosen by the studio type and unique name, so the user can map the
            // tag to a renamed provider tag.
            string[] suggestions = _providerTags.GetUniqueNameSuggestions(studioTag.StudioType, studioTag.UniqueName);
            return new SyncDifference(studioTag.ProviderSourceName, studioTag.StudioName, DifferenceType.Delete, studioTag.StudioName, suggestions);
        }
    }
}
