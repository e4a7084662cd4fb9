/*
 * Pairs a locator string with a new-content string, both held in public fields.
 */
namespace WPFDocument.Base
{
    public class Replacement
    {
        public string _locator;
        public string _new_content;

        public Replacement(string locator, string new_content)
        {
            _locator = locator;
            _new_content = new_content;
        }
    }
}
