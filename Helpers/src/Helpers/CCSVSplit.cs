/*
 * Declares an empty class whose parameterless constructor does nothing.
 */
namespace Helpers
{
    public class CCSVSplit
    {
        

        public CCSVSplit()
        {
             
        }       
        


    }
}
