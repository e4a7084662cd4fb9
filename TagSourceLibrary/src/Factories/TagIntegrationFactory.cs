/*
 * Every call to CreateManager builds a fresh TagIntegrationManager and returns it as
 * ITagIntegrationManager.
 */
using TagSourceLibrary.Data;
using TagSourceLibrary.Comparison;

namespace TagSourceLibrary.Factories
{
    public class TagIntegrationFactory
    {
        public ITagIntegrationManager CreateManager()
        {
            return new TagIntegrationManager();
        }
    }
}
